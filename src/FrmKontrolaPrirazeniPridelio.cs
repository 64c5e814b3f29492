/*
 * Implements a scanner-driven check that a scanned label EAN matches a scanned packaging EAN for
 * one task, reporting each step to a web service. The constructor hooks the scanner's Done event,
 * and Load enables the scanner with focus on the label box. Which text box has focus decides what
 * a scan means. A label scan is sent to BHT_Prirazeni_Pridelio, and on success focus moves to the
 * packaging box, whose scan is compared with the label text. The two buttons report the current
 * label text with other operation codes and close the form, and Closed unhooks the scanner.
 */
using NERO.WindowsCE.Interop;
using Scanner.InterfaceDevice;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CallWebServicesProject;
using DevTerminal.Library;

namespace DevDlgPridelio
{
  public class FrmKontrolaPrirazeniPridelio : Form
  {
    private string m_szHeslo;
    private string m_szSluzba;
    private int m_nIDUser;
    private string m_szUser;
    private int m_nIDBht;
    private string m_szIPAdresa;
    public string m_szSarze;
    public int m_nSarze;
    public string m_szPaleta;
    public string m_szCislo;
    private int m_nIDTask;
    private int m_nTyp;
    public int m_lVratka;
    /// <summary>
    /// Turns the numeric error codes returned by the web service into message text through
    /// GetErrText.
    /// </summary>
    private CisChyba m_cisChyba;
    private IScanner _scanner;
    private EANKusWebService eanKusWS;
    private Label lblInfo;
    private Button butKonec;
    private TextBox txtEANStitek;
    private TextBox txtEANBaleni;
    private Label label1;
    private Label label2;
    private Button btnPrerusit;
    private IContainer components = null;
    private string _eanStitek = "";
    private string _eanBaleni = "";
    private CultureInfo m_CultureInfo;

    /// <summary>
    /// The Done handler is attached here and stays attached until the Closed handler removes it, so
    /// the scanner must stay valid for the whole life of the form.
    /// </summary>
    public FrmKontrolaPrirazeniPridelio(IScanner scanner, EANKusWebService eanKusWebService)
    {
      this.eanKusWS = eanKusWebService;
      this.InitializeComponent();
      this._scanner = scanner;
      this.m_cisChyba = new CisChyba();
      this.RegisterEventScanner();
    }

    public string szSluzba
    {
      get
      {
        return this.m_szSluzba;
      }
      set
      {
        this.m_szSluzba = value;
      }
    }

    public string szUser
    {
      get
      {
        return this.m_szUser;
      }
      set
      {
        this.m_szUser = value;
      }
    }

    public int nIDUser
    {
      get
      {
        return this.m_nIDUser;
      }
      set
      {
        this.m_nIDUser = value;
      }
    }

    public int nIDBht
    {
      get
      {
        return this.m_nIDBht;
      }
      set
      {
        this.m_nIDBht = value;
      }
    }

    public int nTyp
    {
      get
      {
        return this.m_nTyp;
      }
      set
      {
        this.m_nTyp = value;
      }
    }

    public string szIPAdresa
    {
      get
      {
        return this.m_szIPAdresa;
      }
      set
      {
        this.m_szIPAdresa = value;
      }
    }

    public string szHeslo
    {
      get
      {
        return this.m_szHeslo;
      }
      set
      {
        this.m_szHeslo = value;
      }
    }

    public int nIDTask
    {
      get
      {
        return this.m_nIDTask;
      }
      set
      {
        this.m_nIDTask = value;
      }
    }

    public CisChyba cisChyba
    {
      get
      {
        return this.m_cisChyba;
      }
    }

    public string szInfo
    {
      get
      {
        return this.lblInfo.Text;
      }
      set
      {
        this.lblInfo.Text = value;
      }
    }

    /// <summary>
    /// Both boxes are read-only, so their text can only come from scans. Focusing the label box
    /// here makes the first scan count as a label scan.
    /// </summary>
    private void FrmKontrolaPrirazeniPridelio_Load(object sender, EventArgs e)
    {
      this.NastavVelikostFormulare();
      this.txtEANStitek.ReadOnly = true;
      this.txtEANBaleni.ReadOnly = true;
      this.txtEANStitek.Focus();
      this._scanner.EnableBar();
    }

    private void NastavVelikostFormulare()
    {
      FullScreen.StartFullScreen(this);
      FullScreen.ChangeFontOnDialog(this);
    }

    /// <summary>
    /// The bar is disabled while a scan is handled and re-enabled in finally, even after an
    /// exception. If neither box has focus, the scan is dropped. Example: a label scan gets return
    /// code 0, so lblInfo shows VystupInfo and the next scan counts as packaging. Any other code
    /// beeps, shows the error text, clears both boxes and stays on the label step.
    /// </summary>
    private void _scanner_Done(object sender, ActionReadScannerCodeEventArgs e)
    {
      this._scanner.DisableBar();
      try
      {
        int nErr = 999;
        string VystupInfo = "";
        string CisloVytvorTaskP = "";
        string CisloVytvorCinnosti = "";
        // These ref values are filled by the service. This handler reads only VystupInfo, and the
        // other outputs are discarded.
        int? PocetPoloz = 0;
        if (this.txtEANStitek.Focused)
        {
          this.txtEANStitek.Text = e.ScannerCode;
          nErr = this.eanKusWS.WebServicesEAN.BHT_Prirazeni_Pridelio(this.nIDUser, this.nIDBht, this.m_nIDTask, string.Empty, string.Empty, e.ScannerCode, 2, 1, ref VystupInfo, ref CisloVytvorTaskP, ref CisloVytvorCinnosti, ref PocetPoloz);
          if (nErr != 0)
          {
            this._scanner.ErrorBeep();
            MessageBox.Show(this.cisChyba.GetErrText(nErr));
            this.ClearForm();
            this.txtEANStitek.Focus();
          }
          else
          {
            this.lblInfo.Text = VystupInfo;
            this.txtEANBaleni.Focus();
          }
        }
        else if (this.txtEANBaleni.Focused)
        {
          this.txtEANBaleni.Text = e.ScannerCode;
          // This is an exact, case-sensitive string comparison of the packaging scan against the
          // stored label code.
          if (this.txtEANStitek.Text == e.ScannerCode)
            this.KontrolaEan(true);
          else
            this.KontrolaEan(false);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
      }
      finally
      {
        this._scanner.EnableBar();
      }
    }

    /// <summary>
    /// On a match, both boxes are cleared and focus returns to the label for the next item. On a
    /// mismatch, the label is kept and only the packaging box is cleared, so the operator rescans
    /// just the packaging.
    /// </summary>
    private void KontrolaEan(bool souhlasi)
    {
      if (souhlasi)
      {
        MessageBox.Show("EAN kartonu a EAN Packing listu jsou shodné – vlož packing list");
        this.ClearForm();
        this.txtEANStitek.Focus();
      }
      else
      {
        MessageBox.Show("EAN nesouhlasí");
        this.txtEANBaleni.Text = "";
        this.txtEANBaleni.Focus();
      }
    }

    /// <summary>
    /// lblInfo is left unchanged, so the last service message stays visible after a reset.
    /// </summary>
    private void ClearForm()
    {
      this.txtEANStitek.Text = "";
      this.txtEANBaleni.Text = "";
    }

    private void RegisterEventScanner()
    {
      this._scanner.Done += new ActionReadScannerCodeHandler(this._scanner_Done);
    }

    private void UnRegisterEventScanner()
    {
      this._scanner.Done -= new ActionReadScannerCodeHandler(this._scanner_Done);
    }

    /// <summary>
    /// Disabling the bar and unhooking Done stops later scans from reaching this closed form.
    /// </summary>
    private void FrmKontrolaPrirazeniPridelio_Closed(object sender, EventArgs e)
    {
      this._scanner.DisableBar();
      this.UnRegisterEventScanner();
    }

    /// <summary>
    /// Sends the current label text with operation code 3. A non-zero return code shows its text,
    /// but DialogResult is set to OK anyway, which closes the dialog. Only an exception, such as a
    /// lost connection, leaves the form open.
    /// </summary>
    private void butKonec_Click(object sender, EventArgs e)
    {
      try
      {
        int nErr = 999;
        string VystupInfo = "";
        string CisloVytvorTaskP = "";
        string CisloVytvorCinnosti = "";
        int? PocetPoloz = 0;
        nErr = this.eanKusWS.WebServicesEAN.BHT_Prirazeni_Pridelio(this.nIDUser, this.nIDBht, this.m_nIDTask, this.txtEANStitek.Text, string.Empty, string.Empty, 3, 1, ref VystupInfo, ref CisloVytvorTaskP, ref CisloVytvorCinnosti, ref PocetPoloz);
        if (nErr != 0)
        {
          this._scanner.ErrorBeep();
          MessageBox.Show(this.cisChyba.GetErrText(nErr));
        }
        this.DialogResult = DialogResult.OK;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
      }
    }

    /// <summary>
    /// Uses the same call pattern as butKonec_Click but with operation code 4. The dialog also
    /// closes with OK whether or not the service returns an error.
    /// </summary>
    private void btnPrerusit_Click(object sender, EventArgs e)
    {
      try
      {
        int nErr = 999;
        string VystupInfo = "";
        string CisloVytvorTaskP = "";
        string CisloVytvorCinnosti = "";
        int? PocetPoloz = 0;
        nErr = this.eanKusWS.WebServicesEAN.BHT_Prirazeni_Pridelio(this.nIDUser, this.nIDBht, this.m_nIDTask, this.txtEANStitek.Text, string.Empty, string.Empty, 4, 1, ref VystupInfo, ref CisloVytvorTaskP, ref CisloVytvorCinnosti, ref PocetPoloz);
        if (nErr != 0)
        {
          this._scanner.ErrorBeep();
          MessageBox.Show(this.cisChyba.GetErrText(nErr));
        }
        this.DialogResult = DialogResult.OK;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Besides the layout, this method attaches the Load, Closed and button Click handlers, so
    /// those methods run only through these subscriptions.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblInfo = new Label();
      this.butKonec = new Button();
      this.txtEANStitek = new TextBox();
      this.txtEANBaleni = new TextBox();
      this.label1 = new Label();
      this.label2 = new Label();
      this.btnPrerusit = new Button();
      this.SuspendLayout();
      this.lblInfo.Location = new Point(8, 0);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Size = new Size(228, 88);
      this.butKonec.Location = new Point(161, 226);
      this.butKonec.Name = "butKonec";
      this.butKonec.Size = new Size(72, 36);
      this.butKonec.TabIndex = 4;
      this.butKonec.Text = "Konec";
      this.butKonec.Click += new EventHandler(this.butKonec_Click);
      this.txtEANStitek.Location = new Point(3, 117);
      this.txtEANStitek.Name = "txtEANStitek";
      this.txtEANStitek.Size = new Size(230, 23);
      this.txtEANStitek.TabIndex = 8;
      this.txtEANBaleni.Location = new Point(3, 172);
      this.txtEANBaleni.Name = "txtEANBaleni";
      this.txtEANBaleni.Size = new Size(230, 23);
      this.txtEANBaleni.TabIndex = 8;
      this.label1.Location = new Point(8, 149);
      this.label1.Name = "label1";
      this.label1.Size = new Size(71, 20);
      this.label1.Text = "EAN balení";
      this.label2.Location = new Point(8, 94);
      this.label2.Name = "label2";
      this.label2.Size = new Size(71, 20);
      this.label2.Text = "EAN štítek";
      this.btnPrerusit.Location = new Point(3, 226);
      this.btnPrerusit.Name = "btnPrerusit";
      this.btnPrerusit.Size = new Size(72, 36);
      this.btnPrerusit.TabIndex = 10;
      this.btnPrerusit.Text = "Přerušit";
      this.btnPrerusit.Click += new EventHandler(this.btnPrerusit_Click);
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new Size(236, 265);
      this.ControlBox = false;
      this.Controls.Add(this.btnPrerusit);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.txtEANBaleni);
      this.Controls.Add(this.txtEANStitek);
      this.Controls.Add(this.butKonec);
      this.Controls.Add(this.lblInfo);
      this.Name = "FrmKontrolaPrirazeniPridelio";
      this.Text = "Kontrola přiřazení";
      this.Load += new EventHandler(this.FrmKontrolaPrirazeniPridelio_Load);
      this.Closed += new EventHandler(this.FrmKontrolaPrirazeniPridelio_Closed);
      this.ResumeLayout(false);
    }

    public CultureInfo CultureInfo
    {
      get
      {
        return this.m_CultureInfo;
      }
      set
      {
        this.m_CultureInfo = value;
      }
    }
  }
}
