/*
 * Runs one exchange of a transfer line on the terminal: it first asks the server to start the
 * exchange, then takes a scanned goods code and a scanned position code, in that order. The caller
 * supplies the web service client, the scanner and the error catalog, and sets the id properties
 * before showing the form. Each step calls the same server method with a different VYMENA_PRESUN
 * step value and passes the scanned code in a different string argument. The read-only text box
 * that has focus decides which step a scan belongs to, and the form closes with OK once the
 * position is accepted.
 */
using System;
using System.Windows.Forms;
using DevTerminal.Library;

using CallWebServicesProject;
using Scanner.InterfaceDevice;

namespace DevDlgPridelio
{
    public class FrmVymenaPresun : Form
    {
        /// <summary>
        /// Names and new position id returned by the start step; the names are restored into the
        /// text boxes when a scan is rejected, and the id is sent with both scan steps.
        /// </summary>
        private String _PoziceNazev;
        private String _ZboziNazev;
        private int _PoziceNewId;

        private CallWebServicesProject.EANKusWebService _eanKusWS;
        private IScanner _scanner;

        private DevTerminal.Library.CisChyba _cisChyba;
        private TextBox tbxPozice;
        private Label label4;
        private Label lblInfo;
        private Button btnStorno;
        private TextBox tbxZbozi;
        private Label label2;

        /// <summary>
        /// Context ids set by the caller before the form is shown; the start step and both scan
        /// steps send them to the server unchanged.
        /// </summary>
        public int nIDUser { get; set; }
        public int nIDBht { get; set; }
        public int nIDTask { get; set; }
        public int VybraneLotoIdSeznam { get; set; }
        public int PoziceOldId { get; set; }
        public int PresunLotoId { get; set; }
        public int LotoIdOld { get; set; }
        public int PresunId { get; set; }
        public int ZboziSklId { get; set; }

        #region Designer
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region KONSTRUKTORY + UVOLNENI
        /** Designer locations: X:3 Y:148 a 103 pixle na vysku
         * 
         * Construct
         * */
        public FrmVymenaPresun(CallWebServicesProject.EANKusWebService eanKusWS, IScanner scanner, DevTerminal.Library.CisChyba cisChyba)
        {
            // The client, scanner and catalog come from the caller; this form uses them but never
            // disposes them.
            _eanKusWS = eanKusWS;
            _scanner = scanner;
            _cisChyba = cisChyba;

            InitializeComponent();

            // The scanner handler is added here, before Load runs, and removed only in the Closed
            // handler, so each instance must be closed for the subscription to end.
            RegisterEventScanner();
        }

        void RegisterEventScanner()
        {
            _scanner.Done += new ActionReadScannerCodeHandler(_scanner_Done);
        }
        void UnRegisterEventScanner()
        {
            // Removing a new delegate for the same method and target removes the one added in
            // RegisterEventScanner.
            _scanner.Done -= new ActionReadScannerCodeHandler(_scanner_Done);
        }

        /**
          * Nastavi velikost formulare
          */
        private void NastavVelikostFormulare()
        {
            NERO.WindowsCE.Interop.FullScreen.StartFullScreen(this);
            NERO.WindowsCE.Interop.FullScreen.ChangeFontOnDialog(this);
        }
        #endregion

        /// <summary>
        /// Sends the start step; on success it fills the info label and both boxes and puts focus
        /// on the goods box, which makes the first scan a goods scan.
        /// </summary>
        private void FrmVymenaPresun_Load(object sender, EventArgs e)
        {
            try
            {
                NastavVelikostFormulare();

                string szMessage = string.Empty;
                string szHeaderText1 = string.Empty;
                int nCurrentPage = 0;
                int nPageCount = 0;

                string szDescribe = string.Empty;
                string szSQLCommand = string.Empty;
                string szHeaderText2 = string.Empty;
                string szHeaderText3 = string.Empty;
                int outInteger = 0;
                int outInt1 = 0;
                int outInt2 = 0;
                int outInt3 = 0;
                int outInt4 = 0;
                int outInt5 = 0;
                int outInt6 = 0;
                int outInt7 = 0;
                int returnInt = 0;

                // The start step sends PoziceOldId, while the scan steps below send _PoziceNewId
                // in the same argument position.
                _eanKusWS.WebServicesEAN.BHT_Zmen_Zbozi_Vyskl_Pridelio(nIDUser, nIDBht, nIDTask, BHT_TYPES.VYMENAPRESUN, (int)VYMENA_PRESUN.VYMENAPRESUN_START_WORKFLOW, PresunLotoId, LotoIdOld,
                        VybraneLotoIdSeznam, PoziceOldId, ZboziSklId, PresunId, String.Empty, String.Empty, String.Empty, String.Empty, string.Empty, 0, String.Empty, String.Empty, String.Empty, 0, 0,
                        out szMessage, out nPageCount, out nCurrentPage, out szDescribe, out szHeaderText1, out szSQLCommand, out szHeaderText2, out szHeaderText3, out outInteger, out outInt1, out outInt2, out outInt3,
                        out outInt4, out outInt5, out outInt6, out outInt7, out returnInt);

                // A non-zero code beeps and shows the catalog text; the boxes are left unfilled
                // and the stored names stay null.
                if (returnInt != 0)
                {
                    _scanner.ErrorBeep();
                    MessageBox.Show(_cisChyba.GetErrText(returnInt));
                }
                else
                {
                    lblInfo.Text = szMessage;
                    _ZboziNazev = szDescribe;
                    _PoziceNazev = szHeaderText1;
                    // outInt3 carries the new position id; the other numeric outputs of this call
                    // are not used.
                    _PoziceNewId = outInt3;

                    tbxZbozi.Text = szDescribe;
                    tbxPozice.Text = szHeaderText1;

                    tbxZbozi.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                MessageBoxButtons messButton = MessageBoxButtons.OK;
                DialogResult dr = MessageBox.Show("Nastala chyba v načtení seznamu lot.", "CHYBA", messButton, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }
        }
        /// <summary>
        /// Handles one scan: the scanner bar is disabled while the server is called and re-enabled
        /// in finally, also after an exception; a scan arriving while neither box has focus changes
        /// nothing.
        /// </summary>
        void _scanner_Done(object sender, ActionReadScannerCodeEventArgs e)
        {
            _scanner.DisableBar();

            string szMessage = string.Empty;
            string szHeaderText1 = string.Empty;
            int nCurrentPage = 0;
            int nPageCount = 0;

            string szDescribe = String.Empty;
            string szSQLCommand = String.Empty;
            string szHeaderText2 = String.Empty;
            string szHeaderText3 = String.Empty;
            int outInteger = 0;
            int outInt1 = 0;
            int outInt2 = 0;
            int outInt3 = 0;
            int outInt4 = 0;
            int outInt5 = 0;
            int outInt6 = 0;
            int outInt7 = 0;
            int returnInt = 0;

            try
            {

                // Focus acts as the step state: the goods box first, then the position box.
                if (tbxZbozi.Focused)
                {
                    tbxZbozi.Text = e.ScannerCode;

                    // Goods step: the scanned code is the 13th argument, right after the first
                    // empty string.
                    _eanKusWS.WebServicesEAN.BHT_Zmen_Zbozi_Vyskl_Pridelio(nIDUser, nIDBht, nIDTask, BHT_TYPES.VYMENAPRESUN, (int)VYMENA_PRESUN.VYMENAPRESUN_ZADANI_ZBOZI, PresunLotoId, LotoIdOld,
                         VybraneLotoIdSeznam, _PoziceNewId, ZboziSklId, PresunId, String.Empty, e.ScannerCode, String.Empty, String.Empty, string.Empty, 0, String.Empty, String.Empty, String.Empty, 0, 0,
                         out szMessage, out nPageCount, out nCurrentPage, out szDescribe, out szHeaderText1, out szSQLCommand, out szHeaderText2, out szHeaderText3, out outInteger, out outInt1, out outInt2, out outInt3,
                         out outInt4, out outInt5, out outInt6, out outInt7, out returnInt);

                    if (returnInt != 0)
                    {
                        _scanner.ErrorBeep();
                        MessageBox.Show(_cisChyba.GetErrText(returnInt));
                        // On rejection the box goes back to the goods name from the start step and
                        // keeps focus, so the next scan is again a goods scan.
                        tbxZbozi.Text = _ZboziNazev;

                        tbxZbozi.Focus();
                    }
                    else
                    {
                        // Moving focus here makes the next scan a position scan.
                        tbxPozice.Focus();
                    }
                }
                else if (tbxPozice.Focused)
                {
                    tbxPozice.Text = e.ScannerCode;

                    // Position step: the scanned code moves one slot later, to the 14th argument,
                    // and the goods slot is sent empty.
                    _eanKusWS.WebServicesEAN.BHT_Zmen_Zbozi_Vyskl_Pridelio(nIDUser, nIDBht, nIDTask, BHT_TYPES.VYMENAPRESUN, (int)VYMENA_PRESUN.VYMENAPRESUN_ZADANI_POZICE, PresunLotoId, LotoIdOld,
                                                                        VybraneLotoIdSeznam, _PoziceNewId, ZboziSklId, PresunId, String.Empty, string.Empty, e.ScannerCode,
                                                                        String.Empty, string.Empty, 0, String.Empty, String.Empty, String.Empty, 0, 0,
                                                                        out szMessage, out nPageCount, out nCurrentPage, out szDescribe, out szHeaderText1, out szSQLCommand, out szHeaderText2, out szHeaderText3,
                                                                        out outInteger, out outInt1, out outInt2, out outInt3, out outInt4, out outInt5, out outInt6, out outInt7, out returnInt);

                    if (returnInt != 0)
                    {
                        _scanner.ErrorBeep();
                        MessageBox.Show(_cisChyba.GetErrText(returnInt));
                        // A rejected position restores the position name but moves focus back to
                        // the goods box, so both codes must be scanned again.
                        tbxPozice.Text = _PoziceNazev;

                        tbxZbozi.Focus();
                    }
                    else
                    {
                        // An accepted position ends the exchange with OK.
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions such as a lost connection show the raw message and a connection
                // dialog; the form stays open and the box keeps the scanned code.
                MessageBox.Show(ex.Message);
                MessageBoxButtons messButton = MessageBoxButtons.OK;
                DialogResult dr = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", messButton, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }
            finally
            {
                _scanner.EnableBar();
            }
        }

        private void FrmVymenaPresun_Closed(object sender, EventArgs e)
        {
            // Removes the scanner handler so a closed form no longer reacts to scans.
            UnRegisterEventScanner();
        }

        private void btnStorno_Click(object sender, EventArgs e)
        {
            // Cancel leaves the exchange without sending anything further to the server.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /** Protected - klasicke uvolneni
        */
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /**  InitializeComponent
         *  - designer formulare
         */
        private void InitializeComponent()
        {
            this.tbxPozice = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnStorno = new System.Windows.Forms.Button();
            this.tbxZbozi = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbxPozice
            // 
            this.tbxPozice.Location = new System.Drawing.Point(3, 167);
            this.tbxPozice.Name = "tbxPozice";
            this.tbxPozice.ReadOnly = true;
            this.tbxPozice.Size = new System.Drawing.Size(230, 23);
            this.tbxPozice.TabIndex = 37;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 148);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 20);
            this.label4.Text = "Pozice";
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(3, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(230, 103);
            // 
            // btnStorno
            // 
            this.btnStorno.Location = new System.Drawing.Point(140, 218);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(93, 46);
            this.btnStorno.TabIndex = 35;
            this.btnStorno.Text = "Storno";
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // tbxZbozi
            // 
            this.tbxZbozi.Location = new System.Drawing.Point(3, 121);
            this.tbxZbozi.Name = "tbxZbozi";
            this.tbxZbozi.ReadOnly = true;
            this.tbxZbozi.Size = new System.Drawing.Size(230, 23);
            this.tbxZbozi.TabIndex = 32;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 103);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Zboží";
            // 
            // FrmVymenaPresun
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(236, 265);
            this.ControlBox = false;
            this.Controls.Add(this.tbxPozice);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnStorno);
            this.Controls.Add(this.tbxZbozi);
            this.Controls.Add(this.label2);
            this.Name = "FrmVymenaPresun";
            this.Text = "Přesun";
            this.Load += new System.EventHandler(this.FrmVymenaPresun_Load);
            this.Closed += new System.EventHandler(this.FrmVymenaPresun_Closed);
            this.ResumeLayout(false);
        }
    }
}
