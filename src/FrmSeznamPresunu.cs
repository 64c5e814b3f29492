/*
 * Lists the rows of the first table of DsSeznam and lets the user pick one, handing its key back
 * in PresunLotoId. Load runs the full-screen helpers, then ReadSeznam, which keeps row keys in
 * m_lstSeznam at the same index as their list items. On OK, each selected row's seventh value,
 * held in a zero-width column, is compared with TerminalId, which the caller sets. A nonzero value
 * that differs from TerminalId needs a Yes on a warning prompt before OK is set. The caller reads
 * PresunLotoId after an OK result.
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

  public class FrmSeznamPresunu : System.Windows.Forms.Form
  {
    private System.Windows.Forms.ListView lstSeznamPr;
    private System.Windows.Forms.Button btnStorno;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.ColumnHeader lIDPresunLoto;
    private System.Windows.Forms.ColumnHeader Zbozi;
    private System.Windows.Forms.ColumnHeader PocetKs;
    private System.Windows.Forms.ColumnHeader PoziceZ;
    private System.Windows.Forms.ColumnHeader PoziceDo;
    private System.Windows.Forms.ColumnHeader Terminal;
    private System.Windows.Forms.ColumnHeader CisTerminalID;
    private System.Data.DataSet m_dsSeznam;
    /// <summary>
    /// Set by btnOK_Click from m_lstSeznam for each selected row, so it keeps the last one handled.
    /// </summary>
    private int m_iPresunLotoId;
    /// <summary>
    /// Compared with each selected row's seventh value. If the caller never sets it, it stays 0 and
    /// every nonzero value prompts.
    /// </summary>
    private int m_iTerminalId;

    public System.Data.DataSet DsSeznam
    {
      get {return m_dsSeznam;}
      set {m_dsSeznam=value;}
    }

    public int PresunLotoId
    {
      get {return m_iPresunLotoId;}
      set {m_iPresunLotoId=value;}
    }

    public int TerminalId
    {
      get { return m_iTerminalId; }
      set { m_iTerminalId = value; }
    }

    /// <summary>
    /// Row keys in list order. btnOK_Click indexes this by list position, which relies on
    /// ReadSeznam appending to both in the same loop.
    /// </summary>
    private System.Collections.ArrayList m_lstSeznam = new System.Collections.ArrayList();
    private System.ComponentModel.IContainer components = null;
    public FrmSeznamPresunu()
    {
      InitializeComponent();
    }

    private void FrmSeznamPresunu_Load(object sender, System.EventArgs e)
    {
      NastavVelikostFormulare();
      if (DsSeznam != null) ReadSeznam();
    }

    #region Zmena velikosti dialogu
    private void NastavVelikostFormulare()
    {
      NERO.WindowsCE.Interop.FullScreen.StartFullScreen(this);
      NERO.WindowsCE.Interop.FullScreen.ChangeFontOnDialog(this);
    }
    #endregion

    private bool ReadSeznam()
    {
      try
      {
        if (lstSeznamPr != null) lstSeznamPr.Items.Clear();
        m_lstSeznam.Clear();
        Cursor.Current = Cursors.WaitCursor;
        // With no tables, or no DataSet at all, the list stays empty, so OK has nothing selected
        // and does nothing.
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
                // Each key must convert to int. Otherwise the catch reports the error and the list
                // holds only the rows before it.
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
        MessageBox.Show("Chybný parametr. "+exc.Message, "!!! Chyba !!!");
      }
      Cursor.Current = Cursors.Default;
      return false;
    }


    private void btnStorno_Click(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }

    private void btnOK_Click(object sender, System.EventArgs e)
    {
      // MultiSelect keeps its default of true, so several rows can be selected. Each one is
      // handled in turn, and PresunLotoId ends on the last row processed. With nothing selected
      // the dialog stays open; a declined takeover never returns OK.
      ListView.SelectedIndexCollection selIndexes = lstSeznamPr.SelectedIndices;

      foreach (var selIndex in selIndexes)
      {
        int index = (int) selIndex; //index selected listview index
        PresunLotoId = (int)m_lstSeznam[index]; //id where listview index value is on m_lstSeznam
        // SubItems[0] is the item text, so index 6 is the row's seventh value. The table needs at
        // least seven columns and that value must parse as an integer, or this throws out of the
        // click handler.
        var iCisTerminalID = Convert.ToInt32(lstSeznamPr.Items[index].SubItems[6].Text);
        // Example with TerminalId 3: a value of 0 or 3 gives OK at once, while 5 shows the prompt,
        // whose default button is No.
        if (iCisTerminalID != 0)
        {
          if (iCisTerminalID != TerminalId)
          {
            var buttons = MessageBoxButtons.YesNo;
            const string caption = "Přesun";
            string message = "Přesun je zpracovávan jinou čtečkou! Chcete ho převzít?";
            var result = MessageBox.Show(message, caption, buttons, MessageBoxIcon.Warning,
                                         MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
              // Setting DialogResult closes the modal form only after the handler returns, so the
              // loop still goes on to the remaining selected rows.
              DialogResult = DialogResult.OK;
            }
            else
            {
              // Declining stops the loop and takes back an OK that an earlier row set, since
              // PresunLotoId already holds the declined id.
              DialogResult = DialogResult.None;
              break;
            }
          }
          else
          {
            DialogResult = DialogResult.OK;
          }
        }
        else
        {
          DialogResult = DialogResult.OK;
        }
      }
    }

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
      this.lIDPresunLoto = new System.Windows.Forms.ColumnHeader();
      this.Zbozi = new System.Windows.Forms.ColumnHeader();
      this.PocetKs = new System.Windows.Forms.ColumnHeader();
      this.PoziceZ = new System.Windows.Forms.ColumnHeader();
      this.PoziceDo = new System.Windows.Forms.ColumnHeader();
      this.Terminal = new System.Windows.Forms.ColumnHeader();
      this.CisTerminalID = new System.Windows.Forms.ColumnHeader();
      this.btnStorno = new System.Windows.Forms.Button();
      this.btnOK = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // lstSeznamPr
      // 
      this.lstSeznamPr.Columns.Add(this.lIDPresunLoto);
      this.lstSeznamPr.Columns.Add(this.Zbozi);
      this.lstSeznamPr.Columns.Add(this.PocetKs);
      this.lstSeznamPr.Columns.Add(this.PoziceZ);
      this.lstSeznamPr.Columns.Add(this.PoziceDo);
      this.lstSeznamPr.Columns.Add(this.Terminal);
      this.lstSeznamPr.Columns.Add(this.CisTerminalID);
      this.lstSeznamPr.FullRowSelect = true;
      this.lstSeznamPr.Location = new System.Drawing.Point(0, 3);
      this.lstSeznamPr.Name = "lstSeznamPr";
      this.lstSeznamPr.Size = new System.Drawing.Size(234, 191);
      this.lstSeznamPr.TabIndex = 5;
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
      this.Zbozi.Width = 60;
      // 
      // PocetKs
      // 
      this.PocetKs.Text = "Ks";
      this.PocetKs.Width = 40;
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
      // Terminal
      // 
      this.Terminal.Text = "Ter.";
      this.Terminal.Width = 30;
      // 
      // CisTerminalID
      // 
      this.CisTerminalID.Text = "CisTerminalID";
      this.CisTerminalID.Width = 0;
      // 
      // btnStorno
      // 
      this.btnStorno.Location = new System.Drawing.Point(141, 210);
      this.btnStorno.Name = "btnStorno";
      this.btnStorno.Size = new System.Drawing.Size(90, 50);
      this.btnStorno.TabIndex = 4;
      this.btnStorno.Text = "Storno";
      this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
      // 
      // btnOK
      // 
      this.btnOK.Location = new System.Drawing.Point(3, 210);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(90, 50);
      this.btnOK.TabIndex = 3;
      this.btnOK.Text = "OK";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // FrmSeznamPresunu
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(234, 263);
      this.ControlBox = false;
      this.Controls.Add(this.lstSeznamPr);
      this.Controls.Add(this.btnStorno);
      this.Controls.Add(this.btnOK);
      this.Name = "FrmSeznamPresunu";
      this.Text = "Seznam přesunů";
      this.Load += new System.EventHandler(this.FrmSeznamPresunu_Load);
      this.ResumeLayout(false);
    }
  }
}
