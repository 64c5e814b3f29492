/*
 * Runs the stock-in of goods on a handheld terminal with a barcode scanner. A scanned or typed
 * goods code is looked up through the EAN web service in mode 1, which fills in the quantity, the
 * suggested position and the info text and keeps the goods ID. Scanning that same position then
 * books the quantity in mode 2 and clears the form for the next item. The Pozice button asks mode
 * 3 for candidate positions and lets the user pick one in a list dialog. Which step a scan
 * performs depends only on which text box has focus, and the scan bar is disabled while each scan
 * or button action runs.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

using DevTerminal.Library;
using CallWebServicesProject;

using System.Data;
using System.Data.SqlClient;
using Scanner.InterfaceDevice;

using NERO.WindowsCE.Interop;
using System.Globalization;

namespace DevDlgPridelio
{
    public partial class FrmNaskladneniPridelio : Form
    {

        #region definice všech globálních proměnných pro dialog
        /// <summary>
        /// Session values that the caller sets through the properties below. They must be set
        /// before the form loads: Load reads the IP address and service name, and every web call
        /// sends the user, terminal and task IDs.
        /// </summary>
        private string m_szHeslo;
        private string m_szUser;
        private int m_nIDUser;
        private int m_nIDBht;
        private int m_nIDTask;
        private int m_nTyp;
        private string m_szSluzba;
        private string m_szIPAdresa;

        /// <summary>
        /// Goods ID from the last successful mode 1 lookup. It is sent with mode 2 and mode 3, and
        /// Storno does not reset it, so it keeps its value until the next successful lookup.
        /// </summary>
        private int _ZboziSklID;
        /// <summary>
        /// Set only when the user confirms a choice in the position list dialog.
        /// </summary>
        private int _PoziceID;

        /// <summary>
        /// Turns the nonzero nErr codes returned by the web service into message text.
        /// </summary>
        private CisChyba m_cisChyba;
        private ValidVersion m_ValidVersion;
        /// <summary>
        /// Set during Load when the version check returns 1.
        /// </summary>
        private bool m_bGetNewVersion = false;
        // knihovny webových služeb
        private EANKusWebService eanKusWS;
        private TerminalWebService terminalWS;

        private Scanner.InterfaceDevice.IScanner _scanner;
        private System.Globalization.CultureInfo m_CultureInfo;
        #endregion


        #region Properties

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
            set { m_szSluzba = value; }
        }

        public string szIPAdresa
        {
            get { return m_szIPAdresa; }
            set { m_szIPAdresa = value; }
        }

        public System.Globalization.CultureInfo CultureInfo
        {
            get { return m_CultureInfo; }
            set { m_CultureInfo = value; }
        }

        #endregion

        /// <summary>
        /// The task ID starts at 0 and can be replaced through nIDTask before the form is shown.
        /// The scanner is created and its own events are registered before this form's Done handler
        /// is attached; Closed undoes both steps.
        /// </summary>
        public FrmNaskladneniPridelio()
        {
            m_nIDTask = 0;
            m_bGetNewVersion = false;
            m_cisChyba = new CisChyba();

            InitializeComponent();

            _scanner = Scanner.InterfaceDevice.Scanner.CreateScanner();
            _scanner.RegisteredEventScanner();
            RegisterEventScanner();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void RegisterEventScanner()
        {
            _scanner.Done += new ActionReadScannerCodeHandler(_scanner_Done);
        }

        private void UnRegisterEventScanner()
        {
            // Removal works with a new delegate instance because delegates compare equal when they
            // have the same target and method.
            _scanner.Done -= new ActionReadScannerCodeHandler(_scanner_Done);
        }


        /// <summary>
        /// If any step throws, both messages are shown and the form closes, and the scan bar is
        /// never enabled.
        /// </summary>
        private void FrmNaskladneniPridelio_Load(object sender, EventArgs e)
        {
            try
            {
                // nastavení velikosti formuláře
                NastavVelikostFormulare();

                terminalWS = new TerminalWebService();
                terminalWS.IPAdress = m_szIPAdresa;
                terminalWS.ServiceName = m_szSluzba;
                terminalWS.InitializeWebService();

                // vytvoříme webovou službu
                eanKusWS = new EANKusWebService();

                eanKusWS.IPAdress = m_szIPAdresa;
                eanKusWS.ServiceName = m_szSluzba;
                eanKusWS.InitializeWebService();

                // zjistíme zda program používá poslední verzi programu
                m_ValidVersion = new ValidVersion(terminalWS);
                Assembly selfAssembly = Assembly.GetExecutingAssembly();
                int isActual = m_ValidVersion.CheckVersion(selfAssembly);

                // With result 0 or 3 the form stays open. With result 1 the flag is set and the
                // next check still closes the form with Cancel. Any other value, such as 2, closes
                // the form without setting the flag.
                if (isActual == 1)
                    m_bGetNewVersion = true;

                if (isActual != 0 && isActual != 3)
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    return;
                }

                // Scanning is enabled only after both services are set up and the version check
                // has passed.
                _scanner.EnableBar();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                MessageBoxButtons messageBox = MessageBoxButtons.OK;
                DialogResult dr = MessageBox.Show("Nelze otevřít dialog, protože není signál!!", "CHYBA SPOJENÍ", messageBox, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                this.Close();
            }
        }

        private void NastavVelikostFormulare()
        {
            FullScreen.StartFullScreen(this);
            FullScreen.ChangeFontOnDialog(this);
        }

        /// <summary>
        /// A scan does nothing unless the goods box or the position box has focus. The finally
        /// block re-enables the bar on every path, including exceptions.
        /// </summary>
        private void _scanner_Done(object sender, Scanner.InterfaceDevice.ActionReadScannerCodeEventArgs e)
        {
            _scanner.DisableBar();
            string infoText = string.Empty;
            string poziceText = string.Empty;
            int nPocetNakup = 0;
            int nPocetKusu = 0;
            int nZboziSklID = 0;
            int nErr = 0;

            try
            {
                if (tbxCisloZbozi.Focused)
                {
                    tbxCisloZbozi.Text = e.ScannerCode;
                    // Mode 1 returns the purchase quantity, the suggested position, and in
                    // nZboziSklID the goods ID kept as _ZboziSklID. These outputs are used only when
                    // nErr is 0.
                    eanKusWS.WebServicesEAN.BHT_Naskl_EAN_Pridelio(nIDUser, nIDBht, nIDTask, 1, e.ScannerCode, string.Empty, 0, 0, ref infoText, ref nPocetKusu, ref nPocetNakup, ref poziceText, ref nZboziSklID, ref nErr);

                    if (nErr != 0)
                    {
                        _scanner.ErrorBeep();
                        MessageBox.Show(m_cisChyba.GetErrText(nErr));
                        tbxPocetKs.Text = string.Empty;
                    }
                    else
                    {
                        // The box is filled with the purchase quantity nPocetNakup, not
                        // nPocetKusu, and this number is what mode 2 later books.
                        tbxPocetKs.Text = nPocetNakup.ToString();
                        tbxPozice.Text = poziceText;
                        lblInfo.Text = infoText;
                        _ZboziSklID = nZboziSklID;
                    }
                }
                else if (tbxPozice.Focused)
                {
                    // The scanned code must match the position text exactly, whether that text
                    // came from mode 1 or from the list dialog. If it differs, nothing is booked.
                    if (tbxPozice.Text != e.ScannerCode)
                    {
                        MessageBox.Show("Špatná pozice!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        tbxPozice.Focus();
                    }

                    else
                    {
                        // If the quantity box holds non-numeric text, Convert.ToInt32 throws
                        // before the call is made, and the catch block below reports it as a
                        // connection problem.
                        eanKusWS.WebServicesEAN.BHT_Naskl_EAN_Pridelio(nIDUser, nIDBht, nIDTask, 2, tbxCisloZbozi.Text, e.ScannerCode, Convert.ToInt32(tbxPocetKs.Text), _ZboziSklID, ref infoText, ref nPocetKusu, ref nPocetNakup, ref poziceText, ref nZboziSklID, ref nErr);

                        if (nErr != 0)
                        {
                            _scanner.ErrorBeep();
                            MessageBox.Show(m_cisChyba.GetErrText(nErr));
                            tbxPozice.Focus();
                        }
                        else
                        {
                            // After a successful booking the fields are cleared and focus goes
                            // back to the goods box, so the next scan starts a new item.
                            tbxCisloZbozi.Text = string.Empty;
                            tbxPocetKs.Text = string.Empty;
                            tbxPozice.Text = string.Empty;
                            lblInfo.Text = string.Empty;

                            tbxCisloZbozi.Focus();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                MessageBoxButtons messageBox = MessageBoxButtons.OK;
                DialogResult dr = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", messageBox, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }
            finally
            {
                _scanner.EnableBar();
            }
        }

        private void btnPozice_Click(object sender, EventArgs e)
        {
            string infoText = null, poziceText = null;

            try
            {
                int nPocetNakup = 0;
                int nPocetKusu = 0;
                int nZboziSklID = 0;
                int nErr = 0;

                // Mode 3 sends only the goods ID from the last lookup and returns the candidate
                // positions as a DataSet.
                DataSet dsPozice = eanKusWS.WebServicesEAN.BHT_Naskl_EAN_Pridelio(nIDUser, nIDBht, nIDTask, 3, string.Empty, string.Empty, 0, _ZboziSklID, ref infoText, ref nPocetKusu, ref nPocetNakup, ref poziceText, ref nZboziSklID, ref nErr);

                if (nErr != 0)
                {
                    _scanner.ErrorBeep();
                    MessageBox.Show(m_cisChyba.GetErrText(nErr));
                }
                else
                {
                    // The bar stays disabled while the modal list is open, so a scan cannot be
                    // processed behind the dialog. The finally block re-enables it.
                    _scanner.DisableBar();
                    FrmSeznamPozic _frmSeznamPozic = new FrmSeznamPozic();
                    _frmSeznamPozic.SeznamPozic = dsPozice;

                    if (_frmSeznamPozic.ShowDialog() == DialogResult.OK)
                    {
                        _PoziceID = _frmSeznamPozic.PoziceID;
                        // The chosen name goes into the position box, and a scan in that box must
                        // then match it before mode 2 books the goods.
                        tbxPozice.Text = _frmSeznamPozic.PoziceNazev;
                    }
                    _frmSeznamPozic.Dispose();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                MessageBoxButtons messageBox = MessageBoxButtons.OK;
                DialogResult dr = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", messageBox, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }
            finally
            {
                _scanner.EnableBar();
            }
        }

        /// <summary>
        /// Performs the same mode 1 lookup as a scan in the goods box, but uses the typed text and
        /// moves focus to the position box when it succeeds. An empty box does nothing.
        /// </summary>
        private void btnZbozi_Click(object sender, EventArgs e)
        {
            _scanner.DisableBar();
            string infoText = null, poziceText = null;

            try
            {

                if (!string.IsNullOrEmpty(tbxCisloZbozi.Text))
                {
                    int nPocetNakup = 0;
                    int nPocetKusu = 0;
                    int nZboziSklID = 0;
                    int nErr = 0;

                    eanKusWS.WebServicesEAN.BHT_Naskl_EAN_Pridelio(nIDUser, nIDBht, nIDTask, 1, tbxCisloZbozi.Text, string.Empty, 0, 0, ref infoText, ref nPocetKusu, ref nPocetNakup, ref poziceText, ref nZboziSklID, ref nErr);

                    if (nErr != 0)
                    {
                        _scanner.ErrorBeep();
                        MessageBox.Show(m_cisChyba.GetErrText(nErr));
                        tbxPocetKs.Text = string.Empty;
                    }
                    else
                    {
                        tbxPocetKs.Text = nPocetNakup.ToString();
                        tbxPozice.Text = poziceText;
                        lblInfo.Text = infoText;
                        _ZboziSklID = nZboziSklID;
                        tbxPozice.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                MessageBoxButtons messageBox = MessageBoxButtons.OK;
                DialogResult dr = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", messageBox, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }
            finally
            {
                _scanner.EnableBar();
            }
        }

        /// <summary>
        /// Clears only what is shown on screen. _ZboziSklID and _PoziceID keep their values.
        /// </summary>
        private void btnStorno_Click(object sender, EventArgs e)
        {
            tbxCisloZbozi.Text = string.Empty;
            tbxPocetKs.Text = string.Empty;
            tbxPozice.Text = string.Empty;
            lblInfo.Text = string.Empty;
            tbxCisloZbozi.Focus();
        }

        private void btnPrerusit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reverses the constructor's scanner setup after disabling the bar, so no further scans
        /// reach this closed form.
        /// </summary>
        private void FrmNaskladneniPridelio_Closed(object sender, EventArgs e)
        {
            _scanner.DisableBar();
            _scanner.UnRegisteredEventScanner();
            UnRegisterEventScanner();
        }

    }
}
