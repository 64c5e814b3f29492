/*
 * Takes a document number either from a scanner read or typed into the text box and confirmed with
 * Enter, and when nTyp is 2 sends it with the user, device and task ids to BHT_Prirazeni_Pridelio.
 * A nonzero result beeps, shows the CisChyba text and clears the box. A zero result opens
 * FrmKontrolaPrirazeniPridelio, passing the returned task id and info plus this form's scanner and
 * service client. The caller must set the address, service name and ids before Load, because Load
 * configures both clients from them and runs the version check. The scanner bar stays disabled
 * while a code is being processed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using Scanner.InterfaceDevice;
using DevTerminal.Library;

namespace DevDlgPridelio
{
	public class FrmCisloDokladu : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtCisloDokladu;
		private System.Windows.Forms.Label lblCisloDokladu;
		private System.Windows.Forms.Button btnKonec;
		/// <summary>
		/// Holds the last code taken from either input path and is overwritten on every read.
		/// </summary>
		private string m_szCodeScanner;
		private string m_szHeslo;
		private string m_szUser;
		private int m_nIDUser;
		private int m_nIDBht;
		private int m_nIDTask;
		/// <summary>
		/// Only the value 2 leads to a service call; with any other value a scan or Enter only
		/// stores the code.
		/// </summary>
		private int m_nTyp;
		private string m_szSluzba;
		private string m_szIPAdresa;
		/// <summary>
		/// Both clients are built here but become usable only after Load sets IPAdress and
		/// ServiceName and calls InitializeWebService.
		/// </summary>
		private CallWebServicesProject.TerminalWebService terminalWS = new CallWebServicesProject.TerminalWebService();
        private CallWebServicesProject.EANKusWebService eanKusWS = new CallWebServicesProject.EANKusWebService();
		private CisChyba m_cisChyba;
		private ValidVersion m_ValidVersion;
		/// <summary>
		/// Set when CheckVersion returns 1, and in that case Load also closes the form, because 1
		/// is neither 0 nor 3.
		/// </summary>
		private bool m_bGetNewVersion;
		private Scanner.InterfaceDevice.IScanner _scanner;
        private CultureInfo m_CultureInfo;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FrmCisloDokladu()
		{
			// Stays 0 and is sent to the service unless the caller sets nIDTask.
			m_nIDTask = 0;
			m_bGetNewVersion = false;
			m_cisChyba = new CisChyba();
			InitializeComponent();
			// The scanner-level registration must come before RegisterEventScanner attaches this
			// form's Done handler; Closed undoes both.
			_scanner = Scanner.InterfaceDevice.Scanner.CreateScanner();
			_scanner.RegisteredEventScanner();
			
			RegisterEventScanner();

		} //end of FrmCisloDokladu()

		public string szSluzba
		{
			set { m_szSluzba = value; }
			get { return m_szSluzba; }
		} //end of szSluzba();

		public string szUser
		{
			set { m_szUser = value; }
			get { return m_szUser; }
		} //end of szUser();

		public int nIDUser
		{
			set { m_nIDUser = value; }
			get { return m_nIDUser; }
		} //nIDUser()

		public int nIDBht
		{
			set { m_nIDBht = value; }
			get { return m_nIDBht; }
		} //nIDBht()

		public int nIDTask
		{
			set { m_nIDTask = value; }
			get { return m_nIDTask; }
		} //nIDTask()

		public int nTyp
		{
			set { m_nTyp = value; }
			get { return m_nTyp; }
		} //nTyp()

		public string szIPAdresa
		{
			set { m_szIPAdresa = value; }
			get { return m_szIPAdresa; }
		} //end of szIPAdresa

		public string szHeslo
		{
			set { m_szHeslo = value; }
			get { return m_szHeslo; }
		} //end of szHeslo

		public CisChyba cisChyba
		{
			get { return m_cisChyba; }
		} //cisChyba()

        public CultureInfo CultureInfo
        {
            get { return m_CultureInfo; }
            set { m_CultureInfo = value; }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		} //end of Dispose()

		private void RegisterEventScanner()
		{
			_scanner.Done += new ActionReadScannerCodeHandler(_scanner_Done);
		} //end of RegisterEventScanner()

		private void UnRegisterEventScanner()
		{
			// Removing a new delegate instance still detaches the handler, because delegates
			// compare equal by target and method.
			_scanner.Done -= new ActionReadScannerCodeHandler(_scanner_Done);
		} //end of UnRegisterEventScanner()

		/// <summary>
		/// Acts only while the text box has focus, so a scan taken with focus on Konec is ignored,
		/// though the bar is still re-enabled in finally.
		/// </summary>
		private void _scanner_Done(object sender, ActionReadScannerCodeEventArgs e)
		{
			try
			{
				// Stops further reads while the blocking service call and any child dialog run.
				_scanner.DisableBar();
		
				m_szCodeScanner = e.ScannerCode;
				if (txtCisloDokladu.Focused)
				{
					if (nTyp == 2)	//pridelio
					{
                        string szInfo = "";
						string szIP = "";
						string szPort = "";
						// If the service leaves this null, the .Value call below throws and the
						// catch shows the connection message.
						int? nIDTaskOut = 0;
						int nErr = eanKusWS.WebServicesEAN.BHT_Prirazeni_Pridelio(m_nIDUser, m_nIDBht, m_nIDTask, "", "", m_szCodeScanner, 1, 3, ref szInfo, ref szIP, ref szPort, ref nIDTaskOut);
						if (nErr != 0)
						{
							_scanner.ErrorBeep();
							MessageBox.Show(cisChyba.GetErrText(nErr));
							ClearForm();
							txtCisloDokladu.Focus();
						} //error from service
						else
						{
							txtCisloDokladu.Text = m_szCodeScanner;
							txtCisloDokladu.Focus();
							// Runs the child dialog modally while this handler is still on the
							// stack, so the bar stays disabled until it returns.
							CallPrirazeniPridelio(nIDTaskOut.Value, szInfo);
						}
					} //pridelio
				} //textBox number have focus
			}
			catch (System.Exception ex)
			{
				// Any exception, from the service or the child dialog, shows its raw message and
				// then the fixed connection warning.
				MessageBox.Show(ex.Message);
				MessageBoxButtons msgButtons = System.Windows.Forms.MessageBoxButtons.OK;
				DialogResult drResult = System.Windows.Forms.MessageBox.Show("Není signál. Nelze zpracovat požadavek.", "CHYBA SPOJENÍ", msgButtons, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
			}
			finally
			{
				_scanner.EnableBar();
			}
			
		} //end of _scanner_Done()

		private void ClearForm()
		{
			txtCisloDokladu.Text = "";
		} //end of ClearForm()

		private void FrmCisloDokladu_Load(object sender, System.EventArgs e)
		{
			try
			{
				NastavVelikostFormulare();

				// Both clients must be initialized before ValidVersion uses terminalWS.
				terminalWS.IPAdress = m_szIPAdresa;
				terminalWS.ServiceName = m_szSluzba;
				terminalWS.InitializeWebService();

				eanKusWS.IPAdress = m_szIPAdresa;
				eanKusWS.ServiceName = m_szSluzba;
				eanKusWS.InitializeWebService();

				m_ValidVersion = new ValidVersion(terminalWS);
				System.Reflection.Assembly selfAssembly = System.Reflection.Assembly.GetExecutingAssembly();
				int nErr = m_ValidVersion.CheckVersion(selfAssembly);
				// Results 0 and 3 continue; 1 sets the flag and then closes; any other nonzero
				// result closes with Cancel.
				if (nErr == 1)
					m_bGetNewVersion = true;
				if (nErr != 0 && nErr != 3)
				{ //error
					DialogResult = DialogResult.Cancel;
					Close();
					return;
				} //error

				txtCisloDokladu.Focus();
				// The bar is first enabled here, after focus is on the text box, so the first read
				// reaches _scanner_Done.
				_scanner.EnableBar();

			}
			catch (System.Exception ex)
			{
				// An exception during setup shows two messages and closes the form without setting
				// DialogResult.
				MessageBox.Show(ex.Message);
				MessageBoxButtons msgButtons = System.Windows.Forms.MessageBoxButtons.OK;
				DialogResult drResult = System.Windows.Forms.MessageBox.Show("Nelze otevřít dialog, protože není signál!!", "CHYBA SPOJENÍ", msgButtons, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
				Close();
			}
		} //end of FrmCisloDokladu_Load()

        private void NastavVelikostFormulare()
        {
            NERO.WindowsCE.Interop.FullScreen.StartFullScreen(this);
            NERO.WindowsCE.Interop.FullScreen.ChangeFontOnDialog(this);
        }

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.txtCisloDokladu = new System.Windows.Forms.TextBox();
			this.lblCisloDokladu = new System.Windows.Forms.Label();
			this.btnKonec = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtCisloDokladu
			// 
			this.txtCisloDokladu.Location = new System.Drawing.Point(3, 111);
			this.txtCisloDokladu.Name = "txtCisloDokladu";
			this.txtCisloDokladu.Size = new System.Drawing.Size(230, 23);
			this.txtCisloDokladu.TabIndex = 3;
			this.txtCisloDokladu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCisloDokladu_KeyPress);
			// 
			// lblCisloDokladu
			// 
			this.lblCisloDokladu.Location = new System.Drawing.Point(3, 89);
			this.lblCisloDokladu.Name = "lblCisloDokladu";
			this.lblCisloDokladu.Size = new System.Drawing.Size(92, 20);
			this.lblCisloDokladu.Text = "Číslo dokladu";
			// 
			// btnKonec
			// 
			this.btnKonec.Location = new System.Drawing.Point(147, 223);
			this.btnKonec.Name = "btnKonec";
			this.btnKonec.Size = new System.Drawing.Size(86, 39);
			this.btnKonec.TabIndex = 4;
			this.btnKonec.Text = "Konec";
			this.btnKonec.Click += new System.EventHandler(this.btnKonec_Click);
			// 
			// FrmCisloDokladu
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(236, 265);
			this.ControlBox = false;
			this.Controls.Add(this.btnKonec);
			this.Controls.Add(this.lblCisloDokladu);
			this.Controls.Add(this.txtCisloDokladu);
			this.Name = "FrmCisloDokladu";
			this.Text = "Číslo dokladu";
			this.Load += new System.EventHandler(this.FrmCisloDokladu_Load);
			this.Closed += new System.EventHandler(this.FrmCisloDokladu_Closed);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnKonec_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it, which raises Closed.
			DialogResult = DialogResult.OK;
		} //end of btnKonec_Click()

		private void FrmCisloDokladu_Closed(object sender, System.EventArgs e)
		{
			// Shuts the bar, unregisters at scanner level and detaches this form's handler,
			// reversing the constructor.
			_scanner.DisableBar();
			_scanner.UnRegisteredEventScanner();
			UnRegisterEventScanner();
		} //end of FrmCisloDokladu_Closed()

		private void CallPrirazeniPridelio(int nIDTaskOut, string szInfo)
		{
			// Detaches this form's handler so reads while the child is open do not reach
			// _scanner_Done; the child gets the same scanner and client.
			UnRegisterEventScanner();
			FrmKontrolaPrirazeniPridelio frmPrirazeniPridelio = new FrmKontrolaPrirazeniPridelio(_scanner, eanKusWS);
			frmPrirazeniPridelio.szUser = szUser;
			frmPrirazeniPridelio.szSluzba = szSluzba;
			frmPrirazeniPridelio.szHeslo = szHeslo;
			frmPrirazeniPridelio.szIPAdresa = szIPAdresa;
			frmPrirazeniPridelio.nIDUser = nIDUser;
			frmPrirazeniPridelio.nTyp = nTyp;
			frmPrirazeniPridelio.nIDBht = nIDBht;
			frmPrirazeniPridelio.nIDTask = nIDTaskOut;
			frmPrirazeniPridelio.szInfo = szInfo;
			
            DialogResult dlgResult = frmPrirazeniPridelio.ShowDialog();
			RegisterEventScanner();
			// Both OK and Cancel from the child close this form with OK; any other result keeps it
			// open for another document.
			if (dlgResult == DialogResult.OK || dlgResult == DialogResult.Cancel)
			{
				DialogResult = DialogResult.OK;
			}
		} //end of CallPrirazeniPridelio()

		private void txtCisloDokladu_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				// Only Enter (character 13) with nonempty text triggers processing, so Enter on an
				// empty box does nothing.
				if (e.KeyChar == 13 && !string.IsNullOrEmpty(((TextBox)sender).Text))
				{
					m_szCodeScanner = ((TextBox)sender).Text;

					if (nTyp == 2)	//pridelio
					{
						_scanner.DisableBar();

						string szInfo = "";
						string szIP = "";
						string szPort = "";
						int? nIDTaskOut = 0;

						int nErr = eanKusWS.WebServicesEAN.BHT_Prirazeni_Pridelio(m_nIDUser, m_nIDBht, m_nIDTask, "", "", m_szCodeScanner, 1, 3, ref szInfo, ref szIP, ref szPort, ref nIDTaskOut);
						if (nErr != 0)
						{
							_scanner.ErrorBeep();
							MessageBox.Show(cisChyba.GetErrText(nErr));
							ClearForm();
							txtCisloDokladu.Focus();
						} //error from service
						else
						{
							txtCisloDokladu.Text = m_szCodeScanner;
							txtCisloDokladu.Focus();
							CallPrirazeniPridelio(nIDTaskOut.Value, szInfo);
						}
						// If the service call or the child dialog throws, the catch below turns
						// the bar back on.
						_scanner.EnableBar();
					} //pridelio
				} //enter key
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
				MessageBox.Show("Není signál. Nelze zpracovat naskenovaný kód.", "CHYBA SPOJENÍ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
				// A third message box follows the two above for the same exception.
				MessageBox.Show("Zachycena chyba: " + ex.Message, "!!! scanner_OnDone !!!");
				_scanner.EnableBar();
			}
		}


	}
}
