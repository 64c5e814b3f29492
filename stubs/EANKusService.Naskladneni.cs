// Part of the warehouse service replacement: stocking (BHT_Naskl_EAN_Pridelio).
using System.Data;
using System.Linq;

namespace CallWebServicesProject.CallWebServices
{
    public partial class EANKusService
    {
        /// <summary>
        /// Mode 1: goods by EAN, the pieces waiting to be stocked, a suggested position, the goods ID.
        /// Mode 2: stocks the pieces of goods nZboziID on position szPozice. Mode 3: the positions with
        /// the pieces of goods nZboziID on each.
        /// </summary>
        public DataSet BHT_Naskl_EAN_Pridelio(int nIDUser, int nIDBht, int nIDTask, int nRezim, string szEAN, string szPozice,
            int nKusy, int nZboziID, ref string szInfo, ref int nPocetKusu, ref int nPocetNakup, ref string szPozice1,
            ref int nZboziSklID, ref int nErr)
        {
            nErr = 0;
            switch (nRezim)
            {
                case 1:
                    DataRow zbozi = ZboziEAN(szEAN);
                    if (zbozi == null) { nErr = 101; return null; }
                    int id = (int)zbozi["ID"];
                    nPocetNakup = CekaNaNaskladneni(id);
                    DataRow loto = Sklad.Najdi("Loto", l => (int)l["ZboziID"] == id && (int)l["Kusy"] > 0);
                    DataRow pozice = loto != null ? PoziceID((int)loto["PoziceID"])
                        : Sklad.Najdi("Pozice", p => !Sklad.Vsechny("Loto", l => (int)l["PoziceID"] == (int)p["ID"] && (int)l["Kusy"] > 0).Any());
                    szPozice1 = pozice == null ? string.Empty : (string)pozice["Nazev"];
                    nZboziSklID = id;
                    szInfo = Popis(zbozi);
                    return null;
                case 2:
                    DataRow cil = PoziceNazev(szPozice);
                    if (cil == null) { nErr = 102; return null; }
                    DataRow nakup = Sklad.Najdi("Nakup", n => (int)n["ZboziID"] == nZboziID);
                    if (nakup == null || nKusy <= 0 || nKusy > (int)nakup["Kusy"]) { nErr = 103; return null; }
                    nakup["Kusy"] = (int)nakup["Kusy"] - nKusy;
                    DataRow nove = Pridej(nZboziID, (int)cil["ID"], nKusy, string.Empty);
                    if ((string)nove["Cislo"] == string.Empty)
                        nove["Cislo"] = "L" + nove["ID"];
                    return null;
                case 3:
                    return SeznamPozic(nZboziID);
                default:
                    nErr = NeznamyRezim;
                    return null;
            }
        }

        /// <summary>The positions [ID, Nazev, pieces of the goods there], or only those holding the goods.</summary>
        static DataSet SeznamPozic(int zboziId, bool jenSKusy = false)
        {
            return Seznam(new[] { "ID", "Nazev", "Kusy" }, Sklad.T("Pozice").Rows.Cast<DataRow>()
                .Select(p => new object[] { p["ID"], p["Nazev"], KusyNaPozici(zboziId, (int)p["ID"]) })
                .Where(p => !jenSKusy || (int)p[2] > 0));
        }

        static int CekaNaNaskladneni(int zboziId)
        {
            DataRow nakup = Sklad.Najdi("Nakup", n => (int)n["ZboziID"] == zboziId);
            return nakup == null ? 0 : (int)nakup["Kusy"];
        }
    }
}
