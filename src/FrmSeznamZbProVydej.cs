/*
 * Shows a read-only list of goods taken from the first table of a DataSet that the caller assigns
 * to SeznamZboziDs before showing the form. On Load, each row becomes one ListView item. The first
 * column gives the item text and is also collected as an integer into _lstZbozi. The remaining
 * columns become sub-items. OK is the only way to close the form.
 */
using NERO.WindowsCE.Interop;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DevDlgPridelio
{
  public class FrmSeznamZbProVydej : Form
  {
    private DataSet m_SeznamZboziDs;
    /// <summary>
    /// Holds the first-column IDs as ints, one per row, in the same order as the ListView items.
    /// </summary>
    private ArrayList _lstZbozi = new ArrayList();
    private ListView lstSeznamZb;
    private ColumnHeader lID;
    private ColumnHeader Zbozi;
    private ColumnHeader Nacteno;
    private ColumnHeader Pozadovano;
    private Button btnOK;
    private IContainer components = null;

    public FrmSeznamZbProVydej()
    {
      this.InitializeComponent();
    }

    private void FrmSeznamZbProVydej_Load(object sender, EventArgs e)
    {
      this.NastavVelikostFormulare();
      // Without a DataSet the list stays empty and no error is shown.
      if (this.SeznamZboziDs == null)
        return;
      this.ReadZbozi();
    }

    private void NastavVelikostFormulare()
    {
      FullScreen.StartFullScreen(this);
      FullScreen.ChangeFontOnDialog(this);
    }

    /// <summary>
    /// Rebuilds the list from scratch. Example: row (17, "A", 3, 10) becomes item "17" with
    /// sub-items "A", "3" and "10". Database nulls arrive as DBNull, whose ToString is empty. A
    /// first column that Convert.ToInt32 cannot convert throws, so an error is shown and false is
    /// returned. Items added before the failing row stay in the list.
    /// </summary>
    private bool ReadZbozi()
    {
      try
      {
        this.lstSeznamZb.Items.Clear();
        this._lstZbozi.Clear();
        Cursor.Current = Cursors.WaitCursor;
        if (this.SeznamZboziDs.Tables.Count != 0)
        {
          foreach (DataRow row in this.SeznamZboziDs.Tables[0].Rows)
          {
            int length = row.ItemArray.Length;
            ListViewItem listViewItem = new ListViewItem();
            for (int index = 0; index < length; ++index)
            {
              object obj = row[index];
              if (index == 0)
              {
                this._lstZbozi.Add(Convert.ToInt32(obj));
                listViewItem.Text = obj.ToString();
              }
              else if (obj != null)
                listViewItem.SubItems.Add(obj.ToString());
              else
                listViewItem.SubItems.Add("");
            }
            this.lstSeznamZb.Items.Add(listViewItem);
          }
          // Selecting and focusing the first item lets the operator scroll the list with the keys
          // right away.
          if (this.lstSeznamZb.Items.Count > 0)
          {
            this.lstSeznamZb.Focus();
            this.lstSeznamZb.Items[0].Selected = true;
            this.lstSeznamZb.Items[0].Focused = true;
          }
        }
        Cursor.Current = Cursors.Default;
        return true;
      }
      catch (Exception ex)
      {
        MessageBox.Show("Chybný parametr. " + ex.Message, "!!! Chyba !!!");
      }
      Cursor.Current = Cursors.Default;
      return false;
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.OK;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The lID column is given zero width, so the ID in the item text is hidden and only goods,
    /// loaded and required quantities are visible.
    /// </summary>
    private void InitializeComponent()
    {
      this.lstSeznamZb = new ListView();
      this.lID = new ColumnHeader();
      this.Zbozi = new ColumnHeader();
      this.Nacteno = new ColumnHeader();
      this.Pozadovano = new ColumnHeader();
      this.btnOK = new Button();
      this.SuspendLayout();
      this.lstSeznamZb.Columns.Add(this.lID);
      this.lstSeznamZb.Columns.Add(this.Zbozi);
      this.lstSeznamZb.Columns.Add(this.Nacteno);
      this.lstSeznamZb.Columns.Add(this.Pozadovano);
      this.lstSeznamZb.FullRowSelect = true;
      this.lstSeznamZb.Location = new Point(0, 3);
      this.lstSeznamZb.Name = "lstSeznamZb";
      this.lstSeznamZb.Size = new Size(234, 191);
      this.lstSeznamZb.TabIndex = 10;
      this.lstSeznamZb.View = View.Details;
      this.lID.Text = "lID";
      this.lID.Width = 0;
      this.Zbozi.Text = "Zboží";
      this.Zbozi.Width = 80;
      this.Nacteno.Text = "Načteno";
      this.Nacteno.Width = 70;
      this.Pozadovano.Text = "Požadováno";
      this.Pozadovano.Width = 80;
      this.btnOK.Location = new Point(141, 210);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new Size(90, 50);
      this.btnOK.TabIndex = 9;
      this.btnOK.Text = "OK";
      this.btnOK.Click += new EventHandler(this.btnOK_Click);
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new Size(234, 263);
      this.ControlBox = false;
      this.Controls.Add(this.lstSeznamZb);
      this.Controls.Add(this.btnOK);
      this.Name = "FrmSeznamZbProVydej";
      this.Text = "Seznam zboží";
      this.Load += new EventHandler(this.FrmSeznamZbProVydej_Load);
      this.ResumeLayout(false);
    }

    public DataSet SeznamZboziDs
    {
      get
      {
        return this.m_SeznamZboziDs;
      }
      set
      {
        this.m_SeznamZboziDs = value;
      }
    }
  }
}
