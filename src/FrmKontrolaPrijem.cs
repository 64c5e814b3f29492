/*
 * Runs a two-step receipt check on a handheld scanner form. A package code is read first, then
 * goods codes inside that package, and each read is sent to BHT_Kont_Pridelio_Prij2_EAN together
 * with the user, device and task ids set through the public properties. Input comes either from
 * the scanner's Done event or from Enter in the package box, and the text box that has focus
 * decides whether a scan counts as a package or a goods code. A nonzero return code is turned into
 * text by CisChyba and shown; otherwise the returned lid text is appended under the header built
 * at Load. The bar reader is enabled at Load, paused while a scan is processed, and disabled with
 * its handler removed when the form closes; Konec and Přerušit report to the service with their
 * own codes and close the form with OK or Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using DevTerminal.Library;
using CallWebServicesProject;
using Scanner.InterfaceDevice;
using NERO.WindowsCE.Interop;

namespace DevDlgPridelio
{
    /// <summary>
    /// Summary description for FrmKontrolaPrijem.
    /// </summary>
    public class FrmKontrolaPrijem : System.Windows.Forms.Form
    {
        /// <summary>
        /// Task, user and device ids are passed unchanged as the first three arguments of every web
        /// service call, so they must be set before the form is shown.
        /// </summary>
        int m_IDTask;
        int m_nIDUser;
        int m_nIDBht;

        string m_szCisloHR;
        string m_szCisloZakaznika;
        string m_szCisloPrijemky;
        /// <summary>
        /// Header text for lblInfo, built once at Load from the HR, receipt and customer numbers.
        /// Every later status line is appended to it, so changes to those properties after Load are
        /// not reflected.
        /// </summary>
        string m_szInfoDefault;

        /// <summary>
        /// Turns nonzero service return codes into message text through GetErrText.
        /// </summary>
        CisChyba m_cisChyba;
        ValidVersion m_ValidVersion;
        bool m_bGetNewVersion;

        /// <summary>
        /// The service wrapper and the scanner are handed in through the constructor; the form uses
        /// them but does not create them.
        /// </summary>
        EANKusWebService eanKusWS;
        TerminalWebService terminalWS;
        IScanner _scanner;
        public int nIDTask
        {
            get { return m_IDTask; }
            set { m_IDTask = value; }
        }
        public int nIDUser
        {
            get { return m_nIDUser; }
            set { m_nIDUser = value; }
        }
        public int nIDBht
        {
            get { return m_nIDBht; }
            set { m_nIDBht = value; }
        }
        public string CisloZakaznika
        {
            get { return m_szCisloZakaznika; }
            set { m_szCisloZakaznika = value; }
        }
        public string CisloPrijemky
        {
            get { return m_szCisloPrijemky; }
            set { m_szCisloPrijemky = value; }
        }
        public string CisloHR
        {
            get { return m_szCisloHR; }
            set { m_szCisloHR = value; }
        }
        CultureInfo m_ci;
        public CultureInfo CultureInfo
        {
            get { return m_ci; }
            set { m_ci = value; }
        }
        private System.Windows.Forms.Button btnStorno;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxCisloObalu;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxCisloZbozi;
        private System.Windows.Forms.Label lblInfo;
    private System.Windows.Forms.Button btnDalsiObal;
    private System.Windows.Forms.Button btnPrerusit;
    private System.Windows.Forms.Button btnKonec;
    private System.Windows.Forms.Button btnDalsiZbozi;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The scanner handler is attached here, before Load, but the bar reader is only enabled in
        /// Load.
        /// </summary>
        public FrmKontrolaPrijem(IScanner scanner, EANKusWebService eanKusWebService)
        {
            m_bGetNewVersion = false;
            m_cisChyba = new CisChyba();
            InitializeComponent();
            _scanner = scanner;
            eanKusWS = eanKusWebService;
            RegisterEventScanner();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #region scanner events
        /// <summary>
        /// Subscribes _scanner_Done. It must be paired with UnRegisterEventScanner on close,
        /// because the scanner is held outside the form and would otherwise keep calling into the
        /// closed form.
        /// </summary>
        private void RegisterEventScanner()
        {
            _scanner.Done += new Scanner.InterfaceDevice.ActionReadScannerCodeHandler(_scanner_Done);
        }
        /// <summary>
        /// Removal works with a new delegate instance because delegates to the same method on the
        /// same object compare equal.
        /// </summary>
        private void UnRegisterEventScanner()
        {
            _scanner.Done -= new Scanner.InterfaceDevice.ActionReadScannerCodeHandler(_scanner_Done);
        }
        #endregion 

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnStorno = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxCisloObalu = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxCisloZbozi = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnDalsiObal = new System.Windows.Forms.Button();
            this.btnPrerusit = new System.Windows.Forms.Button();
            this.btnKonec = new System.Windows.Forms.Button();
            this.btnDalsiZbozi = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnStorno
            // 
            this.btnStorno.Location = new System.Drawing.Point(3, 224);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(72, 36);
            this.btnStorno.TabIndex = 0;
            this.btnStorno.Text = "Storno";
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(198, 20);
            this.label1.Text = "Číslo obalu";
            // 
            // tbxCisloObalu
            // 
            this.tbxCisloObalu.Location = new System.Drawing.Point(3, 99);
            this.tbxCisloObalu.Name = "tbxCisloObalu";
            this.tbxCisloObalu.Size = new System.Drawing.Size(228, 23);
            this.tbxCisloObalu.TabIndex = 2;
            this.tbxCisloObalu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxCisloObalu_KeyPress);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 128);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Číslo zboží";
            // 
            // tbxCisloZbozi
            // 
            this.tbxCisloZbozi.Location = new System.Drawing.Point(3, 151);
            this.tbxCisloZbozi.Name = "tbxCisloZbozi";
            this.tbxCisloZbozi.Size = new System.Drawing.Size(228, 23);
            this.tbxCisloZbozi.TabIndex = 5;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(3, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(228, 76);
            // 
            // btnDalsiObal
            // 
            this.btnDalsiObal.Location = new System.Drawing.Point(3, 180);
            this.btnDalsiObal.Name = "btnDalsiObal";
            this.btnDalsiObal.Size = new System.Drawing.Size(72, 38);
            this.btnDalsiObal.TabIndex = 9;
            this.btnDalsiObal.Text = "Další obal";
            this.btnDalsiObal.Click += new System.EventHandler(this.btnDalsiObal_Click);
            // 
            // btnPrerusit
            // 
            this.btnPrerusit.Location = new System.Drawing.Point(81, 224);
            this.btnPrerusit.Name = "btnPrerusit";
            this.btnPrerusit.Size = new System.Drawing.Size(72, 36);
            this.btnPrerusit.TabIndex = 10;
            this.btnPrerusit.Text = "Přerušit";
            this.btnPrerusit.Click += new System.EventHandler(this.btnPrerusit_Click);
            // 
            // btnKonec
            // 
            this.btnKonec.Location = new System.Drawing.Point(159, 224);
            this.btnKonec.Name = "btnKonec";
            this.btnKonec.Size = new System.Drawing.Size(72, 36);
            this.btnKonec.TabIndex = 11;
            this.btnKonec.Text = "Konec";
            this.btnKonec.Click += new System.EventHandler(this.btnKonec_Click);
            // 
            // btnDalsiZbozi
            // 
            this.btnDalsiZbozi.Location = new System.Drawing.Point(159, 180);
            this.btnDalsiZbozi.Name = "btnDalsiZbozi";
            this.btnDalsiZbozi.Size = new System.Drawing.Size(72, 38);
            this.btnDalsiZbozi.TabIndex = 12;
            this.btnDalsiZbozi.Text = "Další zboží";
            this.btnDalsiZbozi.Click += new System.EventHandler(this.btnDalsiZbozi_Click);
            // 
            // FrmKontrolaPrijem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(234, 263);
            this.ControlBox = false;
            this.Controls.Add(this.btnDalsiZbozi);
            this.Controls.Add(this.btnKonec);
            this.Controls.Add(this.btnPrerusit);
            this.Controls.Add(this.btnDalsiObal);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.tbxCisloZbozi);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbxCisloObalu);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnStorno);
            this.Name = "FrmKontrolaPrijem";
            this.Text = "Kontrola příjem";
            this.Load += new System.EventHandler(this.FrmKontrolaPrijem_Load);
            this.Closed += new System.EventHandler(this.FrmKontrolaPrijem_Closed);
            this.ResumeLayout(false);

        }
        #endregion


        private void FrmKontrolaPrijem_Load(object sender, System.EventArgs e)
        {
            this.NastavVelikostFormulare();
            // For example, HR "H1", receipt "P7" and customer "Z3" give "H1\r\nP7\r\nZ3", shown on
            // three lines.
            m_szInfoDefault = m_szCisloHR + "\r\n" + m_szCisloPrijemky + "\r\n"+ m_szCisloZakaznika;
            lblInfo.Text = m_szInfoDefault;
            tbxCisloObalu.Focus();
            // The reader is turned on only after focus is in the package box, so the first scan is
            // handled as a package code.
            _scanner.EnableBar();
        }
        private void NastavVelikostFormulare() //POCATECNI NASTAVENI FORMS
        {
            FullScreen.StartFullScreen(this); // set as full screen
            FullScreen.ChangeFontOnDialog(this);
        }

        /// <summary>
        /// Handles one scanner read. With focus in the package box, the code is sent alone with
        /// codes 7 and 1, and on success focus moves to the goods box. With focus in the goods box,
        /// the code is sent together with the package text using codes 2 and 1. With focus anywhere
        /// else, the read is dropped.
        /// </summary>
        private void _scanner_Done(object sender, ActionReadScannerCodeEventArgs e)
        {
            // The reader stays off while the blocking service call and any message box run. The
            // finally block turns it back on along every path, including the early returns.
            _scanner.DisableBar();
            string lid = string.Empty;
            string diff2show = string.Empty;
            string etik = string.Empty;
            string cisloZbozi = string.Empty;
            string cisloPalety = string.Empty;
            // Out values are preinitialized; only lid and nRValue are read after the call.
            int? nState = 0;
            int? nIDAkce = 0;
            int? nNextAkce = 0;
            string cisloSerioveCislo = string.Empty;
            string cisloDokladu = string.Empty;
            double? dmnozstvi = 0;
            int? ncisKarty1 = 0;
            int? ncisKarty2 = 0;
            int? nRValue = 0;
            try
            {
                if (tbxCisloObalu.Focused)
                {
                    // The package text is written before the call, so it is visible while the call
                    // runs; on error it is cleared again.
                    tbxCisloObalu.Text = e.ScannerCode;
                    eanKusWS.WebServicesEAN.BHT_Kont_Pridelio_Prij2_EAN(
                        nIDUser, nIDBht, nIDTask, string.Empty, e.ScannerCode, string.Empty,
                         0, 0, string.Empty, 0, 7, 1, 0,
                        string.Empty, string.Empty, string.Empty, string.Empty,
                        out lid, out diff2show,out cisloZbozi,out cisloPalety,out cisloDokladu,
                        out nState, out nIDAkce, out nNextAkce, out cisloSerioveCislo, out dmnozstvi, out etik,
                        out ncisKarty1, out ncisKarty2, out nRValue);
                    // A null return code is treated as success, the same as zero.
                    if (nRValue != null && nRValue != 0)
                    {
                        _scanner.ErrorBeep();
                        MessageBox.Show(m_cisChyba.GetErrText(nRValue.Value));
                        tbxCisloObalu.Text = string.Empty;
                        // Focus returns to the package box, so the next scan is again treated as a
                        // package code.
                        tbxCisloObalu.Focus();
                    }
                    else
                    {
                        lblInfo.Text = m_szInfoDefault + "\r\n" + lid;
                        tbxCisloZbozi.Focus();
                    }
                }
                else if (tbxCisloZbozi.Focused)
                {
                    // A goods scan needs a package first. This return still passes through
                    // finally, so the reader is re-enabled.
                    if (string.IsNullOrEmpty(tbxCisloObalu.Text))
                    {
                        MessageBox.Show("Naskenujte číslo obalu.", "Chyba", MessageBoxButtons.OK,
                            MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    eanKusWS.WebServicesEAN.BHT_Kont_Pridelio_Prij2_EAN(
                        nIDUser, nIDBht, nIDTask, string.Empty, tbxCisloObalu.Text, e.ScannerCode,
                         0, 0, string.Empty, 0, 2, 1, 0,
                        string.Empty, string.Empty, string.Empty, string.Empty,
                        out lid, out diff2show,out cisloZbozi,out cisloPalety,out cisloDokladu,
                        out nState, out nIDAkce, out nNextAkce, out cisloSerioveCislo, out dmnozstvi, out etik,
                        out ncisKarty1, out ncisKarty2, out nRValue);
                    // On error the goods box keeps its previous text and focus stays there, so the
                    // operator can simply scan again.
                    if (nRValue != null && nRValue != 0)
                    {
                        _scanner.ErrorBeep();
                        MessageBox.Show(m_cisChyba.GetErrText(nRValue.Value));
                        return;
                    }
                    // The goods text is written only after the service accepted the code, unlike
                    // the package box.
                    tbxCisloZbozi.Text = e.ScannerCode;
                    lblInfo.Text = m_szInfoDefault + "\r\n" + lid;
                }
            }
            catch (Exception excpt)
            {
                // Any exception from the call first shows its own message, then a fixed
                // connection-error box. The text boxes keep whatever state they had at that point.
                MessageBox.Show(excpt.Message);
                DialogResult dr;


                MessageBoxButtons MsgBoxBtns;
                MsgBoxBtns = MessageBoxButtons.OK;

                dr = MessageBox.Show("Není signál. Nelze zpracovat požadavek.",
                            "CHYBA SPOJENÍ",
                            MsgBoxBtns,
                            MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button2
                           );


            }
            finally
            {
                _scanner.EnableBar();
            }

        }



        /// <summary>
        /// Clears both boxes and refocuses the package box. It does not call the service and does
        /// not change lblInfo.
        /// </summary>
        private void btnStorno_Click(object sender, System.EventArgs e)
        {
            tbxCisloObalu.Text = string.Empty;
            tbxCisloZbozi.Text = string.Empty;
            tbxCisloObalu.Focus();
        }

        /// <summary>
        /// Turns the reader off and detaches the handler, so later scans no longer reach this form
        /// however it was closed.
        /// </summary>
        private void FrmKontrolaPrijem_Closed(object sender, System.EventArgs e)
        {
            _scanner.DisableBar();
            UnRegisterEventScanner();
        }

        /// <summary>
        /// Starts a new package locally: the header gets "0 ks" as its status line and both boxes
        /// are cleared. Nothing is sent until the next package code arrives.
        /// </summary>
        private void btnDalsiObal_Click(object sender, System.EventArgs e)
        {
            lblInfo.Text = m_szInfoDefault + "\r\n" + "0 ks";
            tbxCisloObalu.Text = string.Empty;
            tbxCisloZbozi.Text = string.Empty;
            tbxCisloObalu.Focus();
        }

        /// <summary>
        /// Resends the goods code already in the goods box for the current package, so the same
        /// goods code can be submitted again without rescanning.
        /// </summary>
        private void btnDalsiZbozi_Click(object sender, System.EventArgs e)
        {
            string lid = string.Empty;
            string diff2show = string.Empty;
            string cisloDokladu = string.Empty;
            string etik = string.Empty;
            string cisloPalety = string.Empty;
            int? nState = 0;
            int? nIDAkce = 0;
            int? nNextAkce = 0;
            string cisloSerioveCislo = string.Empty;
            string cisloZbozi = string.Empty;
            double? dmnozstvi = 0;
            int? ncisKarty1 = 0;
            int? ncisKarty2 = 0;
            int? nRValue = 0;

            try
            {
                // With an empty goods box the button does nothing.
                if (!string.IsNullOrEmpty(tbxCisloZbozi.Text))
                {
                    // Uses the same codes 2 and 1 as a goods scan, with both values taken from the
                    // text boxes.
                    eanKusWS.WebServicesEAN.BHT_Kont_Pridelio_Prij2_EAN(
                        nIDUser, nIDBht, nIDTask, string.Empty, tbxCisloObalu.Text, tbxCisloZbozi.Text,
                        0, 0, string.Empty, 0, 2, 1, 0,
                        string.Empty, string.Empty, string.Empty, string.Empty,
                        out lid, out diff2show,out cisloZbozi,out cisloPalety,out cisloDokladu,
                        out nState, out nIDAkce, out nNextAkce, out cisloSerioveCislo, out dmnozstvi, out etik,
                        out ncisKarty1, out ncisKarty2, out nRValue);
                    // Unlike the scan path, an error here leaves focus and text unchanged.
                    if (nRValue != null && nRValue != 0)
                    {
                        _scanner.ErrorBeep();
                        MessageBox.Show(m_cisChyba.GetErrText(nRValue.Value));
                    }
                    else
                    {
                        lblInfo.Text = m_szInfoDefault + "\r\n" + lid;
                        tbxCisloZbozi.Focus();
                    }
                }
            }
            catch (Exception excpt)
            {
                MessageBox.Show(excpt.Message);
                DialogResult dr;


                MessageBoxButtons MsgBoxBtns;
                MsgBoxBtns = MessageBoxButtons.OK;

                dr = MessageBox.Show("Není signál. Nelze zpracovat požadavek.",
                            "CHYBA SPOJENÍ",
                            MsgBoxBtns,
                            MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button2
                           );

            }
        }

        /// <summary>
        /// Asks for confirmation with No as the default button. Only on Yes does it report with
        /// codes 4 and 3 and close the form.
        /// </summary>
        private void btnKonec_Click(object sender, System.EventArgs e)
        {
            try{
            MessageBoxButtons MsgBoxBtns;
            DialogResult dr;

            MsgBoxBtns = MessageBoxButtons.YesNo;
            dr = MessageBox.Show("Chcete opravdu skončit?",
                            "",
                            MsgBoxBtns,
                            MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button2
                           );
            if (dr == DialogResult.Yes)
            {                               
                string status,osobCislo,pozice,signalDataS,signalDataB,nazZbo,pomname;
                int? citT, nIDAkce, nNextAkce, ncisKarty1, ncisKarty2, nRValue;
                double? signalDataD;
                // The form closes with OK whatever return code comes back. Only an exception keeps
                // it open, because DialogResult is then never set.
                eanKusWS.WebServicesEAN.BHT_Kont_Pridelio_Prij2_EAN(
                       nIDUser, nIDBht, nIDTask, string.Empty, string.Empty, string.Empty,
                       0, 0, string.Empty, 0, 4, 3, 0,
                       string.Empty, string.Empty, string.Empty, string.Empty,
                       out status,out osobCislo,out pozice,out signalDataS, out signalDataB,
                       out citT, out nIDAkce, out nNextAkce, out nazZbo, out signalDataD, out pomname,
                       out ncisKarty2, out ncisKarty1, out nRValue);
                DialogResult = DialogResult.OK;
            }
        }
    catch (Exception excpt)
    {
        MessageBox.Show(excpt.Message);
        DialogResult dr;


        MessageBoxButtons MsgBoxBtns;
        MsgBoxBtns = MessageBoxButtons.OK;

        dr = MessageBox.Show("Není signál. Nelze zpracovat požadavek.",
                    "CHYBA SPOJENÍ",
                    MsgBoxBtns,
                    MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button2
                   );

    }    
        }

        /// <summary>
        /// Reports with codes 5 and 2 without asking and closes the form with Cancel. If the call
        /// throws, the form stays open.
        /// </summary>
        private void btnPrerusit_Click(object sender, System.EventArgs e)
        {
            try
            {
                string status, osobCislo, pozice, signalDataS, signalDataB, nazZbo, pomname;
                int? citT, nIDAkce, nNextAkce, ncisKarty1, ncisKarty2, nRValue;
                double? signalDataD;
                eanKusWS.WebServicesEAN.BHT_Kont_Pridelio_Prij2_EAN(
                        nIDUser, nIDBht, nIDTask, string.Empty, string.Empty, string.Empty,
                        0, 0, string.Empty, 0, 5, 2, 0,
                        string.Empty, string.Empty, string.Empty, string.Empty,
                        out status, out osobCislo,out pozice,out signalDataS, out signalDataB,
                        out citT, out nIDAkce, out nNextAkce, out nazZbo, out signalDataD, out pomname,
                        out ncisKarty2, out ncisKarty1, out nRValue);
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception excpt)
            {
                MessageBox.Show(excpt.Message);
                DialogResult dr;


                MessageBoxButtons MsgBoxBtns;
                MsgBoxBtns = MessageBoxButtons.OK;

                dr = MessageBox.Show("Není signál. Nelze zpracovat požadavek.",
                            "CHYBA SPOJENÍ",
                            MsgBoxBtns,
                            MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button2
                           );

            }
        }   

        /// <summary>
        /// Manual entry path for the package code. Enter in the package box with non-empty text
        /// makes the same service call as a package scan, using codes 7 and 1, so typed and scanned
        /// codes behave alike.
        /// </summary>
        private void tbxCisloObalu_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // (char)13 is Enter. Other keys and an empty box fall through to normal text
                // editing.
                if (e.KeyChar == (char)13 && !string.IsNullOrEmpty(((System.Windows.Forms.TextBox)sender).Text))
                {                   
                    string lid = string.Empty;
                    string diff2show = string.Empty;
                    string etik = string.Empty;
                    string cisloZbozi = string.Empty;
                    string cisloPalety = string.Empty;
                    int? nState = 0;
                    int? nIDAkce = 0;
                    int? nNextAkce = 0;
                    string cisloSerioveCislo = string.Empty;
                    string cisloDokladu = string.Empty;
                    double? dmnozstvi = 0;
                    int? ncisKarty1 = 0;
                    int? ncisKarty2 = 0;
                    int? nRValue = 0;
                    eanKusWS.WebServicesEAN.BHT_Kont_Pridelio_Prij2_EAN(
                        nIDUser, nIDBht, nIDTask, string.Empty, ((System.Windows.Forms.TextBox)sender).Text, string.Empty,
                         0, 0, string.Empty, 0, 7, 1, 0,
                        string.Empty, string.Empty, string.Empty, string.Empty,
                        out lid, out diff2show,out cisloZbozi,out cisloPalety,out cisloDokladu,
                        out nState, out nIDAkce, out nNextAkce, out cisloSerioveCislo, out dmnozstvi, out etik,
                        out ncisKarty1, out ncisKarty2, out nRValue);
                    // On error the box is cleared and refocused for a new package code, matching
                    // the scanner path.
                    if (nRValue != null && nRValue != 0)
                    {
                        _scanner.ErrorBeep();
                        if (nRValue != null)
                        {
                            MessageBox.Show(m_cisChyba.GetErrText(nRValue.Value));
                        }
                        tbxCisloObalu.Text = string.Empty;
                        tbxCisloObalu.Focus();
                    }
                    else
                    {
                        lblInfo.Text = m_szInfoDefault + "\r\n" + lid;
                        tbxCisloZbozi.Focus();
                    }
                }
            }
            catch (Exception excpt)
            {
                // This path never disables the reader, so unlike the scanner handler there is
                // nothing to re-enable here.
                MessageBox.Show(excpt.Message);
                MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.",
                            "CHYBA SPOJENÍ",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button2
                           );

            }
        }

    }
}
