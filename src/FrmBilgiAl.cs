using System.Windows.Forms;

namespace AllaNia
{
    /// <summary>Asks the user for one text, here the supervisor password.</summary>
    public partial class FrmBilgiAl : Form
    {
        public FrmBilgiAl(string mesaj)
        {
            InitializeComponent();
            lblMesaj.Text = mesaj;
        }

        /// <summary>What was entered; empty when the dialog was cancelled.</summary>
        public string Bilgi
        {
            get { return DialogResult == DialogResult.OK ? txtBilgi.Text : ""; }
        }
    }
}
