using System.Windows.Forms;
using AllaNia.Models;

namespace AllaNia
{
    /// <summary>Shows the register's answers in the main window.</summary>
    public static class ParserClass
    {
        public static FrmIngenico MainControls;

        /// <summary>Fills the form's connection-state tree from the echo and pairing answers.</summary>
        public static void DisplayEcrStatus(ST_GMP_PAIR_RESP pairingResp, ST_ECHO echo)
        {
            if (MainControls == null) return;
            TreeView tree = MainControls.m_tvEcho;
            tree.Nodes.Clear();
            TreeNode ecr = tree.Nodes.Add("ÖKC");
            ecr.Nodes.Add("Marka : " + pairingResp.szEcrBrand);
            ecr.Nodes.Add("Model : " + pairingResp.szEcrModel);
            ecr.Nodes.Add("Sicil No : " + pairingResp.szEcrSerialNumber);
            ecr.Nodes.Add("Versiyon : " + pairingResp.szVersionNumber);
            TreeNode state = tree.Nodes.Add("Durum");
            state.Nodes.Add("Eşleşme : " + (pairingResp.ErrorCode == 0 ? "Başarılı" : "Hata " + pairingResp.ErrorCode));
            state.Nodes.Add("Açık İşlem : " + (echo.status == 0 ? "Yok" : "Var"));
            state.Nodes.Add("Tarih : " + echo.szEcrDate + " " + echo.szEcrTime);
            tree.ExpandAll();
        }
    }
}
