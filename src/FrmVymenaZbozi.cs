/*
 * A dialog in which a transfer code is scanned and then an item code, each sent to
 * BHT_Zmen_Zbozi_Vyskl_Pridelio as step 2 and step 3. The ids returned by the service are kept in
 * fields and passed to FrmSeznamProZmenu when the Změň loto button is pressed. This form, unlike
 * FrmKompletacePridelio, creates its own scanner in the constructor and its own web-service
 * clients in Load. Load also runs a version check that can close the form with Cancel at once. The
 * caller must set szIPAdresa, szSluzba and the user, terminal and task ids before showing the
 * form, because Load and every service call read them.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using DevTerminal.Library;
using CallWebServicesProject;
using Scanner.InterfaceDevice;
using NERO.WindowsCE.Interop;
using System.Globalization;

namespace DevDlgPridelio
{
    public class FrmVymenaZbozi : Form
    {
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Button btnJinyPresun;
        private System.Windows.Forms.Button btnStorno;
        private System.Windows.Forms.Button btnZmenLoto;
        private System.Windows.Forms.TextBox tbxOldLoto;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbxZbozi;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxPresun;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxNoveLoto;
        private System.Windows.Forms.Label label4;

        private string m_szHeslo;
        private string m_szUser;
        private int m_nIDUser;
        private int m_nIDBht;
        private int m_nIDTask;
        private int m_nTyp;
        private string m_szSluzba;
        private string m_szIPAdresa;

        /// <summary>
        /// Stock item id from the last successful item scan. It is passed to FrmSeznamProZmenu and
        /// reset to 0 by Jiný přesun and by a cancelled change.
        /// </summary>
        private int _ZboziSklID;
        /// <summary>
        /// Transfer id returned by the step 2 call and sent back with every step 3 item scan.
        /// </summary>
        private int _PresunID;
        /// <summary>
        /// Lot id returned by an item scan. The next item scan sends it back, so only the first
        /// item scan after a reset sends 0.
        /// </summary>
        private int _PresunLotoId;
        /// <summary>
        /// Old lot and position ids from the last item scan. Jiný přesun does not reset them, so
        /// they keep their values until the next successful item scan.
        /// </summary>
        private int _IDLotoOld;
        private int _PoziceOldId;

        private DevTerminal.Library.CisChyba m_cisChyba;
        private DevTerminal.Library.ValidVersion m_ValidVersion;
        /// <summary>
        /// Set to true when CheckVersion returns 1.
        /// </summary>
        private bool m_bGetNewVersion;
        private EANKusWebService eanKusWS;
        private TerminalWebService terminalWS;
        /// <summary>
        /// Created and owned by this form. It is registered in the constructor and unregistered in
        /// the Closed handler.
        /// </summary>
        private IScanner _scanner;
        private CultureInfo m_CultureInfo;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnJinyPresun = new System.Windows.Forms.Button();
            this.btnStorno = new System.Windows.Forms.Button();
            this.btnZmenLoto = new System.Windows.Forms.Button();
            this.tbxOldLoto = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxZbozi = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxPresun = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxNoveLoto = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(3, 1);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(230, 46);
            // 
            // btnJinyPresun
            // 
            this.btnJinyPresun.Location = new System.Drawing.Point(3, 233);
            this.btnJinyPresun.Name = "btnJinyPresun";
            this.btnJinyPresun.Size = new System.Drawing.Size(82, 32);
            this.btnJinyPresun.TabIndex = 19;
            this.btnJinyPresun.Text = "Jiný přesun";
            this.btnJinyPresun.Click += new System.EventHandler(this.btnJinyPresun_Click);
            // 
            // btnStorno
            // 
            this.btnStorno.Location = new System.Drawing.Point(169, 233);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(64, 32);
            this.btnStorno.TabIndex = 18;
            this.btnStorno.Text = "Storno";
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // btnZmenLoto
            // 
            this.btnZmenLoto.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnZmenLoto.Location = new System.Drawing.Point(91, 233);
            this.btnZmenLoto.Name = "btnZmenLoto";
            this.btnZmenLoto.Size = new System.Drawing.Size(72, 32);
            this.btnZmenLoto.TabIndex = 17;
            this.btnZmenLoto.Text = "Změň loto";
            this.btnZmenLoto.Click += new System.EventHandler(this.btnZmenLoto_Click);
            // 
            // tbxOldLoto
            // 
            this.tbxOldLoto.Location = new System.Drawing.Point(3, 156);
            this.tbxOldLoto.Name = "tbxOldLoto";
            this.tbxOldLoto.ReadOnly = true;
            this.tbxOldLoto.Size = new System.Drawing.Size(230, 23);
            this.tbxOldLoto.TabIndex = 16;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 137);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Staré loto";
            // 
            // tbxZbozi
            // 
            this.tbxZbozi.Location = new System.Drawing.Point(3, 110);
            this.tbxZbozi.Name = "tbxZbozi";
            this.tbxZbozi.ReadOnly = true;
            this.tbxZbozi.Size = new System.Drawing.Size(230, 23);
            this.tbxZbozi.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Zboží";
            // 
            // tbxPresun
            // 
            this.tbxPresun.Location = new System.Drawing.Point(3, 66);
            this.tbxPresun.Name = "tbxPresun";
            this.tbxPresun.ReadOnly = true;
            this.tbxPresun.Size = new System.Drawing.Size(230, 23);
            this.tbxPresun.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 20);
            this.label1.Text = "Přesun";
            // 
            // tbxNoveLoto
            // 
            this.tbxNoveLoto.Location = new System.Drawing.Point(3, 201);
            this.tbxNoveLoto.Name = "tbxNoveLoto";
            this.tbxNoveLoto.ReadOnly = true;
            this.tbxNoveLoto.Size = new System.Drawing.Size(230, 23);
            this.tbxNoveLoto.TabIndex = 25;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 182);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 20);
            this.label4.Text = "Nové loto";
            // 
            // FrmVymenaZbozi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(236, 265);
            this.ControlBox = false;
            this.Controls.Add(this.tbxNoveLoto);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnJinyPresun);
            this.Controls.Add(this.btnStorno);
            this.Controls.Add(this.btnZmenLoto);
            this.Controls.Add(this.tbxOldLoto);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbxZbozi);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbxPresun);
            this.Controls.Add(this.label1);
            this.Name = "FrmVymenaZbozi";
            this.Text = "Výměna zboží";
            this.Load += new System.EventHandler(this.FrmVymenaZbozi_Load);
            this.Closed += new System.EventHandler(this.FrmVymenaZbozi_Closed);
            this.ResumeLayout(false);

        }

        public string szHeslo 
        {
            get { return m_szHeslo; } 
            set { m_szHeslo = value; } 
        }

        public string szUser 
        { 
            get { return m_szUser; } 
            set { m_szUser = value; } 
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

        public int nIDTask 
        { 
            get { return m_nIDTask; } 
            set { m_nIDTask = value; } 
        }        

        public int nTyp 
        { 
            get { return m_nTyp; } 
            set { m_nTyp = value; } 
        }    

        public string szSluzba 
        { 
            get { return m_szSluzba; } 
            set{ m_szSluzba = value; } 
        }        

        public string szIPAdresa 
        { 
            get { return m_szIPAdresa; } 
            set { m_szIPAdresa = value; } 
        }

        public CultureInfo CultureInfo
        {
            get { return m_CultureInfo; }
            set { m_CultureInfo = value; }
        }



        #endregion
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates the scanner and hooks Done before Load runs. The web-service clients do not
        /// exist until Load, but the scan bar is switched on only at the end of a successful Load.
        /// </summary>
        public FrmVymenaZbozi()
        {
            m_nIDTask = 0;
            m_bGetNewVersion = false;
            m_cisChyba = new DevTerminal.Library.CisChyba();

            InitializeComponent();

            _scanner = Scanner.InterfaceDevice.Scanner.CreateScanner();
            _scanner.RegisteredEventScanner();

            RegisterEventScanner();

            // The lot-change button is enabled only while the transfer box holds text. Any code
            // path that clears tbxPresun therefore also disables it.
            tbxPresun.TextChanged += (sender, args) =>
            {
                if (string.IsNullOrEmpty(tbxPresun.Text))
                    btnZmenLoto.Enabled = false;
                else
                {
                    btnZmenLoto.Enabled = true;
                }
            };
        }

        private void RegisterEventScanner()
        {
            _scanner.Done += new ActionReadScannerCodeHandler(_scanner_Done);
        }

        private void UnRegisterEventScanner()
        {
            _scanner.Done -= new ActionReadScannerCodeHandler(_scanner_Done);
        }

        /// <summary>
        /// The service clients are built here from the IP address and service name set by the
        /// caller. The version check runs before the form becomes usable.
        /// </summary>
        private void FrmVymenaZbozi_Load(object sender, EventArgs e)
        {
            try
            {
                NastavVelikostFormulare();

                terminalWS = new TerminalWebService();
                terminalWS.IPAdress = m_szIPAdresa;
                terminalWS.ServiceName = m_szSluzba;
                terminalWS.InitializeWebService();

                eanKusWS = new EANKusWebService();
                eanKusWS.IPAdress = m_szIPAdresa;
                eanKusWS.ServiceName = m_szSluzba;
                eanKusWS.InitializeWebService();

                m_ValidVersion = new DevTerminal.Library.ValidVersion(terminalWS);
                Assembly selfAssembly = System.Reflection.Assembly.GetExecutingAssembly();

                int nWantNewVersion = m_ValidVersion.CheckVersion(selfAssembly);
                

                // Result 1 sets the flag but is not 0 or 3, so the form still closes below with
                // Cancel. Results 0 and 3 continue. Any other value, such as 2, closes with
                // Cancel.
                if (nWantNewVersion == 1)
                   m_bGetNewVersion = true;

                if (nWantNewVersion != 0 && nWantNewVersion != 3)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }

                


                // The bar is switched on only here, after both clients exist, so a scan cannot
                // reach a null eanKusWS on a successful open.
                lblInfo.Text = "Načti přesun";
                btnZmenLoto.Enabled = false;
                tbxPresun.Focus();
                _scanner.EnableBar();

            }
            catch (Exception ex)
            {
                // Any failure while building the clients or checking the version shows two
                // messages and closes the form without setting DialogResult.
                MessageBox.Show(ex.Message);
                var buttons = MessageBoxButtons.OK;
                var msg = MessageBox.Show("Nelze otevřít dialog, protože není signál!!", "CHYBA SPOJENÍ", buttons,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                Close();
               
            }

        }

        private void NastavVelikostFormulare()
        {
            FullScreen.StartFullScreen(this);
            FullScreen.ChangeFontOnDialog(this);
        }

        /// <summary>
        /// Handles one scan. Success is judged by errCislo alone. The bar stays off during the
        /// blocking call and is switched back on in the finally block.
        /// </summary>
        private void _scanner_Done(object sender, ActionReadScannerCodeEventArgs e)
        {
            _scanner.DisableBar();
            string szAction = string.Empty;
            string szInfo = string.Empty;
            int vratka = 0;
            int nOutInfo = 0;
            int errCislo = 0;
            string sOutInfo = string.Empty;            
            string szZbozi = string.Empty;
            string szPozice = string.Empty;
            string szLoto = string.Empty;
            int nPozice = 0;
            int nOld = 0;
            int nOldDef = 0;
            int nZboziID = 0;
            int nPresunID = 0;
            int nGetPresun= 0;
            int nGetLotoID = 0;
            int nErr = 0;

            try
            {
                // Step 2 sends the scanned code in the first string slot with every id set to 0.
                // Step 3 sends the code in the next string slot together with _PresunLotoId and
                // _PresunID.
                if (tbxPresun.Focused)
                {
                    tbxPresun.Text = e.ScannerCode;
                    eanKusWS.WebServicesEAN.BHT_Zmen_Zbozi_Vyskl_Pridelio(nIDUser,
                                                                        nIDBht,
                                                                          nIDTask,
                                                                          2,
                                                                          1,
                                                                          0, 
                                                                          0,
                                                                          0,
                                                                          0,
                                                                          0, 
                                                                          0,
                                                                          e.ScannerCode, 
                                                                          string.Empty,
                                                                          string.Empty,
                                                                          string.Empty,
                                                                          string.Empty,
                                                                          0,
                                                                          string.Empty, 
                                                                          string.Empty,
                                                                          string.Empty,
                                                                          0,
                                                                          0,
                                                                          ref szAction,
                                                                          ref vratka,
                                                                          ref nOutInfo,
                                                                          ref sOutInfo,
                                                                          ref szInfo,
                                                                          ref szZbozi,
                                                                          ref szPozice,
                                                                          ref szLoto,
                                                                          ref nGetLotoID,
                                                                          ref nOldDef,
                                                                          ref nOld,
                                                                          ref nPozice,
                                                                          ref nZboziID,
                                                                          ref nPresunID,
                                                                          ref nGetPresun,
                                                                          ref nErr,
                                                                          ref errCislo);

                    // Clearing the transfer box fires TextChanged, which disables the lot-change
                    // button. Focus stays put, so the next scan is again treated as a transfer.
                    if (errCislo != 0)
                    {
                        _scanner.ErrorBeep();
                        MessageBox.Show(m_cisChyba.GetErrText(errCislo));
                        tbxPresun.Text = string.Empty;
                        tbxPresun.Focus();
                    }
                    else
                    {
                        // The label is replaced by the action text, and focus moves to the item
                        // box so the next scan takes the step 3 branch. The box keeps the raw
                        // scanned code, so the button stays enabled.
                        lblInfo.Text = szAction;
                        _PresunID = nPresunID;
                        tbxZbozi.Focus();
                    }
                }
                else if (tbxZbozi.Focused)
                {
                    tbxZbozi.Text = e.ScannerCode;

                    eanKusWS.WebServicesEAN.BHT_Zmen_Zbozi_Vyskl_Pridelio(nIDUser,
                                                                        nIDBht,
                                                                          nIDTask,
                                                                          3, 
                                                                          1,
                                                                          _PresunLotoId,
                                                                          0, 
                                                                          0,
                                                                          0,
                                                                          0,
                                                                          _PresunID,
                                                                          string.Empty,
                                                                          e.ScannerCode,
                                                                          string.Empty,
                                                                          string.Empty,
                                                                          string.Empty,
                                                                          0,
                                                                          string.Empty,
                                                                          string.Empty,
                                                                          string.Empty,                                                                          
                                                                          0,                                                                           
                                                                          0,
                                                                          ref szAction,
                                                                          ref vratka,
                                                                          ref nOutInfo,
                                                                          ref sOutInfo,
                                                                          ref szInfo,
                                                                          ref szZbozi,
                                                                          ref szPozice,
                                                                          ref szLoto,
                                                                          ref nGetLotoID,
                                                                          ref nOldDef,
                                                                          ref nOld,
                                                                          ref nPozice,
                                                                          ref nZboziID,
                                                                          ref nPresunID,
                                                                          ref nGetPresun,
                                                                          ref nErr,
                                                                          ref errCislo);

                    // Only the item box is cleared. The transfer text and _PresunID remain, so
                    // another item can be scanned for the same transfer.
                    if (errCislo != 0)
                    {
                        _scanner.ErrorBeep();
                        MessageBox.Show(m_cisChyba.GetErrText(errCislo));
                        tbxZbozi.Text = string.Empty;
                        tbxZbozi.Focus();
                    }
                    else
                    {
                        // The text is appended rather than replaced, so the label grows with each
                        // successful item scan until Jiný přesun resets it. The new-lot box is not
                        // filled here.
                        lblInfo.Text += szAction;
                        _PresunLotoId = nGetLotoID;
                        _ZboziSklID = nZboziID;
                        tbxOldLoto.Text = szLoto;
                        _IDLotoOld = nOld;
                        _PoziceOldId = nPozice;
                    }
                }
            }
            catch (Exception ex)
            {
                // The form stays open after an exception, and the fields keep their values from
                // before the scan.
                MessageBox.Show(ex.Message);
                var buttons = MessageBoxButtons.OK;
                var msg = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            }
            finally
            {
                _scanner.EnableBar();
            }

        }

        /// <summary>
        /// Switches the bar off, undoes RegisteredEventScanner from the constructor, and unhooks
        /// Done, because this form owns the scanner.
        /// </summary>
        private void FrmVymenaZbozi_Closed(object sender, EventArgs e)
        {
            _scanner.DisableBar();
            _scanner.UnRegisteredEventScanner();
            UnRegisterEventScanner();
        }

        /// <summary>
        /// Clears the boxes and three of the ids and returns focus to the transfer box. Clearing
        /// tbxPresun also disables the lot-change button through TextChanged.
        /// </summary>
        private void btnJinyPresun_Click(object sender, EventArgs e)
        {
            lblInfo.Text = "Načti přesun";
            tbxPresun.Text = string.Empty;
            tbxZbozi.Text = string.Empty;
            tbxOldLoto.Text = string.Empty;
            tbxNoveLoto.Text = string.Empty;
            _PresunID = 0;
            _PresunLotoId = 0;
            _ZboziSklID = 0;
            tbxPresun.Focus();
        }

        /// <summary>
        /// Done is unhooked while the child dialog uses the same scanner, so scans reach only the
        /// child. It is hooked again at the end.
        /// </summary>
        private void btnZmenLoto_Click(object sender, EventArgs e)
        {
            UnRegisterEventScanner();

            FrmSeznamProZmenu frmSZ = new FrmSeznamProZmenu(eanKusWS, _scanner, m_cisChyba);
            frmSZ.nIDBht = nIDBht;
            frmSZ.nIDTask = nIDTask;
            frmSZ.nIDUser = nIDUser;
            frmSZ.PresunId = _PresunID;
            frmSZ.PresunLotoId = _PresunLotoId;
            frmSZ.LotoOldId = _IDLotoOld;
            frmSZ.ZboziSklId = _ZboziSklID;
            frmSZ.PoziceOldId = _PoziceOldId;
            frmSZ.IsClose = false;            

            // A Cancel result clears the item data and stored item id and returns focus to the
            // item box, leaving the transfer in place for another item.
            if (frmSZ.ShowDialog() == DialogResult.Cancel)
            {
                tbxZbozi.Text = string.Empty;
                tbxOldLoto.Text = string.Empty;
                tbxNoveLoto.Text = string.Empty;
                _ZboziSklID = 0;               
                tbxZbozi.Focus();
            }
            else
            {
                if (frmSZ.ShowDialog() == DialogResult.OK)
                { 
                    
                    tbxZbozi.Text = string.Empty;
                    tbxOldLoto.Text = string.Empty;
                    tbxNoveLoto.Text = string.Empty;
                    _ZboziSklID = 0;
                    tbxZbozi.Focus();
                }
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            frmSZ.Dispose();

            RegisterEventScanner();          
        }

        /// <summary>
        /// Returns OK and closes.
        /// </summary>
        private void btnStorno_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }
    }
 }
