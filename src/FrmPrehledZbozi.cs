/*
 * Lists the rows of the first table of a DataSet, handed in through DsSeznam, in a details
 * ListView, and lets the operator remove one row at a time through the web service. Load fills the
 * list with ReadSeznam. A delete sends the selected row's first-column value to
 * BHT_Presun_Zbozi_Hromad, replaces the DataSet with the one the service returns, and refills the
 * list from it. OK only closes the dialog, leaving DsSeznam holding the latest DataSet.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using CallWebServicesProject;
using DevTerminal.Library;
using System.Globalization;
using NERO.WindowsCE.Interop;

namespace DevDlgPridelio
{
	/// <summary>
	/// Summary description for FrmPrehledZbozi.
	/// </summary>
	public class FrmPrehledZbozi : System.Windows.Forms.Form
	{
        int m_nIDUser;
        int m_nIDBht;
        int m_nIDTask;
        int m_nTyp;

        CisChyba m_cisChyba;
        ValidVersion m_ValidVersion;
        bool m_bGetNewVersion;

        EANKusWebService eanKusWS;

        /// <summary>
        /// Integer values of each row's first column, in list order; rebuilt on every ReadSeznam.
        /// </summary>
        ArrayList m_lstSeznam = new ArrayList();
        private System.Windows.Forms.ListView lstSeznamPr;
        private System.Windows.Forms.ColumnHeader IDPresun;
        private System.Windows.Forms.ColumnHeader Zbozi;
        private System.Windows.Forms.ColumnHeader PoziceZ;
        private System.Windows.Forms.ColumnHeader PoziceDo;
        private System.Windows.Forms.Button btnDelRow;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ColumnHeader lID;
        /// <summary>
        /// Source of the list, replaced by the service's result after each delete.
        /// </summary>
        DataSet m_dsSeznam;
        string m_szCisloIdent;
        int m_nFirmaPresunId;
        public System.Data.DataSet DsSeznam
        {
            get { return m_dsSeznam; }
            set { m_dsSeznam = value; }
        }
        public string CisloIdent
        {
            get { return m_szCisloIdent; }
            set { m_szCisloIdent = value; }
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
        public int FirmaPresunId
        {
            get { return m_nFirmaPresunId; }
            set { m_nFirmaPresunId = value; }
        }
        CultureInfo m_ci;
        public CultureInfo CultureInfo
        {
            get { return m_ci; }
            set { m_ci = value; }
        }
		/// <summary>
		/// DsSeznam, CisloIdent and the id properties must be set before Load, since Load reads the
		/// DataSet and deletes pass these values to the service.
		/// </summary>
		public FrmPrehledZbozi(EANKusWebService eanKusWebService)
		{
            eanKusWS = eanKusWebService;
            m_cisChyba = new CisChyba();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lstSeznamPr = new System.Windows.Forms.ListView();
            this.IDPresun = new System.Windows.Forms.ColumnHeader();
            this.Zbozi = new System.Windows.Forms.ColumnHeader();
            this.PoziceZ = new System.Windows.Forms.ColumnHeader();
            this.PoziceDo = new System.Windows.Forms.ColumnHeader();
            this.btnDelRow = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lID = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lstSeznamPr
            // 
            this.lstSeznamPr.Columns.Add(this.lID);
            this.lstSeznamPr.Columns.Add(this.IDPresun);
            this.lstSeznamPr.Columns.Add(this.Zbozi);
            this.lstSeznamPr.Columns.Add(this.PoziceZ);
            this.lstSeznamPr.Columns.Add(this.PoziceDo);
            this.lstSeznamPr.FullRowSelect = true;
            this.lstSeznamPr.Location = new System.Drawing.Point(0, 3);
            this.lstSeznamPr.Name = "lstSeznamPr";
            this.lstSeznamPr.Size = new System.Drawing.Size(234, 191);
            this.lstSeznamPr.TabIndex = 8;
            this.lstSeznamPr.View = System.Windows.Forms.View.Details;
            // 
            // IDPresun
            // 
            this.IDPresun.Text = "IDPresun";
            this.IDPresun.Width = 50;
            // 
            // Zbozi
            // 
            this.Zbozi.Text = "Zboží";
            this.Zbozi.Width = 60;
            // 
            // PoziceZ
            // 
            this.PoziceZ.Text = "Poz. Z";
            this.PoziceZ.Width = 60;
            // 
            // PoziceDo
            // 
            this.PoziceDo.Text = "Poz. Do";
            this.PoziceDo.Width = 60;
            // 
            // btnDelRow
            // 
            this.btnDelRow.Location = new System.Drawing.Point(3, 210);
            this.btnDelRow.Name = "btnDelRow";
            this.btnDelRow.Size = new System.Drawing.Size(90, 50);
            this.btnDelRow.TabIndex = 7;
            this.btnDelRow.Text = "Smaž vybr. řádek ";
            this.btnDelRow.Click += new System.EventHandler(this.btnDelRow_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(141, 210);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 50);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lID
            // 
            this.lID.Text = "lID";
            this.lID.Width = 30;
            // 
            // FrmPrehledZbozi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(234, 263);
            this.ControlBox = false;
            this.Controls.Add(this.lstSeznamPr);
            this.Controls.Add(this.btnDelRow);
            this.Controls.Add(this.btnOK);
            this.Name = "FrmPrehledZbozi";
            this.Text = "Přehled načteného zb.";
            this.Load += new System.EventHandler(this.FrmPrehledZbozi_Load);
            this.ResumeLayout(false);

		}
		#endregion

        private void FrmPrehledZbozi_Load(object sender, System.EventArgs e)
        {
            // Replaces the designer caption with one that breaks over two lines.
            btnDelRow.Text = "Smaž vybr.\r\nřádek";
            NastavVelikostFormulare();
            // Without a DataSet the list stays empty.
            if(DsSeznam != null)
                ReadSeznam();
        }
        private void NastavVelikostFormulare() //POCATECNI NASTAVENI FORMS
        {
            FullScreen.StartFullScreen(this); // set as full screen
            FullScreen.ChangeFontOnDialog(this);
        }
        /// <summary>
        /// Rebuilds the ListView and m_lstSeznam from table 0. Column 0 becomes the item text and
        /// each further column a subitem, so a row with five columns gives an item with its text
        /// plus four subitems. Returns true on success. On an exception it shows the message and
        /// returns false, keeping any rows already added.
        /// </summary>
        private bool ReadSeznam()
        {
            try
            {
                if (this.lstSeznamPr != null)
                    lstSeznamPr.Items.Clear();
                m_lstSeznam.Clear();
                DataTable dtSeznam;
                int nPocSl;

                object oDataSl;

                Cursor.Current = Cursors.WaitCursor;
                // With no tables the list is simply left cleared.
                if (DsSeznam.Tables.Count > 0)
                {
                    dtSeznam = DsSeznam.Tables[0];

                    foreach (DataRow drSeznam in dtSeznam.Rows)
                    {
                        nPocSl = drSeznam.ItemArray.Length;

                        ListViewItem li = new ListViewItem();

                        for (int nInd = 0; nInd < nPocSl; nInd++)
                        {
                            oDataSl = drSeznam[nInd];
                            if (nInd == 0)
                            {
                                // Column 0 must convert to an integer, or this row throws and the
                                // exception path is taken.
                                m_lstSeznam.Add(Convert.ToInt32(oDataSl));
                                if (oDataSl != null)
                                    li.Text = oDataSl.ToString();
                                else
                                    li.Text = "";
                            }
                            else
                            {
                                if (oDataSl != null)
                                    li.SubItems.Add(oDataSl.ToString());
                                else
                                    li.SubItems.Add("");
                            }
                        }
                        if (this.lstSeznamPr != null)
                            lstSeznamPr.Items.Add(li);
                    }
                    if (this.lstSeznamPr != null)
                    {
                        if (lstSeznamPr.Items.Count > 0)
                        {
                            // The first row is selected and focused, so a delete works without
                            // touching the list first.
                            lstSeznamPr.Focus();
                            lstSeznamPr.Items[0].Selected = true;
                            lstSeznamPr.Items[0].Focused = true;
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
                return (true);
            }
            catch (Exception excpt)
            {
                System.Windows.Forms.MessageBox.Show("Chybný parametr. " + excpt.Message,
                                                           "!!! Chyba !!!");
            }
            // Reached only after an exception, so the wait cursor is reset on both paths.
            Cursor.Current = Cursors.Default;
            return (false);
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Deletes at most one row: the first selected index is processed, then the loop breaks.
        /// </summary>
        private void btnDelRow_Click(object sender, System.EventArgs e)
        {
            ListView.SelectedIndexCollection sic = lstSeznamPr.SelectedIndices;

            foreach (object o in sic)
            {
                int nInd = (int)o;
                if (nInd >= 0)
                {
                    // SubItems[0] is the item's own text, which is the first-column value set in
                    // ReadSeznam.
                    int nIDPresun = Convert.ToInt32(lstSeznamPr.Items[nInd].SubItems[0].Text);
                    string szPohybp, szCislo, szDoklad, szMTyp, szCZbozi, szCZbPal, szVyrCarKod;
                    double dMnozstvi;
                    int nCisKarty1, nCisKarty2, nErr;

                    // Sends codes 7 and 1 with the row id and CisloIdent; the DataSet that comes
                    // back is the new full list.
                    System.Data.DataSet ds = eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_Hromad(nIDUser, nIDBht,
                        nIDTask, string.Empty, 0, 0, string.Empty, 7, 1, nIDPresun, string.Empty, CisloIdent,
                        string.Empty, string.Empty, out szPohybp, out szCislo, out szDoklad, out szMTyp,
                        out szCZbozi, out szCZbPal, out dMnozstvi, out szVyrCarKod, out nCisKarty1,
                        out nCisKarty2, out nErr);

                    // The error is shown, but the returned DataSet still replaces the current one
                    // below.
                    if (nErr != 0)
                    {
                        MessageBox.Show(m_cisChyba.GetErrText(nErr));
                    }

                    // If the service returns null, the list stays empty and DsSeznam becomes null.
                    lstSeznamPr.Items.Clear();
                    m_dsSeznam = ds;
                    if (DsSeznam != null)
                        ReadSeznam();
                }
                break;
            }
        }
	}
}
