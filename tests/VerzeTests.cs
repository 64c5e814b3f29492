using System.Windows.Forms;
using CallWebServicesProject.CallWebServices;
using NUnit.Framework;

namespace DevDlgPridelio.Tests
{
    /// <summary>The dialog starts only with a version the terminal service lets through.</summary>
    public class VerzeTests : DialogTest
    {
        static void Registruj(string verze)
        {
            // Overwrites the Verze column of the row whose Nazev is DevDlgPridelio, so the next
            // Otevri in the same test reads the new value.
            Sklad.Najdi("Verze", r => (string)r["Nazev"] == "DevDlgPridelio")["Verze"] = verze;
        }

        [Test]
        public void DialogZustaneOtevrenSeStejnouVerziAZavreSeSNovejsi()
        {
            var stejna = Otevri(new FrmNaskladneniPridelio());
            Assert.That(stejna.Visible, Is.True);
            Assert.That(Zpravy, Is.Empty);
            stejna.Close();

            // The first instance is closed before registering, so the second check starts from a
            // fresh form.
            Registruj("9.0.0.0");
            var starsi = Otevri(new FrmNaskladneniPridelio());
            Assert.That(starsi.Visible, Is.False);
            Assert.That(starsi.DialogResult, Is.EqualTo(DialogResult.Cancel));
        }

        [Test]
        public void NovejsiSestavaZavreDialogANeregistrovanaProjde()
        {
            Registruj("0.9.0.0");
            var novejsi = Otevri(new FrmNaskladneniPridelio());
            Assert.That(novejsi.Visible, Is.False);
            Assert.That(novejsi.DialogResult, Is.EqualTo(DialogResult.Cancel));

            // With every Verze row removed, there is nothing to compare against, and the dialog
            // stays visible.
            Sklad.T("Verze").Clear();
            var neregistrovana = Otevri(new FrmNaskladneniPridelio());
            Assert.That(neregistrovana.Visible, Is.True);
        }
    }
}
