/*
 * A scanner-driven dialog that pairs an item with a package through the web-service method
 * BHT_Kont_Vyd_Pridelio, which it calls with step 2 for an item scan, step 3 for a package scan,
 * and step 3 with an empty code to close the package. The focused text box decides which step a
 * scan triggers. A successful item scan stores the returned stock item id in _ZboziSklIDUse and
 * moves focus to the package box, so the next scan sends that id with step 3. The caller supplies
 * the scanner and web-service client and must set the user, terminal and task ids before any scan
 * arrives, because the Done handler is hooked in the constructor and unhooked only on Closed.
 */
using System;
using System.Windows.Forms;
using DevTerminal.Library;
using CallWebServicesProject;
using Scanner.InterfaceDevice;
using NERO.WindowsCE.Interop;
using System.Globalization;

namespace DevDlgPridelio
{
	public partial class FrmKompletacePridelio : Form
	{
        public string m_szSarze;
        public int m_nSarze;
        public string m_szPaleta;
        public string m_szCislo;

        private string m_szHeslo;
        private string m_szUser;
        private int m_nIDUser;
        private int m_nIDBht;
        private int m_nIDTask;
        private int m_nTyp;
        private string m_szSluzba;
        private string m_szIPAdresa;
        public int m_lVratka;
        /// <summary>
        /// Stock item id returned by a successful item scan and sent with the following package
        /// scan. Neither ClearForm nor Storno resets it, so it keeps the last value after an error
        /// or a cancel.
        /// </summary>
        private int _ZboziSklIDUse;

        /// <summary>
        /// Turns the numeric error codes returned by the service into message text. It is created
        /// in the constructor and exposed read-only through cisChyba.
        /// </summary>
        private DevTerminal.Library.CisChyba m_cisChyba;
        private EANKusWebService eanKusWS;

        /// <summary>
        /// Owned by the caller. This form only hooks and unhooks Done and switches the scan bar off
        /// and on.
        /// </summary>
        private IScanner _scanner;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.TextBox txtPocetKusu;
        private System.Windows.Forms.Label lblPocetKusu;
        private System.Windows.Forms.TextBox txtCisloZbozi;
        private System.Windows.Forms.Label lblCisloZbozi;
        private System.Windows.Forms.Button btnUzavriObal;
        private System.Windows.Forms.Button btnKonec;
        private System.Windows.Forms.Button btnPrerusit;
        private System.Windows.Forms.Button btnStorno;
        private System.Windows.Forms.TextBox txtObal;
        private System.Windows.Forms.Label lblObal;
        private CultureInfo m_CultureInfo;

        /// <summary>
        /// InitializeComponent must run before RegisterEventScanner, because the Done handler reads
        /// the Focused state of the text boxes. From that point on, scans reach this form even
        /// before Load.
        /// </summary>
        public FrmKompletacePridelio(IScanner scanner, EANKusWebService eanKusWebService)
		{
            _scanner = scanner;
            eanKusWS = eanKusWebService;
            m_cisChyba = new CisChyba();

            InitializeComponent();

            RegisterEventScanner();
        }

        //**************************Propertis****************************

        public string szSluzba      { get { return m_szSluzba;      } set { m_szSluzba = value; } }
        public string szUser        { get { return m_szUser;        } set { m_szUser = value; } }
        public int nIDUser          { get { return m_nIDUser;       } set { m_nIDUser = value; } }
        public int nIDBht           { get { return m_nIDBht;        } set { m_nIDBht = value; } }
        public int nTyp            { get { return m_nTyp;         } set { m_nTyp = value; } }
        public string szIPAdresa    { get { return m_szIPAdresa;    } set { m_szIPAdresa = value; } }
        public string szHeslo { get { return m_szHeslo; } set { m_szHeslo = value; } }

        /// <summary>
        /// Sent as the task id in every service call this form makes.
        /// </summary>
        public int nIDTask 
        { 
            get { return m_nIDTask; } 
            set { m_nIDTask = value; } 
        }        

        public DevTerminal.Library.CisChyba cisChyba 
        {
            get { return m_cisChyba; }
        }

        /// <summary>
        /// Reads and writes the info label directly, so a caller can set the first prompt before
        /// showing the form.
        /// </summary>
        public string szInfo
        {
            get { return lblInfo.Text; }
            set { lblInfo.Text = value; }
        }

        public CultureInfo CultureInfo
        {
            get { return m_CultureInfo; }
            set { m_CultureInfo = value; }
        }

        /// <summary>
        /// Handles one scan. The bar stays off while the blocking service call runs, and the
        /// finally block switches it back on in every path, including exceptions and scans that
        /// arrive while neither box has focus.
        /// </summary>
        private void _scanner_Done(object sender, ActionReadScannerCodeEventArgs e)
        {
            _scanner.DisableBar();
            try
            {

                int err;
                string text,
                       sOutCekKomp,
                       sOutZbozi,
                       sOutProdFlow;

                string sSarze,
                       sTask,
                       sCisPOZ;

                int nStorj,
                    nOutZboziID,
                    nRadaPOZ;

                // err starts non-zero, so if the call leaves it unchanged the scan is reported as
                // an error. Only a returned 0 counts as success.
                err = 999;
                text = sOutCekKomp = sOutZbozi = sOutProdFlow = "";
                sSarze = sTask = sCisPOZ = "";
                nStorj = nOutZboziID = nRadaPOZ = 0;

                // Focus selects the step. The item box sends step 2 with item id 0. The package
                // box sends step 3 with the stored id. If a button has focus, the scan is dropped.
                if (txtCisloZbozi.Focused)
                {
                    // The raw code is shown at once and is replaced on success by the returned
                    // sOutProdFlow text.
                    txtCisloZbozi.Text = e.ScannerCode;

                    eanKusWS.WebServicesEAN.BHT_Kont_Vyd_Pridelio(nIDUser, 
                                                                nIDBht,
                                                                nIDTask,
                                                                "",
                                                                0,
                                                                e.ScannerCode,
                                                                0,
                                                                2,
                                                                1, 
                                                                ref text,
                                                                ref nOutZboziID,
                                                                ref sOutCekKomp,
                                                                ref sOutZbozi,
                                                                ref sOutProdFlow,
                                                                ref sSarze,
                                                                ref sTask,
                                                                ref sCisPOZ,
                                                                ref nStorj,
                                                                ref nRadaPOZ,
                                                                ref err);
                    // On failure all three boxes are cleared and focus stays in the item box, so
                    // the next scan is again treated as an item.
                    if (err != 0)
                    {
                        _scanner.ErrorBeep();
                        MessageBox.Show(cisChyba.GetErrText(err));
                        ClearForm();
                        txtCisloZbozi.Focus();
                    }
                    else
                    {
                        // The returned id is kept for the package step, the count is fixed at "1",
                        // and focus moves to the package box, so the next scan takes the step 3
                        // branch.
                        _ZboziSklIDUse = nOutZboziID;
                        txtCisloZbozi.Text = sOutProdFlow;
                        txtPocetKusu.Text = "1";
                        lblInfo.Text = text;
                        txtObal.Focus();
                    }
                }
                else if (txtObal.Focused)
                {
                    eanKusWS.WebServicesEAN.BHT_Kont_Vyd_Pridelio(nIDUser,
                                                                nIDBht,
                                                                nIDTask,
                                                                "",
                                                                _ZboziSklIDUse,
                                                                e.ScannerCode,
                                                                0,
                                                                3,
                                                                1, 
                                                                ref text,
                                                                ref nOutZboziID,
                                                                ref sOutCekKomp,
                                                                ref sOutZbozi,
                                                                ref sOutProdFlow,
                                                                ref sSarze,
                                                                ref sTask,
                                                                ref sCisPOZ,
                                                                ref nStorj,
                                                                ref nRadaPOZ,
                                                                ref err);
                    // On failure the item box is cleared as well, but _ZboziSklIDUse is kept and
                    // focus returns to the package box, so rescanning a package still sends the
                    // earlier item id.
                    if (err != 0)
                    {
                        _scanner.ErrorBeep();
                        MessageBox.Show(cisChyba.GetErrText(err));
                        ClearForm();
                        txtObal.Focus();
                    }
                    else
                    {
                        // On success the boxes are emptied, the service text is shown, and focus
                        // goes back to the item box for the next item.
                        ClearForm();
                        lblInfo.Text = text;
                        txtCisloZbozi.Focus();
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as a failed web call, shows its message and then a fixed
                // connection warning. The form stays open and keeps its current state.
                MessageBox.Show(ex.Message);
                var buttons = MessageBoxButtons.OK;
                var msg = MessageBox.Show("Není signál. Nelze zpracovat požadavek.", "CHYBA SPOJENÍ", buttons,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            }
            finally
            {
                _scanner.EnableBar();
            }
        }

        /// <summary>
        /// Clears only the three text boxes. The info label and _ZboziSklIDUse are left unchanged.
        /// </summary>
        private void ClearForm()
        {
            txtCisloZbozi.Text = "";   
            txtObal.Text = "";
            txtPocetKusu.Text = "";
        }

        /// <summary>
        /// Uses the same exception handling as a scan. The scan bar is not touched here.
        /// </summary>
        private void btnUzavriObal_Click(object sender, EventArgs e)
        {
            try
            {
                UzavriObal();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                var buttons = MessageBoxButtons.OK;
                var msg = MessageBox.Show("Není signál. Nelze zpracovat požadavek.", "CHYBA SPOJENÍ", buttons,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            }
        }

        /// <summary>
        /// Sends step 3 with an empty code and item id 0, which the service treats as closing the
        /// package. An error code is shown as for a scan; the returned text is not shown.
        /// </summary>
        private void UzavriObal()
        {
            // As in the scan handler, 999 makes an untouched err count as a failure.
            int err = 999;
            string text = "",
                   sOutCekKomp,
                   sOutZbozi,
                   sOutProdFlow;

            string sSarze,
                   sTask,
                   sCisPOZ;

            int nStorj,
                nOutZboziID,
                nRadaPOZ;

            sOutCekKomp = sOutZbozi = sOutProdFlow = "";
            sSarze = sTask = sCisPOZ = "";
            nStorj = nOutZboziID = nRadaPOZ = 0;
          
            eanKusWS.WebServicesEAN.BHT_Kont_Vyd_Pridelio(nIDUser, 
                                                        nIDBht,
                                                        nIDTask,
                                                        "",
                                                        0,
                                                        "",
                                                        0,
                                                        3,
                                                        1, 
                                                        ref text,
                                                        ref nOutZboziID,
                                                        ref sOutCekKomp,
                                                        ref sOutZbozi,
                                                        ref sOutProdFlow,
                                                        ref sSarze,
                                                        ref sTask,
                                                        ref sCisPOZ,
                                                        ref nStorj,
                                                        ref nRadaPOZ,
                                                        ref err);
            // Neither the boxes nor the focus change after closing a package, whatever the result.
            if (err != 0)
            {
                _scanner.ErrorBeep();
                MessageBox.Show(cisChyba.GetErrText(err));
            }
        }


        private void btnStorno_Click(object sender, EventArgs e)
        {
            ClearForm();
        }

        /// <summary>
        /// Closes without setting DialogResult. A form shown with ShowDialog then reports Cancel to
        /// its caller.
        /// </summary>
        private void btnPrerusit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it and returns OK to the caller.
        /// </summary>
        private void btnKonec_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }


        private void RegisterEventScanner()
        {
            _scanner.Done += new ActionReadScannerCodeHandler(_scanner_Done);
        }

        private void UnRegisterEventScanner()
        {
            // Removing the handler works with a new delegate instance because delegates compare
            // equal by target and method.
            _scanner.Done -= new ActionReadScannerCodeHandler(_scanner_Done);
        }

        /// <summary>
        /// Switches the bar off and unhooks the handler, so the caller's scanner no longer calls
        /// into this closed form.
        /// </summary>
        private void FrmKompletacePridelio_Closed(object sender, EventArgs e)
        {
            _scanner.DisableBar();
            UnRegisterEventScanner();
        }

        private void FrmKompletacePridelio_Load(object sender, EventArgs e)
        {
           NastavVelikostFormulare();
        }

        private void NastavVelikostFormulare()
        {
            // Runs from Load, after InitializeComponent has created and placed the controls these
            // calls adjust.
            FullScreen.StartFullScreen(this);
            FullScreen.ChangeFontOnDialog(this);
        }
    }
 }
