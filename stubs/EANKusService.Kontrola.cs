// Part of the warehouse service replacement: receipt check (BHT_Kont_Pridelio_Prij2_EAN) and
// packing (BHT_Kont_Vyd_Pridelio).
using System.Data;
using System.Linq;

namespace CallWebServicesProject.CallWebServices
{
    public partial class EANKusService
    {
        /// <summary>
        /// Action/type 7/1: package szObal of the receipt nIDTask. 2/1: one piece of goods szZbozi
        /// counted in that package. 4/3 finishes, 5/2 interrupts the task. szLid is the package's
        /// counted/expected pieces; nRValue the error code.
        /// </summary>
        public void BHT_Kont_Pridelio_Prij2_EAN(int nIDUser, int nIDBht, int nIDTask, string szText, string szObal, string szZbozi,
            int nInt1, int nInt2, string szText1, int nInt3, int nAkce, int nTyp, int nInt4,
            string szText2, string szText3, string szText4, string szText5,
            out string szLid, out string szOut1, out string szOut2, out string szOut3, out string szOut4,
            out int? nOut1, out int? nOut2, out int? nOut3, out string szOut5, out double? dOut, out string szOut6,
            out int? nOut4, out int? nOut5, out int? nRValue)
        {
            szLid = szOut1 = szOut2 = szOut3 = szOut4 = szOut5 = szOut6 = string.Empty;
            nOut1 = nOut2 = nOut3 = nOut4 = nOut5 = 0;
            dOut = 0;
            nRValue = 0;
            DataRow doklad = DokladID(nIDTask);
            if (doklad == null) { nRValue = 119; return; }
            if (nAkce == 4 || nAkce == 5)
            {
                doklad["Stav"] = nAkce == 4 ? 1 : 2;
                return;
            }
            if (nAkce != 7 && nAkce != 2) { nRValue = NeznamyRezim; return; }
            DataRow obal = Sklad.Najdi("Obal", o => (int)o["DokladID"] == nIDTask && (string)o["Cislo"] == szObal);
            if (obal == null) { nRValue = 113; return; }
            DataRow[] polozky = Sklad.Vsechny("ObalZbozi", z => (int)z["ObalID"] == (int)obal["ID"]);
            if (nAkce == 2)
            {
                DataRow zbozi = ZboziEAN(szZbozi);
                DataRow polozka = zbozi == null ? null : polozky.FirstOrDefault(z => (int)z["ZboziID"] == (int)zbozi["ID"]);
                if (polozka == null) { nRValue = 114; return; }
                if ((int)polozka["Nacteno"] >= (int)polozka["Kusy"]) { nRValue = 116; return; }
                polozka["Nacteno"] = (int)polozka["Nacteno"] + 1;
            }
            szLid = polozky.Sum(z => (int)z["Nacteno"]) + "/" + polozky.Sum(z => (int)z["Kusy"]) + " ks";
        }

        /// <summary>
        /// Step 2: goods szKod still to pack in task nIDTask (its ID and number). Step 3: one piece of
        /// goods nZboziID into package szKod, made if new, refused once closed; with no code it closes
        /// the package that took the task's last piece. nErr is the error code.
        /// </summary>
        public void BHT_Kont_Vyd_Pridelio(int nIDUser, int nIDBht, int nIDTask, string szText, int nZboziID, string szKod,
            int nPocet, int nKrok, int nTyp, ref string szInfo, ref int nOutZboziID, ref string sOutCekKomp, ref string sOutZbozi,
            ref string sOutProdFlow, ref string sSarze, ref string sTask, ref string sCisPOZ, ref int nStorj, ref int nRadaPOZ, ref int nErr)
        {
            nErr = 0;
            DataRow doklad = DokladID(nIDTask);
            if (doklad == null) { nErr = 119; return; }
            if (nKrok == 3 && szKod == string.Empty)
            {
                DataRow posledni = Sklad.Najdi("Obal", o => (int)o["ID"] == (int)doklad["ObalID"]);
                if (posledni != null)
                    posledni["Uzavren"] = 1;
                return;
            }
            if (nKrok != 2 && nKrok != 3) { nErr = NeznamyRezim; return; }
            DataRow zbozi = nKrok == 2 ? ZboziEAN(szKod) : ZboziID(nZboziID);
            DataRow polozka = zbozi == null ? null : Sklad.Najdi("DokladZbozi", z =>
                (int)z["DokladID"] == nIDTask && (int)z["ZboziID"] == (int)zbozi["ID"] && (int)z["Nacteno"] < (int)z["Kusy"]);
            if (polozka == null) { nErr = 118; return; }
            if (nKrok == 2)
            {
                nOutZboziID = (int)zbozi["ID"];
                sOutProdFlow = (string)zbozi["Cislo"];
                szInfo = Popis(zbozi) + "\r\nZabaleno " + polozka["Nacteno"] + "/" + polozka["Kusy"];
                return;
            }
            DataRow obal = Sklad.Najdi("Obal", o => (int)o["DokladID"] == nIDTask && (string)o["Cislo"] == szKod)
                ?? Sklad.Pridej("Obal", nIDTask, szKod, 0);
            if ((int)obal["Uzavren"] == 1) { nErr = 117; return; }
            DataRow vObalu = Sklad.Najdi("ObalZbozi", z => (int)z["ObalID"] == (int)obal["ID"] && (int)z["ZboziID"] == nZboziID)
                ?? Sklad.Pridej("ObalZbozi", obal["ID"], nZboziID, 0, 0);
            vObalu["Kusy"] = (int)vObalu["Kusy"] + 1;
            polozka["Nacteno"] = (int)polozka["Nacteno"] + 1;
            doklad["ObalID"] = obal["ID"];
            szInfo = "Obal " + szKod + ": " + Sklad.Vsechny("ObalZbozi", z => (int)z["ObalID"] == (int)obal["ID"]).Sum(z => (int)z["Kusy"]) + " ks";
        }
    }
}
