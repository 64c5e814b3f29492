// Part of the warehouse service replacement: bulk move (BHT_Presun_Zbozi_Hromad).
using System.Data;
using System.Linq;

namespace CallWebServicesProject.CallWebServices
{
    public partial class EANKusService
    {
        /// <summary>
        /// Step nKrok of the bulk move szIdent on terminal nIDBht: 1 total, 2 source position szKod,
        /// 3 one piece of goods szKod from source position nID, 4 target position szKod, 5 drops the
        /// terminal's rows, 6 list, 7 deletes row nID and lists, 8 moves (115 where reserved pieces
        /// would move), 9 releases those reservations and moves; 8 and 9 refuse a move with no rows
        /// (121) as 4 does.
        /// </summary>
        public DataSet BHT_Presun_Zbozi_Hromad(int nIDUser, int nIDBht, int nIDTask, string szKod, int nInt1, int nInt2,
            string szText1, int nKrok, int nTyp, int nID, string szText2, string szIdent, string szPozice, string szText3,
            out string szMsg, out string szOut1, out string szOut2, out string szOut3, out string szOut4, out string szOut5,
            out double dMnozstvi, out string szOut6, out int nOut1, out int nPoziceZId, out int nError)
        {
            szMsg = szOut1 = szOut2 = szOut3 = szOut4 = szOut5 = szOut6 = string.Empty;
            dMnozstvi = 0;
            nOut1 = nPoziceZId = nError = 0;
            DataRow[] radky = RadkyHromad(nIDBht, szIdent);
            DataRow pozice;
            switch (nKrok)
            {
                case 1:
                    break;
                case 2:
                    pozice = PoziceNazev(szKod);
                    if (pozice == null) { nError = 102; return null; }
                    nPoziceZId = (int)pozice["ID"];
                    szMsg = "Pozice " + pozice["Nazev"];
                    return null;
                case 3:
                    DataRow zbozi = ZboziEAN(szKod);
                    if (zbozi == null) { nError = 101; return null; }
                    DataRow loto = Sklad.Vsechny("Loto", l => (int)l["ZboziID"] == (int)zbozi["ID"] && (int)l["PoziceID"] == nID)
                        .FirstOrDefault(l => (int)l["Kusy"] > Sklad.Vsechny("Hromad", h => (int)h["LotoID"] == (int)l["ID"]).Length);
                    if (loto == null) { nError = 106; return null; }
                    Sklad.Pridej("Hromad", szIdent, nIDBht, zbozi["ID"], loto["ID"], 0);
                    radky = RadkyHromad(nIDBht, szIdent);
                    break;
                case 4:
                    pozice = PoziceNazev(szKod);
                    if (pozice == null) { nError = 102; return null; }
                    if (radky.Length == 0) { nError = 121; return null; }
                    foreach (DataRow r in radky)
                        r["PoziceDoID"] = pozice["ID"];
                    return null;
                case 5:
                    foreach (DataRow r in Sklad.Vsechny("Hromad", h => (int)h["TerminalID"] == nIDBht))
                        r.Table.Rows.Remove(r);
                    radky = new DataRow[0];
                    break;
                case 7:
                    foreach (DataRow r in radky.Where(h => (int)h["ID"] == nID))
                        r.Table.Rows.Remove(r);
                    return SeznamHromad(nIDBht, szIdent);
                case 6:
                    return SeznamHromad(nIDBht, szIdent);
                case 8:
                case 9:
                    if (radky.Length == 0) { nError = 121; return null; }
                    var lota = radky.GroupBy(h => (int)h["LotoID"]).Select(g => new { Loto = LotoID(g.Key), Kusy = g.Count(), PoziceDo = (int)g.First()["PoziceDoID"] }).ToList();
                    var rezervovana = lota.Where(l => l.Kusy > (int)l.Loto["Kusy"] - (int)l.Loto["Rezervovano"]).ToList();
                    if (nKrok == 8 && rezervovana.Any())
                    {
                        nError = 115;
                        return Seznam(new[] { "ZboziID", "Zbozi", "NaLotech", "KPresunu" }, rezervovana.GroupBy(l => (int)l.Loto["ZboziID"])
                            .Select(g => new object[] { g.Key, ZboziID(g.Key)["Cislo"], g.Sum(l => (int)l.Loto["Kusy"] - (int)l.Loto["Rezervovano"]), g.Sum(l => l.Kusy) }));
                    }
                    foreach (var l in rezervovana)
                        l.Loto["Rezervovano"] = (int)l.Loto["Kusy"] - l.Kusy;
                    foreach (var l in lota)
                        Presun(l.Loto, l.PoziceDo, l.Kusy);
                    foreach (DataRow r in radky)
                        r.Table.Rows.Remove(r);
                    return null;
                default:
                    nError = NeznamyRezim;
                    return null;
            }
            szMsg = "Celkem načteného zboží: " + radky.Length;
            return null;
        }

        /// <summary>The terminal's rows of the move.</summary>
        static DataRow[] RadkyHromad(int nIDBht, string szIdent)
        {
            return Sklad.Vsechny("Hromad", h => (int)h["TerminalID"] == nIDBht && (string)h["Cislo"] == szIdent);
        }

        static DataSet SeznamHromad(int nIDBht, string szIdent)
        {
            return Seznam(new[] { "ID", "Cislo", "Zbozi", "PoziceZ", "PoziceDo" },
                RadkyHromad(nIDBht, szIdent)
                    .Select(h =>
                    {
                        DataRow loto = LotoID((int)h["LotoID"]), cil = PoziceID((int)h["PoziceDoID"]);
                        return new object[] { h["ID"], h["Cislo"], ZboziID((int)h["ZboziID"])["Cislo"], PoziceID((int)loto["PoziceID"])["Nazev"], cil == null ? "" : cil["Nazev"] };
                    }));
        }
    }
}
