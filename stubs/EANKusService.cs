// Small working replacement of the warehouse web service (namespace CallWebServicesProject.CallWebServices):
// each method does its modes on the warehouse data of Sklad. Every mode answers 0 as its error code
// on success, else a code that DevTerminal.Library.CisChyba names; 199 is a mode it does not know.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CallWebServicesProject.CallWebServices
{
    public class TerminalService
    {
        /// <summary>The version registered under the name, or null.</summary>
        public string BHT_Verze(string nazev)
        {
            DataRow r = Sklad.Najdi("Verze", v => (string)v["Nazev"] == nazev);
            return r == null ? null : (string)r["Verze"];
        }
    }

    public partial class EANKusService
    {
        const int NeznamyRezim = 199;

        static DataRow DokladID(int id) { return Sklad.Najdi("Doklad", d => (int)d["ID"] == id); }

        static DataRow ZboziEAN(string ean) { return Sklad.Najdi("Zbozi", r => (string)r["EAN"] == ean); }

        static DataRow ZboziID(int id) { return Sklad.Najdi("Zbozi", r => (int)r["ID"] == id); }

        static DataRow PoziceNazev(string nazev) { return Sklad.Najdi("Pozice", r => (string)r["Nazev"] == nazev); }

        static DataRow PoziceID(int id) { return Sklad.Najdi("Pozice", r => (int)r["ID"] == id); }

        static DataRow LotoID(int id) { return Sklad.Najdi("Loto", r => (int)r["ID"] == id); }

        static string Popis(DataRow zbozi) { return zbozi["Cislo"] + " " + zbozi["Nazev"]; }

        /// <summary>Pieces of the goods on the position, over all its lots there.</summary>
        static int KusyNaPozici(int zboziId, int poziceId)
        {
            return Sklad.Vsechny("Loto", l => (int)l["ZboziID"] == zboziId && (int)l["PoziceID"] == poziceId).Sum(l => (int)l["Kusy"]);
        }

        /// <summary>Adds the pieces to the lot of the goods on the position, made if missing.</summary>
        static DataRow Pridej(int zboziId, int poziceId, int kusy, string cisloLota)
        {
            DataRow loto = Sklad.Najdi("Loto", l => (int)l["ZboziID"] == zboziId && (int)l["PoziceID"] == poziceId)
                ?? Sklad.Pridej("Loto", cisloLota, zboziId, poziceId, 0, 0);
            loto["Kusy"] = (int)loto["Kusy"] + kusy;
            return loto;
        }

        /// <summary>Moves pieces from the source lot to the lot of the same goods on the target position.</summary>
        static void Presun(DataRow zdroj, int poziceDoId, int kusy)
        {
            zdroj["Kusy"] = (int)zdroj["Kusy"] - kusy;
            Pridej((int)zdroj["ZboziID"], poziceDoId, kusy, (string)zdroj["Cislo"]);
        }

        /// <summary>A DataSet of one table with the columns in the order the dialog's list shows them.</summary>
        static DataSet Seznam(string[] sloupce, IEnumerable<object[]> radky)
        {
            var ds = new DataSet();
            DataTable t = ds.Tables.Add("Seznam");
            foreach (string s in sloupce)
                t.Columns.Add(s);
            foreach (object[] r in radky)
                t.Rows.Add(r);
            return ds;
        }
    }
}
