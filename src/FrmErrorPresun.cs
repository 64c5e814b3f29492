/*
 * Shows the rows of the first table of a caller-supplied DataSet in a full-screen list and closes
 * with OK ("Přesunout") or Cancel ("Storno"). The caller sets DsSeznam before the form loads. The
 * Load handler first applies the full-screen and font helpers, then fills the list through
 * ReadSeznam. Each row's first value goes into the zero-width first column and, as an int, into
 * m_lstSeznam, so list positions and m_lstSeznam positions match.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using DevDlgPridelio;
using CallWebServicesProject.CallWebServices;

namespace DevDlgPridelio
{
  public class FrmErrorPresun : System.Windows.Forms.Form
  {
    private System.Windows.Forms.ListView lstSeznamPr;
    private System.Windows.Forms.ColumnHeader lIDZboziSkl;
    private System.Windows.Forms.ColumnHeader Zbozi;
    private System.Windows.Forms.ColumnHeader ZustatekLot;
    private System.Windows.Forms.ColumnHeader CountPresun;
    private System.Windows.Forms.Button btnStorno;
    private System.Windows.Forms.Button btnOK;
    private System.Data.DataSet m_dsSeznam;
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.lstSeznamPr = new System.Windows.Forms.ListView();
      this.lIDZboziSkl = new System.Windows.Forms.ColumnHeader();
      this.Zbozi = new System.Windows.Forms.ColumnHeader();
      this.ZustatekLot = new System.Windows.Forms.ColumnHeader();
      this.CountPresun = new System.Windows.Forms.ColumnHeader();
      this.btnStorno = new System.Windows.Forms.Button();
      this.btnOK = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // lstSeznamPr
      // 
      this.lstSeznamPr.Columns.Add(this.lIDZboziSkl);
      this.lstSeznamPr.Columns.Add(this.Zbozi);
      this.lstSeznamPr.Columns.Add(this.ZustatekLot);
      this.lstSeznamPr.Columns.Add(this.CountPresun);
      this.lstSeznamPr.FullRowSelect = true;
      this.lstSeznamPr.Location = new System.Drawing.Point(0, 3);
      this.lstSeznamPr.Name = "lstSeznamPr";
      this.lstSeznamPr.Size = new System.Drawing.Size(234, 191);
      this.lstSeznamPr.TabIndex = 8;
      this.lstSeznamPr.View = System.Windows.Forms.View.Details;
      // 
      // lIDZboziSkl
      // 
      this.lIDZboziSkl.Text = "lIDZboziSkl";
      this.lIDZboziSkl.Width = 0;
      // 
      // Zbozi
      // 
      this.Zbozi.Text = "Zboží";
      this.Zbozi.Width = 97;
      // 
      // ZustatekLot
      // 
      this.ZustatekLot.Text = "Na lotech";
      this.ZustatekLot.Width = 65;
      // 
      // CountPresun
      // 
      this.CountPresun.Text = "K přesunu";
      this.CountPresun.Width = 69;
      // 
      // btnStorno
      // 
      this.btnStorno.Location = new System.Drawing.Point(141, 210);
      this.btnStorno.Name = "btnStorno";
      this.btnStorno.Size = new System.Drawing.Size(90, 50);
      this.btnStorno.TabIndex = 7;
      this.btnStorno.Text = "Storno";
      this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
      // 
      // btnOK
      // 
      this.btnOK.Location = new System.Drawing.Point(3, 210);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(90, 50);
      this.btnOK.TabIndex = 6;
      this.btnOK.Text = "Přesunout";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // FrmErrorPresun
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(234, 263);
      this.ControlBox = false;
      this.Controls.Add(this.lstSeznamPr);
      this.Controls.Add(this.btnStorno);
      this.Controls.Add(this.btnOK);
      this.Name = "FrmErrorPresun";
      this.Text = "Nesouhlasí počet kusů";
      this.Load += new System.EventHandler(this.FrmErrorPresun_Load);
      this.ResumeLayout(false);
    }

    public System.Data.DataSet DsSeznam
    {
      get {return m_dsSeznam;}
      set {m_dsSeznam=value;}
    }

    /// <summary>
    /// Holds each row's first value as an int, in list order, so the key for item i is at index i.
    /// </summary>
    private System.Collections.ArrayList m_lstSeznam = new System.Collections.ArrayList();
    private System.ComponentModel.IContainer components = null;

    public FrmErrorPresun()
    {
      InitializeComponent();
    }

    private void FrmErrorPresun_Load(object sender, System.EventArgs e)
    {
      NastavVelikostFormulare();
      // Without a DataSet the list stays empty but both buttons still close the dialog, and
      // ReadSeznam's result is not checked.
      if (DsSeznam != null) ReadSeznam();
    }

    #region Zmena velikosti dialogu
    private void NastavVelikostFormulare()
    {
      NERO.WindowsCE.Interop.FullScreen.StartFullScreen(this);
      NERO.WindowsCE.Interop.FullScreen.ChangeFontOnDialog(this);
    }
    #endregion

    #region Cteni ze serveru seznamu
    private bool ReadSeznam()
    {
      try
      {
        if (lstSeznamPr != null) lstSeznamPr.Items.Clear();
        m_lstSeznam.Clear();
        Cursor.Current = Cursors.WaitCursor;
        // A DataSet with no tables leaves the list empty and still returns true.
        if (DsSeznam.Tables.Count > 0)
        {
          DataTable dataTable = DsSeznam.Tables[0];
          foreach(DataRow dataRow in dataTable.Rows)
          {
            int lng = dataRow.ItemArray.Length;
            ListViewItem lsvItem = new ListViewItem();
            object s;
            for(int j=0; j < lng; j++)
            {
              s = dataRow[j];
              if (j == 0)
              {
                // Example: a row (15, "A", 4, 6) adds 15 here, puts "15" in the hidden column and
                // adds "A", "4" and "6" as sub-items. A value that does not convert jumps to the
                // catch, with earlier rows already listed and this one missing.
                m_lstSeznam.Add(Convert.ToInt32(s));
                if (s != null) lsvItem.Text = s.ToString();
                else lsvItem.Text ="";
              }
              else
              {
                if (s != null) lsvItem.SubItems.Add(s.ToString());
                else lsvItem.SubItems.Add("");
              }
            }
            if (lstSeznamPr != null) lstSeznamPr.Items.Add(lsvItem);
          }
          if (lstSeznamPr != null)
          {
            if (lstSeznamPr.Items.Count > 0)
            {
              lstSeznamPr.Focus();
              lstSeznamPr.Items[0].Selected = true;
              lstSeznamPr.Items[0].Focused = true;
            }
          }
        }
        Cursor.Current = Cursors.Default;
        return true;
      }
      catch(Exception exc)
      {
        // Shows the exception text and falls through to reset the cursor and return false.
        MessageBox.Show("Chybný parametr. "+exc.Message, "!!! Chyba !!!");
      }
      Cursor.Current = Cursors.Default;
      return false;
    }
    #endregion


    private void btnOK_Click(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    private void btnStorno_Click(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }
  }
}
