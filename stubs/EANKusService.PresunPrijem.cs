// Part of the warehouse service replacement: receiving a transfer (BHT_Presun_Zbozi_EAN_Pridelio).
using System.Data;
using System.Linq;

namespace CallWebServicesProject.CallWebServices
{
    public partial class EANKusService
    {
        /// <summary>
        /// BHT_TYPES.FIRMAPRESUN_ZBOZIEAN lists the transfers with open lines. On transfer szPresunID:
        /// 1 loads an open line of goods szKod (or line nIDPresunLoto) for terminal nIDBht; 2 moves nKusy
        /// pieces of the line to position szKod, line done; 3 releases the line; 4 releases the terminal's
        /// lines; 5 lists the open lines; 7 lists positions with the line's goods; 8 moves to the new
        /// target szKod, which becomes the line's target.
        /// </summary>
        public DataSet BHT_Presun_Zbozi_EAN_Pridelio(int nIDUser, int nIDBht, int nIDTask, int nRezim, int nIDPresunLoto,
            string szKod, string szPoziceZ, string szPoziceDo, string szRelace, int nKusy, string szPresunID, int nFirmaID,
            out string szInfo, out int? nPocetCelkem, out int? nPocet, out string szAdresaZ, out string szAdresaDo,
            out int? nIDPresunLotoOut, out string szCisloZbozi, out int nStav, out int? nChyba)
        {
            szInfo = szAdresaZ = szAdresaDo = szCisloZbozi = string.Empty;
            nPocetCelkem = nPocet = nIDPresunLotoOut = 0;
            nStav = 0;
            nChyba = 0;
            if (nRezim == (int)BHT_TYPES.FIRMAPRESUN_ZBOZIEAN)
                return Seznam(new[] { "FirmaID", "Firma", "Presun", "PresunId" }, Sklad.T("Presun").Rows.Cast<DataRow>()
                    .Where(p => OtevreneRadky((int)p["ID"]).Any())
                    .Select(p => new object[] { p["FirmaID"], Sklad.Najdi("Firma", f => (int)f["ID"] == (int)p["FirmaID"])["Nazev"], p["Cislo"], p["ID"] }));

            int.TryParse(szPresunID, out int presunId);
            DataRow radek = RadekPresunu(nIDPresunLoto);
            DataRow pozice;
            switch (nRezim)
            {
                case 1:
                    if (szKod == string.Empty)
                    {
                        if (radek == null || (int)radek["Stav"] != 0) { nChyba = 108; return null; }
                    }
                    else
                    {
                        DataRow zbozi = ZboziEAN(szKod);
                        radek = zbozi == null ? null : OtevreneRadky(presunId)
                            .FirstOrDefault(r => (int)r["ZboziID"] == (int)zbozi["ID"] && ((int)r["TerminalID"] == 0 || (int)r["TerminalID"] == nIDBht));
                        if (radek == null) { nChyba = 107; return null; }
                    }
                    radek["TerminalID"] = nIDBht;
                    DataRow zboziRadku = ZboziID((int)radek["ZboziID"]);
                    nPocet = (int)radek["Kusy"];
                    szAdresaZ = (string)PoziceID((int)radek["PoziceZID"])["Nazev"];
                    szAdresaDo = (string)PoziceID((int)radek["PoziceDoID"])["Nazev"];
                    nIDPresunLotoOut = (int)radek["ID"];
                    szCisloZbozi = (string)zboziRadku["Cislo"];
                    szInfo = Popis(zboziRadku);
                    nPocetCelkem = OtevreneRadky(presunId).Length;
                    return null;
                case 2:
                case 8:
                    if (radek == null || (int)radek["Stav"] != 0) { nChyba = 108; return null; }
                    pozice = PoziceNazev(szKod);
                    if (pozice == null) { nChyba = 102; return null; }
                    DataRow loto = LotoID((int)radek["LotoID"]);
                    if ((int)loto["Kusy"] < nKusy) { nChyba = 106; return null; }
                    Presun(loto, (int)pozice["ID"], nKusy);
                    if (nRezim == 8)
                        radek["PoziceDoID"] = pozice["ID"];
                    radek["Stav"] = 1;
                    return null;
                case 3:
                    if (radek != null)
                        radek["TerminalID"] = 0;
                    return null;
                case 4:
                    foreach (DataRow r in OtevreneRadky(presunId).Where(r => (int)r["TerminalID"] == nIDBht))
                        r["TerminalID"] = 0;
                    return null;
                case 5:
                    return Seznam(new[] { "ID", "Zbozi", "Kusy", "PoziceZ", "PoziceDo", "Terminal", "TerminalID" }, OtevreneRadky(presunId)
                        .Select(r =>
                        {
                            DataRow terminal = Sklad.Najdi("Terminal", t => (int)t["ID"] == (int)r["TerminalID"]);
                            return new object[] { r["ID"], ZboziID((int)r["ZboziID"])["Cislo"], r["Kusy"], PoziceID((int)r["PoziceZID"])["Nazev"],
                                PoziceID((int)r["PoziceDoID"])["Nazev"], terminal == null ? "" : terminal["Nazev"], r["TerminalID"] };
                        }));
                case 7:
                    if (radek == null) { nChyba = 108; return null; }
                    return SeznamPozic((int)radek["ZboziID"]);
                default:
                    nChyba = NeznamyRezim;
                    return null;
            }
        }

        static DataRow RadekPresunu(int id) { return Sklad.Najdi("PresunLoto", r => (int)r["ID"] == id); }

        static DataRow[] OtevreneRadky(int presunId)
        {
            return Sklad.Vsechny("PresunLoto", r => (int)r["PresunID"] == presunId && (int)r["Stav"] == 0);
        }
    }
}
