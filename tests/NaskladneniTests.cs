/*
 * Drives the stocking form through scans, typed text and button clicks, then checks the form's
 * fields, the messages raised and the counts in the test data. Most tests start through
 * NactiZbozi, which opens the form, focuses the goods box and scans an EAN, so the form already
 * shows the proposed count and position. The position-list test sets up the picker's steps with
 * VDialogu before clicking the button that shows the picker.
 */
using System.Linq;
using System.Windows.Forms;
using CallWebServicesProject.CallWebServices;
using NUnit.Framework;

namespace DevDlgPridelio.Tests
{
    /// <summary>Stocking with FrmNaskladneniPridelio and FrmSeznamPozic.</summary>
    public class NaskladneniTests : DialogTest
    {
        /// <summary>
        /// Pieces of the goods still waiting to be stocked, read from the Nakup row with that
        /// ZboziID; the tests expect 5 for goods 1 before stocking and 0 after.
        /// </summary>
        static int Ceka(int zboziId) { return (int)Radek("Nakup", n => (int)n["ZboziID"] == zboziId)["Kusy"]; }

        /// <summary>
        /// Focus goes to tbxCisloZbozi first so that the scanned EAN is read as goods rather than
        /// as a position.
        /// </summary>
        FrmNaskladneniPridelio NactiZbozi(string ean)
        {
            var f = Otevri(new FrmNaskladneniPridelio());
            Fokus(f, "tbxCisloZbozi");
            Skenuj(ean);
            return f;
        }

        [Test]
        public void NaskenovaneZboziSeNaskladniNaNavrzenouPozici()
        {
            var f = NactiZbozi("1001");
            Assert.That(Text(f, "tbxPocetKs"), Is.EqualTo("5"));
            Assert.That(Text(f, "tbxPozice"), Is.EqualTo("A1"));
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("Z1 Šroubky"));

            Fokus(f, "tbxPozice");
            Skenuj("A1");

            Assert.That(Zpravy, Is.Empty);
            // Goods 1 holds 10 pieces on position 1 before stocking, as the rejection test
            // confirms, so stocking the 5 pending pieces gives 15 and leaves 0 waiting. In these
            // tests the second argument follows the list order A1=1, A2=2, B1=3, B2=4.
            Assert.That(Kusy(1, 1), Is.EqualTo(15));
            Assert.That(Ceka(1), Is.EqualTo(0));
            // An empty goods box shows that the form has been reset for the next item.
            Assert.That(Text(f, "tbxCisloZbozi"), Is.Empty);
        }

        [Test]
        public void ZboziBezZasobyDostanePrazdnouPoziciANeznameZboziChybu()
        {
            var f = NactiZbozi("1003");
            // Goods 1003 has no stock, so the form proposes B1 rather than A1, where goods 1
            // already lies.
            Assert.That(Text(f, "tbxPozice"), Is.EqualTo("B1"));

            Fokus(f, "tbxCisloZbozi");
            Skenuj("9999");
            // An unknown EAN raises exactly one message and leaves the count box empty.
            Assert.That(Zpravy, Is.EqualTo(new[] { "Neznámé zboží." }));
            Assert.That(Text(f, "tbxPocetKs"), Is.Empty);
        }

        [Test]
        public void PoziceJinaNezVPoliSeOdmitneANicSeNenaskladni()
        {
            var f = NactiZbozi("1001");
            Fokus(f, "tbxPozice");
            // A2 differs from the A1 shown in tbxPozice, so the scan is refused, nothing lands on
            // A2 and all 5 pieces stay pending.
            Skenuj("A2");

            Assert.That(Zpravy, Is.EqualTo(new[] { "Špatná pozice!" }));
            Assert.That(Kusy(1, 2), Is.EqualTo(0));
            Assert.That(Ceka(1), Is.EqualTo(5));
        }

        [Test]
        public void PoziceVybranaZeSeznamuSeNaskladni()
        {
            var f = NactiZbozi("1001");
            // The picker's steps are set up before btnPozice is clicked. Index 3 is B2, the fourth
            // listed position, which is why the check below reads Kusy(1, 4).
            VDialogu<FrmSeznamPozic>(s =>
            {
                Assert.That(Radky(s, "lstPozice"), Is.EqualTo(new[] { "A1 10", "A2 0", "B1 0", "B2 0" }));
                Vyber(s, "lstPozice", 3);
                Klikni(s, "btnOK");
            });
            Klikni(f, "btnPozice");
            Assert.That(Text(f, "tbxPozice"), Is.EqualTo("B2"));

            Fokus(f, "tbxPozice");
            Skenuj("B2");
            Assert.That(Kusy(1, 4), Is.EqualTo(5));
        }

        [Test]
        public void PrilisMnohoNeboZaporneKusyANeznamaPoziceSeOdmitnou()
        {
            var f = NactiZbozi("1001");
            // There are three refused attempts: 6 exceeds the 5 pending pieces, -3 is negative,
            // and X9 is not a known position. Each attempt adds one message in that order, and
            // none of them changes the counts.
            Prvek<TextBox>(f, "tbxPocetKs").Text = "6";
            Fokus(f, "tbxPozice");
            Skenuj("A1");
            Prvek<TextBox>(f, "tbxPocetKs").Text = "-3";
            Fokus(f, "tbxPozice");
            Skenuj("A1");
            Prvek<TextBox>(f, "tbxPocetKs").Text = "5";
            // tbxPozice is also set to X9 so that the scan matches the field and fails on the
            // unknown position, not on a mismatch.
            Prvek<TextBox>(f, "tbxPozice").Text = "X9";
            Fokus(f, "tbxPozice");
            Skenuj("X9");

            Assert.That(Zpravy, Is.EqualTo(new[] { "Tolik kusů nečeká na naskladnění.", "Tolik kusů nečeká na naskladnění.", "Neznámá pozice." }));
            Assert.That(Ceka(1), Is.EqualTo(5));
            Assert.That(Kusy(1, 1), Is.EqualTo(10));
        }

        [Test]
        public void NactiZboziSNapsanymKodemDelaCoSkenAPrazdnePoleNic()
        {
            var f = Otevri(new FrmNaskladneniPridelio());
            // With the goods box empty, btnZbozi loads nothing, and the final check of Zpravy
            // shows that it raised no message either.
            Klikni(f, "btnZbozi");
            Assert.That(Text(f, "tbxPocetKs"), Is.Empty);

            Prvek<TextBox>(f, "tbxCisloZbozi").Text = "1001";
            Klikni(f, "btnZbozi");
            Assert.That(Text(f, "tbxPocetKs"), Is.EqualTo("5"));
            Assert.That(Text(f, "tbxPozice"), Is.EqualTo("A1"));
            Assert.That(Zpravy, Is.Empty);
        }

        [Test]
        public void StornoVycistiFormularAPrerusitHoZavre()
        {
            var f = NactiZbozi("1001");
            // btnStorno empties all four fields and puts focus back in the goods box.
            Klikni(f, "btnStorno");
            Assert.That(new[] { "tbxCisloZbozi", "tbxPocetKs", "tbxPozice", "lblInfo" }.Select(n => Text(f, n)), Is.All.Empty);
            Assert.That(Prvek<TextBox>(f, "tbxCisloZbozi").Focused, Is.True);

            // btnPrerusit hides the form without stocking, so all 5 pieces stay pending.
            Klikni(f, "btnPrerusit");
            Assert.That(f.Visible, Is.False);
            Assert.That(Ceka(1), Is.EqualTo(5));
        }
    }
}
