/*
 * Drives issuing a transfer: each test passes its steps for FrmPresunVydej to OtevriPresun with 2,
 * and that form shows the current row and how many rows are left. The static Vydej overload
 * focuses the source box, then scans source, goods and target in the order a user does. The tests
 * check that mismatched scans move nothing, that skipped rows come back while rows marked not
 * found do not, that a picked position becomes the row's source, and that each button reports a
 * connection error when the signal is gone.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CallWebServicesProject.CallWebServices;
using NUnit.Framework;

namespace DevDlgPridelio.Tests
{
    /// <summary>Issuing a transfer with FrmFirmaPridelio (nTyp 2), FrmPresunVydej and FrmSeznamPozicProPresunVydej.</summary>
    public class PresunVydejTests : DialogTest
    {
        FrmFirmaPridelio Vydej(Action<FrmPresunVydej> kroky) { return OtevriPresun(2, kroky); }

        /// <summary>Source, goods and target scanned as the user does.</summary>
        static void Vydej(Form p, string zdroj, string ean, string cil)
        {
            // Focus on tbxPoziceZ makes the first scan the source; the goods and target scans
            // follow without refocusing.
            Fokus(p, "tbxPoziceZ");
            Skenuj(zdroj);
            Skenuj(ean);
            Skenuj(cil);
        }

        [Test]
        public void RadekSeVydaADialogNactiDalsi()
        {
            string prvni = null, info = null, dalsi = null;
            var f = Vydej(p =>
            {
                prvni = Formular(p);
                info = Text(p, "lblInfo");
                // The form opens on row 1 (Z1, 4 pieces, A1 to B1) with 3 rows left. Issuing it
                // takes A1 from 10 to 6, gives B1 4 and sets Stav to 1, and the form then moves to
                // row 3 with 2 rows left.
                Vydej(p, "A1", "1001", "B1");
                dalsi = Formular(p) + " " + Text(p, "lblInfo");
            });

            Assert.That(prvni, Is.EqualTo("Z1|4|A1|B1"));
            Assert.That(info, Is.EqualTo("Zbývá řádků: 3"));
            Assert.That(Zpravy, Is.Empty);
            Assert.That(Kusy(1, 1), Is.EqualTo(6));
            Assert.That(Kusy(1, 3), Is.EqualTo(4));
            Assert.That((int)RadekPresunu(1)["Stav"], Is.EqualTo(1));
            Assert.That(dalsi, Is.EqualTo("Z4|3|B2|A1 Zbývá řádků: 2"));
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.OK));
        }

        [Test]
        public void SpatnaPoziceASpatneZboziNicNepresunou()
        {
            bool zboziPoSpatnemZdroji = true;
            Vydej(p =>
            {
                // A2 is not row 1's source, so focus does not move to the goods box. 1002 is not
                // row 1's goods and B2 is not its target, which gives three messages and no move.
                Fokus(p, "tbxPoziceZ");
                Skenuj("A2");
                zboziPoSpatnemZdroji = Prvek<TextBox>(p, "tbxCisloZbozi").Focused;
                Fokus(p, "tbxCisloZbozi");
                Skenuj("1002");
                Fokus(p, "tbxPoziceDo");
                Skenuj("B2");
            });
            Assert.That(zboziPoSpatnemZdroji, Is.False);
            Assert.That(Zpravy, Is.EqualTo(new[] { "Špatná pozice!", "Zboží nesouhlasí.", "Špatná pozice!" }));
            Assert.That(Kusy(1, 1), Is.EqualTo(10));
            Assert.That((int)RadekPresunu(1)["Stav"], Is.EqualTo(0));
        }

        [Test]
        public void DalsiZboziPreskociRadekKteryPakPrijdeZnovuAPrerusitUvolniRadky()
        {
            string[] radky = new string[3];
            DialogResult vysledek = DialogResult.None;
            Vydej(p =>
            {
                // The first btnDalsiZbozi skips row 1 and sets its TerminalID back to 0. After row
                // 3 is skipped too, row 1 comes back, while row 2, held with TerminalID 2, is not
                // offered.
                Klikni(p, "btnDalsiZbozi");
                radky[0] = Formular(p);
                radky[1] = ((int)RadekPresunu(1)["TerminalID"]).ToString();
                Klikni(p, "btnDalsiZbozi");
                radky[2] = Formular(p);
                Klikni(p, "btnPrerusit");
                vysledek = p.DialogResult;
            });
            Assert.That(radky, Is.EqualTo(new[] { "Z4|3|B2|A1", "0", "Z1|4|A1|B1" }));
            Assert.That((int)RadekPresunu(1)["TerminalID"], Is.EqualTo(0));
            Assert.That((int)RadekPresunu(2)["TerminalID"], Is.EqualTo(2));
            Assert.That(vysledek, Is.EqualTo(DialogResult.Cancel));
        }

        [Test]
        public void BezSignaluTlacitkaUkazouChybuSpojeni()
        {
            // All three clicks run inside BezSignalu; each is expected to add one CHYBA SPOJENÍ
            // title, and row 1 stays at Stav 0.
            Vydej(p => BezSignalu(() =>
            {
                Klikni(p, "btnNenalezeno");
                Klikni(p, "btnDalsiZbozi");
                Klikni(p, "btnPrerusit");
            }));
            Assert.That(Titulky.Count(t => t == "CHYBA SPOJENÍ"), Is.EqualTo(3));
            Assert.That((int)RadekPresunu(1)["Stav"], Is.EqualTo(0));
        }

        [Test]
        public void NenalezenyRadekUzNeprijde()
        {
            string[] radky = new string[2];
            Vydej(p =>
            {
                // btnNenalezeno sets row 1's Stav to 2 and shows row 3. Skipping row 3 then shows
                // row 3 again, because row 1 is no longer offered.
                Klikni(p, "btnNenalezeno");
                radky[0] = Formular(p);
                Klikni(p, "btnDalsiZbozi");
                radky[1] = Formular(p);
            });
            Assert.That((int)RadekPresunu(1)["Stav"], Is.EqualTo(2));
            Assert.That(radky, Is.EqualTo(new[] { "Z4|3|B2|A1", "Z4|3|B2|A1" }));
        }

        [Test]
        public void PoziceZeSeznamuSeStaneZdrojem()
        {
            string[] pozice = null;
            string formular = null;
            Vydej(p =>
            {
                Klikni(p, "btnDalsiZbozi");
                // The picker lists A2 and B2 for row 3's goods. Choosing A2 makes it row 3's
                // source (PoziceZID 2), but issuing from there is refused because A2 has no free
                // piece.
                VDialogu<FrmSeznamPozicProPresunVydej>(s => { pozice = Radky(s, "lstPozice"); Vyber(s, "lstPozice", 0); Klikni(s, "btnOK"); });
                Klikni(p, "btnSeznamPozic");
                formular = Formular(p);
                Vydej(p, "A2", "1004", "A1");
            });
            Assert.That(pozice, Is.EqualTo(new[] { "A2 2", "B2 3" }));
            Assert.That(formular, Is.EqualTo("Z4|3|A2|A1"));
            Assert.That((int)RadekPresunu(3)["PoziceZID"], Is.EqualTo(2));
            Assert.That(Zpravy, Is.EqualTo(new[] { "Na pozici není volný kus zboží." }));
        }

        [Test]
        public void PoPoslednimRadkuNeniCoVydat()
        {
            Vydej(p =>
            {
                // Once rows 1 and 3 are issued, the next scan reports that there is nothing left
                // to issue, and goods 4 ends with 3 pieces on position 1.
                Vydej(p, "A1", "1001", "B1");
                Vydej(p, "B2", "1004", "A1");
            });
            Assert.That(Zpravy, Is.EqualTo(new[] { "Není co vydat." }));
            Assert.That(Kusy(4, 1), Is.EqualTo(3));
        }
    }
}
