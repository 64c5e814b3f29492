/*
 * Drives a bulk goods-transfer screen on a handheld scanner: each barcode scan is routed by the
 * focused text box to the server call BHT_Presun_Zbozi_Hromad, whose eighth argument selects the
 * step. The expected order is transfer ID, then source position, then any number of goods scans,
 * then target position, after which only Přesuň stays usable to confirm the transfer. Load builds
 * the web service clients and checks the assembly version before enabling the scan bar. The user,
 * terminal and task IDs set by the caller, the source position ID kept from step 2 and the text
 * boxes form the state shared across calls. Server errors come back in nError and are shown
 * through m_cisChyba; any exception is reported as a lost connection.
 */
using System;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;
using CallWebServicesProject;
using NERO.WindowsCE.Interop;
using System.ComponentModel;
using Scanner.InterfaceDevice;

namespace DevDlgPridelio
{
  public class FrmPreskladneni : Form
  {
    private Label lblInfo;
    private Button btnKonec;
    private Button btnPrehledZb;
    private Button btnStorno;
    private Button btnPresun;
    private TextBox tbxZbozi;
    private Label label3;
    private TextBox tbxPoziceZ;
    private Label label2;
    private TextBox tbxIDPresun;
    private Label label1;
    private TextBox tbxPoziceDo;
    private Label label4;

    private string m_szHeslo;

    public string szHeslo
    {
      get { return m_szHeslo; }
      set { this.m_szHeslo = value; }
    }

    private string m_szUser;

    public string szUser
    {
      get { return m_szUser; }
      set { this.m_szUser = value; }
    }

    /// <summary>
    /// Sent as the first argument of every transfer call, together with m_nIDBht and m_nIDTask, so
    /// the caller must set all three before any handler runs.
    /// </summary>
    private int m_nIDUser;

    public int nIDUser
    {
      get { return m_nIDUser; }
      set { m_nIDUser = value; }
    }

    private int m_nIDBht;

    public int BhtId
    {
      get { return m_nIDBht; }
      set { m_nIDBht = value; }
    }

    private int m_nIDTask = 0;
    public int nIDTask
    {
      get { return m_nIDTask; }
      set { m_nIDTask = value; }
    }

    /// <summary>
    /// Only passed on to the goods overview dialog; no transfer call here uses it.
    /// </summary>
    private int m_nTyp;

    public int Kind
    {
      get { return m_nTyp; }
      set { m_nTyp = value; }
    }

    /// <summary>
    /// Service name and the IP address below are read once in Load to configure both web service
    /// clients, so setting them after Load has no effect on this form.
    /// </summary>
    private string m_szSluzba;

    public string Service
    {
      get { return m_szSluzba; }
      set { m_szSluzba = value; }
    }

    private string m_szIPAdresa;
    public string szIPAdresa
    {
      get { return m_szIPAdresa; }
      set { m_szIPAdresa = value; }
    }

    /// <summary>
    /// Turns the nonzero nError values returned by the server into the text shown after ErrorBeep.
    /// </summary>
    DevTerminal.Library.CisChyba m_cisChyba = new DevTerminal.Library.CisChyba();

    /// <summary>
    /// Created in Load over terminalWS; its CheckVersion result decides whether the form stays
    /// open.
    /// </summary>
    DevTerminal.Library.ValidVersion m_ValidVersion;
    bool m_bGetNewVersion = false;

    /// <summary>
    /// eanKusWS carries every transfer step; terminalWS is used here only for the version check.
    /// </summary>
    EANKusWebService eanKusWS;
    TerminalWebService terminalWS;    
    /// <summary>
    /// Hooked in the constructor, enabled at the end of Load, disabled while a scan is handled, and
    /// unhooked in Closed.
    /// </summary>
    private IScanner _scanner;
    private CultureInfo m_CultureInfo;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the fields top-down in scan order: transfer ID, source position, goods, target
    /// position. Only the transfer ID and goods boxes get KeyPress handlers. ControlBox is off, so
    /// the buttons are the only way to leave the form.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblInfo = new System.Windows.Forms.Label();
      this.btnKonec = new System.Windows.Forms.Button();
      this.btnPrehledZb = new System.Windows.Forms.Button();
      this.btnStorno = new System.Windows.Forms.Button();
      this.btnPresun = new System.Windows.Forms.Button();
      this.tbxZbozi = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.tbxPoziceZ = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.tbxIDPresun = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.tbxPoziceDo = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // lblInfo
      // 
      this.lblInfo.Location = new System.Drawing.Point(3, 1);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Size = new System.Drawing.Size(230, 52);
      // 
      // btnKonec
      // 
      this.btnKonec.Location = new System.Drawing.Point(3, 230);
      this.btnKonec.Name = "btnKonec";
      this.btnKonec.Size = new System.Drawing.Size(81, 32);
      this.btnKonec.TabIndex = 20;
      this.btnKonec.Text = "Přerušit";
      this.btnKonec.Click += new System.EventHandler(this.btnKonec_Click);
      // 
      // btnPrehledZb
      // 
      this.btnPrehledZb.Location = new System.Drawing.Point(152, 185);
      this.btnPrehledZb.Name = "btnPrehledZb";
      this.btnPrehledZb.Size = new System.Drawing.Size(81, 32);
      this.btnPrehledZb.TabIndex = 19;
      this.btnPrehledZb.Text = "Přehled zb.";
      this.btnPrehledZb.Click += new System.EventHandler(this.btnPrehledZb_Click);
      // 
      // btnStorno
      // 
      this.btnStorno.Location = new System.Drawing.Point(152, 230);
      this.btnStorno.Name = "btnStorno";
      this.btnStorno.Size = new System.Drawing.Size(81, 32);
      this.btnStorno.TabIndex = 18;
      this.btnStorno.Text = "Storno";
      this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
      // 
      // btnPresun
      // 
      this.btnPresun.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.btnPresun.Location = new System.Drawing.Point(3, 185);
      this.btnPresun.Name = "btnPresun";
      this.btnPresun.Size = new System.Drawing.Size(81, 32);
      this.btnPresun.TabIndex = 17;
      this.btnPresun.Text = "Přesuň";
      this.btnPresun.Click += new System.EventHandler(this.btnPresun_Click);
      // 
      // tbxZbozi
      // 
      this.tbxZbozi.Location = new System.Drawing.Point(70, 113);
      this.tbxZbozi.Name = "tbxZbozi";
      this.tbxZbozi.Size = new System.Drawing.Size(163, 23);
      this.tbxZbozi.TabIndex = 16;
      this.tbxZbozi.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxZbozi_KeyPress);
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(3, 116);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(68, 20);
      this.label3.Text = "Zboží";
      // 
      // tbxPoziceZ
      // 
      this.tbxPoziceZ.Location = new System.Drawing.Point(70, 84);
      this.tbxPoziceZ.Name = "tbxPoziceZ";
      this.tbxPoziceZ.Size = new System.Drawing.Size(163, 23);
      this.tbxPoziceZ.TabIndex = 15;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(3, 87);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(61, 20);
      this.label2.Text = "Pozice Z";
      // 
      // tbxIDPresun
      // 
      this.tbxIDPresun.Location = new System.Drawing.Point(70, 56);
      this.tbxIDPresun.MaxLength = 20;
      this.tbxIDPresun.Name = "tbxIDPresun";
      this.tbxIDPresun.Size = new System.Drawing.Size(163, 23);
      this.tbxIDPresun.TabIndex = 14;
      this.tbxIDPresun.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxIDPresun_KeyPress);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(3, 59);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(68, 20);
      this.label1.Text = "ID Presun";
      // 
      // tbxPoziceDo
      // 
      this.tbxPoziceDo.Location = new System.Drawing.Point(70, 143);
      this.tbxPoziceDo.Name = "tbxPoziceDo";
      this.tbxPoziceDo.Size = new System.Drawing.Size(163, 23);
      this.tbxPoziceDo.TabIndex = 25;
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(3, 146);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(68, 20);
      this.label4.Text = "Pozice Do";
      // 
      // FrmPreskladneni
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(236, 265);
      this.ControlBox = false;
      this.Controls.Add(this.tbxPoziceDo);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.lblInfo);
      this.Controls.Add(this.btnKonec);
      this.Controls.Add(this.btnPrehledZb);
      this.Controls.Add(this.btnStorno);
      this.Controls.Add(this.btnPresun);
      this.Controls.Add(this.tbxZbozi);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.tbxPoziceZ);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.tbxIDPresun);
      this.Controls.Add(this.label1);
      this.Name = "FrmPreskladneni";
      this.Text = "Přeskladnění";
      this.Load += new System.EventHandler(this.FrmPreskladneni_Load);
      this.Closed += new System.EventHandler(this.FrmPreskladneni_Closed);
      this.ResumeLayout(false);
    }

    public System.Globalization.CultureInfo CultureInfo
    {
      get { return this.m_CultureInfo; }
      set { this.m_CultureInfo = value; }
    }
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// The scanner is hooked here, before Load runs. Its bar is first enabled only at the end of a
    /// successful Load, after the web service clients exist.
    /// </summary>
    public FrmPreskladneni()
    {
      InitializeComponent();

      _scanner = Scanner.InterfaceDevice.Scanner.CreateScanner();
      _scanner.RegisteredEventScanner();
      RegisterEventScanner();

      // Přesuň is enabled exactly when the target position box has text. Filling it by scan
      // enables confirmation, and any path that clears it, such as an error at step 4, Storno or a
      // completed transfer, disables it again.
      tbxPoziceDo.TextChanged += (s, e) =>
      {
        if (string.IsNullOrEmpty(((TextBox)s).Text))
        {
          btnPresun.Enabled = false;
        }
        else
        {
          btnPresun.Enabled = true;
        }
      };
    }

    private void RegisterEventScanner()
    {
      _scanner.Done += new ActionReadScannerCodeHandler(_scanner_Done);
    }

    /// <summary>
    /// Removal works with a fresh delegate because delegates over the same target and method
    /// compare equal.
    /// </summary>
    private void UnRegisterEventScanner()
    {
      _scanner.Done -= new ActionReadScannerCodeHandler(_scanner_Done);
    }

    /// <summary>
    /// Any exception here, including a failure to initialise a web service, is treated as no signal
    /// and closes the form.
    /// </summary>
    private void FrmPreskladneni_Load(object sender, EventArgs e)
    {
      try
      {
        NastavVelikostFormulare();
       
        // Both clients use the same IP and service name and must be initialised before any scan or
        // button handler calls them.
        terminalWS = new TerminalWebService();
        terminalWS.IPAdress = m_szIPAdresa;
        terminalWS.ServiceName = m_szSluzba;
        terminalWS.InitializeWebService();     
       
        eanKusWS = new EANKusWebService();
        eanKusWS.IPAdress = m_szIPAdresa;
        eanKusWS.ServiceName = m_szSluzba;
        eanKusWS.InitializeWebService();

        m_ValidVersion = new DevTerminal.Library.ValidVersion(terminalWS);

        Assembly selfAssembly;
        selfAssembly = System.Reflection.Assembly.GetExecutingAssembly();

        // Only results 0 and 3 let the form open. Any other result sets Cancel and closes the form
        // before the scan bar is enabled.
        int nOdpoved = m_ValidVersion.CheckVersion(selfAssembly);
        if (nOdpoved == 1)
          m_bGetNewVersion = true;
        if (!(nOdpoved == 0 || nOdpoved == 3))
        {
          this.DialogResult = DialogResult.Cancel;
          this.Close();
          return;
        }
       
        lblInfo.Text = "Celkem načteného zboží:";
        // Stays disabled until the target position box gets text; the TextChanged handler set up
        // in the constructor turns it back on.
        btnPresun.Enabled = false;
       
        _scanner.EnableBar();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        MessageBoxButtons buttons = MessageBoxButtons.OK;
        DialogResult result;
        result = MessageBox.Show("Nelze otevřít dialog, protože není signál!!", "CHYBA SPOJENÍ",
        buttons, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        Close();
      }
    }

    private void NastavVelikostFormulare()
    {
      FullScreen.StartFullScreen(this);
      FullScreen.ChangeFontOnDialog(this);
    }

    /// <summary>
    /// Routes one scanned code by which of the four boxes has focus; with none focused, the code is
    /// ignored. The bar is disabled for the whole time, including the blocking server call and any
    /// message box. The finally block enables it again, even after an exception.
    /// </summary>
    private void _scanner_Done(object sender, ActionReadScannerCodeEventArgs e)
    {
      _scanner.DisableBar();
      
      try
      {
        string szMsg, szResultMisto, szResultPozice, szResultSerial, szPrichPoh, szOriginalproduct;
        double dMnozstvi;
        string szRezervace;
        int nMozkusy, nPozicezId, nError;

        try
        {
          #region ID presunu
          nError = 0;
          // A scanned transfer ID is only stored and locked here. Unlike pressing Enter in the ID
          // box, no server call is made for it.
          if (tbxIDPresun.Focused)
          {
            tbxIDPresun.Text = e.ScannerCode;
            tbxIDPresun.ReadOnly = true;
            tbxIDPresun.Enabled = false;
            tbxPoziceZ.Focus();
          }
          #endregion
          #region pozice Z
          else if (tbxPoziceZ.Focused)
          {
            // Step 2 sends the scanned code both as the scan and as the source position argument.
            // The returned nPozicezId is kept for the goods scans that follow.
            tbxPoziceZ.Text = e.ScannerCode;

            eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_Hromad(m_nIDUser, m_nIDBht, m_nIDTask, e.ScannerCode,
                                                  0, 0, string.Empty, 2, 1, 0,
                                                  string.Empty, string.Empty, e.ScannerCode, string.Empty,
                                                  out szMsg, out szResultMisto, out szResultPozice, out szResultSerial,
                                                  out szPrichPoh, out szOriginalproduct, out dMnozstvi,
                                                  out szRezervace, out nMozkusy, out nPozicezId, out nError);
            if (nError != 0)
            {
              _scanner.ErrorBeep();
              MessageBox.Show(m_cisChyba.GetErrText(nError));
              // Clearing the box leaves focus on the source position, so the next scan retries it.
              tbxPoziceZ.Text = string.Empty;
            }
            else
            {
              lblInfo.Text = szMsg;
              _poziceZId = nPozicezId;
              tbxZbozi.Focus();
            }
          }
          #endregion
          #region zboží
          else if (tbxZbozi.Focused)
          {
            // Step 3 submits one goods item with the remembered source position ID, the transfer
            // ID and the source position text. On success the box is emptied and keeps focus, so
            // consecutive scans each add one item while lblInfo shows the server message.
            eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_Hromad(m_nIDUser, m_nIDBht, m_nIDTask, e.ScannerCode,
                                                  0, 0, string.Empty, 3, 1, _poziceZId,
                                                  string.Empty, tbxIDPresun.Text, tbxPoziceZ.Text, string.Empty,
                                                  out szMsg, out szResultMisto, out szResultPozice, out szResultSerial,
                                                  out szPrichPoh, out szOriginalproduct, out dMnozstvi,
                                                  out szRezervace, out nMozkusy, out nPozicezId, out nError);
            if (nError != 0)
            {
              _scanner.ErrorBeep();
              MessageBox.Show(m_cisChyba.GetErrText(nError));
              tbxZbozi.Focus();
            }
            else
            {
              tbxZbozi.Text = string.Empty;
              lblInfo.Text = szMsg;
              tbxZbozi.Focus();
            }
          }
          #endregion
          #region pozice do
          else if (tbxPoziceDo.Focused)
          {
            // Setting the text before the call already enables Přesuň through TextChanged. On
            // error the box is cleared, which disables it again.
            tbxPoziceDo.Text = e.ScannerCode;
            eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_Hromad(m_nIDUser, m_nIDBht, m_nIDTask, e.ScannerCode,
                                                 0, 0, string.Empty, 4, 1, 0,
                                                 string.Empty, tbxIDPresun.Text, tbxPoziceZ.Text, string.Empty,
                                                  out szMsg, out szResultMisto, out szResultPozice, out szResultSerial,
                                                  out szPrichPoh, out szOriginalproduct, out dMnozstvi,
                                                  out szRezervace, out nMozkusy, out nPozicezId, out nError);
            if (nError != 0)
            {
              _scanner.ErrorBeep();
              MessageBox.Show(m_cisChyba.GetErrText(nError));
              tbxPoziceDo.Text = string.Empty;
              tbxPoziceDo.Focus();
            }
            else
            {
              // After an accepted target position, every other input and button is locked, leaving
              // Přesuň as the only way forward. The target box stays enabled so it can be
              // rescanned.
              tbxIDPresun.Enabled = false;
              tbxPoziceZ.Enabled = false;
              tbxZbozi.Enabled = false;
              btnKonec.Enabled = false;
              btnPrehledZb.Enabled = false;
              btnStorno.Enabled = false;
              tbxPoziceDo.Focus();
            }
          }
          #endregion
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message);
          MessageBoxButtons buttons = MessageBoxButtons.OK;
          DialogResult result;
          result = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        }
      }
      finally
      {
        _scanner.EnableBar();
      }
    }

    /// <summary>
    /// Source position ID returned by step 2 and sent with each step 3 call. It starts at 0 and is
    /// not reset by Storno or a completed transfer, so it changes only when a new source position
    /// is accepted.
    /// </summary>
    int _poziceZId = 0;

    /// <summary>
    /// Confirms the whole transfer with step 8, sending only the transfer ID. On success all boxes
    /// are cleared and unlocked, returning the form to its initial state ready for a new transfer
    /// ID.
    /// </summary>
    private void btnPresun_Click(object sender, EventArgs e)
    {
      string szMsg, szResultMisto, szResultPozice, szResultSerial, szPrichPoh, szOriginalproduct;
      double dMnozstvi;
      string szRezervace;
      int nMozkusy, nPozicezId, nError;
      DataSet dsSeznam;

      try
      {
        nError = 0;
        // The returned DataSet is used only when this call fails with 115.
        dsSeznam = eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_Hromad(m_nIDUser, m_nIDBht, m_nIDTask, string.Empty,
                                              0, 0, string.Empty, 8,
                                              0, 0, string.Empty,
                                              tbxIDPresun.Text, string.Empty, string.Empty,
                                              out szMsg, out szResultMisto, out szResultPozice, out szResultSerial,
                                              out szPrichPoh, out szOriginalproduct, out dMnozstvi,
                                              out szRezervace, out nMozkusy, out nPozicezId, out nError);
        if (nError != 0)
        {
          _scanner.ErrorBeep();
          MessageBox.Show(m_cisChyba.GetErrText(nError));
          // Code 115 is the one server error that opens a release dialog, using the DataSet
          // returned by the failed confirm call. Step 9 is called only if the user closes that
          // dialog with OK. Any other answer leaves the form locked with only Confirm enabled.
          // Any other error unlocks the goods steps and the buttons again.
          if (nError == 115)
          {
            FrmErrorPresun frmPresun = new FrmErrorPresun();
            frmPresun.DsSeznam = dsSeznam;

            DialogResult result = frmPresun.ShowDialog();
            frmPresun.Dispose();

            if (result == DialogResult.OK)
            {
              eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_Hromad(m_nIDUser, m_nIDBht, m_nIDTask, string.Empty,
                0, 0, string.Empty, 9,
                0, 0, string.Empty,
                tbxIDPresun.Text, string.Empty, string.Empty,
                out szMsg, out szResultMisto, out szResultPozice, out szResultSerial,
                out szPrichPoh, out szOriginalproduct, out dMnozstvi,
                out szRezervace, out nMozkusy, out nPozicezId, out nError);
              if (nError != 0)
              {
                _scanner.ErrorBeep();
                MessageBox.Show(m_cisChyba.GetErrText(nError));
                tbxZbozi.Focus();
              }
              else
              {
                tbxIDPresun.Text = string.Empty;
                tbxPoziceZ.Text = string.Empty;
                tbxZbozi.Text = string.Empty;
                tbxPoziceDo.Text = string.Empty;
                lblInfo.Text = string.Empty;
                tbxIDPresun.Enabled = true;
                tbxIDPresun.ReadOnly = false;
                tbxPoziceZ.Enabled = true;
                tbxZbozi.Enabled = true;
                btnKonec.Enabled = true;
                btnPrehledZb.Enabled = true;
                btnStorno.Enabled = true;
                tbxIDPresun.Focus();
                lblInfo.Text = "Celkem načteného zboží:";
              }
            }
          }
          else
          {
            // The transfer ID box stays disabled and the target box keeps its text, so Přesuň
            // remains enabled for another attempt.
            tbxPoziceZ.Enabled = true;
            tbxZbozi.Enabled = true;
            btnKonec.Enabled = true;
            btnPrehledZb.Enabled = true;
            btnStorno.Enabled = true;
            tbxZbozi.Focus();
          }
        }
        else
        {
          // Clearing tbxPoziceDo here also disables Přesuň through its TextChanged handler.
          tbxIDPresun.Text = string.Empty;
          tbxPoziceZ.Text = string.Empty;
          tbxZbozi.Text = string.Empty;
          tbxPoziceDo.Text = string.Empty;
          lblInfo.Text = string.Empty;
          tbxIDPresun.Enabled = true;
          tbxIDPresun.ReadOnly = false;
          tbxPoziceZ.Enabled = true;
          tbxZbozi.Enabled = true;
          btnKonec.Enabled = true;
          btnPrehledZb.Enabled = true;
          btnStorno.Enabled = true;
          tbxIDPresun.Focus();
          lblInfo.Text = "Celkem načteného zboží:";
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        MessageBoxButtons buttons = MessageBoxButtons.OK;
        DialogResult result;
        result = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
      }
    }

    /// <summary>
    /// Only sets OK as the dialog result. This button is locked once a target position is accepted,
    /// until the transfer is confirmed or rejected.
    /// </summary>
    private void btnKonec_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Fetches the goods list for the transfer with step 6 and shows it in FrmPrehledZbozi. When
    /// the list closes, it repeats the step 1 call and refreshes lblInfo from the server message.
    /// On a step 6 error no dialog opens.
    /// </summary>
    private void btnPrehledZb_Click(object sender, EventArgs e)
    {
      string szMsg, szResultMisto, szResultPozice, szResultSerial, szPrichPoh, szOriginalproduct;
      double dMnozstvi;
      string szRezervace;
      int nMozkusy, nPozicezId, nError;
      DataSet dsSeznam;

      try
      {
        dsSeznam = eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_Hromad(m_nIDUser, m_nIDBht, m_nIDTask, string.Empty,
                                              0, 0, string.Empty, 6,
                                              1, 0, string.Empty,
                                              tbxIDPresun.Text, string.Empty, string.Empty,
                                              out szMsg, out szResultMisto, out szResultPozice, out szResultSerial,
                                              out szPrichPoh, out szOriginalproduct, out dMnozstvi,
                                              out szRezervace, out nMozkusy, out nPozicezId, out nError);
        if (nError != 0)
        {
          _scanner.ErrorBeep();
          MessageBox.Show(m_cisChyba.GetErrText(nError));
          tbxZbozi.Focus();
        }
        else
        {
          // The scanner handler is removed while the goods list is open, so scans made in that
          // dialog do not reach this form. It is added again as soon as the list closes.
          this.UnRegisterEventScanner();
          FrmPrehledZbozi frmZb = new FrmPrehledZbozi(eanKusWS);
          {
            frmZb.nIDBht = m_nIDBht;
            frmZb.nIDUser = m_nIDUser;
            frmZb.nIDTask = m_nIDTask;
            frmZb.nTyp = m_nTyp;
            frmZb.DsSeznam = dsSeznam;
            frmZb.CisloIdent = tbxIDPresun.Text;
          }
          frmZb.ShowDialog();
          frmZb.Dispose();
          this.RegisterEventScanner();

          // Same call that tbxIDPresun_KeyPress makes on Enter; its message replaces lblInfo.
          eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_Hromad(m_nIDUser, m_nIDBht, m_nIDTask, string.Empty,
            0, 0, string.Empty, 1, 1, 0, string.Empty, tbxIDPresun.Text, 
            string.Empty, string.Empty, out szMsg, out szResultMisto, out szResultPozice, out szResultSerial,
            out szPrichPoh, out szOriginalproduct, out dMnozstvi,
            out szRezervace, out nMozkusy, out nPozicezId, out nError);
          if (nError != 0)
          {
            _scanner.ErrorBeep();
            MessageBox.Show(m_cisChyba.GetErrText(nError));
            tbxPoziceZ.Focus();
          }
          else
          {
            lblInfo.Text = szMsg;
            tbxPoziceZ.Focus();
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        MessageBoxButtons buttons = MessageBoxButtons.OK;
        DialogResult result;
        result = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
      }
    }

    /// <summary>
    /// Sends step 5 without a transfer ID or positions. On success the position and goods boxes are
    /// cleared, which also disables Přesuň, and lblInfo shows the server message.
    /// </summary>
    private void btnStorno_Click(object sender, EventArgs e)
    {
      string szMsg, szResultMisto, szResultPozice, szResultSerial, szPrichPoh, szOriginalproduct;
      double dMnozstvi;
      string szRezervace;
      int nMozkusy, nPozicezId, nError;

      try
      {
        eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_Hromad(m_nIDUser, m_nIDBht, m_nIDTask, string.Empty,
                                              0, 0, string.Empty, 5,
                                              1, 0, string.Empty,
                                              string.Empty, string.Empty, string.Empty,
                                              out szMsg, out szResultMisto, out szResultPozice, out szResultSerial,
                                              out szPrichPoh, out szOriginalproduct, out dMnozstvi,
                                              out szRezervace, out nMozkusy, out nPozicezId, out nError);
        if (nError != 0)
        {
          _scanner.ErrorBeep();
          MessageBox.Show(m_cisChyba.GetErrText(nError));
          tbxZbozi.Focus();
        }
        else
        {
          tbxPoziceZ.Text = string.Empty;
          tbxZbozi.Text = string.Empty;
          tbxPoziceDo.Text = string.Empty;
          lblInfo.Text = szMsg;
          // With an ID present, the ID box stays locked and entry resumes at the source position.
          // With no ID, the ID box is unlocked for a fresh entry.
          if (!string.IsNullOrEmpty(tbxIDPresun.Text))
          {
            tbxIDPresun.Enabled = false;
            tbxPoziceZ.Focus();
          }
          else
          {
            tbxIDPresun.Enabled = true;
            tbxIDPresun.ReadOnly = false;
            tbxIDPresun.Focus();
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        MessageBoxButtons buttons = MessageBoxButtons.OK;
        DialogResult result;
        result = MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", buttons, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
      }
    }

    /// <summary>
    /// Reverses the setup: the bar is turned off, the device events are unregistered, then this
    /// form's handler is removed.
    /// </summary>
    private void FrmPreskladneni_Closed(object sender, EventArgs e)
    {
      _scanner.DisableBar();
      _scanner.UnRegisteredEventScanner();
      UnRegisterEventScanner();
    }

    /// <summary>
    /// Enter (character 13) on a non-empty transfer ID submits step 1. On success it shows the
    /// server message and locks the ID box. Other keys and an empty box do nothing here.
    /// </summary>
    private void tbxIDPresun_KeyPress(object sender, KeyPressEventArgs e)
    {
      try
      {
        string szMsg, szResultMisto, szResultPozice, szResultSerial, szPrichPoh, szOriginalproduct;
        double dMnozstvi;
        string szRezervace;
        int nMozkusy, nPozicezId, nError;

        if ((e.KeyChar == 13) && (!string.IsNullOrEmpty(((TextBox)sender).Text)))
        {
          nError = 0;
          eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_Hromad(m_nIDUser, m_nIDBht, m_nIDTask, string.Empty,
                                                0, 0, string.Empty, 1, 1, 0, string.Empty,
                                                tbxIDPresun.Text, string.Empty, string.Empty,
                                              out szMsg, out szResultMisto, out szResultPozice, out szResultSerial,
                                              out szPrichPoh, out szOriginalproduct, out dMnozstvi,
                                              out szRezervace, out nMozkusy, out nPozicezId, out nError);
          if (nError != 0)
          {
            _scanner.ErrorBeep();
            MessageBox.Show(m_cisChyba.GetErrText(nError));
            tbxZbozi.Focus();
          }
          else
          {
            lblInfo.Text = szMsg;
            tbxIDPresun.Enabled = false;
            tbxPoziceZ.Focus();
          }  
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
      }
    }

    /// <summary>
    /// Enter only moves focus to the target position box. Typed goods text is not sent to the
    /// server here; only scanned goods go through step 3.
    /// </summary>
    private void tbxZbozi_KeyPress(object sender, KeyPressEventArgs e)
    {
      try
      {
        if (e.KeyChar == 13)
        {
          tbxPoziceDo.Focus();
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
      }
    }
  }
}
