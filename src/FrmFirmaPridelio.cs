/*
 * Lets the operator pick a company and transfer pair on a handheld terminal before a receipt or
 * issue transfer dialog is opened. When the form loads, it builds two web service clients from the
 * IP address and service name set through its properties, asks the server for the list, and copies
 * the first returned table into the list view row by row. Selecting a row stores its hidden
 * company and transfer ids. OK passes those ids and both clients to the receipt form when nTyp is
 * 1, or to the issue form when nTyp is 2. The caller must set the connection and identity
 * properties before the form is shown, because Load reads them.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DevTerminal.Library;
using CallWebServicesProject;
using System.Globalization;

namespace DevDlgPridelio
{
    public class FrmFirmaPridelio : Form
    {
        /// <summary>
        /// List view columns in display order: FirmaID and PresunId have zero width, so they hold
        /// the ids without showing them, while Nazev and PresunNazev show the names.
        /// </summary>
        private System.Windows.Forms.ListView lstFirma;
        private System.Windows.Forms.ColumnHeader FirmaID;
        private System.Windows.Forms.ColumnHeader Nazev;
        private System.Windows.Forms.Button btnStorno;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ColumnHeader PresunNazev;
        private System.Windows.Forms.ColumnHeader PresunId;

        /// <summary>
        /// Session values copied in by the caller through the properties below; Load and
        /// btnOK_Click read them, and nothing in this form changes them.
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
        /// Selection state written only by lstFirma_SelectedIndexChanged; the two ids keep their
        /// default of 0 until a row is selected, and btnOK_Click forwards whatever they hold.
        /// </summary>
        private int _indexList;
        private int _firmaID;
        private int _presunId;

        private DevTerminal.Library.CisChyba m_cisChyba;
        private DevTerminal.Library.ValidVersion m_ValidVersion;
        private bool m_bGetNewVersion;
        /// <summary>
        /// Both clients are created in Load and handed on to the follow-up form, so OK relies on
        /// Load having reached these assignments.
        /// </summary>
        private EANKusWebService eanKusWS;
        private TerminalWebService terminalWS;
        /// <summary>
        /// Server answer holding the company list; only its first table is read.
        /// </summary>
        private DataSet _firmaDs;

        #region Konstruktory + Inicializace
        /** Protected - klasicke uvolneni
        */
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /**  InitializeComponent
         *  - designer formulare
         */
        private void InitializeComponent()
        {
            lstFirma = new System.Windows.Forms.ListView();
            FirmaID = new System.Windows.Forms.ColumnHeader();
            Nazev = new System.Windows.Forms.ColumnHeader();
            btnStorno = new System.Windows.Forms.Button();
            btnOK = new System.Windows.Forms.Button();
            PresunNazev = new System.Windows.Forms.ColumnHeader();
            PresunId = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();

            lstFirma.Columns.Add(FirmaID);
            lstFirma.Columns.Add(Nazev);
            lstFirma.Columns.Add(PresunNazev);
            lstFirma.Columns.Add(PresunId);
            lstFirma.FullRowSelect = true;
            lstFirma.Location = new System.Drawing.Point(1, 4);
            lstFirma.Name = "lstFirma";
            lstFirma.Size = new System.Drawing.Size(234, 191);
            lstFirma.TabIndex = 5;
            lstFirma.View = System.Windows.Forms.View.Details;
            this.lstFirma.SelectedIndexChanged += new System.EventHandler(this.lstFirma_SelectedIndexChanged);
            // 
            // FirmaID
            // 
            FirmaID.Text = "FirmaID";
            FirmaID.Width = 0;
            // 
            // Nazev
            // 
            Nazev.Text = "Název";
            Nazev.Width = 120;
            // 
            // btnStorno
            // 
            btnStorno.Location = new System.Drawing.Point(142, 211);
            btnStorno.Name = "btnStorno";
            btnStorno.Size = new System.Drawing.Size(90, 50);
            btnStorno.TabIndex = 4;
            btnStorno.Text = "Storno";
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(4, 211);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(90, 50);
            btnOK.TabIndex = 3;
            btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // PresunNazev
            // 
            PresunNazev.Text = "Přesun";
            PresunNazev.Width = 110;
            // 
            // PresunId
            // 
            PresunId.Text = "PresunId";
            PresunId.Width = 0;

            #region AutoScale
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            #endregion

            #region Ovladaci prvky
            // 
            // FrmFirmaPridelio
            // 
            this.ClientSize = new System.Drawing.Size(236, 265);
            this.ControlBox = false;
            this.Controls.Add(lstFirma);
            this.Controls.Add(btnStorno);
            this.Controls.Add(btnOK);
            this.Name = "FrmFirmaPridelio";
            this.Text = "Vyberte firmu";
            this.Load += new System.EventHandler(this.FrmFirmaPridelio_Load);
            this.ResumeLayout(false);

            #endregion
        }
        #endregion

        #region Getter + Setters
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
        /// <summary>
        /// IP address and service name used to initialize both web service clients; they must be
        /// set before the form loads.
        /// </summary>
        public string szIPAdresa
        {
            get { return m_szIPAdresa; }
            set { m_szIPAdresa = value; }
        }

        /// <summary>
        /// Property - info o jazykove verzi
        /// </summary>
        public System.Globalization.CultureInfo CultureInfo { get; set; }
        #endregion

        #region Designer
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Construct
        /// <summary>
        /// The error catalog is created before InitializeComponent so that Load can translate
        /// server return codes with it.
        /// </summary>
        public FrmFirmaPridelio()
        {
            m_cisChyba = new CisChyba();
            InitializeComponent();
        }
        #endregion

        #region FORM - Start
        /// <summary>
        /// Runs when the form is first shown; any exception here, including a failed connection,
        /// ends in error messages and closes the form.
        /// </summary>
        private void FrmFirmaPridelio_Load(object sender, EventArgs e)
        {  
            try
            {
                NastavVelikostFormulare();
                //objekt na BHT
                terminalWS = new TerminalWebService();
                // Both clients get the same address and service name, and InitializeWebService is
                // called only after these are assigned.
                terminalWS.IPAdress = m_szIPAdresa;
                terminalWS.ServiceName = m_szSluzba;
                terminalWS.InitializeWebService();

                //objekt na terminal
                eanKusWS = new EANKusWebService();
                eanKusWS.IPAdress = m_szIPAdresa;
                eanKusWS.ServiceName = m_szSluzba;
                eanKusWS.InitializeWebService();

                string szMessage = string.Empty;
                int? nCurrentPage = 0;
                int? nPageCount = 0;
                int? outInt1 = 0;
                string szDescribe = string.Empty;
                string szSQLCommand = string.Empty;
                string szHeaderText1 = string.Empty;
                int outInteger = 0;
                int? returnInt = 0;

                // Requests the list with the FIRMAPRESUN_ZBOZIEAN type and empty filter values; of
                // the outputs, only the return code and the dataset are used here.
                _firmaDs = eanKusWS.WebServicesEAN.BHT_Presun_Zbozi_EAN_Pridelio(nIDUser, nIDBht, nIDTask, (int)BHT_TYPES.FIRMAPRESUN_ZBOZIEAN, 0, String.Empty, String.Empty, String.Empty, String.Empty, 0, String.Empty, 0,
                                                                                   out szMessage, out nCurrentPage, out nPageCount, out  szDescribe, out  szSQLCommand, out outInt1, out szHeaderText1, out outInteger, out returnInt);
                // returnInt is nullable, so a null code also counts as not 0: the inner check then
                // skips the message and the list stays empty. A non-null code such as 5 is
                // translated through the error catalog and shown instead of the list.
                if (returnInt != 0)
                {
                    if (returnInt != null)
                    {
                        MessageBox.Show(m_cisChyba.GetErrText((int)returnInt));
                    }
                }
                else if (_firmaDs != null)
                {
                    ReadFirmaDataset();
                }
            }
            catch (Exception ex)
            {
                // The raw exception text is shown first, then a connection error dialog, and only
                // then does the form close itself.
                MessageBox.Show(ex.Message);
                MessageBoxButtons messButton = MessageBoxButtons.OK;
                DialogResult dr = MessageBox.Show("Nelze otevřít dialog, protože není signál!!", "CHYBA SPOJENÍ", messButton, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                Close();
            }
        }
        #endregion

        #region UDAJE - Nacteni udaju
        /// <summary>
        /// Switches the form to full screen and adjusts its dialog font on the terminal.
        /// </summary>
        private void NastavVelikostFormulare()
        {
            NERO.WindowsCE.Interop.FullScreen.StartFullScreen(this);
            NERO.WindowsCE.Interop.FullScreen.ChangeFontOnDialog(this);
        }

        /** //////////////////////////////////////////////////////////////////
          * ReadFirmaDataset() -  nacte do listView firmy
          * ////////////////////////////////////////////////////////////////// 
          */
        private bool ReadFirmaDataset()
        {
            // Fills lstFirma from _firmaDs and returns true, or shows the exception and returns
            // false; the wait cursor is reset on both paths.
            int polozkaIndex = -1;
            try
            {
                lstFirma.Items.Clear();
                Cursor.Current = Cursors.WaitCursor;

                // nejaky radek nalezen
                if (_firmaDs.Tables.Count > 0)
                {
                    // Only the first table is read; a dataset with no tables leaves the list empty
                    // but still returns true.
                    DataTable table = _firmaDs.Tables[0];
                    foreach (DataRow row in table.Rows)
                    {
                        // vytvori prvek v listView
                        int iCols = row.ItemArray.Length;

                        ListViewItem listViewItem = new ListViewItem();
                        // Every cell of a row becomes one list cell in column order: column 0 is
                        // the item text and each later column a sub-item. For a row (12, "Alfa",
                        // "Presun A", 7), the item text is "12" and sub-items 1 to 3 are "Alfa",
                        // "Presun A" and "7", matching the four headers.
                        for (int i = 0; i < iCols; i++)
                        {
                            object obj = row[i];

                            if (i == 0)
                                 listViewItem.Text = obj.ToString();

                            else
                            {
                                ListViewItem.ListViewSubItem cell = new ListViewItem.ListViewSubItem();
                                cell.Text = obj.ToString();
                                listViewItem.SubItems.Add(cell);
                            }
                        }
                        //prida do listView
                        lstFirma.Items.Add(listViewItem);
                    }//end for

                    //vybrani prvku v ListView
                    if (lstFirma.Items.Count > 0)
                    {
                        lstFirma.Focus();
                        if ((polozkaIndex < lstFirma.Items.Count) && (polozkaIndex != -1))
                        {
                            lstFirma.Items[polozkaIndex].Selected = true;
                            lstFirma.Items[polozkaIndex].Focused = true;
                        }
                    }
                }

                Cursor.Current = Cursors.Default;

                return true;
            }
            catch (Exception ex)
            {
                // Any exception while filling lands here; rows already added before it stay in the
                // list.
                System.Windows.Forms.MessageBox.Show("Chybný parametr. " + ex.Message, "!!! Chyba !!!");
            }

            Cursor.Current = Cursors.Default;
            return false;
        }
        #endregion

        #region BUTTON - OK + Storno
        /// <summary>
        /// Opens the follow-up dialog for the current nTyp and, after it is closed and disposed,
        /// sets this form's result to OK; for any nTyp other than 1 or 2 the click does nothing.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            FrmPresunPrijem presunPrijem;
            FrmPresunVydej presunVydej;

            if (m_nTyp == 1)
            {
                presunPrijem = new FrmPresunPrijem(eanKusWS, terminalWS);
                presunPrijem.nIDBht = nIDBht;
                presunPrijem.nIDTask = nIDTask;
                presunPrijem.nIDUser = nIDUser;
                presunPrijem.nTyp = nTyp;
                presunPrijem.FirmaPresunId = _firmaID;
                presunPrijem.PresunId = _presunId;

                // ShowDialog blocks until the receipt form closes; its result is not read, so this
                // form reports OK however that form was left.
                presunPrijem.ShowDialog();
                presunPrijem.Dispose();

                DialogResult = DialogResult.OK;
            }
            else if (m_nTyp == 2)
            {
                presunVydej = new FrmPresunVydej(eanKusWS, terminalWS);
                presunVydej.nIDBht = nIDBht;
                presunVydej.nIDTask = nIDTask;
                presunVydej.nIDUser = nIDUser;
                presunVydej.nTyp = nTyp;
                presunVydej.FirmaPresunId = _firmaID;
                presunVydej.PresunId = _presunId;

                presunVydej.ShowDialog();
                presunVydej.Dispose();

                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Sets the result to Cancel so the caller can tell the pick was abandoned.
        /// </summary>
        private void btnStorno_Click(object sender, EventArgs e)
        {
            //close
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Takes only the first selected index and then breaks out of the loop.
        /// </summary>
        private void lstFirma_SelectedIndexChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.ListView.SelectedIndexCollection indices = lstFirma.SelectedIndices;
            foreach (object obj in indices)
            {
                _indexList = (int)obj;
                _firmaID = Convert.ToInt32(lstFirma.Items[_indexList].Text);
                // SubItems[3] is the fourth column, PresunId, because SubItems[0] is the item text
                // itself; for the row above, _firmaID becomes 12 and _presunId 7. Both go through
                // Convert.ToInt32, so a non-numeric cell throws here.
                _presunId = Convert.ToInt32(lstFirma.Items[_indexList].SubItems[3].Text);
                break;
            }
        }
        #endregion
    }
}
