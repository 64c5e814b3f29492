/*
 * Runs one move task on a handheld terminal. The form loads the current line from the EAN web
 * service, then takes the user through scanning the source position, the item EAN and the target
 * position, confirms the move and loads the next line. Scanner reads arrive in _scanner_Done,
 * which decides what a scan means from which text box has focus, and Enter in the position boxes
 * gives a keyboard path to the same steps. Values the server returns on each successful load are
 * kept in _lIDPresunLoto and _lPoradiPozice and sent back on later calls. The user, terminal, task
 * and move identifiers are read from public properties that are set from outside the form.
 */
using System;
using System.Windows.Forms;
using DevTerminal.Library;

namespace DevDlgPridelio
{
  /// <summary>
  /// Move dialog for one task. Every server call goes through BHT_PresunVydej_EAN_Pridelio, and its
  /// fourth argument is the action code: 1 loads the current line, 2 checks an item scan, 3
  /// confirms the target position, 4 skips to the next item, 5 marks the item not found, 6 aborts,
  /// 7 lists positions and 8 loads a chosen position.
  /// </summary>
  public class FrmPresunVydej : System.Windows.Forms.Form
  {
    #region private member
    private string m_szHeslo;
    private string m_szUser;
    private int m_nIDUser;
    private int m_nIDBht;
    private int m_nIDTask;
    private int m_nTyp;
    private string m_szSluzba;
    private string m_szIPAdresa;
    /// <summary>
    /// Value returned as nCisloLoto by each successful load (actions 1 and 8). It is sent back as
    /// the fifth argument of every later call, and it stays 0 until the first load succeeds.
    /// </summary>
    private int _lIDPresunLoto;
    /// <summary>
    /// Set to an empty string in the constructor and never changed here. It is sent in the ninth
    /// argument slot of actions 3 and 7, where the other actions send PresunId as text.
    /// </summary>
    private string _AdresaRelace;
    /// <summary>
    /// Maps a nonzero result code from the server to the message text shown to the user.
    /// </summary>
    private CisChyba m_cisChyba;
    private ValidVersion m_ValidVersion;
    private bool m_bGetNewVersion;

    private CallWebServicesProject.EANKusWebService eanKusWS;
    private CallWebServicesProject.TerminalWebService terminalWS;

    private Scanner.InterfaceDevice.IScanner _scanner;
    /// <summary>
    /// Sent as the third argument of action 1. It starts at 0 and is replaced by the nCisloNahrada
    /// value of each successful load, so every action 1 call passes back what the previous load
    /// returned.
    /// </summary>
    private int _lPoradiPozice;

    private System.Windows.Forms.TextBox tbxPoziceDo;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox tbxPoziceZ;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox tbxPocetKs;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox tbxCisloZbozi;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label lblInfo;
    private System.Windows.Forms.Button btnNenalezeno;
    private System.Windows.Forms.Button btnDalsiZbozi;
    private System.Windows.Forms.Button btnPrerusit;
    private System.Windows.Forms.Button btnSeznamPozic;
    #endregion

    #region public member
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
    #endregion

    private System.ComponentModel.IContainer components = null;

    #region Constructor
    public FrmPresunVydej(CallWebServicesProject.EANKusWebService eanKusWebService, CallWebServicesProject.TerminalWebService terminalWebService)
    {
      this.nIDTask = 0;
      m_bGetNewVersion = false;
      m_cisChyba = new CisChyba();
      _AdresaRelace = string.Empty;
     _lPoradiPozice = 0;

      eanKusWS = eanKusWebService;
      terminalWS = terminalWebService;

      InitializeComponent();

      //scanner
      _scanner = Scanner.InterfaceDevice.Scanner.CreateScanner();
      // Device-level registration comes first, then the form subscribes to Done.
      // FrmPresunVydej_Closed undoes both steps in the same order.
      _scanner.RegisteredEventScanner();//registered event handles scanner
      RegisterEventScanner();
    }
    #endregion

    #region Dispose
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
    #region RegisterEventScanner
    /// <summary>
    /// Register event scanner
    /// </summary>
    private void RegisterEventScanner()
    {
        _scanner.Done += new Scanner.InterfaceDevice.ActionReadScannerCodeHandler(_scanner_Done);
    }

    /// <summary>
    /// UnRegister event scanner
    /// </summary>
    private void UnRegisterEventScanner()
    {
        _scanner.Done -= new Scanner.InterfaceDevice.ActionReadScannerCodeHandler(_scanner_Done);
    }
    #endregion
    #endregion

    #region Metody formu pro nastaveni aktualnich dat
    private void FrmPresunVydej_Load(object sender, EventArgs e)
    {
        try
        {
            //nastaveni velikosti pro CN
            NastavVelikostFormulare();
            // The bar is enabled before NactiData runs. NactiData turns it off for its server call
            // and turns it back on in its finally block.
            _scanner.EnableBar();
            //nacti data aktualni
            NactiData();

            // The scan sequence starts at the source position box. A scan there is compared with
            // the position that NactiData has just filled in.
            tbxPoziceZ.Focus();
        }
        catch (Exception ex)
        {
            // Any exception during load shows the raw message and then a connection message, and
            // the form closes before the user can work with it.
            System.Windows.Forms.MessageBox.Show(ex.Message);
            DialogResult result;
            System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
            result = MessageBox.Show("Nelze otevřít dialog, protože není signál!!", "CHYBA SPOJENÍ", buttons, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            this.Close();
        }
    }

    /// <summary>
    /// Nastavi velikost formulare podle typu zarizeni
    /// </summary>
    private void NastavVelikostFormulare()
    {
        NERO.WindowsCE.Interop.FullScreen.StartFullScreen(this);
        NERO.WindowsCE.Interop.FullScreen.ChangeFontOnDialog(this);
    }

    /// <summary>
    /// Nacteni aktualnich dat
    /// </summary>
    private void NactiData()
    {
      // The bar stays off while the server call runs and is turned back on in finally, whether the
      // call succeeds, returns an error code or throws.
      _scanner.DisableBar();
        string szChyba;
        int? nVysledek;
        string szPoziceZ, szPoziceDo, szCisloZbozi;
        int? nPocetKs, nCisloLoto, nCisloNahrada;

        try
        {
        	// Action 1 sends _lPoradiPozice as the third argument: 0 on the first load, then the
        	// previous load's nCisloNahrada. It sends PresunId as text in the ninth slot and
        	// FirmaPresunId in the tenth.
        	eanKusWS.WebServicesEAN.BHT_PresunVydej_EAN_Pridelio( this.nIDUser, this.nIDBht, _lPoradiPozice, 1, _lIDPresunLoto, string.Empty, string.Empty, string.Empty, this.PresunId.ToString(), this.FirmaPresunId, out szChyba, out nCisloNahrada, out nPocetKs, out szCisloZbozi, out szPoziceZ, out szPoziceDo, out nCisloLoto, out nVysledek);
	        
	        // A null result also takes this branch, because a lifted null != 0 evaluates to true.
	        if (nVysledek != 0 || nVysledek == null)
	        {
		        _scanner.ErrorBeep();
		        // Convert.ToInt32 on a boxed null returns 0, so a null result is looked up as code
		        // 0.
		        System.Windows.Forms.MessageBox.Show(m_cisChyba.GetErrText(Convert.ToInt32(nVysledek)));
	        }
	        else
	        {
                tbxCisloZbozi.Text = szCisloZbozi;
		        tbxPocetKs.Text = nPocetKs.ToString();
		        tbxPoziceZ.Text = szPoziceZ;
		        tbxPoziceDo.Text = szPoziceDo;

		        // A null nCisloLoto is stored as 0 through Convert.ToInt32(object).
		        _lIDPresunLoto = Convert.ToInt32( nCisloLoto );

		        // On success the server's message text goes into lblInfo as information rather
		        // than as an error.
		        lblInfo.Text = szChyba;
		        tbxPoziceZ.Focus();
                _lPoradiPozice = Convert.ToInt32(nCisloNahrada);
	        }
        }
        catch (Exception ex)
        {
	        System.Windows.Forms.MessageBox.Show(ex.Message);
	        System.Windows.Forms.DialogResult result;
	        System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
	        result = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
        }
        finally
        {
          _scanner.EnableBar();
        }
    }

    private void NactiDataProNovouPozici(int poziceId, string poziceNazev)
    {
      // Same flow as NactiData, but it uses action 8 with the chosen position ID as the third
      // argument and the position name as the seventh. The response is applied the same way, so
      // the chosen position's line replaces the current one.
      _scanner.DisableBar();
        string szChyba;
        int? nVysledek;
        string szPoziceZ, szPoziceDo, szCisloZbozi;
        int? nPocetKs, nCisloLoto, nCisloNahrada;

        try
        {
        eanKusWS.WebServicesEAN.BHT_PresunVydej_EAN_Pridelio(this.nIDUser, this.nIDBht, poziceId, 8, _lIDPresunLoto, string.Empty, poziceNazev, string.Empty, this.PresunId.ToString(), this.FirmaPresunId, out szChyba, out nCisloNahrada, out nPocetKs, out szCisloZbozi, out szPoziceZ, out szPoziceDo, out nCisloLoto, out nVysledek);
        
        if (nVysledek != 0 || nVysledek == null)
        {
			_scanner.ErrorBeep();
            System.Windows.Forms.MessageBox.Show(m_cisChyba.GetErrText(Convert.ToInt32(nVysledek)));
        }
        else
        {
            tbxCisloZbozi.Text = szCisloZbozi;
            tbxPocetKs.Text = nPocetKs.ToString();
            tbxPoziceZ.Text = szPoziceZ;
            tbxPoziceDo.Text = szPoziceDo;

            _lIDPresunLoto = Convert.ToInt32( nCisloLoto );

            lblInfo.Text = szChyba;
            tbxPoziceZ.Focus();
            _lPoradiPozice = Convert.ToInt32(nCisloNahrada);
        }
        }
        catch (Exception ex)
        {
        System.Windows.Forms.MessageBox.Show(ex.Message);
        System.Windows.Forms.DialogResult result;
        System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
        result = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
        }
        finally
        {
          _scanner.EnableBar();
        }
    }

    #endregion Metody formu pro nastaveni aktualnich dat

    /// <summary>
    /// Ctecka snifujici kod
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _scanner_Done(object sender, Scanner.InterfaceDevice.ActionReadScannerCodeEventArgs e)
    {
      // Handles every scanner read, and the focused box decides the step. In the EAN box the scan
      // is sent to the server. In the source box it must equal the shown source position. In the
      // target box it must equal the shown target, and a match then confirms the move. If none of
      // the three boxes has focus, the read is ignored and only the bar is re-enabled in finally.
      _scanner.DisableBar();
        int? nVysledek = 0, nPocetKs = 0;
        string szChyba, szCisloZbozi, szPoziceZ, szPoziceDo;
        int? nCisloNahrada = 0, nCisloLoto = 0;

        try
        {
            //textbox cislo zbozi
            if (tbxCisloZbozi.Focused == true)
            {

                // Action 2 sends nIDTask as the third argument and the scanned code as the sixth.
                // On success no field changes; focus only moves on to the target box.
                eanKusWS.WebServicesEAN.BHT_PresunVydej_EAN_Pridelio(this.nIDUser, this.nIDBht, this.nIDTask, 2, _lIDPresunLoto, e.ScannerCode, string.Empty, string.Empty, this.PresunId.ToString(), this.FirmaPresunId, out szChyba, out nCisloNahrada, out nPocetKs, out szCisloZbozi, out szPoziceZ, out szPoziceDo, out nCisloLoto, out nVysledek);

                if (nVysledek != 0 || nVysledek == null)
                {
                  _scanner.ErrorBeep();
                    MessageBox.Show(m_cisChyba.GetErrText(Convert.ToInt32(nVysledek)));
                }
                else
                {
                    tbxPoziceDo.Focus();
                }
            }
            
            //textbox pozice od
            else if (tbxPoziceZ.Focused == true)
            {
                // This is a local text comparison with no server call. On a mismatch the message
                // is shown and focus stays on the source box, so the user can scan again.
                if (tbxPoziceZ.Text == e.ScannerCode)
                {
                    tbxCisloZbozi.Focus();
                }
                else
                {
                    MessageBox.Show("Špatná pozice!");
                }
            }
            else if (tbxPoziceDo.Focused == true)
            {
                if (tbxPoziceDo.Text == e.ScannerCode)
                {
                    // Action 3 sends PresunId as the third argument and the scan, the source text,
                    // the target text, _AdresaRelace and the quantity from the hidden tbxPocetKs.
                    // Convert.ToInt32 throws on an empty or non-numeric count, and that ends in
                    // the catch block below.
                    eanKusWS.WebServicesEAN.BHT_PresunVydej_EAN_Pridelio(this.nIDUser, this.nIDBht, this.PresunId, 3, _lIDPresunLoto, e.ScannerCode, tbxPoziceZ.Text, tbxPoziceDo.Text, _AdresaRelace, System.Convert.ToInt32(tbxPocetKs.Text), out szChyba, out nCisloNahrada, out nPocetKs, out szCisloZbozi, out szPoziceZ, out szPoziceDo, out nCisloLoto, out nVysledek);

                    if (nVysledek != 0 || nVysledek == null)
                    {
                      _scanner.ErrorBeep();
                        MessageBox.Show(m_cisChyba.GetErrText(System.Convert.ToInt32(nVysledek)));
                    }
                    else
                    {
                        // The fields are cleared before reloading. If NactiData then fails, the
                        // form shows empty fields, not the line that was just confirmed.
                        lblInfo.Text = string.Empty;
                        tbxCisloZbozi.Text = string.Empty;
                        tbxPocetKs.Text = string.Empty;
                        tbxPoziceZ.Text = string.Empty;
                        tbxPoziceDo.Text = string.Empty;
                        // Bar sequence: enabled here, disabled and re-enabled inside NactiData,
                        // disabled again below, and finally enabled by this method's finally
                        // block. The bar therefore ends up on.
                        _scanner.EnableBar();
                        NactiData();
                        _scanner.DisableBar();
                    }
                }
                else
                {
                    MessageBox.Show("Špatná pozice!");
                }
            }
        }
        catch (Exception ex)
        {
        	// A network or conversion exception from any branch shows the raw message and then the
        	// connection message. The fields keep whatever they held before.
        	System.Windows.Forms.MessageBox.Show(ex.Message);
        	DialogResult result;
        	System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
        	result = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
        }
        finally
        {
          _scanner.EnableBar();
        }
    }

    #region Metody stisknuti tlacitek jednotlivych formularu
    /// <summary>
    /// tlacitko nenalezeno
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnNenalezeno_Click(object sender, EventArgs e)
    {
        // Action 5 sends nIDTask as the third argument and 0 in the tenth slot. On success the
        // fields are cleared and NactiData loads the line the server now returns. On an error code
        // the current line stays on screen.
        int? nVysledek = 0, nPocetKs = 0;
        string szChyba, szCisloZbozi, szPoziceZ, szPoziceDo;
        int? nCisloNahrada = 0, nCisloLoto = 0;

        try
        {
            //posli na cwservice
            eanKusWS.WebServicesEAN.BHT_PresunVydej_EAN_Pridelio(this.nIDUser, this.nIDBht, this.nIDTask, 5, _lIDPresunLoto, string.Empty, string.Empty, string.Empty, this.PresunId.ToString(), 0, out szChyba, out nCisloNahrada, out nPocetKs, out szCisloZbozi, out szPoziceZ, out szPoziceDo, out nCisloLoto, out nVysledek);

            //error
            if (nVysledek != 0 || nVysledek == null)
            {
              _scanner.ErrorBeep();
                MessageBox.Show(m_cisChyba.GetErrText(Convert.ToInt32(nVysledek)));
            }
            else
            {
                lblInfo.Text = string.Empty;
                tbxCisloZbozi.Text = string.Empty;
                tbxPocetKs.Text = string.Empty;
                tbxPoziceZ.Text = string.Empty;
                tbxPoziceDo.Text = string.Empty;
                NactiData();
            }
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
            System.Windows.Forms.MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
        }
    }

    /// <summary>
    /// tlacitko dalsi zbozi
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnDalsiZbozi_Click(object sender, EventArgs e)
    {
        // Action 4 follows the same flow as btnNenalezeno_Click: the same argument layout with a
        // different action code, and on success the fields are cleared and reloaded.
        int? nVysledek = 0, nPocetKs = 0;
        string szChyba, szCisloZbozi, szPoziceZ, szPoziceDo;
        int? nCisloNahrada = 0, nCisloLoto = 0;

        try
        {
            eanKusWS.WebServicesEAN.BHT_PresunVydej_EAN_Pridelio(this.nIDUser, this.nIDBht, this.nIDTask, 4, _lIDPresunLoto, string.Empty, string.Empty, string.Empty, this.PresunId.ToString(), 0, out szChyba, out nCisloNahrada, out nPocetKs, out szCisloZbozi, out szPoziceZ, out szPoziceDo, out nCisloLoto, out nVysledek);

            //error
            if (nVysledek != 0 || nVysledek == null)
            {
              _scanner.ErrorBeep();
                MessageBox.Show(m_cisChyba.GetErrText(Convert.ToInt32(nVysledek)));
            }
            else
            {
                lblInfo.Text = string.Empty;
                tbxCisloZbozi.Text = string.Empty;
                tbxPocetKs.Text = string.Empty;
                tbxPoziceZ.Text = string.Empty;
                tbxPoziceDo.Text = string.Empty;
                NactiData();
            }
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
            System.Windows.Forms.MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
        }
    }

    /// <summary>
    /// tlacitko prerusit akci
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnPrerusit_Click(object sender, EventArgs e)
    {
        // Action 6 uses the same argument layout as actions 4 and 5. It leaves the form only when
        // the server reports success.
        int? nVysledek = 0, nPocetKs = 0;
        string szChyba, szCisloZbozi, szPoziceZ, szPoziceDo;
        int? nCisloNahrada = 0, nCisloLoto = 0;

        try
        {
            eanKusWS.WebServicesEAN.BHT_PresunVydej_EAN_Pridelio(this.nIDUser, this.nIDBht, this.nIDTask, 6, _lIDPresunLoto, string.Empty, string.Empty, string.Empty, this.PresunId.ToString(), 0, out szChyba, out nCisloNahrada, out nPocetKs, out szCisloZbozi, out szPoziceZ, out szPoziceDo, out nCisloLoto, out nVysledek);

            //error
            if (nVysledek != 0 || nVysledek == null)
            {
              _scanner.ErrorBeep();
                MessageBox.Show(m_cisChyba.GetErrText(Convert.ToInt32(nVysledek)));
            }
            else
            {
                // Setting DialogResult on a form shown with ShowDialog closes it, and the caller
                // receives Cancel.
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
            System.Windows.Forms.MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
        }
    }
    #endregion Metody stisknuti tlacitek jednotlivych formularu


    #region Form Closed metoda
    /// <summary>
    /// Mirrors the constructor: the bar is disabled, the device registration is removed, and then
    /// Done is unsubscribed. Removal with a new delegate works because delegates compare equal by
    /// target and method.
    /// </summary>
    private void FrmPresunVydej_Closed(object sender, System.EventArgs e)
    {
      _scanner.DisableBar();
      // unregisters BarScanner
      _scanner.UnRegisteredEventScanner();
      UnRegisterEventScanner();
    }
    #endregion

    private void tbxPoziceZ_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        try
        {
            // Keyboard path for the source step. Typing replaces the server-filled text, so
            // nothing is compared; any non-empty text followed by Enter moves focus to the EAN
            // box. Enter on an empty box does nothing.
            if ((e.KeyChar == '\r') && !(string.IsNullOrEmpty(((System.Windows.Forms.TextBox)sender).Text)))
            {
                tbxCisloZbozi.Focus();
            }
        }
        catch (Exception ex)
        {
        	System.Windows.Forms.MessageBox.Show(ex.Message);
        	System.Windows.Forms.MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
        }
    }

    private void tbxPoziceDo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      try
      {
        // Keyboard path for the target step. The typed text is sent both as the scanned code and
        // as the target position, so no comparison with the expected target is made. Success
        // clears the fields and reloads, as in the scan path, but the bar is not toggled here.
        if(e.KeyChar == '\r' && !(string.IsNullOrEmpty(((System.Windows.Forms.TextBox)sender).Text)))
        {
            int? nVysledek = 0, nPocetKs = 0;
            string szChyba, szCisloZbozi, szPoziceZ, szPoziceDo;
            int? nCisloNahrada = 0, nCisloLoto = 0;

            eanKusWS.WebServicesEAN.BHT_PresunVydej_EAN_Pridelio(this.nIDUser, this.nIDBht, this.PresunId, 3, _lIDPresunLoto, ((System.Windows.Forms.TextBox)sender).Text, tbxPoziceZ.Text, tbxPoziceDo.Text, _AdresaRelace, System.Convert.ToInt32(tbxPocetKs.Text), out szChyba, out nCisloNahrada, out nPocetKs, out szCisloZbozi, out szPoziceZ, out szPoziceDo, out nCisloLoto, out nVysledek);

            if (nVysledek != 0 || nVysledek == null)
            {
            	_scanner.ErrorBeep();
                MessageBox.Show(m_cisChyba.GetErrText(Convert.ToInt32(nVysledek)));
            }
            else
            {
                lblInfo.Text = string.Empty;
                tbxCisloZbozi.Text = string.Empty;
                tbxPocetKs.Text = string.Empty;
                tbxPoziceZ.Text = string.Empty;
                tbxPoziceDo.Text = string.Empty;
                NactiData();
            }
        }
      }
      catch (Exception ex)
      {
      	System.Windows.Forms.MessageBox.Show(ex.Message);
      	System.Windows.Forms.MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
      }
    }

    private void btnSeznamPozic_Click(object sender, EventArgs e)
    {
        try
        {
            int? nVysledek = 0, nPocetKs = 0;
            string szChyba, szCisloZbozi, szPoziceZ, szPoziceDo;
            int? nCisloNahrada = 0, nCisloLoto = 0;

            // Action 7 returns the list of positions as the call's result and sends FirmaPresunId
            // in the tenth slot. The out values are used only for the result code.
            var seznamPozic = eanKusWS.WebServicesEAN.BHT_PresunVydej_EAN_Pridelio(this.nIDUser, this.nIDBht, this.PresunId, 7, _lIDPresunLoto, string.Empty, tbxPoziceZ.Text, tbxPoziceDo.Text, _AdresaRelace, this.FirmaPresunId, out szChyba, out nCisloNahrada, out nPocetKs, out szCisloZbozi, out szPoziceZ, out szPoziceDo, out nCisloLoto, out nVysledek);

            if (nVysledek != 0 || nVysledek == null)
            {
                _scanner.ErrorBeep();
                MessageBox.Show(m_cisChyba.GetErrText(Convert.ToInt32(nVysledek)));
            }
            else
            {
                var seznamPozicFrm = new FrmSeznamPozicProPresunVydej();
                seznamPozicFrm.SeznamPozic = seznamPozic;              

                // On OK the source box first takes the chosen name. If the action 8 load then
                // succeeds, the server's szPoziceZ overwrites it; if the load fails, the chosen
                // name stays.
                if (seznamPozicFrm.ShowDialog() == DialogResult.OK)
                {
                    tbxPoziceZ.Text = seznamPozicFrm.PoziceNazev;
                    NactiDataProNovouPozici(seznamPozicFrm.PoziceID, seznamPozicFrm.PoziceNazev);
                }
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here after its values have been read. This happens for both OK and cancel.
                seznamPozicFrm.Dispose();
            }
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
            System.Windows.Forms.MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
        }
    }

    /// <summary>
    /// Read on every server call. FirmaPresunId goes in the tenth slot of actions 1, 2, 7 and 8,
    /// and PresunId goes in the ninth slot as text for actions 1, 2, 4, 5, 6 and 8 and as the third
    /// argument for actions 3 and 7.
    /// </summary>
    public int FirmaPresunId { get; set; }
    public int PresunId { get; set; }
    public System.Globalization.CultureInfo CultureInfo { get; set; }

    #region Windows Form Designer generated code
    /// <summary>
    /// Designer layout. tbxPocetKs and its label are hidden, but the box still carries the quantity
    /// that action 3 parses. tbxCisloZbozi is read-only, yet it can take focus and so receives EAN
    /// scans. With ControlBox false the form has no title-bar close box, so btnPrerusit is the exit
    /// the code provides.
    /// </summary>
    private void InitializeComponent()
    {
        this.tbxPoziceDo = new System.Windows.Forms.TextBox();
        this.label4 = new System.Windows.Forms.Label();
        this.tbxPoziceZ = new System.Windows.Forms.TextBox();
        this.label3 = new System.Windows.Forms.Label();
        this.tbxPocetKs = new System.Windows.Forms.TextBox();
        this.label2 = new System.Windows.Forms.Label();
        this.tbxCisloZbozi = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.lblInfo = new System.Windows.Forms.Label();
        this.btnNenalezeno = new System.Windows.Forms.Button();
        this.btnDalsiZbozi = new System.Windows.Forms.Button();
        this.btnPrerusit = new System.Windows.Forms.Button();
        this.btnSeznamPozic = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // tbxPoziceDo
        // 
        this.tbxPoziceDo.Location = new System.Drawing.Point(74, 151);
        this.tbxPoziceDo.Name = "tbxPoziceDo";
        this.tbxPoziceDo.Size = new System.Drawing.Size(159, 23);
        this.tbxPoziceDo.TabIndex = 17;
        this.tbxPoziceDo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxPoziceDo_KeyPress);
        // 
        // label4
        // 
        this.label4.Location = new System.Drawing.Point(3, 154);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(65, 20);
        this.label4.Text = "Pozice Do";
        // 
        // tbxPoziceZ
        // 
        this.tbxPoziceZ.Location = new System.Drawing.Point(74, 93);
        this.tbxPoziceZ.Name = "tbxPoziceZ";
        this.tbxPoziceZ.Size = new System.Drawing.Size(159, 23);
        this.tbxPoziceZ.TabIndex = 16;
        this.tbxPoziceZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxPoziceZ_KeyPress);
        // 
        // label3
        // 
        this.label3.Location = new System.Drawing.Point(3, 96);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(65, 20);
        this.label3.Text = "Pozice Z";
        // 
        // tbxPocetKs
        // 
        this.tbxPocetKs.Location = new System.Drawing.Point(74, 212);
        this.tbxPocetKs.Name = "tbxPocetKs";
        this.tbxPocetKs.ReadOnly = true;
        this.tbxPocetKs.Size = new System.Drawing.Size(159, 23);
        this.tbxPocetKs.TabIndex = 15;
        this.tbxPocetKs.Visible = false;
        // 
        // label2
        // 
        this.label2.Location = new System.Drawing.Point(3, 215);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(71, 20);
        this.label2.Text = "Počet kusů";
        this.label2.Visible = false;
        // 
        // tbxCisloZbozi
        // 
        this.tbxCisloZbozi.Location = new System.Drawing.Point(74, 122);
        this.tbxCisloZbozi.Name = "tbxCisloZbozi";
        this.tbxCisloZbozi.ReadOnly = true;
        this.tbxCisloZbozi.Size = new System.Drawing.Size(159, 23);
        this.tbxCisloZbozi.TabIndex = 14;
        // 
        // label1
        // 
        this.label1.Location = new System.Drawing.Point(3, 125);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(68, 20);
        this.label1.Text = "EAN";
        // 
        // lblInfo
        // 
        this.lblInfo.Location = new System.Drawing.Point(0, 0);
        this.lblInfo.Name = "lblInfo";
        this.lblInfo.Size = new System.Drawing.Size(236, 86);
        // 
        // btnNenalezeno
        // 
        this.btnNenalezeno.Location = new System.Drawing.Point(3, 182);
        this.btnNenalezeno.Name = "btnNenalezeno";
        this.btnNenalezeno.Size = new System.Drawing.Size(81, 35);
        this.btnNenalezeno.TabIndex = 23;
        this.btnNenalezeno.Text = "Nenalezeno";
        this.btnNenalezeno.Click += new System.EventHandler(this.btnNenalezeno_Click);
        // 
        // btnDalsiZbozi
        // 
        this.btnDalsiZbozi.Location = new System.Drawing.Point(3, 227);
        this.btnDalsiZbozi.Name = "btnDalsiZbozi";
        this.btnDalsiZbozi.Size = new System.Drawing.Size(81, 35);
        this.btnDalsiZbozi.TabIndex = 24;
        this.btnDalsiZbozi.Text = "Další zboží";
        this.btnDalsiZbozi.Click += new System.EventHandler(this.btnDalsiZbozi_Click);
        // 
        // btnPrerusit
        // 
        this.btnPrerusit.Location = new System.Drawing.Point(142, 227);
        this.btnPrerusit.Name = "btnPrerusit";
        this.btnPrerusit.Size = new System.Drawing.Size(91, 35);
        this.btnPrerusit.TabIndex = 25;
        this.btnPrerusit.Text = "Přerušit";
        this.btnPrerusit.Click += new System.EventHandler(this.btnPrerusit_Click);
        // 
        // btnSeznamPozic
        // 
        this.btnSeznamPozic.Location = new System.Drawing.Point(142, 182);
        this.btnSeznamPozic.Name = "btnSeznamPozic";
        this.btnSeznamPozic.Size = new System.Drawing.Size(91, 35);
        this.btnSeznamPozic.TabIndex = 31;
        this.btnSeznamPozic.Text = "Seznam pozic";
        this.btnSeznamPozic.Click += new System.EventHandler(this.btnSeznamPozic_Click);
        // 
        // FrmPresunVydej
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.ClientSize = new System.Drawing.Size(236, 265);
        this.ControlBox = false;
        this.Controls.Add(this.btnSeznamPozic);
        this.Controls.Add(this.btnPrerusit);
        this.Controls.Add(this.btnDalsiZbozi);
        this.Controls.Add(this.btnNenalezeno);
        this.Controls.Add(this.tbxPoziceDo);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.tbxPoziceZ);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.tbxPocetKs);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.tbxCisloZbozi);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.lblInfo);
        this.Name = "FrmPresunVydej";
        this.Text = "Přesun výdej";
        this.Load += new System.EventHandler(this.FrmPresunVydej_Load);
        this.Closed += new System.EventHandler(this.FrmPresunVydej_Closed);
        this.ResumeLayout(false);
    }
    #endregion
  }
}
