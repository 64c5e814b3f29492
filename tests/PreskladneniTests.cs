/*
 * Drives a bulk move: the move ID P1, a source position, goods scanned one piece at a time and a
 * target position. It then checks the running count in lblInfo, the stock per goods and position,
 * and the state the form is left in. Nacti performs this scanning sequence; passing null as the
 * target stops before the target so that a test can inspect the form or continue by hand. Other
 * tests open the overview and error dialogs through VDialogu, set Sklad.Data to null to provoke a
 * connection error, or clear the Hromad rows before confirming.
 */
using System.Linq;
using System.Windows.Forms;
using CallWebServicesProject.CallWebServices;
using NUnit.Framework;

namespace DevDlgPridelio.Tests
{
    /// <summary>Bulk move with FrmPreskladneni, FrmPrehledZbozi and FrmErrorPresun.</summary>
    public class PreskladneniTests : DialogTest
    {
        /// <summary>Move P1: source position, the goods scanned one piece at a time, then the target.</summary>
        FrmPreskladneni Nacti(string zdroj, string cil, params string[] zbozi)
        {
            var f = Otevri(new FrmPreskladneni());
            Fokus(f, "tbxIDPresun");
            Skenuj("P1");
            Skenuj(zdroj);
            foreach (string ean in zbozi)
                Skenuj(ean);
            // A null target leaves the form at goods scanning, so the caller can scan more goods
            // or open the overview.
            if (cil != null)
            {
                // An empty entry in the goods box ends goods scanning, so the next scan is read as
                // the target position.
                Napis(f, "tbxZbozi", "");
                Skenuj(cil);
            }
            return f;
        }

        [Test]
        public void NaskenovaneZboziSePresuneNaCilovouPozici()
        {
            var f = Nacti("A1", null, "1001", "1001");
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("Celkem načteného zboží: 2"));
            Napis(f, "tbxZbozi", "");
            Skenuj("B1");
            Klikni(f, "btnPresun");

            Assert.That(Zpravy, Is.Empty);
            // Two pieces move from A1 to B1: goods 1 drops from 10 to 8 on position 1 and reaches
            // 2 on position 3.
            Assert.That(Kusy(1, 1), Is.EqualTo(8));
            Assert.That(Kusy(1, 3), Is.EqualTo(2));
            // After the move the counter loses its number, and the move ID box is empty and
            // editable again for the next move.
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("Celkem načteného zboží:"));
            Assert.That(Text(f, "tbxIDPresun"), Is.Empty);
            Assert.That(Prvek<TextBox>(f, "tbxIDPresun").Enabled, Is.True);
            Assert.That(Prvek<TextBox>(f, "tbxIDPresun").ReadOnly, Is.False);
        }

        [Test]
        public void NeznamaPoziceAZboziBezKusuNaPoziciSeOdmitnou()
        {
            // X9 is refused and leaves the source box empty. After refocusing, A1 is accepted as
            // the source. 1002 has no free piece there, so only the two 1001 scans count.
            var f = Nacti("X9", null);
            Assert.That(Text(f, "tbxPoziceZ"), Is.Empty);
            Fokus(f, "tbxPoziceZ");
            Skenuj("A1");
            Skenuj("1002");
            Skenuj("1001");
            Fokus(f, "tbxZbozi");
            Skenuj("1001");

            Assert.That(Zpravy, Is.EqualTo(new[] { "Neznámá pozice.", "Na pozici není volný kus zboží." }));
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("Celkem načteného zboží: 2"));
        }

        [Test]
        public void PosledniKusNaPoziciUzNelzeNacist()
        {
            // Seven scans of 1002 on A2: the first six count, and the seventh is refused with one
            // message, so the count stops at 6.
            var f = Nacti("A2", null, Enumerable.Repeat("1002", 7).ToArray());
            Assert.That(Zpravy, Is.EqualTo(new[] { "Na pozici není volný kus zboží." }));
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("Celkem načteného zboží: 6"));
        }

        [Test]
        public void PrehledZboziSmazeRadekAStornoZahodiNactene()
        {
            string[] radky = null;
            int poSmazani = 0;
            var f = Nacti("A1", null, "1001", "1001");
            // The dialog steps record the rows, delete the first one and record how many remain
            // before pressing OK; they run when btnPrehledZb is clicked.
            VDialogu<FrmPrehledZbozi>(p =>
            {
                radky = Radky(p, "lstSeznamPr");
                Vyber(p, "lstSeznamPr", 0);
                Klikni(p, "btnDelRow");
                poSmazani = Radky(p, "lstSeznamPr").Length;
                Klikni(p, "btnOK");
            });
            Klikni(f, "btnPrehledZb");

            // Each listed row ends in a space because its last column is empty.
            Assert.That(radky, Is.EqualTo(new[] { "1 P1 Z1 A1 ", "2 P1 Z1 A1 " }));
            Assert.That(poSmazani, Is.EqualTo(1));
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("Celkem načteného zboží: 1"));

            // btnStorno discards the scanned goods: the Hromad table is emptied and the counter
            // shows 0, while P1 stays in the move ID box.
            Klikni(f, "btnStorno");
            Assert.That(Sklad.T("Hromad").Rows.Count, Is.EqualTo(0));
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("Celkem načteného zboží: 0"));
            Assert.That(Text(f, "tbxIDPresun"), Is.EqualTo("P1"));
        }

        [Test]
        public void PoVypadkuSignaluPoPrehleduZboziCteckaDalCte()
        {
            var f = Nacti("A1", null, "1001");
            // The data set is kept so it can be restored after the dialog sets Sklad.Data to null.
            // Restoring it before the next scan shows that the reader still works after the
            // connection error.
            System.Data.DataSet sklad = Sklad.Data;
            VDialogu<FrmPrehledZbozi>(p => { Sklad.Data = null; Klikni(p, "btnOK"); });
            Klikni(f, "btnPrehledZb");
            Sklad.Data = sklad;
            Assert.That(Titulky, Does.Contain("CHYBA SPOJENÍ"));

            Fokus(f, "tbxZbozi");
            Skenuj("1001");
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("Celkem načteného zboží: 2"));
        }

        [Test]
        public void JinaChybaPotvrzeniOdemkneFormular()
        {
            var f = Nacti("A1", "B1", "1001");
            // The service no longer holds the move's rows when the move is confirmed.
            Sklad.T("Hromad").Clear();
            // The confirmation fails with a message that is not a connection error, and the form's
            // controls are enabled again, so btnKonec can still close it with OK.
            Klikni(f, "btnPresun");

            Assert.That(Zpravy, Is.EqualTo(new[] { "Přesun nemá načtené zboží." }));
            Assert.That(new[] { "tbxZbozi", "btnKonec", "btnStorno" }.Select(n => Prvek<Control>(f, n).Enabled), Is.All.True);
            Klikni(f, "btnKonec");
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.OK));
        }

        [Test]
        public void RezervovaneKusyPresuneAzPotvrzeniVeFrmErrorPresun()
        {
            string[] radky = null;
            // Moving three 1002 pieces from A2 to B1 would take reserved pieces, so FrmErrorPresun
            // lists the conflict, and its OK button confirms the move anyway.
            var f = Nacti("A2", "B1", "1002", "1002", "1002");
            VDialogu<FrmErrorPresun>(e => { radky = Radky(e, "lstSeznamPr"); Klikni(e, "btnOK"); });
            Klikni(f, "btnPresun");

            Assert.That(Zpravy, Is.EqualTo(new[] { "Přesun by vzal rezervované kusy." }));
            Assert.That(radky, Is.EqualTo(new[] { "2 Z2 2 3" }));
            // Loto row 2 goes from 6 pieces with 4 reserved, the values Storno leaves in the next
            // test, to 3 with 3 reserved, and B1 receives the 3 pieces.
            DataRowAssert(Radek("Loto", l => (int)l["ID"] == 2), kusy: 3, rezervovano: 3);
            Assert.That(Kusy(2, 3), Is.EqualTo(3));
            Assert.That(Text(f, "tbxIDPresun"), Is.Empty);
        }

        [Test]
        public void StornoVeFrmErrorPresunNecháZasobuJakBylaAPrerusitZavre()
        {
            var f = Nacti("A2", "B1", "1002", "1002", "1002");
            VDialogu<FrmErrorPresun>(e => Klikni(e, "btnStorno"));
            Klikni(f, "btnPresun");

            // After Storno, Loto row 2 keeps 6 pieces with 4 reserved, B1 stays empty and btnKonec
            // is left disabled.
            DataRowAssert(Radek("Loto", l => (int)l["ID"] == 2), kusy: 6, rezervovano: 4);
            Assert.That(Kusy(2, 3), Is.EqualTo(0));
            Assert.That(Prvek<Button>(f, "btnKonec").Enabled, Is.False);

            // The test enables btnKonec itself to check that the button still closes the form with
            // OK.
            Prvek<Button>(f, "btnKonec").Enabled = true;
            Klikni(f, "btnKonec");
            Assert.That(f.DialogResult, Is.EqualTo(DialogResult.OK));
        }

        static void DataRowAssert(System.Data.DataRow loto, int kusy, int rezervovano)
        {
            // Both columns are compared in one assertion, so a failure shows the whole pair.
            Assert.That(new[] { (int)loto["Kusy"], (int)loto["Rezervovano"] }, Is.EqualTo(new[] { kusy, rezervovano }));
        }
    }
}
