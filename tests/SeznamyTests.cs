/*
 * Checks two pickers that receive their rows as a DataSet set by the caller: the listed text, OK
 * with and without a selection, and the returned ID.
 */
using System.Data;
using System.Windows.Forms;
using NUnit.Framework;

namespace DevDlgPridelio.Tests
{
    /// <summary>The pickers FrmSeznamHD and FrmSeznamZbProVydej, given a DataSet by their caller.</summary>
    public class SeznamyTests : DialogTest
    {
        /// <summary>
        /// Builds a one-table DataSet with columns C0, C1 and so on, one column for each value of
        /// the first row.
        /// </summary>
        static DataSet Tabulka(params object[][] radky)
        {
            var ds = new DataSet();
            DataTable t = ds.Tables.Add();
            for (int i = 0; i < radky[0].Length; i++)
                t.Columns.Add("C" + i);
            foreach (object[] r in radky)
                t.Rows.Add(r);
            return ds;
        }

        [Test]
        public void SeznamHDVratiVybranyDokladAbezVyberuZustaneOtevreny()
        {
            var f = Otevri(new FrmSeznamHD { SeznamDH = Tabulka(new object[] { 7, "HD-7", "otevřený" }, new object[] { 9, "HD-9", "uzavřený" }) });
            // Each line shows the second and third values, not the ID in the first.
            Assert.That(Radky(f, "lstHrDoklad"), Is.EqualTo(new[] { "HD-7 otevřený", "HD-9 uzavřený" }));

            // With the selection cleared, OK leaves DialogResult at None; selecting the second row
            // then returns its ID 9.
            Prvek<ListView>(f, "lstHrDoklad").SelectedItems.Clear();
            Klikni(f, "btnOK");
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.None));

            Vyber(f, "lstHrDoklad", 1);
            Klikni(f, "btnOK");
            Assert.That(f.HromadnyDokladID, Is.EqualTo(9));
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.OK));
        }

        [Test]
        public void SeznamZboziUkazeRadkyAOkZavre()
        {
            var f = Otevri(new FrmSeznamZbProVydej { SeznamZboziDs = Tabulka(new object[] { 1, "Z1", 2, 5 }) });
            // Every value of the row appears, separated by spaces.
            Assert.That(Radky(f, "lstSeznamZb"), Is.EqualTo(new[] { "1 Z1 2 5" }));
            Klikni(f, "btnOK");
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.OK));
        }
    }
}
