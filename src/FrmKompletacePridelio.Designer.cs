namespace DevDlgPridelio
{
    partial class FrmKompletacePridelio
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            _scanner.DisableBar();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.txtPocetKusu = new System.Windows.Forms.TextBox();
            this.lblPocetKusu = new System.Windows.Forms.Label();
            this.txtCisloZbozi = new System.Windows.Forms.TextBox();
            this.lblCisloZbozi = new System.Windows.Forms.Label();
            this.btnUzavriObal = new System.Windows.Forms.Button();
            this.btnKonec = new System.Windows.Forms.Button();
            this.btnPrerusit = new System.Windows.Forms.Button();
            this.btnStorno = new System.Windows.Forms.Button();
            this.txtObal = new System.Windows.Forms.TextBox();
            this.lblObal = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(3, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(228, 55);
            // 
            // txtPocetKusu
            // 
            this.txtPocetKusu.Location = new System.Drawing.Point(81, 107);
            this.txtPocetKusu.Name = "txtPocetKusu";
            this.txtPocetKusu.ReadOnly = true;
            this.txtPocetKusu.Size = new System.Drawing.Size(27, 23);
            this.txtPocetKusu.TabIndex = 9;
            // 
            // lblPocetKusu
            // 
            this.lblPocetKusu.Location = new System.Drawing.Point(3, 110);
            this.lblPocetKusu.Name = "lblPocetKusu";
            this.lblPocetKusu.Size = new System.Drawing.Size(75, 20);
            this.lblPocetKusu.Text = "Počet kusů";
            // 
            // txtCisloZbozi
            // 
            this.txtCisloZbozi.Location = new System.Drawing.Point(3, 78);
            this.txtCisloZbozi.Name = "txtCisloZbozi";
            this.txtCisloZbozi.Size = new System.Drawing.Size(228, 23);
            this.txtCisloZbozi.TabIndex = 8;
            // 
            // lblCisloZbozi
            // 
            this.lblCisloZbozi.Location = new System.Drawing.Point(3, 55);
            this.lblCisloZbozi.Name = "lblCisloZbozi";
            this.lblCisloZbozi.Size = new System.Drawing.Size(198, 20);
            this.lblCisloZbozi.Text = "Číslo zboží";
            // 
            // btnUzavriObal
            // 
            this.btnUzavriObal.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btnUzavriObal.Location = new System.Drawing.Point(6, 222);
            this.btnUzavriObal.Name = "btnUzavriObal";
            this.btnUzavriObal.Size = new System.Drawing.Size(72, 38);
            this.btnUzavriObal.TabIndex = 17;
            this.btnUzavriObal.Text = "Uzavři obal";
            this.btnUzavriObal.Click += new System.EventHandler(this.btnUzavriObal_Click);
            // 
            // btnKonec
            // 
            this.btnKonec.Location = new System.Drawing.Point(159, 224);
            this.btnKonec.Name = "btnKonec";
            this.btnKonec.Size = new System.Drawing.Size(72, 36);
            this.btnKonec.TabIndex = 16;
            this.btnKonec.Text = "Konec";
            this.btnKonec.Click += new System.EventHandler(this.btnKonec_Click);
            // 
            // btnPrerusit
            // 
            this.btnPrerusit.Location = new System.Drawing.Point(6, 183);
            this.btnPrerusit.Name = "btnPrerusit";
            this.btnPrerusit.Size = new System.Drawing.Size(72, 36);
            this.btnPrerusit.TabIndex = 15;
            this.btnPrerusit.Text = "Přerušit";
            this.btnPrerusit.Click += new System.EventHandler(this.btnPrerusit_Click);
            // 
            // btnStorno
            // 
            this.btnStorno.Location = new System.Drawing.Point(159, 182);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(72, 36);
            this.btnStorno.TabIndex = 13;
            this.btnStorno.Text = "Storno";
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // txtObal
            // 
            this.txtObal.Location = new System.Drawing.Point(3, 154);
            this.txtObal.Name = "txtObal";
            this.txtObal.Size = new System.Drawing.Size(228, 23);
            this.txtObal.TabIndex = 9;
            // 
            // lblObal
            // 
            this.lblObal.Location = new System.Drawing.Point(3, 131);
            this.lblObal.Name = "lblObal";
            this.lblObal.Size = new System.Drawing.Size(33, 20);
            this.lblObal.Text = "Obal";
            // 
            // FrmKompletacePridelio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(234, 263);
            this.ControlBox = false;
            this.Controls.Add(this.btnUzavriObal);
            this.Controls.Add(this.btnKonec);
            this.Controls.Add(this.btnPrerusit);
            this.Controls.Add(this.btnStorno);
            this.Controls.Add(this.txtObal);
            this.Controls.Add(this.txtPocetKusu);
            this.Controls.Add(this.lblObal);
            this.Controls.Add(this.lblPocetKusu);
            this.Controls.Add(this.txtCisloZbozi);
            this.Controls.Add(this.lblCisloZbozi);
            this.Controls.Add(this.lblInfo);
            this.Name = "FrmKompletacePridelio";
            this.Text = "Kompletace";
            this.Load += new System.EventHandler(this.FrmKompletacePridelio_Load);
            this.Closed += new System.EventHandler(this.FrmKompletacePridelio_Closed);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
