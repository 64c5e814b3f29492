// Small working replacement of the warehouse web service client (namespace CallWebServicesProject).
// The clients do not dial the address they are given: InitializeWebService loads the warehouse
// from the XML data file that the starting program's appSettings name ("DataFile"), once per process,
// and the service objects in CallWebServices work on that data in memory.
using System;
using System.Configuration;
using System.IO;
using CallWebServicesProject.CallWebServices;

namespace CallWebServicesProject
{
    public enum BHT_TYPES
    {
        FIRMAPRESUN_ZBOZIEAN = 20,
        VYMENAPRESUN = 21
    }

    public enum VYMENA_PRESUN
    {
        VYMENAPRESUN_START_WORKFLOW = 1,
        VYMENAPRESUN_ZADANI_ZBOZI = 2,
        VYMENAPRESUN_ZADANI_POZICE = 3
    }

    public abstract class WebServiceClient
    {
        public string IPAdress { get; set; }
        public string ServiceName { get; set; }

        protected static void NactiSklad()
        {
            if (Sklad.Data != null)
                return;
            string file = ConfigurationManager.AppSettings["DataFile"];
            if (string.IsNullOrEmpty(file))
                throw new InvalidOperationException("Nastavení DataFile neurčuje datový soubor skladu.");
            Sklad.Nacti(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
        }
    }

    public class TerminalWebService : WebServiceClient
    {
        public TerminalService WebServicesTerminal { get; private set; }

        public void InitializeWebService()
        {
            NactiSklad();
            WebServicesTerminal = new TerminalService();
        }
    }

    public class EANKusWebService : WebServiceClient
    {
        public EANKusService WebServicesEAN { get; private set; }

        public void InitializeWebService()
        {
            NactiSklad();
            WebServicesEAN = new EANKusService();
        }
    }
}
