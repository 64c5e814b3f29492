/*
 * Shows the rows of the first table of a caller-supplied DataSet in a list and returns the ID of
 * the row the user confirms. The caller sets SeznamDH before showing the form, and the Load
 * handler fits the form to the screen and fills the list through ReadHrDoklad. Column 0 of each
 * row is kept as an int in m_lstHrDoklad rather than displayed, so list index i and
 * m_lstHrDoklad[i] describe the same row. OK copies the ID of the first selected row into
 * HromadnyDokladID and closes with OK only when that ID is nonzero.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using NERO.WindowsCE.Interop;

namespace DevDlgPridelio
{
	public class FrmSeznamHD : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnStorno;

		#region Nastav velikost formulare
		private void NastavVelikostFormulare()
		{
			FullScreen.StartFullScreen(this);
			FullScreen.ChangeFontOnDialog(this);
		}
		#endregion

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
			this.btnOK = new System.Windows.Forms.Button();
			this.btnStorno = new System.Windows.Forms.Button();
			this.lstHrDoklad = new System.Windows.Forms.ListView();
			this.HromadDokl = new System.Windows.Forms.ColumnHeader();
			this.Stav = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(3, 210);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 50);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnStorno
			// 
			this.btnStorno.Location = new System.Drawing.Point(141, 210);
			this.btnStorno.Name = "btnStorno";
			this.btnStorno.Size = new System.Drawing.Size(90, 50);
			this.btnStorno.TabIndex = 1;
			this.btnStorno.Text = "Storno";
			this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
			// 
			// lstHrDoklad
			// 
			this.lstHrDoklad.Columns.Add(this.HromadDokl);
			this.lstHrDoklad.Columns.Add(this.Stav);
			this.lstHrDoklad.FullRowSelect = true;
			this.lstHrDoklad.Location = new System.Drawing.Point(0, 3);
			this.lstHrDoklad.Name = "lstHrDoklad";
			this.lstHrDoklad.Size = new System.Drawing.Size(234, 191);
			this.lstHrDoklad.TabIndex = 2;
			this.lstHrDoklad.View = System.Windows.Forms.View.Details;
			// 
			// HromadDokl
			// 
			this.HromadDokl.Text = "Hr. doklad";
			this.HromadDokl.Width = 110;
			// 
			// Stav
			// 
			this.Stav.Text = "Stav";
			this.Stav.Width = 120;
			// 
			// FrmSeznamHD
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(234, 263);
			this.ControlBox = false;
			this.Controls.Add(this.lstHrDoklad);
			this.Controls.Add(this.btnStorno);
			this.Controls.Add(this.btnOK);
			this.Name = "FrmSeznamHD";
			this.Text = "Seznam hromadných dokladů";
			this.Load += new System.EventHandler(this.FrmSeznamHD_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#region Promenne
		/// <summary>
		/// Input set by the caller before ShowDialog. Only Tables[0] is read, and a null value
		/// makes ReadHrDoklad throw, which it reports in a message box.
		/// </summary>
		DataSet _seznamDH; 		public DataSet SeznamDH
		{
			get  {  return _seznamDH; }
			set
			{
				_seznamDH = value;
			}
		}
		/// <summary>
		/// Result read by the caller after OK. A value of 0 counts as no choice, so OK will not
		/// close the form with it.
		/// </summary>
		int _hromadnyDokladID; 		public int HromadnyDokladID
		{
			get  {  return _hromadnyDokladID; }
			set
			{
				_hromadnyDokladID = value;
			}
		}
		
		private System.Windows.Forms.ColumnHeader HromadDokl;
		private System.Windows.Forms.ColumnHeader Stav;
		private System.Windows.Forms.ListView lstHrDoklad;

		private System.ComponentModel.IContainer components = null;

		// seznam ID hromadnych dokladu
		private ArrayList m_lstHrDoklad = new ArrayList();
		#endregion

		public FrmSeznamHD()
		{
			InitializeComponent();
		}

		#region Onload
		/// <summary>
		/// Po zobrazeni formulare, nacte data
		/// </summary>
		private void FrmSeznamHD_Load(object sender, EventArgs e)
		{
			// jsme v jinem okne, musime nastavit zobrazovani fonty, velikosti atd. Nastaveni z devloperu nestaci
			NastavVelikostFormulare();

			ReadHrDoklad(SeznamDH);
		}
		#endregion

		#region Pro naplneni Listu
		/// <summary>
		/// Funkce pro naplneni Listu seznamem hromadnych dokladu
		/// </summary>
		private bool ReadHrDoklad(DataSet dsHrDoklad)
		{
			try
			{
				// Both lists are cleared together so that their indices stay aligned.
				lstHrDoklad.Items.Clear();
				m_lstHrDoklad.Clear();

				// cursor
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				// if is some data - fill the list
				if (dsHrDoklad.Tables.Count > 0)
				{
					// tabulka dat - z dataset
					DataTable dtLot = dsHrDoklad.Tables[0];

					// vyplneni listu daty
					foreach (DataRow dr in dtLot.Rows)
					{
						int iCols = dr.ItemArray.Length;
						System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();

						for (int i = 0; i < iCols; i++)
						{
							object cell = dr[i];
							// Column 0 becomes the row ID, column 1 the item text and later
							// columns subitems. For example, a row (17, "A", "B") is shown as "A"
							// | "B" and stores 17. A DBNull ID makes Convert.ToInt32 throw, and
							// the catch ends the fill.
							if (i == 0)
								m_lstHrDoklad.Add(Convert.ToInt32(cell));
							else if (i == 1)
							{
								if (cell != null) item.Text = cell.ToString(); else item.Text = "";
							}
							else
							{
								if (cell != null) item.SubItems.Add(cell.ToString()); else item.SubItems.Add("");
							}
						}

						lstHrDoklad.Items.Add(item);
					}

					// Preselecting the first row lets OK work without tapping the list.
					if (this.lstHrDoklad.Items.Count > 0)
					{
						this.lstHrDoklad.Focus();
						this.lstHrDoklad.Items[0].Selected = true;
						this.lstHrDoklad.Items[0].Focused = true;
					}
				}

				// reset cursor
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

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

		#region Storno button
		/// <summary>
		/// Storno button - zavře formulář
		/// </summary>
		private void btnStorno_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
		#endregion

		#region OK button
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ListView.SelectedIndexCollection intSeznam = this.lstHrDoklad.SelectedIndices;

			foreach (object o in intSeznam)
			{
				int intIndex = (int)o;
				// Only the first selected index is used. With nothing selected, the property keeps
				// its previous value.
				HromadnyDokladID = (int)m_lstHrDoklad[intIndex];
				break;
			}

			// Setting DialogResult on a modal form closes it, so a zero ID leaves the dialog open.
			if (HromadnyDokladID != 0)
			{
				DialogResult = DialogResult.OK;
			}

		}
		#endregion
	}
}
