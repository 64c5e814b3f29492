/*
 * Drives a handheld form for moving stock lines from one position to another. A scanned item is
 * loaded first, then its source position is confirmed, and finally its target position is
 * confirmed or replaced. Every action calls BHT_Presun_Zbozi_EAN_Pridelio with a mode number. A
 * non-null, non-zero Chyba is shown through CisChyba, and any other result updates the text boxes.
 * The text box that has focus decides what a scan means, so focus moves step by step from the item
 * number to Pozice Z and then to Pozice Do. The loaded line id (_lIDPresunLoto), the new-position
 * flag (_bNovaPozice) and the box contents are the state that carries one step into the next call.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO.Ports;
using System.Globalization;
using DevTerminal.Library;
using Scanner.InterfaceDevice;
using CallWebServicesProject;
using NERO.WindowsCE.Interop;


namespace DevDlgPridelio
{
    /// <summary>
    /// Summary description for FrmPresunPrijem.
    /// </summary>
    public class FrmPresunPrijem : System.Windows.Forms.Form
    {
        private Label lblInfo;
        private Label label1;
        private TextBox tbxCisloZbozi;
        private Label label2;
        private TextBox tbxPocetKs;
        private Label label3;
        private TextBox tbxPoziceZ;
        private Label label4;
        private TextBox tbxPoziceDo;
        private Button btnDalsiZbozi;
        private Button btnPrerusit;
        private Button btnSeznam;
        private Button btnSeznamPozic;
        private Button btnNovaPozice;


        int m_nIDUser;
        int m_nIDBht;
        int m_nIDTask;
        int m_nTyp;
        /// <summary>
        /// Id of the currently loaded line. It is set only after a successful mode 1 load, from a
        /// scan or from the list dialog. Every later call sends it, and clearing the form does not
        /// reset it.
        /// </summary>
        int _lIDPresunLoto;
        /// <summary>
        /// Cleared in Load and passed as the fifth string argument of the mode 2 and 8 calls. No
        /// method here assigns it anything else.
        /// </summary>
        string _AdresaRelace;

        /// <summary>
        /// Turns a non-zero Chyba returned by the service into the text shown to the user.
        /// </summary>
        CisChyba m_cisChyba;
        ValidVersion m_ValidVersion;

        // web service version
        bool m_bGetNewVersion;

 
        // Web Services
        EANKusWebService eanKusWS;
        TerminalWebService terminalWS;
       
        IScanner _scanner;

        #region Gets/Sets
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

        /// <summary>
        /// Sent only by the mode 1 call for a scanned item; every other call passes 0 in that
        /// position.
        /// </summary>
        public int FirmaPresunId { get; set; }
        /// <summary>
        /// Sent as a string in every service call this form makes.
        /// </summary>
        public int PresunId { get; set; }

        public CultureInfo CultureInfo { get; set; }

        #endregion

        


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Stores the two services, builds the controls, then creates the scanner and hooks its
        /// Done event. The scan bar itself is first turned on in Load.
        /// </summary>
        public FrmPresunPrijem(EANKusWebService eanKusWebService, TerminalWebService terminalWebService)
        {
            m_nIDTask = 0;
            m_bGetNewVersion = false;
            m_cisChyba = new CisChyba();

            eanKusWS = eanKusWebService;
            terminalWS = terminalWebService;

            InitializeComponent();

            // Device-level registration comes before the Done subscription, and
            // FrmPresunPrijem_Closed undoes both in reverse order.
            _scanner = Scanner.InterfaceDevice.Scanner.CreateScanner();
            _scanner.RegisteredEventScanner();

            // Until this subscription, scans never reach _scanner_Done, which holds the whole scan
            // workflow.
            RegisterEventScanner();
        }
        /// <summary>
        /// True after N. pozice is pressed. A target scan or Enter then goes out as mode 8 without
        /// the match check. Only a successful mode 8 or mode 3 call sets it back to false.
        /// </summary>
        bool _bNovaPozice = false;

       
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

        private void RegisterEventScanner()
        {
            _scanner.Done += new ActionReadScannerCodeHandler(_scanner_Done);
        }

        private void UnRegisterEventScanner()
        {
            // A fresh delegate still removes the earlier one, because C# delegate equality
            // compares target and method.
            _scanner.Done -= new ActionReadScannerCodeHandler(_scanner_Done);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxCisloZbozi = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxPocetKs = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxPoziceZ = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxPoziceDo = new System.Windows.Forms.TextBox();
            this.btnDalsiZbozi = new System.Windows.Forms.Button();
            this.btnPrerusit = new System.Windows.Forms.Button();
            this.btnSeznam = new System.Windows.Forms.Button();
            this.btnSeznamPozic = new System.Windows.Forms.Button();
            this.btnNovaPozice = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(236, 88);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(2, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.Text = "Číslo zboží";
            // 
            // tbxCisloZbozi
            // 
            this.tbxCisloZbozi.Location = new System.Drawing.Point(74, 97);
            this.tbxCisloZbozi.Name = "tbxCisloZbozi";
            this.tbxCisloZbozi.Size = new System.Drawing.Size(159, 23);
            this.tbxCisloZbozi.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 220);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 20);
            this.label2.Text = "Počet kusů";
            this.label2.Visible = false;
            // 
            // tbxPocetKs
            // 
            this.tbxPocetKs.Location = new System.Drawing.Point(74, 217);
            this.tbxPocetKs.Name = "tbxPocetKs";
            this.tbxPocetKs.Size = new System.Drawing.Size(159, 23);
            this.tbxPocetKs.TabIndex = 4;
            this.tbxPocetKs.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(2, 128);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 20);
            this.label3.Text = "Pozice Z";
            // 
            // tbxPoziceZ
            // 
            this.tbxPoziceZ.Location = new System.Drawing.Point(74, 125);
            this.tbxPoziceZ.Name = "tbxPoziceZ";
            this.tbxPoziceZ.Size = new System.Drawing.Size(159, 23);
            this.tbxPoziceZ.TabIndex = 6;
            this.tbxPoziceZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxPoziceZ_KeyPress);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(2, 155);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 20);
            this.label4.Text = "Pozice Do";
            // 
            // tbxPoziceDo
            // 
            this.tbxPoziceDo.Location = new System.Drawing.Point(74, 152);
            this.tbxPoziceDo.Name = "tbxPoziceDo";
            this.tbxPoziceDo.Size = new System.Drawing.Size(159, 23);
            this.tbxPoziceDo.TabIndex = 8;
            this.tbxPoziceDo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxPoziceDo_KeyPress);
            // 
            // btnDalsiZbozi
            // 
            this.btnDalsiZbozi.Location = new System.Drawing.Point(3, 231);
            this.btnDalsiZbozi.Name = "btnDalsiZbozi";
            this.btnDalsiZbozi.Size = new System.Drawing.Size(71, 31);
            this.btnDalsiZbozi.TabIndex = 10;
            this.btnDalsiZbozi.Text = "Další zboží";
            this.btnDalsiZbozi.Click += new System.EventHandler(this.btnDalsiZbozi_Click);
            // 
            // btnPrerusit
            // 
            this.btnPrerusit.Location = new System.Drawing.Point(164, 231);
            this.btnPrerusit.Name = "btnPrerusit";
            this.btnPrerusit.Size = new System.Drawing.Size(69, 31);
            this.btnPrerusit.TabIndex = 11;
            this.btnPrerusit.Text = "Přerušit";
            this.btnPrerusit.Click += new System.EventHandler(this.btnPrerusit_Click);
            // 
            // btnSeznam
            // 
            this.btnSeznam.Location = new System.Drawing.Point(3, 184);
            this.btnSeznam.Name = "btnSeznam";
            this.btnSeznam.Size = new System.Drawing.Size(71, 41);
            this.btnSeznam.TabIndex = 17;
            this.btnSeznam.Text = "Seznam";
            this.btnSeznam.Click += new System.EventHandler(this.btnSeznam_Click);
            // 
            // btnSeznamPozic
            // 
            this.btnSeznamPozic.Location = new System.Drawing.Point(80, 184);
            this.btnSeznamPozic.Name = "btnSeznamPozic";
            this.btnSeznamPozic.Size = new System.Drawing.Size(77, 41);
            this.btnSeznamPozic.TabIndex = 23;
            this.btnSeznamPozic.Text = "Pozice";
            this.btnSeznamPozic.Click += new System.EventHandler(this.btnSeznamPozic_Click);
            // 
            // btnNovaPozice
            // 
            this.btnNovaPozice.Location = new System.Drawing.Point(164, 184);
            this.btnNovaPozice.Name = "btnNovaPozice";
            this.btnNovaPozice.Size = new System.Drawing.Size(69, 41);
            this.btnNovaPozice.TabIndex = 24;
            this.btnNovaPozice.Text = "N. pozice";
            this.btnNovaPozice.Click += new System.EventHandler(this.btnNovaPozice_Click);
            // 
            // FrmPresunPrijem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(236, 265);
            this.ControlBox = false;
            this.Controls.Add(this.btnNovaPozice);
            this.Controls.Add(this.btnSeznamPozic);
            this.Controls.Add(this.btnSeznam);
            this.Controls.Add(this.btnPrerusit);
            this.Controls.Add(this.btnDalsiZbozi);
            this.Controls.Add(this.tbxPoziceDo);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbxPoziceZ);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbxPocetKs);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbxCisloZbozi);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPresunPrijem";
            this.Text = "Přesun příjem";
            this.Load += new System.EventHandler(this.FrmPresunPrijem_Load);
            this.Closed += new System.EventHandler(this.FrmPresunPrijem_Closed);
            this.ResumeLayout(false);

        }
        #endregion

       

        /// <summary>
        /// Makes the form full screen and locks the boxes. Values then come only from scans,
        /// service replies and the position list, never from typing. Any failure closes the form.
        /// </summary>
        private void FrmPresunPrijem_Load(object sender, System.EventArgs e)
        {
            try
            {
                NastavVelikostFormulare();

                _AdresaRelace = string.Empty;

                // With ReadOnly set, the Enter handlers on Pozice Z and Pozice Do only ever act on
                // text the code put there.
                tbxCisloZbozi.ReadOnly = true;
                tbxPocetKs.ReadOnly = true;
                tbxPoziceZ.ReadOnly = true;
                tbxPoziceDo.ReadOnly = true;

                
                // nastaveni fokusu
                tbxCisloZbozi.Focus();
                
                // The bar is enabled last, so no scan is handled before the form is set up.
                _scanner.EnableBar();

            }
            catch (Exception ex)
            {
                // The raw exception text comes first, then the connection message, and the form
                // closes whatever the error was.
                MessageBox.Show(ex.Message);
                DialogResult dialogresult;
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                dialogresult = MessageBox.Show("Nelze otevřít dialog, protože není signál!!", "CHYBA SPOJENÍ", buttons, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                this.Close();
            }
        }

        private void NastavVelikostFormulare()
        {
            FullScreen.StartFullScreen(this);
            FullScreen.ChangeFontOnDialog(this);
        }

        /// <summary>
        /// Interprets a scan by focus. In the item box it loads the line. In Pozice Z the scan must
        /// match the shown source. In Pozice Do it must match the shown target before mode 2 is
        /// sent, or in new-position mode it is sent as mode 8 without comparison. If none of the
        /// three boxes has focus, the scan only toggles the bar.
        /// </summary>
        private void _scanner_Done(object sender, ActionReadScannerCodeEventArgs e)
        {
            // The bar stays off while the call and any message boxes run. The finally block turns
            // it back on, even after an exception.
            _scanner.DisableBar();

            
            string InfoText;
            int? PocetCelkem, Pocet; 
            string AdresaZ, AdresaDo;
            int? iIDPresunLoto = 0;
            string cisloZbozi;
            string Error;
            int? Chyba = 0;
            int Stav;
            DialogResult dialog;

            try
            {
                if (tbxCisloZbozi.Focused)
                {
                    tbxCisloZbozi.Text = e.ScannerCode;

                    // Mode 1 here passes line id 0 and the scanned code. The list path instead
                    // passes a line id and an empty code. FirmaPresunId is sent only here.
                    eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_EAN_Pridelio(m_nIDUser, m_nIDBht, m_nIDTask, 1, 0, e.ScannerCode,
                        string.Empty, string.Empty, string.Empty, 0, PresunId.ToString(), FirmaPresunId,  out InfoText, out PocetCelkem, out Pocet, out AdresaZ, out AdresaDo, out iIDPresunLoto,out cisloZbozi,  out Stav, out Chyba);

                    // A null Chyba counts as success. For example, Chyba null gives false on the
                    // first test, so the else branch fills the form.
                    if (Chyba != 0 && Chyba != null)
                    {
                        _scanner.ErrorBeep();
                        
                        if (Chyba != null)
                            MessageBox.Show(m_cisChyba.GetErrText((int)Chyba));
                    }
                    else
                    {
                        // A null Pocet becomes an empty string. The later Convert.ToInt32 of this
                        // box then throws, and the catch handles it.
                        tbxPocetKs.Text = Pocet.ToString();
                        tbxPoziceZ.Text = AdresaZ;
                        tbxPoziceDo.Text = AdresaDo;
                        // A null id leaves the previously loaded line id in place.
                        if (iIDPresunLoto != null) _lIDPresunLoto = (int)iIDPresunLoto;
                        lblInfo.Text = InfoText;
                        // nastaveni fokusu
                        tbxPoziceZ.Focus();
                    }
                }
                else if (tbxPoziceZ.Focused)
                {
                    // The comparison is exact and case-sensitive. For example, a shown "A1" and a
                    // scan of "a1" give "Špatná pozice!" and focus stays on Pozice Z.
                    if (tbxPoziceZ.Text != e.ScannerCode)
                        MessageBox.Show("Špatná pozice!");
                    else
                    {
                        tbxPoziceDo.Focus();
                    }
                }
                else if (tbxPoziceDo.Focused)
                {
                    if (_bNovaPozice == false)
                    {
                        // The scan must equal the target the service returned or the one picked
                        // from the position list.
                        if (tbxPoziceDo.Text != e.ScannerCode)
                            MessageBox.Show("Špatná pozice!");
                        else
                        {
                            // Besides the scanned code, both position boxes and the piece count
                            // are sent. An empty or non-numeric count box makes Convert.ToInt32
                            // throw before the call.
                            eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_EAN_Pridelio(m_nIDUser, m_nIDBht, m_nIDTask, 2, _lIDPresunLoto,
                                e.ScannerCode, tbxPoziceZ.Text, tbxPoziceDo.Text, _AdresaRelace, Convert.ToInt32(tbxPocetKs.Text), PresunId.ToString(), 0, out InfoText, out PocetCelkem, out Pocet,
                                out AdresaZ, out AdresaDo, out iIDPresunLoto, out cisloZbozi, out Stav, out Chyba);

                            if (Chyba != 0 && Chyba != null)
                            {
                                _scanner.ErrorBeep();

                                if (Chyba != null)
                                    MessageBox.Show(m_cisChyba.GetErrText((int)Chyba));
                            }
                            else
                            {
                                // On success every box is cleared and focus goes back to the item
                                // box, ready for the next scan.
                                lblInfo.Text = string.Empty;
                                tbxCisloZbozi.Text = string.Empty;
                                tbxPocetKs.Text = string.Empty;
                                tbxPoziceZ.Text = string.Empty;
                                tbxPoziceDo.Text = string.Empty;

                                // nastaveni fokusu
                                tbxCisloZbozi.Focus();
                            }
                        }
                    }
                    else
                    {
                        // No comparison here: the scanned code itself is the new target.
                        // tbxPoziceDo holds whatever is in the box, which is empty after N. pozice
                        // unless a position was picked from the list.
                        eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_EAN_Pridelio(m_nIDUser, m_nIDBht, m_nIDTask, 8, _lIDPresunLoto,
                                e.ScannerCode, tbxPoziceZ.Text, tbxPoziceDo.Text, _AdresaRelace, Convert.ToInt32(tbxPocetKs.Text), PresunId.ToString(), 0, out InfoText, out PocetCelkem, out Pocet,
                                out AdresaZ, out AdresaDo, out iIDPresunLoto, out cisloZbozi, out Stav, out Chyba);

                        if (Chyba != 0 && Chyba != null)
                        {
                            _scanner.ErrorBeep();

                            if (Chyba != null)
                                MessageBox.Show(m_cisChyba.GetErrText((int)Chyba));
                        }
                        else
                        {
                            lblInfo.Text = string.Empty;
                            tbxCisloZbozi.Text = string.Empty;
                            tbxPocetKs.Text = string.Empty;
                            tbxPoziceZ.Text = string.Empty;
                            tbxPoziceDo.Text = string.Empty;

                            // nastaveni fokusu
                            tbxCisloZbozi.Focus();

                            // The flag is reset only after a successful mode 8, so a failed call
                            // keeps the form in new-position mode.
                            _bNovaPozice = false;
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                // Any exception, including a bad count format, ends here. The user sees the
                // exception text followed by the connection message.
                MessageBox.Show(ex.Message);
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                dialog = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }
            finally
            {
                _scanner.EnableBar();
            }
        }

                
        /// <summary>
        /// Mode 3 skips the current move line and resets the form, and the new-position mode, for
        /// the next item.
        /// </summary>
        private void btnDalsiZbozi_Click(object sender, EventArgs e)
        {
            _scanner.DisableBar();

            string InfoText, AdresaZ, AdresaDo, cisloZbozi;
            int Stav;
            int? PocetCelkem, Pocet, iIDPresunLoto, Chyba;

            try
            {
                PocetCelkem = 0;
                Pocet = 0;
                iIDPresunLoto = 0;
                cisloZbozi = string.Empty;
                Stav = 0;
                Chyba = 0;

                // Sends the current line id with empty strings and a count of 0. After success the
                // boxes are cleared, but _lIDPresunLoto keeps its value until the next mode 1
                // load.
                eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_EAN_Pridelio(m_nIDUser, m_nIDBht, m_nIDTask, 3, _lIDPresunLoto,
                    string.Empty, string.Empty, string.Empty, string.Empty, 0, PresunId.ToString(), 0, out InfoText, out PocetCelkem, out Pocet,
                    out AdresaZ, out AdresaDo, out iIDPresunLoto, out cisloZbozi, out Stav, out Chyba);

                if (Chyba != 0 && Chyba != null)
                {
                    _scanner.ErrorBeep();

                    if (Chyba != null)
                        MessageBox.Show(m_cisChyba.GetErrText((int)Chyba));
                }
                else
                {
                    lblInfo.Text = string.Empty;
                    tbxCisloZbozi.Text = string.Empty;
                    tbxPocetKs.Text = string.Empty;
                    tbxPoziceZ.Text = string.Empty;
                    tbxPoziceDo.Text = string.Empty;
                    _bNovaPozice = false;

                    // nastaveni fokusu
                    tbxCisloZbozi.Focus();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult dialog1 = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }
            finally
            {
                _scanner.EnableBar();
            }
        }

        /// <summary>
        /// Sends mode 4 for the current line. Only on success does it set DialogResult to Cancel,
        /// which closes the modal form. On a service error the form stays open.
        /// </summary>
        private void btnPrerusit_Click(object sender, EventArgs e)
        {
            string InfoText, AdresaZ, AdresaDo, cisloZbozi;
            int Stav;
            int? PocetCelkem, Pocet, iIDPresunLoto, Chyba;

            try
            {
                PocetCelkem = 0;
                Pocet = 0;
                iIDPresunLoto = 0;
                cisloZbozi = string.Empty;
                Stav = 0;
                Chyba = 0;

                eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_EAN_Pridelio(m_nIDUser, m_nIDBht, m_nIDTask, 4, _lIDPresunLoto,
                    string.Empty, string.Empty, string.Empty, string.Empty, 0, PresunId.ToString(), 0, out InfoText, out PocetCelkem, out Pocet,
                    out AdresaZ, out AdresaDo, out iIDPresunLoto, out cisloZbozi, out Stav, out Chyba);

                if (Chyba != 0 && Chyba != null)
                {
                    _scanner.ErrorBeep();

                    if (Chyba != null)
                        MessageBox.Show(m_cisChyba.GetErrText((int)Chyba));
                }
                else
                {
                    // Setting DialogResult on a form shown with ShowDialog closes it and returns
                    // Cancel to the caller.
                    DialogResult = DialogResult.Cancel;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult dialog = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }
        }

        /// <summary>
        /// Turns the bar off before unregistering, so no scan is delivered while the form goes
        /// away.
        /// </summary>
        private void FrmPresunPrijem_Closed(object sender, System.EventArgs e)
        {
            _scanner.DisableBar();
            _scanner.UnRegisteredEventScanner();
            this.UnRegisterEventScanner();
        }

        /// <summary>
        /// Mode 5 returns a DataSet that FrmSeznamPresunu shows. If the user confirms a line, that
        /// line is loaded with mode 1 and the form moves on to the source-position step.
        /// </summary>
        private void btnSeznam_Click(object sender, EventArgs e)
        {
            System.Data.DataSet seznamZboziNaPalete;
            string InfoText, AdresaZ, AdresaDo, cisloZbozi;
            int Stav;
            int? PocetCelkem, Pocet, iIDPresunLoto, Chyba;

            try
            {
                Pocet = 0;
                iIDPresunLoto = 0;
                Stav = 0;
                Chyba = 0;

                // Only the returned DataSet is used here; the out values of this call are ignored.
                seznamZboziNaPalete = eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_EAN_Pridelio(m_nIDUser, m_nIDBht, m_nIDTask, 5, _lIDPresunLoto,
                    string.Empty, string.Empty, string.Empty, string.Empty, 0, PresunId.ToString(), 0, out InfoText, out PocetCelkem, out Pocet,
                    out AdresaZ, out AdresaDo, out iIDPresunLoto, out cisloZbozi, out Stav, out Chyba);

                if (Chyba != 0 && Chyba != null)
                {
                    _scanner.ErrorBeep();

                    if (Chyba != null)
                        MessageBox.Show(m_cisChyba.GetErrText((int)Chyba));
                }
                else
                {
                    var frm = new FrmSeznamPresunu();
                    frm.DsSeznam = seznamZboziNaPalete;
                    // The dialog also receives this terminal's id, alongside the list.
                    frm.TerminalId = m_nIDBht;

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // The chosen line becomes current only once the mode 1 call has loaded
                        // it, so a failing call leaves the shown line current.
                        // Mode 1 with a line id and an empty code loads that line; unlike a scan,
                        // the item number comes back in cisloZbozi and fills tbxCisloZbozi.
                        eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_EAN_Pridelio(m_nIDUser, m_nIDBht, m_nIDTask,
                                                                            1, frm.PresunLotoId, string.Empty,
                                                                            string.Empty, string.Empty, string.Empty, 0, PresunId.ToString(), 0, out InfoText, out PocetCelkem, out Pocet, out AdresaZ,
                                                                            out AdresaDo, out iIDPresunLoto, out cisloZbozi,
                                                                            out Stav, out Chyba);

                        if (Chyba != 0 && Chyba != null)
                        {
                            _scanner.ErrorBeep();

                            if (Chyba != null)
                                MessageBox.Show(m_cisChyba.GetErrText((int)Chyba));
                        }
                        else
                        {
                            // The line id comes from the dialog's selection, not from the returned
                            // iIDPresunLoto as in the scan path.
                            _lIDPresunLoto = frm.PresunLotoId;
                            tbxCisloZbozi.Text = cisloZbozi;
                            tbxPocetKs.Text = Pocet.ToString();
                            tbxPoziceZ.Text = AdresaZ;
                            tbxPoziceDo.Text = AdresaDo;
                            lblInfo.Text = InfoText;
                            // nastaveni fokusu
                            tbxPoziceZ.Focus();
                        }


                    }
                    else
                    {
                        // On cancel, focus returns to the step in progress. A loaded item means
                        // the source confirmation comes next; otherwise an item scan is expected.
                        if (!string.IsNullOrEmpty(tbxCisloZbozi.Text))
                        {
                            tbxPoziceZ.Focus();

                        }
                        else
                        {
                            tbxCisloZbozi.Focus();
                        }
                    }
                    frm.Dispose();
                }
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);

                MessageBoxButtons buttons;
                DialogResult dialog;
                buttons = MessageBoxButtons.OK;
                dialog = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons,
                                         MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }
        }

        /// <summary>
        /// Mode 7 returns the positions shown by FrmSeznamPozic, and a picked name is written into
        /// Pozice Do. This does not change _bNovaPozice, so without N. pozice the next target scan
        /// must match the picked name. After N. pozice, the picked name is sent with mode 8
        /// instead.
        /// </summary>
        private void btnSeznamPozic_Click(object sender, EventArgs e)
        {
            System.Data.DataSet seznamPozicNaSklade;
            string InfoText, AdresaZ, AdresaDo, cisloZbozi;
            int Stav;
            int? PocetCelkem, Pocet, iIDPresunLoto, Chyba;

            try
            {
                PocetCelkem = 0;
                Pocet = 0;
                iIDPresunLoto = 0;
                cisloZbozi = string.Empty;
                Stav = 0;
                Chyba = 0;

                seznamPozicNaSklade = eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_EAN_Pridelio(m_nIDUser, m_nIDBht, m_nIDTask, 7, _lIDPresunLoto,
                    string.Empty, string.Empty, string.Empty, string.Empty, 0, PresunId.ToString(), 0, out InfoText, out PocetCelkem, out Pocet,
                    out AdresaZ, out AdresaDo, out iIDPresunLoto, out cisloZbozi, out Stav, out Chyba);

                if (Chyba != 0 && Chyba != null)
                {
                    _scanner.ErrorBeep();

                    if (Chyba != null)
                        MessageBox.Show(m_cisChyba.GetErrText((int)Chyba));
                }
                else
                {
                    var frm = new FrmSeznamPozic();
                    frm.SeznamPozic = seznamPozicNaSklade;


                    // Focus goes to Pozice Do whether or not a position was picked, so the next
                    // scan or Enter is treated as the target.
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        tbxPoziceDo.Text = frm.PoziceNazev;
                        tbxPoziceDo.Focus();
                    }
                    else
                    {
                        tbxPoziceDo.Focus();
                    }
                    frm.Dispose();
                }
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);

                MessageBoxButtons buttons;
                DialogResult dialog;
                buttons = MessageBoxButtons.OK;
                dialog = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons,
                                         MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }
        }

        /// <summary>
        /// Clears the target and sets the flag before focusing Pozice Do. The next scan or Enter
        /// there is then sent as mode 8 with the scanned or entered value.
        /// </summary>
        private void btnNovaPozice_Click(object sender, EventArgs e)
        {
            tbxPoziceDo.Text = string.Empty;
            _bNovaPozice = true;
            tbxPoziceDo.Focus();
        }

        /// <summary>
        /// Enter in a non-empty Pozice Z moves on to Pozice Do without the scan-match check that
        /// _scanner_Done applies.
        /// </summary>
        private void tbxPoziceZ_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\r' && !string.IsNullOrEmpty(((TextBox)sender).Text))
                {
                    tbxPoziceDo.Focus();
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message);
                MessageBoxButtons buttons;
                DialogResult dialog;

                buttons = MessageBoxButtons.OK;
                dialog = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }
        }

        /// <summary>
        /// Enter in a non-empty Pozice Do sends the box's own text as the code, with mode 2 or, in
        /// new-position mode, mode 8. No comparison is made, because the code and the target are
        /// the same text.
        /// </summary>
        private void tbxPoziceDo_KeyPress(object sender, KeyPressEventArgs e)
        {
            string InfoText;
            int? PocetCelkem, Pocet;
            string AdresaZ, AdresaDo;
            int? iIDPresunLoto = 0;
            string cisloZbozi;
            string Error;
            int? Chyba =0;
            int Stav;
            DialogResult dialog;
            try
            {
                if (e.KeyChar == '\r' && !string.IsNullOrEmpty(((TextBox)sender).Text))
                {

                    PocetCelkem = 0;
                    Pocet = 0;
                    iIDPresunLoto = 0;
                    Stav = 0;
                    Chyba = 0;

                    if (_bNovaPozice == false)
                    {
                        // The same text goes out twice here, as the code and as the target
                        // position, because sender is tbxPoziceDo.
                        eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_EAN_Pridelio(m_nIDUser, m_nIDBht, m_nIDTask, 2, _lIDPresunLoto,
                                        ((TextBox)sender).Text, tbxPoziceZ.Text, tbxPoziceDo.Text, _AdresaRelace, Convert.ToInt32(tbxPocetKs.Text), PresunId.ToString(), 0, out InfoText, out PocetCelkem, out Pocet,
                                        out AdresaZ, out AdresaDo, out iIDPresunLoto, out cisloZbozi, out Stav, out Chyba);

                        if (Chyba != 0 && Chyba != null)
                        {
                            _scanner.ErrorBeep();

                            if (Chyba != null)
                                MessageBox.Show(m_cisChyba.GetErrText((int)Chyba));
                        }
                        else
                        {
                            lblInfo.Text = string.Empty;
                            tbxCisloZbozi.Text = string.Empty;
                            tbxPocetKs.Text = string.Empty;
                            tbxPoziceZ.Text = string.Empty;
                            tbxPoziceDo.Text = string.Empty;

                            // nastaveni fokusu
                            tbxCisloZbozi.Focus();
                        }
                    }
                    else
                    {
                        eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_EAN_Pridelio(m_nIDUser, m_nIDBht, m_nIDTask, 8, _lIDPresunLoto,
                                ((TextBox)sender).Text, tbxPoziceZ.Text, tbxPoziceDo.Text, _AdresaRelace, Convert.ToInt32(tbxPocetKs.Text), PresunId.ToString(), 0, out InfoText, out PocetCelkem, out Pocet,
                                out AdresaZ, out AdresaDo, out iIDPresunLoto, out cisloZbozi, out Stav, out Chyba);

                        if (Chyba != 0 && Chyba != null)
                        {
                            _scanner.ErrorBeep();

                            if (Chyba != null)
                                MessageBox.Show(m_cisChyba.GetErrText((int)Chyba));
                        }
                        else
                        {
                            lblInfo.Text = string.Empty;
                            tbxCisloZbozi.Text = string.Empty;
                            tbxPocetKs.Text = string.Empty;
                            tbxPoziceZ.Text = string.Empty;
                            tbxPoziceDo.Text = string.Empty;

                            // nastaveni fokusu
                            tbxCisloZbozi.Focus();

                            // Clearing the flag only on success matches the scan path, so a failed
                            // mode 8 can be retried with Enter.
                            _bNovaPozice = false;
                        }
                    }    
                }
            }
            catch (System.Exception Ex)
            {
                // Exceptions from the call or from Convert.ToInt32 on an empty count both show the
                // exception text, then the connection message.
                MessageBox.Show(Ex.Message);
                MessageBoxButtons buttons;
                
                buttons = MessageBoxButtons.OK;
                dialog = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }
        }

    }
}
