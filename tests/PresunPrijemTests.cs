/*
 * Drives receiving a transfer: FrmFirmaPridelio, opened with nTyp 1, lists firms, and choosing a
 * firm and confirming opens FrmPresunPrijem. Each test supplies that form's steps through VDialogu
 * or the Prijem helper. In the receiving form, a goods scan loads the matching transfer row, the
 * source scan must match that row, and the target scan moves the pieces and sets the row's Stav to
 * 1. The tests also cover the transfer list with a row held by another reader, answered through
 * the queued Odpovedi, plus the position picker, the new-position button, and releasing rows with
 * btnDalsiZbozi and btnPrerusit.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CallWebServicesProject.CallWebServices;
using NUnit.Framework;

namespace DevDlgPridelio.Tests
{
    /// <summary>Receiving a transfer with FrmFirmaPridelio (nTyp 1), FrmPresunPrijem, FrmSeznamPresunu and FrmSeznamPozic.</summary>
    public class PresunPrijemTests : DialogTest
    {
        /// <summary>
        /// Focuses the goods box before running the supplied steps, so their first scan is read as
        /// goods.
        /// </summary>
        FrmFirmaPridelio Prijem(Action<FrmPresunPrijem> kroky)
        {
            return OtevriPresun<FrmPresunPrijem>(1, p => { Fokus(p, "tbxCisloZbozi"); kroky(p); });
        }

        [Test]
        public void NaskenovanyRadekSePresuneNaCilovouPozici()
        {
            string[] firmy = null;
            string nacteno = null, info = null, poPresunu = null;
            // The firm list is read right after opening. The receiving steps are set up before the
            // firm is chosen and confirmed, because confirming is what opens the receiving form.
            var f = Otevri(new FrmFirmaPridelio(), nTyp: 1);
            firmy = Radky(f, "lstFirma");
            VDialogu<FrmPresunPrijem>(p =>
            {
                Fokus(p, "tbxCisloZbozi");
                Skenuj("1001");
                // The snapshot is compared as four fields joined by '|': after the 1001 scan it is
                // 1001|4|A1|B1, and after the target scan all four fields are empty.
                nacteno = Formular(p);
                info = Text(p, "lblInfo");
                Skenuj("A1");
                Skenuj("B1");
                poPresunu = Formular(p);
                Klikni(p, "btnPrerusit");
            });
            Vyber(f, "lstFirma", 0);
            Klikni(f, "btnOK");

            Assert.That(firmy, Is.EqualTo(new[] { "1 Firma A PR1 1" }));
            Assert.That(nacteno, Is.EqualTo("1001|4|A1|B1"));
            Assert.That(info, Is.EqualTo("Z1 Šroubky"));
            Assert.That(poPresunu, Is.EqualTo("|||"));
            Assert.That(Zpravy, Is.Empty);
            // Row 1 moves 4 pieces of goods 1 from A1 to B1: position 1 goes from 10 to 6 and
            // position 3 receives 4.
            Assert.That(Kusy(1, 1), Is.EqualTo(6));
            Assert.That(Kusy(1, 3), Is.EqualTo(4));
            Assert.That((int)RadekPresunu(1)["Stav"], Is.EqualTo(1));
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.OK));
        }

        [Test]
        public void CiziZboziASpatnaZdrojovaPoziceSeOdmitnou()
        {
            Prijem(p =>
            {
                // 1003 is not in the transfer, and A2 is not row 1's source A1, so both scans are
                // refused and nothing moves. The refocus keeps the next scan in the goods box.
                Skenuj("1003");
                Fokus(p, "tbxCisloZbozi");
                Skenuj("1001");
                Skenuj("A2");
                Skenuj("B1");
            });
            Assert.That(Zpravy, Is.EqualTo(new[] { "Zboží není v přesunu.", "Špatná pozice!" }));
            Assert.That(Kusy(1, 1), Is.EqualTo(10));
            Assert.That((int)RadekPresunu(1)["Stav"], Is.EqualTo(0));
        }

        [Test]
        public void SeznamNabidneRadkyARadekJineCteckyPrevezmeAzPoSouhlasu()
        {
            string[] radky = null;
            string nacteno = null;
            // Two answers are queued for the two take-over prompts. The first OK is answered No,
            // which leaves the list open; the second is answered Yes, which takes row 2 over.
            Odpovedi.Enqueue(DialogResult.No);
            Odpovedi.Enqueue(DialogResult.Yes);
            Prijem(p =>
            {
                VDialogu<FrmSeznamPresunu>(s =>
                {
                    radky = Radky(s, "lstSeznamPr");
                    Vyber(s, "lstSeznamPr", 1);
                    Klikni(s, "btnOK");
                    Klikni(s, "btnOK");
                });
                Klikni(p, "btnSeznam");
                nacteno = Formular(p);
            });
            Assert.That(radky, Is.EqualTo(new[] { "1 Z1 4 A1 B1  0", "2 Z2 2 A2 B2 BHT 2 2", "3 Z4 3 B2 A1  0" }));
            Assert.That(Zpravy, Is.EqualTo(new[] { "Přesun je zpracovávan jinou čtečkou! Chcete ho převzít?", "Přesun je zpracovávan jinou čtečkou! Chcete ho převzít?" }));
            Assert.That(nacteno, Is.EqualTo("Z2|2|A2|B2"));
            // Taking the row over changes row 2's TerminalID from 2 to 1.
            Assert.That((int)RadekPresunu(2)["TerminalID"], Is.EqualTo(1));
        }

        [Test]
        public void PoziceZeSeznamuJeCilemPresunu()
        {
            string[] pozice = null;
            Prijem(p =>
            {
                Skenuj("1001");
                // Index 3 picks B2, the fourth listed position, as the row's target, so the later
                // B2 scan is accepted and position 4 receives the 4 pieces.
                VDialogu<FrmSeznamPozic>(s => { pozice = Radky(s, "lstPozice"); Vyber(s, "lstPozice", 3); Klikni(s, "btnOK"); });
                Klikni(p, "btnSeznamPozic");
                Fokus(p, "tbxPoziceZ");
                Skenuj("A1");
                Skenuj("B2");
            });
            Assert.That(pozice, Is.EqualTo(new[] { "A1 10", "A2 0", "B1 0", "B2 0" }));
            Assert.That(Kusy(1, 4), Is.EqualTo(4));
            Assert.That((int)RadekPresunu(1)["Stav"], Is.EqualTo(1));
        }

        [Test]
        public void NovaPoziceSeStaneCilemRadku()
        {
            Prijem(p =>
            {
                Skenuj("1001");
                Skenuj("A1");
                // After btnNovaPozice, the scanned A2 replaces the row's target: the 4 pieces go
                // there and PoziceDoID becomes 2.
                Klikni(p, "btnNovaPozice");
                Skenuj("A2");
            });
            Assert.That(Kusy(1, 2), Is.EqualTo(4));
            Assert.That((int)RadekPresunu(1)["PoziceDoID"], Is.EqualTo(2));
            Assert.That((int)RadekPresunu(1)["Stav"], Is.EqualTo(1));
        }

        [Test]
        public void DalsiZboziZrusiNovouPozici()
        {
            Prijem(p =>
            {
                Skenuj("1001");
                Skenuj("A1");
                Klikni(p, "btnNovaPozice");
                // btnDalsiZbozi drops the pending new position. After the row is loaded again, A2
                // is refused against the target B1 and Stav stays 0.
                Klikni(p, "btnDalsiZbozi");
                Skenuj("1001");
                Skenuj("A1");
                Skenuj("A2");
            });
            Assert.That(Zpravy, Is.EqualTo(new[] { "Špatná pozice!" }));
            Assert.That(Kusy(1, 2), Is.EqualTo(0));
            Assert.That((int)RadekPresunu(1)["Stav"], Is.EqualTo(0));
        }

        [Test]
        public void VlastniRadekSeVybereAOdmitnutyNeprevezme()
        {
            DialogResult poOdmitnuti = DialogResult.Cancel, poVlastnim = DialogResult.None;
            string nacteno = null;
            // Selecting row 0 together with row 1 makes OK ask about the other reader's row; the
            // single queued No keeps the list open with DialogResult None. Selecting row 0 alone
            // then closes the list with OK without asking.
            Odpovedi.Enqueue(DialogResult.No);
            Prijem(p =>
            {
                Skenuj("1001");
                VDialogu<FrmSeznamPresunu>(s =>
                {
                    Vyber(s, "lstSeznamPr", 0);
                    Prvek<ListView>(s, "lstSeznamPr").Items[1].Selected = true;
                    Klikni(s, "btnOK");
                    poOdmitnuti = s.DialogResult;
                    Vyber(s, "lstSeznamPr", 0);
                    Klikni(s, "btnOK");
                    poVlastnim = s.DialogResult;
                    // Closes the list if OK left it open, so the remaining steps can run.
                    if (s.DialogResult == DialogResult.None)
                        s.Close();
                });
                Klikni(p, "btnSeznam");
                nacteno = Formular(p);
            });
            Assert.That(poOdmitnuti, Is.EqualTo(DialogResult.None));
            Assert.That(poVlastnim, Is.EqualTo(DialogResult.OK));
            Assert.That(nacteno, Is.EqualTo("Z1|4|A1|B1"));
            // Row 2 still has TerminalID 2, so the refused row was not taken over.
            Assert.That((int)RadekPresunu(2)["TerminalID"], Is.EqualTo(2));
        }

        [Test]
        public void DalsiZboziUvolniRadekAPrerusitUvolniAZavre()
        {
            string poDalsim = null;
            int drzitel = -1;
            DialogResult vysledek = DialogResult.None;
            Prijem(p =>
            {
                Skenuj("1001");
                // btnDalsiZbozi clears the form and sets row 1's TerminalID back to 0. The 1004
                // scan then loads another row, and btnPrerusit closes with Cancel, leaving row 3
                // at 0 while the other reader's row 2 keeps 2.
                Klikni(p, "btnDalsiZbozi");
                poDalsim = Formular(p);
                drzitel = (int)RadekPresunu(1)["TerminalID"];
                Fokus(p, "tbxCisloZbozi");
                Skenuj("1004");
                Klikni(p, "btnPrerusit");
                vysledek = p.DialogResult;
            });
            Assert.That(poDalsim, Is.EqualTo("|||"));
            Assert.That(drzitel, Is.EqualTo(0));
            Assert.That((int)RadekPresunu(3)["TerminalID"], Is.EqualTo(0));
            Assert.That((int)RadekPresunu(2)["TerminalID"], Is.EqualTo(2));
            Assert.That(vysledek, Is.EqualTo(DialogResult.Cancel));
        }
    }
}
