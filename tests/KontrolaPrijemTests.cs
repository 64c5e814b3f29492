/*
 * Tests the receipt check dialog FrmKontrolaPrijem on document 3. A box scan comes first, then
 * goods scans counted against the box's expected pieces, then the rejections and the three closing
 * buttons. The closing buttons show in the document's Stav: 1 after Konec, 2 after Prerusit, and 0
 * when the user answers No.
 */
using System.Windows.Forms;
using NUnit.Framework;

namespace DevDlgPridelio.Tests
{
    /// <summary>Receipt check with FrmKontrolaPrijem, opened with the host's scanner and service.</summary>
    public class KontrolaPrijemTests : DialogTest
    {
        /// <summary>
        /// The document's Stav stays 0 while the check is still open, as the test answering No
        /// shows.
        /// </summary>
        static int Stav() { return (int)Radek("Doklad", d => (int)d["ID"] == 3)["Stav"]; }

        /// <summary>
        /// The three host properties make up the first three lines of lblInfo, ahead of the piece
        /// count.
        /// </summary>
        static FrmKontrolaPrijem OtevriPrijem()
        {
            Snimac.EnableBar();
            var f = Otevri(new FrmKontrolaPrijem(Snimac, SluzbaHostitele()) { CisloHR = "HR1", CisloPrijemky = "PRIJ1", CisloZakaznika = "Z-7" }, nIDTask: 3);
            Fokus(f, "tbxCisloObalu");
            return f;
        }

        [Test]
        public void ZboziObaluSeSpocitaAKonecUkonciKontrolu()
        {
            var f = OtevriPrijem();
            Skenuj("OB1");
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("HR1\r\nPRIJ1\r\nZ-7\r\n0/3 ks"));
            Skenuj("1001");
            Skenuj("1002");
            Assert.That(Text(f, "lblInfo"), Does.EndWith("\r\n2/3 ks"));
            // Setting the text directly and pressing btnDalsiZbozi counts the goods without a
            // scan. It adds a second 1001 (Nacteno 2) and brings the box to 3/3.
            Prvek<TextBox>(f, "tbxCisloZbozi").Text = "1001";
            Klikni(f, "btnDalsiZbozi");
            Assert.That(Text(f, "lblInfo"), Does.EndWith("\r\n3/3 ks"));
            Assert.That((int)Radek("ObalZbozi", z => (int)z["ZboziID"] == 1)["Nacteno"], Is.EqualTo(2));

            Klikni(f, "btnKonec");
            // Konec asks a Yes/No question, and the harness answers Yes because the answer queue
            // is empty.
            Assert.That(Zpravy, Is.EqualTo(new[] { "Chcete opravdu skončit?" }));
            Assert.That(Stav(), Is.EqualTo(1));
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.OK));
        }

        /// <summary>
        /// The rejections come in this order: goods before any box, foreign box OB9 (its box is
        /// cleared), goods 1003 not expected in OB1, and a second 1002 over its count. Only the
        /// first 1002 is counted, giving 1/3.
        /// </summary>
        [Test]
        public void ZboziPredObalemCiziObalNeocekavaneZboziAKusNavicSeOdmitnou()
        {
            var f = OtevriPrijem();
            Fokus(f, "tbxCisloZbozi");
            Skenuj("1001");
            Fokus(f, "tbxCisloObalu");
            Skenuj("OB9");
            Assert.That(Text(f, "tbxCisloObalu"), Is.Empty);
            Fokus(f, "tbxCisloObalu");
            Skenuj("OB1");
            Skenuj("1003");
            Fokus(f, "tbxCisloZbozi");
            Skenuj("1002");
            Fokus(f, "tbxCisloZbozi");
            Skenuj("1002");

            Assert.That(Zpravy, Is.EqualTo(new[] { "Naskenujte číslo obalu.", "Obal nepatří k příjemce.", "Zboží se v obalu neočekává.", "Kus navíc, zboží je už načtené." }));
            Assert.That(Text(f, "lblInfo"), Does.EndWith("\r\n1/3 ks"));
        }

        /// <summary>
        /// btnDalsiObal clears both boxes and shows a count with no expected total. Loading OB1
        /// again by Enter shows 1/3, so the earlier scan is kept. The queued No leaves the dialog
        /// open with Stav 0.
        /// </summary>
        [Test]
        public void DalsiObalStornoAKonecSOdpovediNe()
        {
            var f = OtevriPrijem();
            Skenuj("OB1");
            Skenuj("1001");
            Klikni(f, "btnDalsiObal");
            Assert.That(Text(f, "lblInfo"), Does.EndWith("\r\n0 ks"));
            Assert.That(Text(f, "tbxCisloObalu") + Text(f, "tbxCisloZbozi"), Is.Empty);

            Napis(f, "tbxCisloObalu", "OB1");
            Assert.That(Text(f, "lblInfo"), Does.EndWith("\r\n1/3 ks"));
            Klikni(f, "btnStorno");
            Assert.That(Text(f, "tbxCisloObalu"), Is.Empty);

            Odpovedi.Enqueue(DialogResult.No);
            Klikni(f, "btnKonec");
            Assert.That(f.Visible, Is.True);
            Assert.That(Stav(), Is.EqualTo(0));
        }

        /// <summary>
        /// Prerusit alone marks the document Stav 2 and closes with Cancel.
        /// </summary>
        [Test]
        public void PrerusitPreruseKontrolu()
        {
            var f = OtevriPrijem();
            Klikni(f, "btnPrerusit");
            Assert.That(Stav(), Is.EqualTo(2));
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.Cancel));
        }
    }
}
