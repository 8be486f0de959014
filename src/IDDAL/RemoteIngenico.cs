/*
 * The contract that the main POS program (the master) and this program share over .NET
 * Remoting: the master sends a kAction to cTransfer, this program answers a kResponse.
 */
using System;
using System.Data;
using AllaNia.Enums;

namespace IDDAL.RemoteIngenico
{
    /// <summary>One job for this program; s_Islem names it. Texts start empty, as the jobs expect.</summary>
    [Serializable]
    public class kAction
    {
        public string s_Islem = "";
        public string DosyaYolu = "";
        public GenelEnumlar2.CariTahsilatTipi cariTahsilatTipi;
        public decimal CariTahsilatToplami;
        public bool NakitOrKredi;
        public string MusteriAdSoyadUnvan = "";
        public DateTime BelgeTarihi;
        public string tckNo = "";
        public string vknNo = "";
        public string BelgeNo = "";
        public decimal ParcaliToplamIndirim;
        public DataTable dataTable;
        public string uniqid = "";
        public uint NakitToplam;
        public uint KrediToplam;
        public uint YemekCekiToplam;
        public string YemekCekiIsim = "";
        public uint VeresiyeToplam;
        public string Tip = "";
        public string FaturaNo = "";
        public bool tahsilat;
        public bool veresiye;
        public DataTable IngenicoParcaliOdeme;
    }

    [Serializable]
    public struct kResponse
    {
        public uint? s_Result;
        public string uniqid;
        public string errorMessage;
    }

    public class cTransfer : MarshalByRefObject
    {
        public delegate kResponse del_SlaveCall(kAction k_Action);

        public event del_SlaveCall ev_SlaveCall;

        /// <summary>The master's call: hands the action to this program and returns its answer.</summary>
        public kResponse SlaveCall(kAction k_Action)
        {
            return ev_SlaveCall(k_Action);
        }

        /// <summary>Marshalled for as long as the program runs, so no lease runs out.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
