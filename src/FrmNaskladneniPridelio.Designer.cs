namespace DevDlgPridelio {
    partial class FrmNaskladneniPridelio {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.tbxCisloZbozi = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxPocetKs = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxPozice = new System.Windows.Forms.TextBox();
            this.btnPozice = new System.Windows.Forms.Button();
            this.btnStorno = new System.Windows.Forms.Button();
            this.btnZbozi = new System.Windows.Forms.Button();
            this.btnPrerusit = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 20);
            this.label1.Text = "Číslo zboží";
            // 
            // tbxCisloZbozi
            // 
            this.tbxCisloZbozi.Location = new System.Drawing.Point(3, 69);
            this.tbxCisloZbozi.Name = "tbxCisloZbozi";
            this.tbxCisloZbozi.Size = new System.Drawing.Size(230, 23);
            this.tbxCisloZbozi.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 95);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Počet kusů";
            // 
            // tbxPocetKs
            // 
            this.tbxPocetKs.Location = new System.Drawing.Point(3, 118);
            this.tbxPocetKs.Name = "tbxPocetKs";
            this.tbxPocetKs.Size = new System.Drawing.Size(230, 23);
            this.tbxPocetKs.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 143);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Pozice";
            // 
            // tbxPozice
            // 
            this.tbxPozice.Location = new System.Drawing.Point(3, 166);
            this.tbxPozice.Name = "tbxPozice";
            this.tbxPozice.Size = new System.Drawing.Size(230, 23);
            this.tbxPozice.TabIndex = 5;
            // 
            // btnPozice
            // 
            this.btnPozice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnPozice.Location = new System.Drawing.Point(3, 193);
            this.btnPozice.Name = "btnPozice";
            this.btnPozice.Size = new System.Drawing.Size(81, 32);
            this.btnPozice.TabIndex = 6;
            this.btnPozice.Text = "Pozice";
            this.btnPozice.Click += new System.EventHandler(this.btnPozice_Click);
            // 
            // btnStorno
            // 
            this.btnStorno.Location = new System.Drawing.Point(3, 231);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(81, 32);
            this.btnStorno.TabIndex = 7;
            this.btnStorno.Text = "Storno";
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // btnZbozi
            // 
            this.btnZbozi.Location = new System.Drawing.Point(152, 195);
            this.btnZbozi.Name = "btnZbozi";
            this.btnZbozi.Size = new System.Drawing.Size(81, 32);
            this.btnZbozi.TabIndex = 8;
            this.btnZbozi.Text = "Načti zboží";
            this.btnZbozi.Click += new System.EventHandler(this.btnZbozi_Click);
            // 
            // btnPrerusit
            // 
            this.btnPrerusit.Location = new System.Drawing.Point(152, 230);
            this.btnPrerusit.Name = "btnPrerusit";
            this.btnPrerusit.Size = new System.Drawing.Size(81, 32);
            this.btnPrerusit.TabIndex = 9;
            this.btnPrerusit.Text = "Přerušit";
            this.btnPrerusit.Click += new System.EventHandler(this.btnPrerusit_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(3, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(230, 46);
            // 
            // FrmNaskladneniPridelio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(236, 265);
            this.ControlBox = false;
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnPrerusit);
            this.Controls.Add(this.btnZbozi);
            this.Controls.Add(this.btnStorno);
            this.Controls.Add(this.btnPozice);
            this.Controls.Add(this.tbxPozice);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbxPocetKs);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbxCisloZbozi);
            this.Controls.Add(this.label1);
            this.Name = "FrmNaskladneniPridelio";
            this.Text = "Naskladnění";
            this.Load += new System.EventHandler(this.FrmNaskladneniPridelio_Load);
            this.Closed += new System.EventHandler(this.FrmNaskladneniPridelio_Closed);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxCisloZbozi;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxPocetKs;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbxPozice;
        private System.Windows.Forms.Button btnPozice;
        private System.Windows.Forms.Button btnStorno;
        private System.Windows.Forms.Button btnZbozi;
        private System.Windows.Forms.Button btnPrerusit;
        private System.Windows.Forms.Label lblInfo;
    }
}
