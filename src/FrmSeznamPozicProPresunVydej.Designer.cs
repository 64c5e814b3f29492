namespace DevDlgPridelio {
    partial class FrmSeznamPozicProPresunVydej {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lstPozice = new System.Windows.Forms.ListView();
            this.Pozice = new System.Windows.Forms.ColumnHeader();
            this.btnStorno = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pocetKs = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lstPozice
            // 
            this.lstPozice.Columns.Add(this.Pozice);
            this.lstPozice.Columns.Add(this.pocetKs);
            this.lstPozice.Location = new System.Drawing.Point(0, 1);
            this.lstPozice.Name = "lstPozice";
            this.lstPozice.Size = new System.Drawing.Size(236, 214);
            this.lstPozice.TabIndex = 5;
            this.lstPozice.View = System.Windows.Forms.View.Details;
            // 
            // Pozice
            // 
            this.Pozice.Text = "Pozice";
            this.Pozice.Width = 144;
            // 
            // btnStorno
            // 
            this.btnStorno.Location = new System.Drawing.Point(152, 224);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(81, 39);
            this.btnStorno.TabIndex = 4;
            this.btnStorno.Text = "Storno";
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(3, 224);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(81, 39);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pocetKs
            // 
            this.pocetKs.Text = "Počet kusů";
            this.pocetKs.Width = 75;
            // 
            // FrmSeznamPozicProPresunVydej
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(236, 265);
            this.ControlBox = false;
            this.Controls.Add(this.lstPozice);
            this.Controls.Add(this.btnStorno);
            this.Controls.Add(this.btnOK);
            this.Name = "FrmSeznamPozicProPresunVydej";
            this.Text = "Seznam pozic";
            this.Load += new System.EventHandler(this.FrmSeznamPozicProPresunVydej_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListView lstPozice;
        private System.Windows.Forms.ColumnHeader Pozice;
        private System.Windows.Forms.Button btnStorno;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ColumnHeader pocetKs;
    }
}
