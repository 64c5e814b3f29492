// Part of the warehouse service replacement: carton assignment (BHT_Prirazeni_Pridelio).
using System.Data;
using System.Linq;

namespace CallWebServicesProject.CallWebServices
{
    public partial class EANKusService
    {
        /// <summary>
        /// Action 1: the document numbered szKod becomes the task. Action 2: the carton labelled szKod
        /// of the task's document is checked. Action 3 ends the task, action 4 interrupts it.
        /// Returns the error code.
        /// </summary>
        public int BHT_Prirazeni_Pridelio(int nIDUser, int nIDBht, int nIDTask, string szStitek, string szText, string szKod,
            int nAkce, int nTyp, ref string szInfo, ref string szText1, ref string szText2, ref int? nIDTaskOut)
        {
            DataRow doklad = nAkce == 1
                ? Sklad.Najdi("Doklad", d => (string)d["Cislo"] == szKod)
                : DokladID(nIDTask);
            if (doklad == null)
                return nAkce == 1 ? 104 : 119;
            int dokladId = (int)doklad["ID"];
            switch (nAkce)
            {
                case 1:
                    nIDTaskOut = dokladId;
                    break;
                case 2:
                    DataRow karton = Sklad.Najdi("Karton", k => (int)k["DokladID"] == dokladId && (string)k["EAN"] == szKod);
                    if (karton == null)
                        return 105;
                    karton["Zkontrolovano"] = 1;
                    break;
                case 3:
                case 4:
                    doklad["Stav"] = nAkce == 3 ? 1 : 2;
                    return 0;
                default:
                    return NeznamyRezim;
            }
            DataRow[] kartony = Sklad.Vsechny("Karton", k => (int)k["DokladID"] == dokladId);
            szInfo = "Doklad " + doklad["Cislo"] + "\r\nKartony: " + kartony.Count(k => (int)k["Zkontrolovano"] == 1) + "/" + kartony.Length;
            return 0;
        }
    }
}
