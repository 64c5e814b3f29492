// Drives the dialogs as the host and a user do: each test loads a fresh warehouse from
// TestData.xml, opens a dialog as the host does, scans through the scanner stand-in and presses
// buttons; a WinForms timer answers each message box as it opens (recording its caption and text)
// and hands each child dialog to the action the test chose for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CallWebServicesProject;
using CallWebServicesProject.CallWebServices;
using NUnit.Framework;
using ScannerStandIn = Scanner.InterfaceDevice.Scanner;

[assembly: Apartment(System.Threading.ApartmentState.STA)]

namespace DevDlgPridelio.Tests
{
    public abstract class DialogTest
    {
        protected readonly List<string> Zpravy = new List<string>();
        protected readonly List<string> Titulky = new List<string>();
        /// <summary>Answers to Yes/No message boxes, in order; Yes when none is left.</summary>
        protected readonly Queue<DialogResult> Odpovedi = new Queue<DialogResult>();
        readonly Dictionary<Type, Action<Form>> _podrizene = new Dictionary<Type, Action<Form>>();
        /// <summary>Exceptions that escaped a dialog's handler, as they would crash the terminal's program.</summary>
        readonly List<Exception> _neosetrene = new List<Exception>();
        Timer _timer;

        [SetUp]
        public void NactiSklad()
        {
            Sklad.Nacti(Path.Combine(TestContext.CurrentContext.TestDirectory, "TestData.xml"));
            Zpravy.Clear();
            Titulky.Clear();
            Odpovedi.Clear();
            _podrizene.Clear();
            _neosetrene.Clear();
            Application.ThreadException += Neosetrena;
            _timer = new Timer { Interval = 50 };
            _timer.Tick += Obsluz;
            _timer.Start();
        }

        [TearDown]
        public void ZavriDialogy()
        {
            _timer.Stop();
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList())
                f.Close();
            Application.DoEvents();
            Application.ThreadException -= Neosetrena;
            Assert.That(_neosetrene, Is.Empty, "neošetřená výjimka");
        }

        void Neosetrena(object sender, System.Threading.ThreadExceptionEventArgs e) { _neosetrene.Add(e.Exception); }

        void Obsluz(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Titulky.Add(f.Text);
                    Zpravy.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    bool yesNo = f.Controls.OfType<Button>().Any(b => b.Text == "Yes");
                    f.DialogResult = !yesNo ? DialogResult.OK : Odpovedi.Count > 0 ? Odpovedi.Dequeue() : DialogResult.Yes;
                }
                else if (f.Modal && f.Visible && _podrizene.TryGetValue(f.GetType(), out Action<Form> akce))
                {
                    _podrizene.Remove(f.GetType());
                    // A child that an escaped exception leaves open is closed, so the test goes on to report it.
                    f.BeginInvoke(new Action(() => { try { akce(f); } catch { f.Close(); throw; } }));
                }
            }
        }

        /// <summary>What the test does in a child dialog of type T once it is shown modally.</summary>
        protected void VDialogu<T>(Action<T> akce) where T : Form
        {
            _podrizene[typeof(T)] = f => akce((T)f);
        }

        protected static ScannerStandIn Snimac { get { return (ScannerStandIn)ScannerStandIn.CreateScanner(); } }

        /// <summary>Sets the host's properties on the dialog, where it has them, and shows it.</summary>
        protected static T Otevri<T>(T form, int nTyp = 0, int nIDTask = 0) where T : Form
        {
            var hodnoty = new Dictionary<string, object>
            {
                { "szUser", "skladnik" }, { "szHeslo", "" }, { "nIDUser", 1 }, { "nIDBht", 1 }, { "BhtId", 1 },
                { "nIDTask", nIDTask }, { "nTyp", nTyp }, { "Kind", nTyp }, { "szIPAdresa", "127.0.0.1" },
                { "szSluzba", "BHTService" }, { "Service", "BHTService" },
            };
            foreach (var h in hodnoty)
                form.GetType().GetProperty(h.Key)?.SetValue(form, h.Value);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>A service client initialised as the host hands it to FrmKontrolaPrijem and FrmKompletacePridelio.</summary>
        protected static EANKusWebService SluzbaHostitele()
        {
            var ws = new EANKusWebService { IPAdress = "127.0.0.1", ServiceName = "BHTService" };
            ws.InitializeWebService();
            return ws;
        }

        /// <summary>Runs the steps while the service is out of reach, as on lost signal: each of its calls throws.</summary>
        protected static void BezSignalu(Action kroky)
        {
            System.Data.DataSet sklad = Sklad.Data;
            Sklad.Data = null;
            try { kroky(); }
            finally { Sklad.Data = sklad; }
        }

        protected static void Skenuj(string kod)
        {
            Snimac.Scan(kod);
            Application.DoEvents();
        }

        protected static T Prvek<T>(Form form, string nazev) where T : Control
        {
            return (T)form.Controls.Find(nazev, true).Single();
        }

        protected static string Text(Form form, string nazev) { return Prvek<Control>(form, nazev).Text; }

        protected static void Fokus(Form form, string nazev)
        {
            Prvek<Control>(form, nazev).Focus();
            Application.DoEvents();
        }

        protected static void Klikni(Form form, string nazev)
        {
            Prvek<Button>(form, nazev).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Taps the row of the list: it alone is selected.</summary>
        protected static void Vyber(Form form, string seznam, int radek)
        {
            var list = Prvek<ListView>(form, seznam);
            list.SelectedItems.Clear();
            list.Items[radek].Selected = true;
        }

        /// <summary>The rows of the list as the user sees them, cells joined by spaces.</summary>
        protected static string[] Radky(Form form, string seznam)
        {
            return Prvek<ListView>(form, seznam).Items.Cast<ListViewItem>()
                .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))).ToArray();
        }

        /// <summary>Types the text into the box and presses Enter there.</summary>
        protected static void Napis(Form form, string nazev, string text)
        {
            var box = Prvek<TextBox>(form, nazev);
            box.Focus();
            box.Text = text;
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(box, new object[] { new KeyPressEventArgs('\r') });
            Application.DoEvents();
        }

        protected static System.Data.DataRow Radek(string tabulka, Func<System.Data.DataRow, bool> plati)
        {
            return Sklad.Najdi(tabulka, plati);
        }

        protected static System.Data.DataRow RadekPresunu(int id) { return Radek("PresunLoto", r => (int)r["ID"] == id); }

        /// <summary>Pieces of the goods on the position, over its lots there.</summary>
        protected static int Kusy(int zboziId, int poziceId)
        {
            return Sklad.Vsechny("Loto", l => (int)l["ZboziID"] == zboziId && (int)l["PoziceID"] == poziceId).Sum(l => (int)l["Kusy"]);
        }

        /// <summary>Goods, pieces, source and target boxes of the transfer dialogs.</summary>
        protected static string Formular(Form p)
        {
            return string.Join("|", new[] { "tbxCisloZbozi", "tbxPocetKs", "tbxPoziceZ", "tbxPoziceDo" }.Select(n => Text(p, n)));
        }

        /// <summary>Picks transfer PR1 in FrmFirmaPridelio (nTyp 1 receiving, 2 issue) and runs the steps in its child dialog.</summary>
        protected FrmFirmaPridelio OtevriPresun<T>(int nTyp, Action<T> kroky) where T : Form
        {
            var f = Otevri(new FrmFirmaPridelio(), nTyp: nTyp);
            VDialogu<T>(p =>
            {
                kroky(p);
                if (p.DialogResult == DialogResult.None)
                    p.Close();
            });
            Vyber(f, "lstFirma", 0);
            Klikni(f, "btnOK");
            return f;
        }
    }
}
