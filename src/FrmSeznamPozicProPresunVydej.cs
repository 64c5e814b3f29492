/*
 * Shows the positions in a DataSet as a list and returns the one the user picks. The caller sets
 * SeznamPozic before showing the form, and Load fills the list from the first table. Column 0 of
 * each row is the position ID, which is kept in a parallel list that the OK button reads by item
 * index. OK returns the selected ID and name, while Storno cancels.
 */
using System;
using System.Windows.Forms;
using System.Data;
using NERO.WindowsCE.Interop;
using System.Collections;

namespace DevDlgPridelio {
    public partial class FrmSeznamPozicProPresunVydej : Form
    {

        #region definice všech proměnných pro dialog
        private DataSet m_dsPozice;
        private int m_nPoziceID = 0;
        private String m_szPoziceNazev;
        /// <summary>
        /// Holds one ID per list row, at the same index as the ListView item.
        /// </summary>
        private ArrayList m_lstPozice = new System.Collections.ArrayList();
        #endregion

        public FrmSeznamPozicProPresunVydej()
        {
            InitializeComponent();
        }

        #region Properties

        public DataSet SeznamPozic
        {
            get { return m_dsPozice; }
            set { m_dsPozice = value; }
        }

        public int PoziceID
        {
            get { return m_nPoziceID; }
            set { m_nPoziceID = value; }
        }

        public string PoziceNazev
        {
            get { return m_szPoziceNazev; }
            set { m_szPoziceNazev = value; }
        }



        #endregion

        private void FrmSeznamPozicProPresunVydej_Load(object sender, EventArgs e)
        {
            NastavVelikostFormulare();

            if (SeznamPozic != null)
            {
                ReadPozice(SeznamPozic);
            }

        }

        private void NastavVelikostFormulare()
        {
            FullScreen.StartFullScreen(this);
            FullScreen.ChangeFontOnDialog(this);
        }

        /// <summary>
        /// For the row (15, "A-01-02", 4), 15 goes into m_lstPozice, "A-01-02" becomes the item
        /// text and "4" becomes a subitem. A DBNull value in column 0 makes Convert.ToInt32 throw,
        /// which leaves the rows read so far and returns false after the message. Other DBNull
        /// values become empty text through ToString. An empty table set leaves the list empty.
        /// </summary>
        private bool ReadPozice(DataSet dsPozice)
        {
            try
            {
                ListViewItem item;
                lstPozice.Items.Clear();
                m_lstPozice.Clear();

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                if (dsPozice.Tables.Count != 0)
                {
                    foreach (DataRow dr in dsPozice.Tables[0].Rows)
                    {
                        int nRowItemsCount = dr.ItemArray.Length;
                        item = new System.Windows.Forms.ListViewItem();

                        for (int nI = 0; nI < nRowItemsCount; nI++)
                        {
                            object obj = dr[nI];
                            if (nI == 0) m_lstPozice.Add(Convert.ToInt32(obj));
                            else if (nI == 1)
                            {
                                if (obj != null) item.Text = obj.ToString();
                                else item.Text = "";
                            }
                            else
                            {
                                if (obj != null) item.SubItems.Add(obj.ToString());
                                else item.SubItems.Add("");
                            }
                        }

                        lstPozice.Items.Add(item);
                    }

                    // vybereme první řádek
                    if (lstPozice.Items.Count > 0)
                    {
                        lstPozice.Focus();
                        lstPozice.Items[0].Selected = true;
                        lstPozice.Items[0].Focused = true;
                    }

                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;


                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Chybný parametr. " + ex.Message, "!!! Chyba !!!");
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the first selected index is used. SubItems[0] is the item's own text, which is
            // column 1 of the row.
            foreach (int nPos in lstPozice.SelectedIndices)
            {
                PoziceID = (int)m_lstPozice[nPos];
                PoziceNazev = Convert.ToString(lstPozice.Items[nPos].SubItems[0].Text);
                break;
            }

            // With no selection, or a position whose ID is 0, the dialog stays open because
            // DialogResult is not set.
            if (PoziceID != 0)
                this.DialogResult = DialogResult.OK;
        }

        private void btnStorno_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

    }
}
