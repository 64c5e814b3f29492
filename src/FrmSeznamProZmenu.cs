/*
 * Lets the user pick a replacement lot entry for a goods transfer, or end the transfer without
 * replacement, by calling the EAN web service's BHT_Zmen_Zbozi_Vyskl_Pridelio. The caller passes
 * the service, scanner and error catalogue to the constructor and sets the ID properties before
 * showing the form. Load queries the service, and ReadSeznam fills the list, keeping each row's
 * first-column ID in m_lstSeznam at the same index as its list item. Pressing Enter in the filter
 * box repeats the query with the typed text. Vyber hands the selected ID and the same context to
 * FrmVymenaPresun, and this form closes with OK when that dialog does.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using NERO.WindowsCE.Interop;

namespace DevDlgPridelio
{
	public class FrmSeznamProZmenu : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView lstSeznamPr;
		private System.Windows.Forms.ColumnHeader lIDPresunLoto;
		private System.Windows.Forms.ColumnHeader Zbozi;
		private System.Windows.Forms.ColumnHeader PocetKs;
		private System.Windows.Forms.ColumnHeader Pozice;
		private System.Windows.Forms.Button btnStorno;
		private System.Windows.Forms.Button btnBezNahrady;
		private System.Windows.Forms.Button btnVyber;
		private System.Windows.Forms.ColumnHeader Loto;
		private System.Windows.Forms.TextBox tbxFilter;
		/// <summary>
		/// ID taken from m_lstSeznam for the row chosen by Vyber. A value of 0 means nothing was
		/// picked.
		/// </summary>
		private int _VybranyPresunLoto;
		/// <summary>
		/// These three come from the constructor. They are used for the queries and error beeps
		/// here and are passed on unchanged to FrmVymenaPresun.
		/// </summary>
		private CallWebServicesProject.EANKusWebService _eanKusWS;
		private Scanner.InterfaceDevice.IScanner _scanner;
		private DevTerminal.Library.CisChyba _cisChyba;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
	
		private void InitializeComponent()
		{
			this.lstSeznamPr = new System.Windows.Forms.ListView();
			this.lIDPresunLoto = new System.Windows.Forms.ColumnHeader();
			this.Zbozi = new System.Windows.Forms.ColumnHeader();
			this.Loto = new System.Windows.Forms.ColumnHeader();
			this.Pozice = new System.Windows.Forms.ColumnHeader();
			this.PocetKs = new System.Windows.Forms.ColumnHeader();
			this.btnStorno = new System.Windows.Forms.Button();
			this.btnBezNahrady = new System.Windows.Forms.Button();
			this.btnVyber = new System.Windows.Forms.Button();
			this.tbxFilter = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lstSeznamPr
			// 
			this.lstSeznamPr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstSeznamPr.Columns.Add(this.lIDPresunLoto);
			this.lstSeznamPr.Columns.Add(this.Zbozi);
			this.lstSeznamPr.Columns.Add(this.Loto);
			this.lstSeznamPr.Columns.Add(this.Pozice);
			this.lstSeznamPr.Columns.Add(this.PocetKs);
			this.lstSeznamPr.FullRowSelect = true;
			this.lstSeznamPr.Location = new System.Drawing.Point(3, 4);
			this.lstSeznamPr.Name = "lstSeznamPr";
			this.lstSeznamPr.Size = new System.Drawing.Size(231, 173);
			this.lstSeznamPr.TabIndex = 8;
			this.lstSeznamPr.View = System.Windows.Forms.View.Details;
			// 
			// lIDPresunLoto
			// 
			this.lIDPresunLoto.Text = "lIDPresunLoto";
			this.lIDPresunLoto.Width = 0;
			// 
			// Zbozi
			// 
			this.Zbozi.Text = "Zboží";
			this.Zbozi.Width = 107;
			// 
			// Loto
			// 
			this.Loto.Text = "Loto";
			this.Loto.Width = 89;
			// 
			// Pozice
			// 
			this.Pozice.Text = "Pozice";
			this.Pozice.Width = 70;
			// 
			// PocetKs
			// 
			this.PocetKs.Text = "Kus";
			this.PocetKs.Width = 40;
			// 
			// btnStorno
			// 
			this.btnStorno.Location = new System.Drawing.Point(141, 226);
			this.btnStorno.Name = "btnStorno";
			this.btnStorno.Size = new System.Drawing.Size(90, 34);
			this.btnStorno.TabIndex = 7;
			this.btnStorno.Text = "Storno";
			this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
			// 
			// btnBezNahrady
			// 
			this.btnBezNahrady.Location = new System.Drawing.Point(3, 226);
			this.btnBezNahrady.Name = "btnBezNahrady";
			this.btnBezNahrady.Size = new System.Drawing.Size(90, 34);
			this.btnBezNahrady.TabIndex = 6;
			this.btnBezNahrady.Text = "Bez náhrady";
			this.btnBezNahrady.Click += new System.EventHandler(this.btnBezNahrady_Click);
			// 
			// btnVyber
			// 
			this.btnVyber.Location = new System.Drawing.Point(141, 186);
			this.btnVyber.Name = "btnVyber";
			this.btnVyber.Size = new System.Drawing.Size(90, 34);
			this.btnVyber.TabIndex = 9;
			this.btnVyber.Text = "Vyber";
			this.btnVyber.Click += new System.EventHandler(this.btnVyber_Click);
			// 
			// tbxFilter
			// 
			this.tbxFilter.Location = new System.Drawing.Point(3, 186);
			this.tbxFilter.Name = "tbxFilter";
			this.tbxFilter.Size = new System.Drawing.Size(121, 23);
			this.tbxFilter.TabIndex = 10;
			this.tbxFilter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxFilter_KeyPress);
			// 
			// FrmSeznamProZmenu
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(234, 263);
			this.ControlBox = false;
			this.Controls.Add(this.tbxFilter);
			this.Controls.Add(this.btnVyber);
			this.Controls.Add(this.lstSeznamPr);
			this.Controls.Add(this.btnStorno);
			this.Controls.Add(this.btnBezNahrady);
			this.Name = "FrmSeznamProZmenu";
			this.Text = "Seznam";
			this.Load += new System.EventHandler(this.FrmSeznamProZmenu_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Promenne
		/// <summary>
		/// The ID properties below are plain values set by the caller and are not checked here.
		/// Most of them go into the service calls. PoziceOldId is only passed on to
		/// FrmVymenaPresun.
		/// </summary>
		private int _nIDUser; 		public int nIDUser
		{
			get  {  return _nIDUser; }
			set
			{
				_nIDUser = value;
			}
		}
		private int _nIDBht; 		public int nIDBht
		{
			get  {  return _nIDBht; }
			set
			{
				_nIDBht = value;
			}
		}
		private int _nIDTask; 		public int nIDTask
		{
			get  {  return _nIDTask; }
			set
			{
				_nIDTask = value;
			}
		}
		private int _zboziSklId; 		public int ZboziSklId
		{
			get  {  return _zboziSklId; }
			set
			{
				_zboziSklId = value;
			}
		}
		private int _presunLotoId; 		public int PresunLotoId
		{
			get  {  return _presunLotoId; }
			set
			{
				_presunLotoId = value;
			}
		}
		private int _presunId; 		public int PresunId
		{
			get  {  return _presunId; }
			set
			{
				_presunId = value;
			}
		}
		private int _lotoOldId; 		public int LotoOldId
		{
			get  {  return _lotoOldId; }
			set
			{
				_lotoOldId = value;
			}
		}
		private int _poziceOldId; 		public int PoziceOldId
		{
			get  {  return _poziceOldId; }
			set
			{
				_poziceOldId = value;
			}
		}

		private System.ComponentModel.IContainer components = null;

		// seznam ID presunu lot
		private ArrayList m_lstSeznam = new ArrayList();
		/// <summary>
		/// When true, Load closes the form at once with OK and makes no query. btnVyber sets it
		/// after a successful exchange, so showing the same instance again returns OK immediately.
		/// </summary>
		private bool _isClose; 		public bool IsClose
		{
			get  {  return _isClose; }
			set
			{
				_isClose = value;
			}
		}

		/// <summary>
		/// The services are stored before InitializeComponent, and nothing is called on them until
		/// Load.
		/// </summary>
		public FrmSeznamProZmenu(CallWebServicesProject.EANKusWebService eanKusWS, Scanner.InterfaceDevice.IScanner scanner,
			DevTerminal.Library.CisChyba cisChyba)
		{
			_eanKusWS = eanKusWS;
			_scanner = scanner;
			_cisChyba = cisChyba;
			InitializeComponent();
		}

		#endregion

		#region Nastav velikost formulare
		private void NastavVelikostFormulare()
		{
			FullScreen.StartFullScreen(this);
			FullScreen.ChangeFontOnDialog(this);
		}
		#endregion

		#region Onload
		/// <summary>
		/// Po zobrazeni formulare, nacte data
		/// </summary>
		private void FrmSeznamProZmenu_Load(object sender, EventArgs e)
		{
			// The form is closed from inside Load, before any query.
			if (IsClose)
			{
				DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				try
				{
					NastavVelikostFormulare();

					string strIDBH_Task_TransferTask = string.Empty;
					string strVysledek = string.Empty;
					int idoklStatus = 0;
					int iIDObdobi = 0;
					string strStatus = string.Empty;
					string strRetMessage = string.Empty;
					string strProvedenoDne = string.Empty;
					string strProvedenoKym = string.Empty;
					int idk_result = 0;
					int iOnlyNew = 0;
					int iNeprodejne = 0;
					int iIsZdrUdaj = 0;
					int iIsKusovnik = 0;
					int iAkceVerze = 0;
					int iIDOdCen = 0;
					int iOfflineSync = 0;
					int nErr = 0;
					// The locals passed by ref receive the service's outputs, but only nErr and
					// the returned DataSet are read afterwards. The fifth argument is 2 here. Bez
					// náhrady sends 3 in that place with otherwise the same values.
					DataSet dsLot = _eanKusWS.WebServicesEAN.BHT_Zmen_Zbozi_Vyskl_Pridelio(nIDUser, nIDBht, nIDTask,
						5, 2, PresunLotoId, LotoOldId, 0, 0, ZboziSklId,
						PresunId, string.Empty, string.Empty, string.Empty,
						string.Empty, string.Empty, 0, string.Empty, string.Empty, string.Empty, 0, 0,
						ref strStatus, ref idk_result, ref idoklStatus, ref strIDBH_Task_TransferTask,
						ref strVysledek, ref strRetMessage, ref strProvedenoDne, ref strProvedenoKym,
						ref iIDObdobi, ref iOnlyNew, ref iAkceVerze, ref iIsZdrUdaj, ref iIsKusovnik,
						ref iNeprodejne, ref iIDOdCen, ref iOfflineSync, ref nErr);

					// A nonzero nErr takes precedence over the DataSet: the scanner beeps, the
					// catalogue text is shown and the list stays empty.
					if (nErr != 0)
					{
						_scanner.ErrorBeep();
						MessageBox.Show(_cisChyba.GetErrText(nErr));
					}
					else if (dsLot != null)
						ReadSeznam(dsLot);
				}
				catch (Exception ex)
				{
					// Shows the raw exception text and then a generic warning. The form stays open
					// with whatever the list held.
					MessageBox.Show(ex.Message);
					MessageBoxButtons MyButtons = MessageBoxButtons.OK;
					MessageBox.Show("Nastala chyba v načtení seznamu lot.",
						"CHYBA", MyButtons, MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button2);
				}
			}
		}
		#endregion

		#region Pro naplneni Listu
		/// <summary>
		/// Funkce pro naplneni Listu seznamem lot
		/// </summary>
		private bool ReadSeznam(DataSet dsLot)
		{
			try
			{
				if (lstSeznamPr != null)
					this.lstSeznamPr.Items.Clear();
				// The list view and the ID list are cleared together so their indices stay aligned
				// after a refilter.
				m_lstSeznam.Clear();

				// cursor
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				// if is some data - fill the list
				if (dsLot.Tables.Count > 0)
				{
					// tabulka dat - z dataset
					DataTable dtLot = dsLot.Tables[0];

					// vyplneni listu daty
					foreach (DataRow dr in dtLot.Rows)
					{
						int iCols = dr.ItemArray.Length;
						System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();

						for (int i = 0; i < iCols; i++)
						{
							object cell = dr[i];
							// Unlike FrmSeznamHD, the ID is also displayed here, as item text in
							// the zero-width first column, and every later column becomes a
							// subitem in order. A DBNull ID makes Convert.ToInt32 throw. The catch
							// then keeps the rows added so far and returns false.
							if (i == 0)
							{
								m_lstSeznam.Add(Convert.ToInt32(cell));

								if (cell != null) item.Text = cell.ToString(); else item.Text = "";
							}
							else
							{
								if (cell != null) item.SubItems.Add(cell.ToString()); else item.SubItems.Add("");
							}
						}

						if (lstSeznamPr != null) lstSeznamPr.Items.Add(item);
					}

					if (lstSeznamPr != null)
					{
						// Selecting and focusing the first row lets Vyber work without touching
						// the list.
						if (this.lstSeznamPr.Items.Count > 0)
						{
							this.lstSeznamPr.Focus();
							this.lstSeznamPr.Items[0].Selected = true;
							this.lstSeznamPr.Items[0].Focused = true;
						}
					}
				}

				// reset cursor
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

				// Both callers ignore this value, so errors show up only through the message box.
				return true;
			}
			catch (Exception exc)
			{
				MessageBox.Show(@"Chybný parametr. " + exc.Message, @"!!! Chyba !!!");
			}

			// reset cursor
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

			return false;
		}
		#endregion

		#region Bez Nahrady button
		/// <summary>
		/// Po potvrzeni oznami ukonceni bez nahrady a zavre formular
		/// </summary>
		private void btnBezNahrady_Click(object sender, System.EventArgs e)
		{
			DialogResult dlgResult;
			try
			{
				MessageBoxButtons MyButtons = MessageBoxButtons.YesNo;
				// No is the default button, so the transfer ends only after an explicit Yes.
				dlgResult = MessageBox.Show("Opravdu odejít bez náhrady",
					"", MyButtons, MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2);

				if (dlgResult == DialogResult.Yes)
				{
					string strIDBH_Task_TransferTask = string.Empty;
					string strVysledek = string.Empty;
					int idoklStatus = 0;
					int iIDObdobi = 0;
					string strStatus = string.Empty;
					string strRetMessage = string.Empty;
					string strProvedenoDne = string.Empty;
					string strProvedenoKym = string.Empty;
					int idk_result = 0;
					int iOnlyNew = 0;
					int iNeprodejne = 0;
					int iIsZdrUdaj = 0;
					int iIsKusovnik = 0;
					int iAkceVerze = 0;
					int iIDOdCen = 0;
					int iOfflineSync = 0;
					int nErr = 0;
					// Reports the finish without replacement. The form closes with Cancel only
					// when the service takes it; its error is shown and the form stays open.
					_eanKusWS.WebServicesEAN.BHT_Zmen_Zbozi_Vyskl_Pridelio(nIDUser, nIDBht, nIDTask,
						5, 3, PresunLotoId, LotoOldId, 0, 0, ZboziSklId,
						PresunId, string.Empty, string.Empty, string.Empty,
						string.Empty, string.Empty, 0, string.Empty, string.Empty, string.Empty, 0, 0,
						ref strStatus, ref idk_result, ref idoklStatus, ref strIDBH_Task_TransferTask,
						ref strVysledek, ref strRetMessage, ref strProvedenoDne, ref strProvedenoKym,
						ref iIDObdobi, ref iOnlyNew, ref iAkceVerze, ref iIsZdrUdaj, ref iIsKusovnik,
						ref iNeprodejne, ref iIDOdCen, ref iOfflineSync, ref nErr);

					if (nErr != 0)
					{
						_scanner.ErrorBeep();
						MessageBox.Show(_cisChyba.GetErrText(nErr));
						return;
					}
					DialogResult = DialogResult.Cancel;
					Close();
				}
			}
			catch (Exception Exc)
			{
				MessageBox.Show(Exc.Message);
				MessageBoxButtons MyButtons = MessageBoxButtons.OK;
				MessageBox.Show("Nastala chyba v ukončení bez náhrady.",
					"CHYBA", MyButtons, MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button2);
			}
		}
		#endregion

		#region Vyber Button
		private void btnVyber_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Windows.Forms.ListView.SelectedIndexCollection intSeznam = this.lstSeznamPr.SelectedIndices;

				// Only the first selected row is used; with none selected nothing is picked.
				_VybranyPresunLoto = 0;
				foreach (object o in intSeznam)
				{
					int intIndex = (int)o;
					_VybranyPresunLoto = (int)m_lstSeznam[intIndex];
					break;
				}

				// FrmVymenaPresun receives the chosen ID plus the whole context. If it returns
				// anything but OK, this form stays open for another choice.
				if (_VybranyPresunLoto != 0)
				{
					FrmVymenaPresun frmVypSeznamLot = new FrmVymenaPresun(_eanKusWS, _scanner, _cisChyba);
					frmVypSeznamLot.VybraneLotoIdSeznam = this._VybranyPresunLoto;
					frmVypSeznamLot.PresunLotoId = this.PresunLotoId;
					frmVypSeznamLot.LotoIdOld = this.LotoOldId;
					frmVypSeznamLot.nIDBht = this.nIDBht;
					frmVypSeznamLot.nIDTask = this.nIDTask;
					frmVypSeznamLot.nIDUser = this.nIDUser;
					frmVypSeznamLot.PresunId = this.PresunId;
					frmVypSeznamLot.PoziceOldId = this.PoziceOldId;
					frmVypSeznamLot.ZboziSklId = this.ZboziSklId;

					if (frmVypSeznamLot.ShowDialog() == DialogResult.OK)
					{
						this.IsClose = true;
						DialogResult = DialogResult.OK;
						this.Close();
					}
				}
			}
			catch (Exception Exc)
			{
				MessageBox.Show(Exc.Message);
				MessageBoxButtons MyButtons = MessageBoxButtons.OK;
				MessageBox.Show("Nastala chyba při výběru výměny lota.",
					"CHYBA", MyButtons, MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button2);
			}
		}
		#endregion
		
		#region Storno Button
		/// <summary>
		/// Storno Button - Vrati se zpet do predchoziho formulare
		/// </summary>
		private void btnStorno_Click(object sender, System.EventArgs e)
		{
			// Returns the same Cancel result as the finish without replacement but makes no
			// service call, so the caller cannot tell the two apart by DialogResult.
			DialogResult = DialogResult.Cancel;
			this.Close();
		}
		#endregion

		#region tbxFilter
		private void tbxFilter_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				// Only Enter in a non-empty box starts a query. Other keys reach the text box as
				// usual, because Handled is never set.
				if (e.KeyChar == '\r' && !String.IsNullOrEmpty(((TextBox)sender).Text))
				{
					string strIDBH_Task_TransferTask = string.Empty;
					string strVysledek = string.Empty;
					int idoklStatus = 0;
					int iIDObdobi = 0;
					string strStatus = string.Empty;
					string strRetMessage = string.Empty;
					string strProvedenoDne = string.Empty;
					string strProvedenoKym = string.Empty;
					int idk_result = 0;
					int iOnlyNew = 0;
					int iNeprodejne = 0;
					int iIsZdrUdaj = 0;
					int iIsKusovnik = 0;
					int iAkceVerze = 0;
					int iIDOdCen = 0;
					int iOfflineSync = 0;
					int nErr = 0;
					// The typed text goes in the thirteenth argument, and the seventh, which Load
					// fills with LotoOldId, is 0 in this query.
					DataSet dsLot = _eanKusWS.WebServicesEAN.BHT_Zmen_Zbozi_Vyskl_Pridelio(nIDUser, nIDBht, nIDTask,
						5, 2, PresunLotoId, 0, 0, 0, ZboziSklId,
						PresunId, string.Empty, ((TextBox)sender).Text, string.Empty,
						string.Empty, string.Empty, 0, string.Empty, string.Empty, string.Empty, 0, 0,
						ref strStatus, ref idk_result, ref idoklStatus, ref strIDBH_Task_TransferTask,
						ref strVysledek, ref strRetMessage, ref strProvedenoDne, ref strProvedenoKym,
						ref iIDObdobi, ref iOnlyNew, ref iAkceVerze, ref iIsZdrUdaj, ref iIsKusovnik,
						ref iNeprodejne, ref iIDOdCen, ref iOfflineSync, ref nErr);
				
					// On error the current list is kept as it was.
					if (nErr != 0)
					{
						_scanner.ErrorBeep();
						MessageBox.Show(_cisChyba.GetErrText(nErr));
					}
					else if (dsLot != null)
						ReadSeznam(dsLot);
				}
			}
			catch (Exception Exc)
			{
				MessageBox.Show(Exc.Message);
				MessageBoxButtons MyButtons = MessageBoxButtons.OK;
				MessageBox.Show("Nastala chyba v načtení seznamu lot.",
					"CHYBA", MyButtons, MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button2);
			}
		}
		#endregion
	}
}
