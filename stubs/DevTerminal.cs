// Small working replacement of the terminal host's library (namespace DevTerminal.Library):
// error texts of the warehouse service's codes and the version check against the terminal service.
using System.Reflection;
using CallWebServicesProject;

namespace DevTerminal.Library
{
    public class CisChyba
    {
        public string GetErrText(int nErr)
        {
            switch (nErr)
            {
                case 101: return "Neznámé zboží.";
                case 102: return "Neznámá pozice.";
                case 103: return "Tolik kusů nečeká na naskladnění.";
                case 104: return "Neznámý doklad.";
                case 105: return "Karton nepatří k dokladu.";
                case 106: return "Na pozici není volný kus zboží.";
                case 107: return "Zboží není v přesunu.";
                case 108: return "Řádek přesunu už není otevřený.";
                case 109: return "Není co vydat.";
                case 110: return "Zboží nesouhlasí.";
                case 111: return "Pozice nesouhlasí.";
                case 112: return "Neznámý přesun.";
                case 113: return "Obal nepatří k příjemce.";
                case 114: return "Zboží se v obalu neočekává.";
                case 115: return "Přesun by vzal rezervované kusy.";
                case 116: return "Kus navíc, zboží je už načtené.";
                case 117: return "Obal je uzavřen.";
                case 118: return "Zboží není k zabalení.";
                case 119: return "Neznámý úkol.";
                case 120: return "Není vybráno loto.";
                case 121: return "Přesun nemá načtené zboží.";
                case 199: return "Služba tento režim nezná.";
                default: return "Chyba " + nErr;
            }
        }
    }

    /// <summary>Compares an assembly's version with the one the terminal service registers under its name.</summary>
    public class ValidVersion
    {
        readonly TerminalWebService _terminalWS;

        public ValidVersion(TerminalWebService terminalWS) { _terminalWS = terminalWS; }

        /// <returns>0 same, 1 the service has a newer one, 2 the assembly is newer, 3 not registered</returns>
        public int CheckVersion(Assembly assembly)
        {
            AssemblyName name = assembly.GetName();
            string registered = _terminalWS.WebServicesTerminal.BHT_Verze(name.Name);
            if (string.IsNullOrEmpty(registered))
                return 3;
            int cmp = new System.Version(registered).CompareTo(name.Version);
            return cmp == 0 ? 0 : cmp > 0 ? 1 : 2;
        }
    }
}
