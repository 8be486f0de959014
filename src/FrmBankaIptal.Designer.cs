namespace AllaNia
{
    partial class FrmBankaIptal
    {
        private System.ComponentModel.IContainer components = null;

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
            this.lstUygulama = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBatchNo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtStanNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtTerminalNo = new System.Windows.Forms.TextBox();
            this.btnTamam = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstUygulama
            // 
            this.lstUygulama.Location = new System.Drawing.Point(12, 12);
            this.lstUygulama.Name = "lstUygulama";
            this.lstUygulama.Size = new System.Drawing.Size(260, 95);
            this.lstUygulama.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 117);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Batch No :";
            // 
            // txtBatchNo
            // 
            this.txtBatchNo.Location = new System.Drawing.Point(98, 114);
            this.txtBatchNo.Name = "txtBatchNo";
            this.txtBatchNo.Size = new System.Drawing.Size(174, 20);
            this.txtBatchNo.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 143);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "Stan No :";
            // 
            // txtStanNo
            // 
            this.txtStanNo.Location = new System.Drawing.Point(98, 140);
            this.txtStanNo.Name = "txtStanNo";
            this.txtStanNo.Size = new System.Drawing.Size(174, 20);
            this.txtStanNo.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 169);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 20);
            this.label3.Text = "Terminal No :";
            // 
            // txtTerminalNo
            // 
            this.txtTerminalNo.Location = new System.Drawing.Point(98, 166);
            this.txtTerminalNo.Name = "txtTerminalNo";
            this.txtTerminalNo.Size = new System.Drawing.Size(174, 20);
            this.txtTerminalNo.TabIndex = 3;
            // 
            // btnTamam
            // 
            this.btnTamam.Location = new System.Drawing.Point(197, 196);
            this.btnTamam.Name = "btnTamam";
            this.btnTamam.Size = new System.Drawing.Size(75, 23);
            this.btnTamam.TabIndex = 4;
            this.btnTamam.Text = "Tamam";
            this.btnTamam.Click += new System.EventHandler(this.btnTamam_Click);
            // 
            // FrmBankaIptal
            // 
            this.AcceptButton = this.btnTamam;
            this.ClientSize = new System.Drawing.Size(284, 231);
            this.Controls.Add(this.lstUygulama);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtBatchNo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtStanNo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtTerminalNo);
            this.Controls.Add(this.btnTamam);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmBankaIptal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Banka İptal";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.ListBox lstUygulama;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox txtBatchNo;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox txtStanNo;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox txtTerminalNo;
        public System.Windows.Forms.Button btnTamam;
    }
}
