/*
 * Drives carton checks: FrmCisloDokladu, opened with nTyp 2, takes a document number by scan or by
 * typed text with Enter and opens FrmKontrolaPrirazeniPridelio for that document. In the check
 * dialog, a label scan is followed by a packing scan. The tests expect one message each for a
 * packing EAN equal to the label, a wrong packing EAN, and a carton of another document. butKonec
 * leaves the document at Stav 1 and btnPrerusit at Stav 2, and in both cases the number dialog
 * closes with OK.
 */
using System.Windows.Forms;
using NUnit.Framework;

namespace DevDlgPridelio.Tests
{
    /// <summary>Carton assignment with FrmCisloDokladu (nTyp 2) and FrmKontrolaPrirazeniPridelio.</summary>
    public class PrirazeniTests : DialogTest
    {
        /// <summary>
        /// Stav of the Doklad row with the given ID.
        /// </summary>
        static int Stav(int dokladId) { return (int)Radek("Doklad", d => (int)d["ID"] == dokladId)["Stav"]; }

        /// <summary>
        /// Zkontrolovano of the Karton row with the given EAN.
        /// </summary>
        static int Zkontrolovano(string karton) { return (int)Radek("Karton", k => (string)k["EAN"] == karton)["Zkontrolovano"]; }

        FrmCisloDokladu OtevriDoklad()
        {
            var f = Otevri(new FrmCisloDokladu(), nTyp: 2);
            // Focus in txtCisloDokladu makes the next scan the document number.
            Fokus(f, "txtCisloDokladu");
            return f;
        }

        [Test]
        public void KartonyDokladuSeZkontrolujiAKonecUkonciUkol()
        {
            string info = null, poKartonu = null, poShode = null, poNeshode = null;
            var f = OtevriDoklad();
            // The check dialog's steps are set up before D1 is scanned below.
            VDialogu<FrmKontrolaPrirazeniPridelio>(k =>
            {
                info = Text(k, "lblInfo");
                Fokus(k, "txtEANStitek");
                Skenuj("K1");
                // The label scan alone raises the count from 0/2 to 1/2. A packing EAN equal to
                // the label clears both boxes with a message, while a different EAN clears only
                // the packing box.
                poKartonu = Text(k, "lblInfo");
                Skenuj("K1");
                poShode = Text(k, "txtEANStitek") + "|" + Text(k, "txtEANBaleni");
                Fokus(k, "txtEANStitek");
                Skenuj("K2");
                Skenuj("X");
                poNeshode = Text(k, "txtEANStitek") + "|" + Text(k, "txtEANBaleni");
                Klikni(k, "butKonec");
            });
            Skenuj("D1");

            Assert.That(info, Is.EqualTo("Doklad D1\r\nKartony: 0/2"));
            Assert.That(poKartonu, Is.EqualTo("Doklad D1\r\nKartony: 1/2"));
            Assert.That(poShode, Is.EqualTo("|"));
            Assert.That(poNeshode, Is.EqualTo("K2|"));
            Assert.That(Zpravy, Is.EqualTo(new[] { "EAN kartonu a EAN Packing listu jsou shodné – vlož packing list", "EAN nesouhlasí" }));
            Assert.That(Stav(1), Is.EqualTo(1));
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.OK));
        }

        [Test]
        public void NeznamyDokladZobraziChybuADialogZustane()
        {
            var f = OtevriDoklad();
            // An unknown document gives one message, keeps the dialog open and empties the number
            // box for the next try.
            Skenuj("D9");
            Assert.That(Zpravy, Is.EqualTo(new[] { "Neznámý doklad." }));
            Assert.That(f.Visible, Is.True);
            Assert.That(Text(f, "txtCisloDokladu"), Is.Empty);
        }

        [Test]
        public void NapsaneCisloSEnterDelaCoSkenAPrazdnePoleNic()
        {
            bool otevreno = false;
            var f = OtevriDoklad();
            // Enter on an empty box does nothing. Enter after D2, a document with one carton,
            // opens the check dialog just as a scan would.
            Napis(f, "txtCisloDokladu", "");
            Assert.That(f.Visible, Is.True);

            VDialogu<FrmKontrolaPrirazeniPridelio>(k => { otevreno = Text(k, "lblInfo") == "Doklad D2\r\nKartony: 0/1"; Klikni(k, "butKonec"); });
            Napis(f, "txtCisloDokladu", "D2");
            Assert.That(otevreno, Is.True);
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.OK));
        }

        [Test]
        public void PoVypadkuSignaluPoEnteruCteckaDalCte()
        {
            bool otevreno = false;
            var f = OtevriDoklad();
            // After the connection error the test scans D2 normally, to show that the number box
            // still accepts scans.
            BezSignalu(() => Napis(f, "txtCisloDokladu", "D1"));
            Assert.That(Titulky, Does.Contain("CHYBA SPOJENÍ"));

            VDialogu<FrmKontrolaPrirazeniPridelio>(k => { otevreno = true; Klikni(k, "butKonec"); });
            Fokus(f, "txtCisloDokladu");
            Skenuj("D2");
            Assert.That(otevreno, Is.True);
        }

        [Test]
        public void KartonJinehoDokladuSeOdmitneAPrerusitPreruseUkol()
        {
            string boxy = null;
            var f = OtevriDoklad();
            VDialogu<FrmKontrolaPrirazeniPridelio>(k =>
            {
                Fokus(k, "txtEANStitek");
                // K3 belongs to another document, so it is refused, both boxes are cleared and its
                // Zkontrolovano stays 0.
                Skenuj("K3");
                boxy = Text(k, "txtEANStitek") + "|" + Text(k, "txtEANBaleni");
                Klikni(k, "btnPrerusit");
            });
            Skenuj("D1");

            Assert.That(Zpravy, Is.EqualTo(new[] { "Karton nepatří k dokladu." }));
            Assert.That(boxy, Is.EqualTo("|"));
            Assert.That(Zkontrolovano("K3"), Is.EqualTo(0));
            Assert.That(Stav(1), Is.EqualTo(2));
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.OK));
        }
    }
}
