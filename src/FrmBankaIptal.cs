using System;
using System.Windows.Forms;
using AllaNia.Models;

namespace AllaNia
{
    /// <summary>The bank refund dialog: the payment application and the batch, STAN and terminal
    /// numbers of the sale to refund.</summary>
    public partial class FrmBankaIptal : Form
    {
        private readonly ST_PAYMENT_APPLICATION_INFO[] uygulamalar;

        public uint batchno;
        public uint stanno;
        public string TerminalNo = "";
        public ST_PAYMENT_APPLICATION_INFO pstPaymentApplicationInfoSelected;

        public FrmBankaIptal(int uygulamaSayisi, ST_PAYMENT_APPLICATION_INFO[] paymentApplicationInfo)
        {
            InitializeComponent();
            uygulamalar = paymentApplicationInfo;
            for (int i = 0; i < uygulamaSayisi; i++)
            {
                lstUygulama.Items.Add(GMP_Tools.GetStringFromBytes(paymentApplicationInfo[i].name));
            }
            if (uygulamaSayisi > 0) lstUygulama.SelectedIndex = 0;
        }

        private void btnTamam_Click(object sender, EventArgs e)
        {
            uint.TryParse(txtBatchNo.Text, out batchno);
            uint.TryParse(txtStanNo.Text, out stanno);
            TerminalNo = txtTerminalNo.Text;
            if (lstUygulama.SelectedIndex >= 0) pstPaymentApplicationInfoSelected = uygulamalar[lstUygulama.SelectedIndex];
            DialogResult = DialogResult.OK;
        }
    }
}
