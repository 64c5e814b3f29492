using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace DevDlgPridelio.Tests
{
    /// <summary>Packing with FrmKompletacePridelio, opened with the host's scanner and service.</summary>
    public class KompletaceTests : DialogTest
    {
        static FrmKompletacePridelio OtevriKompletaci()
        {
            Snimac.EnableBar();
            var f = Otevri(new FrmKompletacePridelio(Snimac, SluzbaHostitele()), nIDTask: 4);
            Fokus(f, "txtCisloZbozi");
            return f;
        }

        /// <summary>
        /// Pieces of the goods in the named box, found through the box's ID in ObalZbozi. A missing
        /// box or line makes the indexer run on null and throw, so the test fails instead of
        /// reading 0.
        /// </summary>
        static int VObalu(string obal, int zboziId)
        {
            int obalId = (int)Radek("Obal", o => (string)o["Cislo"] == obal)["ID"];
            return (int)Radek("ObalZbozi", z => (int)z["ObalID"] == obalId && (int)z["ZboziID"] == zboziId)["Kusy"];
        }

        /// <summary>
        /// Scanning EAN 1001 fills goods Z1 with one piece at 0/2 packed. Scanning BOX1 then packs
        /// that piece without any message and counts it both in ObalZbozi and in the document
        /// line's Nacteno. Konec then closes with OK.
        /// </summary>
        [Test]
        public void ZboziAObalZabaliKusAKonecZavre()
        {
            var f = OtevriKompletaci();
            Skenuj("1001");
            Assert.That(Text(f, "txtCisloZbozi") + "|" + Text(f, "txtPocetKusu"), Is.EqualTo("Z1|1"));
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("Z1 Šroubky\r\nZabaleno 0/2"));
            Skenuj("BOX1");

            Assert.That(Zpravy, Is.Empty);
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("Obal BOX1: 1 ks"));
            Assert.That(VObalu("BOX1", 1), Is.EqualTo(1));
            Assert.That((int)Radek("DokladZbozi", z => (int)z["ZboziID"] == 1)["Nacteno"], Is.EqualTo(1));

            Klikni(f, "btnKonec");
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.OK));
        }

        /// <summary>
        /// Once btnUzavriObal has closed BOX1, a second piece scanned into it is refused, and BOX1
        /// stays at 1 piece. The same piece then goes into BOX2. Each refocus puts the next scan
        /// back into the goods box.
        /// </summary>
        [Test]
        public void UzavrenyObalUzDalsiKusNevezme()
        {
            var f = OtevriKompletaci();
            Skenuj("1001");
            Skenuj("BOX1");
            Klikni(f, "btnUzavriObal");
            Fokus(f, "txtCisloZbozi");
            Skenuj("1001");
            Skenuj("BOX1");
            Fokus(f, "txtCisloZbozi");
            Skenuj("1001");
            Skenuj("BOX2");

            // A single recorded message shows that the goods scans and the packing into BOX2
            // raised none.
            Assert.That(Zpravy, Is.EqualTo(new[] { "Obal je uzavřen." }));
            Assert.That((int)Radek("Obal", o => (string)o["Cislo"] == "BOX1")["Uzavren"], Is.EqualTo(1));
            Assert.That(VObalu("BOX1", 1), Is.EqualTo(1));
            Assert.That(VObalu("BOX2", 1), Is.EqualTo(1));
        }

        /// <summary>
        /// Task 99 is unknown to the service, so the first close shows its error text. The second
        /// close runs with Sklad.Data null, so the service call throws. That throw is shown under
        /// the caption CHYBA SPOJENÍ and does not escape, because TearDown fails on any escaped
        /// exception.
        /// </summary>
        [Test]
        public void UzavreniObaluUkazeChybuSluzbyIVypadekSignalu()
        {
            Snimac.EnableBar();
            var f = Otevri(new FrmKompletacePridelio(Snimac, SluzbaHostitele()), nIDTask: 99);
            Klikni(f, "btnUzavriObal");
            BezSignalu(() => Klikni(f, "btnUzavriObal"));

            Assert.That(Zpravy.First(), Is.EqualTo("Neznámý úkol."));
            Assert.That(Titulky.Last(), Is.EqualTo("CHYBA SPOJENÍ"));
        }

        /// <summary>
        /// Goods 1002 lies outside the task and is refused. Storno then clears goods, pieces and
        /// box together, and Prerusit hides the dialog.
        /// </summary>
        [Test]
        public void ZboziMimoUkolSeOdmitneStornoVycistiAPrerusitZavre()
        {
            var f = OtevriKompletaci();
            Skenuj("1002");
            Assert.That(Zpravy, Is.EqualTo(new[] { "Zboží není k zabalení." }));
            Fokus(f, "txtCisloZbozi");
            Skenuj("1003");
            Klikni(f, "btnStorno");
            Assert.That(Text(f, "txtCisloZbozi") + Text(f, "txtPocetKusu") + Text(f, "txtObal"), Is.Empty);

            Klikni(f, "btnPrerusit");
            Assert.That(f.Visible, Is.False);
        }
    }
}
