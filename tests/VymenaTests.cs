/*
 * Drives the lot-exchange screens with scans, clicks and nested dialog handlers, then checks
 * messages, box texts and the transfer rows. NactiRadek brings FrmVymenaZbozi to transfer PR1 with
 * goods 1004. ZmenLoto queues the FrmSeznamProZmenu steps and then clicks btnZmenLoto. Inside
 * those steps, a further VDialogu handler answers FrmVymenaPresun. Outcomes are read afterwards
 * from Zpravy, Titulky and the rows returned by RadekPresunu.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace DevDlgPridelio.Tests
{
    /// <summary>Lot exchange with FrmVymenaZbozi, FrmSeznamProZmenu and FrmVymenaPresun.</summary>
    public class VymenaTests : DialogTest
    {
        /// <summary>
        /// Transfer row 3 holds lot L3 on B2, which the tests change; the getter calls RadekPresunu
        /// on every access, so each read sees the current values.
        /// </summary>
        static System.Data.DataRow Radek3 { get { return RadekPresunu(3); } }

        /// <summary>Transfer PR1 and goods 1004 scanned: its line holds lot L3 on B2.</summary>
        FrmVymenaZbozi NactiRadek()
        {
            var f = Otevri(new FrmVymenaZbozi());
            Fokus(f, "tbxPresun");
            Skenuj("PR1");
            Skenuj("1004");
            return f;
        }

        /// <summary>Změň loto with the test's steps in FrmSeznamProZmenu.</summary>
        void ZmenLoto(FrmVymenaZbozi f, Action<FrmSeznamProZmenu> kroky)
        {
            // VDialogu is called before the click, so the steps are already set up by the time
            // btnZmenLoto shows the list.
            VDialogu(kroky);
            Klikni(f, "btnZmenLoto");
        }

        [Test]
        public void VybraneLotoNahradiLotoRadku()
        {
            var f = NactiRadek();
            Assert.That(Text(f, "tbxOldLoto"), Is.EqualTo("L3"));
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("Přesun PR1\r\nZ4 Hřebíky, loto L3 na B2\r\n"));
            // These are filled inside the handlers and asserted only after ZmenLoto returns.
            string[] loty = null;
            string vymena = null;
            ZmenLoto(f, s =>
            {
                loty = Radky(s, "lstSeznamPr");
                // Queued before btnVyber, which opens FrmVymenaPresun prefilled with the chosen
                // lot's goods and position; scanning 1004 and A2 confirms both.
                VDialogu<FrmVymenaPresun>(v =>
                {
                    vymena = Text(v, "tbxZbozi") + "|" + Text(v, "tbxPozice");
                    Fokus(v, "tbxZbozi");
                    Skenuj("1004");
                    Skenuj("A2");
                });
                Klikni(s, "btnVyber");
            });

            // The list holds a single entry, lot L4 on A2. Choosing it sets row 3's LotoID to 4
            // and PoziceZID to 2, and empties the goods and old-lot boxes.
            Assert.That(loty, Is.EqualTo(new[] { "4 Z4 L4 A2 2" }));
            Assert.That(vymena, Is.EqualTo("Hřebíky|A2"));
            Assert.That(Zpravy, Is.Empty);
            Assert.That(new[] { (int)Radek3["LotoID"], (int)Radek3["PoziceZID"] }, Is.EqualTo(new[] { 4, 2 }));
            Assert.That(Text(f, "tbxZbozi") + Text(f, "tbxOldLoto"), Is.Empty);

            // Rescanning 1004 now reports L4, showing the form reads the changed row.
            Fokus(f, "tbxZbozi");
            Skenuj("1004");
            Assert.That(Text(f, "tbxOldLoto"), Is.EqualTo("L4"));
        }

        [Test]
        public void NeznamyPresunAZboziMimoPresunSeOdmitnou()
        {
            var f = Otevri(new FrmVymenaZbozi());
            Fokus(f, "tbxPresun");
            // An unknown transfer empties tbxPresun and gives the first message. Goods 1003
            // scanned after PR1 give the second message and leave tbxZbozi empty.
            Skenuj("PR9");
            Assert.That(Text(f, "tbxPresun"), Is.Empty);
            Fokus(f, "tbxPresun");
            Skenuj("PR1");
            Skenuj("1003");
            Assert.That(Zpravy, Is.EqualTo(new[] { "Neznámý přesun.", "Zboží není v přesunu." }));
            Assert.That(Text(f, "tbxZbozi"), Is.Empty);
        }

        [Test]
        public void SpatneZboziAPoziceVeVymeneVrati()
        {
            string[] boxy = new string[2];
            var f = NactiRadek();
            ZmenLoto(f, s =>
            {
                VDialogu<FrmVymenaPresun>(v =>
                {
                    Fokus(v, "tbxZbozi");
                    // A wrong goods scan keeps Hřebíky in the box, and a wrong position B2 keeps
                    // A2, each with its own message. Storno then leaves LotoID at 3.
                    Skenuj("1001");
                    boxy[0] = Text(v, "tbxZbozi");
                    Fokus(v, "tbxZbozi");
                    Skenuj("1004");
                    Skenuj("B2");
                    boxy[1] = Text(v, "tbxPozice");
                    Klikni(v, "btnStorno");
                });
                Klikni(s, "btnVyber");
                // After the exchange dialog is cancelled, the list is still open, so Storno closes
                // it.
                Klikni(s, "btnStorno");
            });
            Assert.That(Zpravy, Is.EqualTo(new[] { "Zboží nesouhlasí.", "Pozice nesouhlasí." }));
            Assert.That(boxy, Is.EqualTo(new[] { "Hřebíky", "A2" }));
            Assert.That((int)Radek3["LotoID"], Is.EqualTo(3));
        }

        [Test]
        public void FiltrZuziSeznam()
        {
            string[] loty = null;
            var f = NactiRadek();
            ZmenLoto(f, s =>
            {
                Napis(s, "tbxFilter", "B2");
                loty = Radky(s, "lstSeznamPr");
                // Typing A2 runs inside BezSignalu; afterwards the last caption recorded is CHYBA,
                // while the B2 filter had left only lot L3.
                BezSignalu(() => Napis(s, "tbxFilter", "A2"));
                Klikni(s, "btnStorno");
            });
            Assert.That(loty, Is.EqualTo(new[] { "3 Z4 L3 B2 3" }));
            Assert.That(Titulky.Last(), Is.EqualTo("CHYBA"));
        }

        [Test]
        public void BezNahradyOznaciRadekAJinyPresunVycistiFormular()
        {
            var f = NactiRadek();
            // Bez náhrady asks for confirmation, sets row 3's Stav to 2 and empties the goods box.
            ZmenLoto(f, s => Klikni(s, "btnBezNahrady"));
            Assert.That(Zpravy, Is.EqualTo(new[] { "Opravdu odejít bez náhrady" }));
            Assert.That((int)Radek3["Stav"], Is.EqualTo(2));
            Assert.That(Text(f, "tbxZbozi"), Is.Empty);

            // Jiný přesun resets the form to prompt for a new transfer.
            Klikni(f, "btnJinyPresun");
            Assert.That(Text(f, "lblInfo"), Is.EqualTo("Načti přesun"));
            Assert.That(Text(f, "tbxPresun"), Is.Empty);

            // Bez náhrady with the transfer but no goods read: no line to mark, nothing changes.
            Fokus(f, "tbxPresun");
            Skenuj("PR1");
            // Storno closes the list where Bez náhrady fails to.
            ZmenLoto(f, s => { Klikni(s, "btnBezNahrady"); Klikni(s, "btnStorno"); });
            Assert.That(Zpravy, Is.EqualTo(new[] { "Opravdu odejít bez náhrady", "Opravdu odejít bez náhrady", "Zboží není v přesunu." }));
            // Only row 3 carries Stav 2, and rows 1, 2 and 4 keep 0, 0 and 1, so the second Bez
            // náhrady changed no row.
            Assert.That(Enumerable.Range(1, 4).Select(id => (int)RadekPresunu(id)["Stav"]), Is.EqualTo(new[] { 0, 0, 2, 1 }));
        }
    }
}
