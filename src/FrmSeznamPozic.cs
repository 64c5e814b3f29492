/*
 * A Windows Forms dialog lists the rows of a DataSet's first table and hands back the ID and name
 * of the row the user picks. The caller sets SeznamPozic before the form loads. On load the form
 * goes full screen and ReadPozice fills the list. It keeps each row's column-0 value as an int in
 * a separate ArrayList whose order matches the list items. OK copies the selected item's ID and
 * text into PoziceID and PoziceNazev, and Storno closes with Cancel.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;


namespace DevDlgPridelio
{
	public class FrmSeznamPozic : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnStorno;
		private System.Windows.Forms.ListView lstPozice;
		private System.Windows.Forms.ColumnHeader Pozice;
		private System.Windows.Forms.ColumnHeader PocetKS;
		private System.ComponentModel.IContainer components = null;
		private System.Data.DataSet m_dsSeznamPozic;

		/// <summary>
		/// Holds the column-0 IDs in the same order as the lstPozice items, so an item index also
		/// indexes this list.
		/// </summary>
		private System.Collections.ArrayList	m_lstPozice = new System.Collections.ArrayList();
		private int	m_iPoziceID;
		private string	m_sPoziceNazev;

		public FrmSeznamPozic()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnStorno = new System.Windows.Forms.Button();
			this.lstPozice = new System.Windows.Forms.ListView();
			this.Pozice = new System.Windows.Forms.ColumnHeader();
			this.PocetKS = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(3, 223);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(81, 39);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnStorno
			// 
			this.btnStorno.Location = new System.Drawing.Point(152, 223);
			this.btnStorno.Name = "btnStorno";
			this.btnStorno.Size = new System.Drawing.Size(81, 39);
			this.btnStorno.TabIndex = 1;
			this.btnStorno.Text = "Storno";
			this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
			// 
			// lstPozice
			// 
			this.lstPozice.Columns.Add(this.Pozice);
			this.lstPozice.Columns.Add(this.PocetKS);
			this.lstPozice.Location = new System.Drawing.Point(0, 0);
			this.lstPozice.Name = "lstPozice";
			this.lstPozice.Size = new System.Drawing.Size(236, 214);
			this.lstPozice.TabIndex = 2;
			this.lstPozice.View = System.Windows.Forms.View.Details;
			// 
			// Pozice
			// 
			this.Pozice.Text = "Pozice";
			this.Pozice.Width = 130;
			// 
			// PocetKS
			// 
			this.PocetKS.Text = "Počet ks.";
			this.PocetKS.Width = 95;
			// 
			// FrmSeznamPozic
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.ControlBox = false;
			this.Controls.Add(this.lstPozice);
			this.Controls.Add(this.btnStorno);
			this.Controls.Add(this.btnOK);
			this.Name = "FrmSeznamPozic";
			this.Text = "Seznam pozic";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FrmSeznamPozic_Load);
			this.ResumeLayout(false);
		}

		private void FrmSeznamPozic_Load(object sender, System.EventArgs e)
		{
			// Set the size and the location of the form
			NastavVelikostFormulare();
			// naplní seznam daty
			ReadPozice(this.SeznamPozic);
		}

		private void NastavVelikostFormulare()
		{
			NERO.WindowsCE.Interop.FullScreen.StartFullScreen(this);
			NERO.WindowsCE.Interop.FullScreen.ChangeFontOnDialog(this);
		}

		private bool ReadPozice(DataSet dsPozice)
		{
			bool		bRetval;
			int			i,pocetSloupcu;
			
			try 
			{
				DataTable	tblPozice;
				object		cell;

				this.lstPozice.Items.Clear();
				m_lstPozice.Clear();
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				// With no tables the list stays empty. A null SeznamPozic throws here, and the
				// catch reports it and returns false.
				if(dsPozice.Tables.Count>0)
				{
					tblPozice=dsPozice.Tables[0];
					// Loop through the data
					foreach( DataRow row in tblPozice.Rows)
					{	
						pocetSloupcu=row.ItemArray.Length;
						ListViewItem Radek = new ListViewItem();
						for( i=0; i<pocetSloupcu; i++)
						{
							cell=row[i];
							// For a row (5, "A1", 3), the ID 5 goes only here, "A1" becomes the
							// item text and "3" becomes a subitem.
							if(i==0)
								m_lstPozice.Add(Convert.ToInt32(cell));
							else if(i==1)
							{
								if (cell!=null)
									Radek.Text= cell.ToString();
								else
									Radek.Text="";
							}
							else
							{
								if(cell!=null)
									Radek.SubItems.Add(cell.ToString());
								else
									Radek.SubItems.Add("");
							}
						}
						this.lstPozice.Items.Add(Radek);
					}
				}	

				// Preselecting the first item lets OK work without the user tapping a row.
				if(this.lstPozice.Items.Count>0)
				{
					lstPozice.Focus();
					lstPozice.Items[0].Selected=true;
					lstPozice.Items[0].Focused=true;
				}
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				bRetval = true;
			} 
			catch (Exception ex)
			{
				MessageBox.Show("Chybný parametr. " + ex.Message,"!!! Chyba !!!");
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				bRetval = false;
			}	
			return bRetval;
		}

		public DataSet SeznamPozic
		{
			get{return m_dsSeznamPozic;}
			set{m_dsSeznamPozic = value;}
		}

		private void btnStorno_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.Cancel;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			ListView.SelectedIndexCollection indexCol = this.lstPozice.SelectedIndices;
		
			// Only the first selected index is used. SubItems[0] is the item's own text, which
			// comes from column 1.
			foreach (int Radek in indexCol) 
			{
				this.PoziceID=(int)m_lstPozice[Radek];
				this.PoziceNazev=Convert.ToString(this.lstPozice.Items[Radek].SubItems[0].Text);
				break;
			}
			// With no selection PoziceID keeps its previous value, so on a fresh form it stays 0
			// and the dialog stays open. A row whose ID is 0 can never be confirmed.
			if(this.PoziceID!=0)
			{
				this.DialogResult=DialogResult.OK;
			}
		}

		public int PoziceID
		{
			get{return m_iPoziceID;}
			set{m_iPoziceID = value;}
		}

		public string PoziceNazev
		{
			get{return m_sPoziceNazev;}
			set{m_sPoziceNazev = value;}
		}
	}
}
