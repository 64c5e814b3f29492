// Part of the warehouse service replacement: issuing a transfer (BHT_PresunVydej_EAN_Pridelio).
using System.Data;
using System.Linq;

namespace CallWebServicesProject.CallWebServices
{
    public partial class EANKusService
    {
        /// <summary>
        /// Action 1: the first open line of transfer szPresunID at or after index nPoradi in the order of
        /// source position names (wrapping round), held for terminal nIDBht. 2: goods szKod must be the
        /// line's. 3: target szKod must be the line's: nCislo pieces move there, line done. 4 releases
        /// the line, 5 marks it not found, 6 releases the terminal's lines, 7 positions holding the
        /// line's goods, 8 the line's source becomes position nPoradi, out as in 1.
        /// </summary>
        public DataSet BHT_PresunVydej_EAN_Pridelio(int nIDUser, int nIDBht, int nPoradi, int nAkce, int nIDPresunLoto,
            string szKod, string szPoziceZ, string szPoziceDo, string szPresunID, int nCislo,
            out string szChyba, out int? nCisloNahrada, out int? nPocetKs, out string szCisloZbozi, out string szPoziceZOut,
            out string szPoziceDoOut, out int? nCisloLoto, out int? nVysledek)
        {
            szChyba = szCisloZbozi = szPoziceZOut = szPoziceDoOut = string.Empty;
            nCisloNahrada = nPocetKs = nCisloLoto = 0;
            nVysledek = 0;
            DataRow radek = RadekPresunu(nIDPresunLoto);
            if (nAkce != 1 && nAkce != 6 && radek == null) { nVysledek = 108; return null; }
            switch (nAkce)
            {
                case 1:
                    int.TryParse(szPresunID, out int presunId);
                    DataRow[] radky = RadkyVydeje(presunId);
                    radek = Enumerable.Range(0, radky.Length).Select(i => radky[(nPoradi + i) % radky.Length])
                        .FirstOrDefault(r => (int)r["Stav"] == 0 && ((int)r["TerminalID"] == 0 || (int)r["TerminalID"] == nIDBht));
                    if (radek == null) { nVysledek = 109; return null; }
                    break;
                case 2:
                    DataRow zbozi = ZboziEAN(szKod);
                    if (zbozi == null || (int)zbozi["ID"] != (int)radek["ZboziID"]) { nVysledek = 110; }
                    return null;
                case 3:
                    if ((string)PoziceID((int)radek["PoziceDoID"])["Nazev"] != szKod) { nVysledek = 111; return null; }
                    if ((int)radek["Stav"] != 0) { nVysledek = 108; return null; }
                    DataRow loto = LotoID((int)radek["LotoID"]);
                    if ((int)loto["Kusy"] < nCislo) { nVysledek = 106; return null; }
                    Presun(loto, (int)radek["PoziceDoID"], nCislo);
                    radek["Stav"] = 1;
                    return null;
                case 4:
                    radek["TerminalID"] = 0;
                    return null;
                case 5:
                    radek["Stav"] = 2;
                    radek["TerminalID"] = 0;
                    return null;
                case 6:
                    foreach (DataRow r in Sklad.Vsechny("PresunLoto", r => (int)r["TerminalID"] == nIDBht && (int)r["Stav"] == 0))
                        r["TerminalID"] = 0;
                    return null;
                case 7:
                    return SeznamPozic((int)radek["ZboziID"], jenSKusy: true);
                case 8:
                    DataRow novy = Sklad.Najdi("Loto", l => (int)l["ZboziID"] == (int)radek["ZboziID"] && (int)l["PoziceID"] == nPoradi);
                    if (novy == null) { nVysledek = 102; return null; }
                    radek["PoziceZID"] = nPoradi;
                    radek["LotoID"] = novy["ID"];
                    break;
                default:
                    nVysledek = NeznamyRezim;
                    return null;
            }
            radek["TerminalID"] = nIDBht;
            DataRow[] vsechny = RadkyVydeje((int)radek["PresunID"]);
            nCisloNahrada = System.Array.IndexOf(vsechny, radek) + 1;
            nPocetKs = (int)radek["Kusy"];
            szCisloZbozi = (string)ZboziID((int)radek["ZboziID"])["Cislo"];
            szPoziceZOut = (string)PoziceID((int)radek["PoziceZID"])["Nazev"];
            szPoziceDoOut = (string)PoziceID((int)radek["PoziceDoID"])["Nazev"];
            nCisloLoto = (int)radek["ID"];
            szChyba = "Zbývá řádků: " + vsechny.Count(r => (int)r["Stav"] == 0);
            return null;
        }

        /// <summary>All lines of the transfer in the order of their source position names.</summary>
        static DataRow[] RadkyVydeje(int presunId)
        {
            return Sklad.Vsechny("PresunLoto", r => (int)r["PresunID"] == presunId)
                .OrderBy(r => (string)PoziceID((int)r["PoziceZID"])["Nazev"], System.StringComparer.Ordinal).ThenBy(r => (int)r["ID"]).ToArray();
        }
    }
}
