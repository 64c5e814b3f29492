// Part of the warehouse service replacement: lot exchange (BHT_Zmen_Zbozi_Vyskl_Pridelio).
using System.Data;
using System.Linq;

namespace CallWebServicesProject.CallWebServices
{
    public partial class EANKusService
    {
        /// <summary>The VYMENAPRESUN workflow of FrmVymenaPresun: hands on to the int overload.</summary>
        public DataSet BHT_Zmen_Zbozi_Vyskl_Pridelio(int nIDUser, int nIDBht, int nIDTask, BHT_TYPES nTyp, int nAkce,
            int nIDPresunLoto, int nIDLotoOld, int nIDLotoNew, int nIDPozice, int nIDZbozi, int nIDPresun,
            string szPresun, string szZbozi, string szPozice, string szText1, string szText2, int nInt1,
            string szText3, string szText4, string szText5, int nInt2, int nInt3,
            out string szOut1, out int nOut2, out int nOut3, out string szOut4, out string szOut5, out string szOut6,
            out string szOut7, out string szOut8, out int nOut9, out int nOut10, out int nOut11, out int nOut12,
            out int nOut13, out int nOut14, out int nOut15, out int nOut16, out int nErr)
        {
            szOut1 = szOut4 = szOut5 = szOut6 = szOut7 = szOut8 = string.Empty;
            nOut2 = nOut3 = nOut9 = nOut10 = nOut11 = nOut12 = nOut13 = nOut14 = nOut15 = nOut16 = nErr = 0;
            return BHT_Zmen_Zbozi_Vyskl_Pridelio(nIDUser, nIDBht, nIDTask, (int)nTyp, nAkce, nIDPresunLoto, nIDLotoOld, nIDLotoNew,
                nIDPozice, nIDZbozi, nIDPresun, szPresun, szZbozi, szPozice, szText1, szText2, nInt1, szText3, szText4, szText5,
                nInt2, nInt3, ref szOut1, ref nOut2, ref nOut3, ref szOut4, ref szOut5, ref szOut6, ref szOut7, ref szOut8,
                ref nOut9, ref nOut10, ref nOut11, ref nOut12, ref nOut13, ref nOut14, ref nOut15, ref nOut16, ref nErr);
        }

        /// <summary>
        /// Type/action 2/1: transfer numbered szPresun (info, its ID in output 14). 3/1: the open line of
        /// goods szZbozi in transfer nIDPresun (line, old lot, its position, goods). 5/2: the lots of goods
        /// nIDZbozi holding pieces, other than nIDLotoOld, filtered by szZbozi. 5/3: line nIDPresunLoto
        /// not found. VYMENAPRESUN: start with lot nIDLotoNew, check its goods szZbozi, check its
        /// position szPozice and put it on line nIDPresunLoto. The last output is the error code.
        /// </summary>
        public DataSet BHT_Zmen_Zbozi_Vyskl_Pridelio(int nIDUser, int nIDBht, int nIDTask, int nTyp, int nAkce,
            int nIDPresunLoto, int nIDLotoOld, int nIDLotoNew, int nIDPozice, int nIDZbozi, int nIDPresun,
            string szPresun, string szZbozi, string szPozice, string szText1, string szText2, int nInt1,
            string szText3, string szText4, string szText5, int nInt2, int nInt3,
            ref string szOut1, ref int nOut2, ref int nOut3, ref string szOut4, ref string szOut5, ref string szOut6,
            ref string szOut7, ref string szOut8, ref int nOut9, ref int nOut10, ref int nOut11, ref int nOut12,
            ref int nOut13, ref int nOut14, ref int nOut15, ref int nOut16, ref int nErr)
        {
            nErr = 0;
            DataRow loto = LotoID(nIDLotoNew);
            switch (nTyp * 100 + nAkce)
            {
                case 201:
                    DataRow presun = Sklad.Najdi("Presun", p => (string)p["Cislo"] == szPresun);
                    if (presun == null) { nErr = 112; return null; }
                    szOut1 = "Přesun " + presun["Cislo"] + "\r\n";
                    nOut14 = (int)presun["ID"];
                    return null;
                case 301:
                    DataRow zbozi = ZboziEAN(szZbozi);
                    DataRow radek = zbozi == null ? null
                        : OtevreneRadky(nIDPresun).FirstOrDefault(r => (int)r["ZboziID"] == (int)zbozi["ID"]);
                    if (radek == null) { nErr = 107; return null; }
                    DataRow stare = LotoID((int)radek["LotoID"]);
                    szOut1 = Popis(zbozi) + ", loto " + stare["Cislo"] + " na " + PoziceID((int)stare["PoziceID"])["Nazev"] + "\r\n";
                    szOut8 = (string)stare["Cislo"];
                    nOut9 = (int)radek["ID"];
                    nOut11 = (int)stare["ID"];
                    nOut12 = (int)stare["PoziceID"];
                    nOut13 = (int)zbozi["ID"];
                    return null;
                case 502:
                    return Seznam(new[] { "LotoID", "Zbozi", "Loto", "Pozice", "Kusy" }, Sklad.Vsechny("Loto", l =>
                            (int)l["ZboziID"] == nIDZbozi && (int)l["Kusy"] > 0 && (int)l["ID"] != nIDLotoOld)
                        .Select(l => new object[] { l["ID"], ZboziID(nIDZbozi)["Cislo"], l["Cislo"], PoziceID((int)l["PoziceID"])["Nazev"], l["Kusy"] })
                        .Where(r => ((string)r[2]).Contains(szZbozi) || ((string)r[3]).Contains(szZbozi)));
                case 503:
                    DataRow nenalezena = RadekPresunu(nIDPresunLoto);
                    if (nenalezena == null) { nErr = 107; return null; }
                    nenalezena["Stav"] = 2;
                    return null;
                case (int)BHT_TYPES.VYMENAPRESUN * 100 + (int)VYMENA_PRESUN.VYMENAPRESUN_START_WORKFLOW:
                    if (loto == null) { nErr = 120; return null; }
                    DataRow zboziLota = ZboziID((int)loto["ZboziID"]);
                    szOut1 = "Nové loto " + loto["Cislo"] + "\r\nNačti zboží a pozici lota.";
                    szOut4 = (string)zboziLota["Nazev"];
                    szOut5 = (string)PoziceID((int)loto["PoziceID"])["Nazev"];
                    nOut12 = (int)loto["PoziceID"];
                    return null;
                case (int)BHT_TYPES.VYMENAPRESUN * 100 + (int)VYMENA_PRESUN.VYMENAPRESUN_ZADANI_ZBOZI:
                    if (loto == null) { nErr = 120; return null; }
                    if ((string)ZboziID((int)loto["ZboziID"])["EAN"] != szZbozi) nErr = 110;
                    return null;
                case (int)BHT_TYPES.VYMENAPRESUN * 100 + (int)VYMENA_PRESUN.VYMENAPRESUN_ZADANI_POZICE:
                    if (loto == null) { nErr = 120; return null; }
                    if ((string)PoziceID((int)loto["PoziceID"])["Nazev"] != szPozice) { nErr = 111; return null; }
                    DataRow menena = RadekPresunu(nIDPresunLoto);
                    menena["LotoID"] = loto["ID"];
                    menena["PoziceZID"] = loto["PoziceID"];
                    return null;
                default:
                    nErr = NeznamyRezim;
                    return null;
            }
        }
    }
}
