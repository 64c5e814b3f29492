// The terminal host's part and no more: creates one dialog as the host does, sets its properties
// from appSettings and the arguments, shows it and prints its DialogResult.
// Usage: DevDlgPridelio.Example.exe <dialog> [nTyp] [nIDTask]; each line of standard input is a scan.
// The pickers get their DataSet from the caller: DevDlgPridelio.Example.exe FrmSeznamHD|FrmSeznamZbProVydej <file.xml>.
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CallWebServicesProject;
using DevDlgPridelio;
using Scanner.InterfaceDevice;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("Použití: DevDlgPridelio.Example.exe <dialog> [nTyp] [nIDTask]");
            return 2;
        }
        if (args[0] == "FrmSeznamHD" || args[0] == "FrmSeznamZbProVydej")
            return Seznam(args);
        var settings = ConfigurationManager.AppSettings;
        int nTyp = args.Length > 1 ? int.Parse(args[1]) : 0;
        int nIDTask = args.Length > 2 ? int.Parse(args[2]) : 0;

        Form form;
        switch (args[0])
        {
            case "FrmCisloDokladu": form = new FrmCisloDokladu(); break;
            case "FrmFirmaPridelio": form = new FrmFirmaPridelio(); break;
            case "FrmNaskladneniPridelio": form = new FrmNaskladneniPridelio(); break;
            case "FrmPreskladneni": form = new FrmPreskladneni(); break;
            case "FrmVymenaZbozi": form = new FrmVymenaZbozi(); break;
            case "FrmKontrolaPrijem":
            case "FrmKompletacePridelio":
                IScanner scanner = Scanner.InterfaceDevice.Scanner.CreateScanner();
                scanner.RegisteredEventScanner();
                scanner.EnableBar();
                var eanKusWS = new EANKusWebService { IPAdress = settings["IPAdresa"], ServiceName = settings["Sluzba"] };
                eanKusWS.InitializeWebService();
                form = args[0] == "FrmKontrolaPrijem"
                    ? (Form)new FrmKontrolaPrijem(scanner, eanKusWS)
                    : new FrmKompletacePridelio(scanner, eanKusWS);
                break;
            default:
                Console.Error.WriteLine("Neznámý dialog: " + args[0]);
                return 2;
        }

        Set(form, "szUser", settings["User"]);
        Set(form, "szHeslo", settings["Heslo"]);
        Set(form, "nIDUser", int.Parse(settings["IDUser"]));
        Set(form, "nIDBht", int.Parse(settings["IDBht"]));
        Set(form, "BhtId", int.Parse(settings["IDBht"]));
        Set(form, "nIDTask", nIDTask);
        Set(form, "nTyp", nTyp);
        Set(form, "Kind", nTyp);
        Set(form, "szIPAdresa", settings["IPAdresa"]);
        Set(form, "szSluzba", settings["Sluzba"]);
        Set(form, "Service", settings["Sluzba"]);

        Console.WriteLine(form.ShowDialog());
        return 0;
    }

    /// <summary>The caller's part for a picker: a DataSet read from the XML file named by the second argument.</summary>
    static int Seznam(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("Použití: DevDlgPridelio.Example.exe " + args[0] + " <soubor.xml>");
            return 2;
        }
        var ds = new DataSet();
        ds.ReadXml(File.Exists(args[1]) ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args[1]));
        if (args[0] == "FrmSeznamHD")
        {
            var seznamHD = new FrmSeznamHD { SeznamDH = ds };
            Console.WriteLine(seznamHD.ShowDialog());
            Console.WriteLine("HromadnyDokladID: " + seznamHD.HromadnyDokladID);
        }
        else
            Console.WriteLine(new FrmSeznamZbProVydej { SeznamZboziDs = ds }.ShowDialog());
        return 0;
    }

    /// <summary>Sets the property where the dialog has it, as the host does.</summary>
    static void Set(object form, string property, object value)
    {
        var p = form.GetType().GetProperty(property);
        if (p != null)
            p.SetValue(form, value);
    }
}
