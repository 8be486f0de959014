using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AllaNia.Controllers;
using AllaNia.Models;

namespace AllaNia
{
    public partial class FrmIngenico : Form
    {
        public byte[] m_uniqueId;
        public static uint CurrentInterface;
        public static ulong ActiveTransactionHandle;
        public uint CurrentInterfaceLoc;
        public ulong ActiveTransactionHandleLoc;
        private ST_GMP_PAIR_RESP pairingResp;
        private IDDAL.RemoteIngenico.kAction k_Action;
        private string uniqidResponse;
        private uint? errorResponseReturning;
        private string errorMessage;
        private string uniqid = "";
        private byte[] TsmSign = null;
        public byte isBackground = 0;
        private List<ST_ITEM> stItemList = new List<ST_ITEM>();
        private Dictionary<uint, byte[]> TransactionUniqueIdList = new Dictionary<uint, byte[]>();
        public byte[] m_dllVersion = new byte[24];
        private int SystemTimeOut = 5000;
        private IDDAL.RemoteIngenico.cTransfer mi_Transfer = null;
        private ObjRef mi_Service = null;
        private TcpChannel mi_Channel = null;
        private bool mb_WaitButton = false;
        private bool FisIptal = false;
        private DataTable KdvList = new DataTable();
        private GmpIngenicoSale gmpIng = new GmpIngenicoSale();
        private PosParametre posParametre = new PosParametre();
        private SqlConnection con = new SqlConnection();
        private SqlCommand Sorgu = new SqlCommand();
        private string _Sirket = "GALBELIX";
        private string ondalik = "2";
        private ListView listBatchCommand = new ListView();

        public FrmIngenico()
        {
            Control.CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
            Closing += new CancelEventHandler(OnClosing);
        }

        public ulong ACTIVE_TRX_HANDLE
        {
            get { return ActiveTransactionHandle; }
            set { ActiveTransactionHandle = value; }
        }

        private void FrmIngenico_Load(object sender, EventArgs e)
        {
            ParserClass.MainControls = this;
            KdvList.Columns.Add("Index");
            KdvList.Columns.Add("KisimAdi");
            KdvList.Columns.Add("KdvOrani");
            uint[] interfaceHandles = new uint[20];
            byte[] interfaceId = new byte[64];
            m_uniqueId = new byte[24];
            uint interfaceCount = GMPSmartDLL.FP3_GetInterfaceHandleList(interfaceHandles, (uint)interfaceHandles.Length);
            for (uint i = 0; i < interfaceCount; i++)
            {
                GMPSmartDLL.FP3_GetInterfaceID(interfaceHandles[i], interfaceId, (uint)interfaceId.Length);
                string nodeText = interfaceHandles[i].ToString("X8") + "-" + GMP_Tools.SetEncoding(interfaceId);
                TreeNode node = new TreeNode(nodeText);
                node.Tag = interfaceHandles[i];
                m_treeHandleList.Nodes.Add(node);
            }
            m_treeHandleList.SelectedNode = m_treeHandleList.Nodes[0];
            XmLConnection();
            ExeLoad();
            GetInterfaceInfo();
            listBatchCommand.Columns.Add("Line");
            listBatchCommand.Columns.Add("Command");
            listBatchCommand.Columns.Add("Data");
            Array.Clear(m_dllVersion, 0, m_dllVersion.Length);
            uint retcode = GMPSmartDLL.GMP_GetDllVersion(m_dllVersion);
            if (retcode != 0)
            {
                MessageBox.Show("Uncompatible DLL Version.\nDll Version Expected (minimum): 1602030800\nDll Version Found : " + GMP_Tools.SetEncoding(m_dllVersion), "ERROR", MessageBoxButtons.OK);
            }
            else if (string.Compare(GMP_Tools.SetEncoding(m_dllVersion), "1602030800") < 0)
            {
                MessageBox.Show("Uncompatible DLL Version.\nDll Version Expected (minimum): 1602030800\nDll Version Found : " + GMP_Tools.SetEncoding(m_dllVersion), "ERROR", MessageBoxButtons.OK);
            }
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            Properties.Settings.Default.Save();
        }

        private void SimgeDurumu()
        {
            this.Hide();
            notifyIcon1.BalloonTipText = "Ingenico Entegrasyon Çalışıyor...";
            notifyIcon1.ShowBalloonTip(3);
        }

        private void ExeLoad()
        {
            StartListen();
        }

        public void StopListen()
        {
            if (mi_Service != null) RemotingServices.Unmarshal(mi_Service);
            if (mi_Transfer != null) RemotingServices.Disconnect(mi_Transfer);
            if (mi_Channel != null) ChannelServices.UnregisterChannel(mi_Channel);
            mi_Service = null;
            mi_Transfer = null;
            mi_Channel = null;
        }

        public void StartListen()
        {
            StopListen();
            try
            {
                int port = 5010;
                IDictionary channelProperties = new Hashtable();
                channelProperties["port"] = port;
                channelProperties["rejectRemoteRequests"] = true;
                mi_Channel = new TcpChannel(channelProperties, null, null);
                ChannelServices.RegisterChannel(mi_Channel);
                mi_Transfer = new IDDAL.RemoteIngenico.cTransfer();
                mi_Service = RemotingServices.Marshal(mi_Transfer, "TestService");
                mi_Transfer.ev_SlaveCall += new IDDAL.RemoteIngenico.cTransfer.del_SlaveCall(OnMasterEvent);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error starting listening:\n" + ex.Message, "Slave");
            }
        }

        private IDDAL.RemoteIngenico.kResponse OnMasterEvent(IDDAL.RemoteIngenico.kAction k_Action)
        {
            IDDAL.RemoteIngenico.kResponse response = default(IDDAL.RemoteIngenico.kResponse);
            if (mb_WaitButton)
            {
                response.s_Result = 0u;
                return response;
            }

            this.k_Action = k_Action;
            IslemYap(k_Action);
            mb_WaitButton = false;
            while (mb_WaitButton)
            {
                Thread.Sleep(200);
            }
            response.s_Result = errorResponseReturning;
            response.uniqid = uniqidResponse;
            response.errorMessage = errorMessage;
            return response;
        }

        public uint? IslemYap(IDDAL.RemoteIngenico.kAction k_Action)
        {
            uint? error = null;
            try
            {
                if (k_Action.s_Islem == "Load")
                {
                    IAsyncResult result = this.BeginInvoke(new MethodInvoker(() =>
                    {
                        if (txtModel.Text != "" && txtSicilNo.Text != "")
                        {
                            EslesmeBaslat();
                            uint pairingStatus = CheckInterfacePairingStatus();
                            if (pairingStatus == 0)
                                MessageBox.Show("Yazarkasa Eşleşme Başarısız!!!", "UYARI", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            else
                            {
                                GetAllBank(k_Action.DosyaYolu);
                                WindowState = FormWindowState.Minimized;
                                btnTamamla.Enabled = true;
                            }
                        }
                    }));
                    error = (uint?)this.EndInvoke(result);
                }
                else if (k_Action.s_Islem == "CariHesapTahsilati")
                {
                    IAsyncResult result = this.BeginInvoke(new MethodInvoker(() =>
                    {
                        CariHesapTahsilati(k_Action.cariTahsilatTipi, k_Action.CariTahsilatToplami, k_Action.NakitOrKredi, k_Action.MusteriAdSoyadUnvan, k_Action.BelgeTarihi, k_Action.tckNo, k_Action.vknNo, k_Action.BelgeNo);
                    }));
                    error = (uint?)this.EndInvoke(result);
                }
                else if (k_Action.s_Islem == "FisIptal")
                {
                    IAsyncResult result = this.BeginInvoke(new MethodInvoker(() =>
                    {
                        FisIptalLocal();
                    }));
                    error = (uint?)this.EndInvoke(result);
                }
                else if (k_Action.s_Islem == "DigerOdeme")
                {
                    IAsyncResult result = this.BeginInvoke(new MethodInvoker(() =>
                    {
                        DigerOdemeLocal(EPaymentTypes.PAYMENT_ACIK_HESAP, k_Action.ParcaliToplamIndirim, k_Action.dataTable, Convert.ToInt32(ondalik), out error, k_Action.uniqid);
                    }));
                    error = (uint?)this.EndInvoke(result);
                }
                else if (k_Action.s_Islem == "BilgiFisi")
                {
                    IAsyncResult result = this.BeginInvoke(new MethodInvoker(() =>
                    {
                        BilgiFisiLocal(false, k_Action.ParcaliToplamIndirim, k_Action.NakitToplam, k_Action.KrediToplam, k_Action.Tip, k_Action.FaturaNo, k_Action.tckNo, k_Action.vknNo, DateTime.Now, k_Action.dataTable, out error, Convert.ToInt32(ondalik), k_Action.tahsilat, k_Action.veresiye, k_Action.uniqid);
                    }));
                    error = (uint?)this.EndInvoke(result);
                }
                else if (k_Action.s_Islem == "InvalidHandleStart")
                {
                    IAsyncResult result = this.BeginInvoke(new MethodInvoker(() =>
                    {
                        InvalidHandleStart();
                    }));
                    error = (uint?)this.EndInvoke(result);
                }
                else if (k_Action.s_Islem == "ParcaliOdeme")
                {
                    IAsyncResult result = this.BeginInvoke(new MethodInvoker(() =>
                    {
                        ParcaliOdeme(k_Action.dataTable, k_Action.ParcaliToplamIndirim, out error, k_Action.NakitToplam, k_Action.KrediToplam, k_Action.YemekCekiToplam, Convert.ToInt32(ondalik), k_Action.uniqid);
                    }));
                    error = (uint?)this.EndInvoke(result);
                }
                else if (k_Action.s_Islem == "UNIQ")
                {
                    IAsyncResult result = this.BeginInvoke(new MethodInvoker(() =>
                    {
                        Create_UNIQ();
                    }));
                    error = (uint?)this.EndInvoke(result);
                }
                else if (k_Action.s_Islem == "CloseEntegration")
                {
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        CloseEntegration();
                    }));
                }
                else if (k_Action.s_Islem == "FisKapat")
                {
                    IAsyncResult result = this.BeginInvoke(new MethodInvoker(() =>
                    {
                        FisKapat();
                    }));
                    error = (uint?)this.EndInvoke(result);
                }
                else if (k_Action.s_Islem == "ParcaliOdemeBatch")
                {
                    IAsyncResult result = this.BeginInvoke(new MethodInvoker(() =>
                    {
                        ParcaliOdemeBatch(k_Action.dataTable, k_Action.IngenicoParcaliOdeme, k_Action.ParcaliToplamIndirim, out error, k_Action.NakitToplam, k_Action.KrediToplam, k_Action.YemekCekiToplam, k_Action.YemekCekiIsim, k_Action.VeresiyeToplam, Convert.ToInt32(ondalik), k_Action.uniqid);
                    }));
                    error = (uint?)this.EndInvoke(result);
                }
                else if (k_Action.s_Islem == "HandleYenileme")
                {
                    ulong transactionHandle = 0;
                    uint retcode = GMPSmartDLL.FP3_Start(CurrentInterface, ref transactionHandle, isBackground, GetUniqueIdByInterface(CurrentInterface), 24, TsmSign, TsmSign == null ? 0 : TsmSign.Length, null, 0, 10000);
                    AddTrxHandles(CurrentInterface, transactionHandle, isBackground);
                    if (retcode == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE) retcode = ReloadTransaction();
                }
            }
            catch (Exception ex)
            {
                YKHata.Kaydet(Sorgu, DateTime.Now.ToString(), this.ToString(), MethodBase.GetCurrentMethod().Name, Application.ProductVersion, ex.Message, ex.ToString());
            }
            return error;
        }

        private void CloseEntegration()
        {
            Close();
        }

        private void KisimBilgileriGuncelle(bool kaydet)
        {
            int totalTaxRates = 0;
            int totalDepartments = 0;
            int numberOfTaxRates = 0;
            int numberOfDepartments = 0;
            ST_TAX_RATE[] taxRates = new ST_TAX_RATE[8];
            ST_DEPARTMENT[] departments = new ST_DEPARTMENT[12];
            uint retcode = Json_GMPSmartDLL.FP3_GetTaxRates(CurrentInterface, ref totalTaxRates, ref numberOfTaxRates, ref taxRates, 8);
            if (retcode != 0)
            {
                HandleErrorCode(retcode);
                return;
            }

            retcode = Json_GMPSmartDLL.FP3_GetDepartments(CurrentInterface, ref totalDepartments, ref numberOfDepartments, ref departments, 12);
            if (retcode != 0)
            {
                HandleErrorCode(retcode);
                return;
            }

            KdvList.Clear();
            for (int i = 0; i < numberOfDepartments; i++)
            {
                DataRow row = KdvList.NewRow();
                row[0] = i;
                row[1] = departments[i].szDeptName.ToString();
                row[2] = (taxRates[departments[i].u8TaxIndex].taxRate / 100).ToString();
                KdvList.Rows.Add(row);
            }
            grKdv.DataSource = KdvList;
        }

        private void ParametreleriOku(string tip)
        {
            Sorgu.Parameters.Clear();
            Sorgu.CommandText = "p_StokParametreleri";
            Sorgu.Parameters.AddWithValue("@Modul", tip);
            Sorgu.CommandType = CommandType.StoredProcedure;
            using (SqlDataReader reader = Sorgu.ExecuteReader())
            {
                while (reader.Read())
                {
                    if (tip == "HizliSatis")
                    {
                        if (Convert.ToString(reader["ParametreAdi"]).Trim() == "Ondalik")
                            ondalik = "0";
                        else if (Convert.ToString(reader["ParametreAdi"]).Trim() == "IngenicoYazarkasaKullan")
                            posParametre.IngenicoYazarkasaKullan = Convert.ToString(reader["Deger"]) == "E";
                    }
                    else if (tip == "Restaurant")
                    {
                        if (Convert.ToString(reader["ParametreAdi"]).Trim() == "OndalikMiktar")
                            ondalik = Convert.ToString(reader["Deger"]);
                        else if (Convert.ToString(reader["ParametreAdi"]).Trim() == "IngenicoYazarkasaKullan")
                            posParametre.IngenicoYazarkasaKullan = Convert.ToString(reader["Deger"]) == "E";
                    }
                }
            }

            Sorgu.Parameters.Clear();
            Sorgu.CommandText = "p_ParametreGetirKullanici";
            Sorgu.Parameters.AddWithValue("@Modul", tip);
            Sorgu.Parameters.AddWithValue("@Kullanici", _Sirket);
            Sorgu.CommandType = CommandType.StoredProcedure;
            using (SqlDataReader reader = Sorgu.ExecuteReader())
            {
                while (reader.Read())
                {
                    string parametreAdi = Convert.ToString(reader["ParametreAdi"]).Trim();
                    if (parametreAdi == "ING_CihazMarkasi")
                        posParametre.ING_CihazMarkasi = Convert.ToString(reader["Deger"]);
                    else if (parametreAdi == "ING_CihazModeli")
                        posParametre.ING_CihazModeli = Convert.ToString(reader["Deger"]);
                    else if (parametreAdi == "ING_ECRKayitNumarasi")
                        posParametre.ING_ECRKayitNumarasi = Convert.ToString(reader["Deger"]);
                    else if (parametreAdi == "ING_SeriNo")
                        posParametre.ING_SeriNo = Convert.ToString(reader["Deger"]);
                    else if (parametreAdi == "ING_SiparisNo")
                        posParametre.ING_SiparisNo = Convert.ToString(reader["Deger"]);
                }
            }

            Sorgu.Parameters.Clear();
            Sorgu.CommandType = CommandType.Text;
            Sorgu.CommandText = "Select Deger from Parametreler where ParametreAdi = 'IngenicoTimeOut' and Modul = @Modul";
            Sorgu.Parameters.AddWithValue("@Modul", tip);
            SystemTimeOut = Convert.ToInt32(Sorgu.ExecuteScalar());
            CurrentInterface = CurrentInterfaceLoc;
            ActiveTransactionHandle = ActiveTransactionHandleLoc;
            XmLConnection();
        }

        private void FrmIngenico_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized == WindowState)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    this.Hide();
                }));
                notifyIcon1.Visible = true;
                notifyIcon1.Text = "WelleTro Entegrasyonu";
                notifyIcon1.BalloonTipTitle = "Program Çalışıyor";
                notifyIcon1.BalloonTipText = "Program sağ alt köşede konumlandı.";
                notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                notifyIcon1.ShowBalloonTip(2000);
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            m_Date_Start.Enabled = true;
            m_Date_Finish.Enabled = true;
        }

        private void btnEslesmeBaslat_Click(object sender, EventArgs e)
        {
            wrkEslesmeBaslat.RunWorkerAsync();
        }

        private void EslesmeBaslat()
        {
            try
            {
                try
                {
                    if (txtModel.Text == "" || txtSicilNo.Text == "" || txtTimeout.Text == "")
                    {
                        MessageBox.Show("Ingenico Yazarkasa Eşleşme Ayarları Yapılmadığından Eşleşme Sağlanamıyor!");
                        return;
                    }
                    DevExpress.XtraSplashScreen.SplashScreenManager.ShowDefaultWaitForm("Lütfen Bekleyiniz!!", "Yazarkasa Bağlantı Kuruluyor...");
                    ST_ECHO echo = new ST_ECHO();
                    ST_GMP_PAIR pair = new ST_GMP_PAIR();
                    ulong transactionHandle = 0;
                    uint retcode = Json_GMPSmartDLL.FP3_Echo(CurrentInterface, ref echo, 10000);
                    if (retcode != 0)
                    {
                        HandleErrorCode(retcode);
                        return;
                    }
                    pair.szExternalDeviceBrand = "INGENICO";
                    pair.szExternalDeviceModel = txtModel.Text;
                    pair.szExternalDeviceSerialNumber = txtSicilNo.Text.Length > 8 ? txtSicilNo.Text.Substring(txtSicilNo.Text.Length - 8, 8) : "12344567";
                    pair.szEcrSerialNumber = txtSicilNo.Text;
                    pair.szProcOrderNumber = "000001";
                    pair.szProcDate = DateTime.Now.Day.ToString().PadLeft(2, '0') + DateTime.Now.Month.ToString().PadLeft(2, '0') + DateTime.Now.Year.ToString().Substring(2, 2);
                    pair.szProcTime = DateTime.Now.Hour.ToString().PadLeft(2, '0') + DateTime.Now.Minute.ToString().PadLeft(2, '0') + DateTime.Now.Second.ToString().PadLeft(2, '0');
                    retcode = Json_GMPSmartDLL.FP3_StartPairingInit(CurrentInterface, ref pair, ref pairingResp, 10000);
                    if (retcode != 0)
                    {
                        HandleErrorCode(retcode);
                        return;
                    }
                    ParserClass.DisplayEcrStatus(pairingResp, echo);
                    KisimBilgileriGuncelle(false);
                    byte[] uniqueId = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                    retcode = GMPSmartDLL.FP3_Start(CurrentInterface, ref transactionHandle, isBackground, uniqueId, uniqueId.Length, null, 0, null, 0, 10000);
                    AddTrxHandles(CurrentInterface, transactionHandle, isBackground);
                    bool transactionReloaded = false;
                    if (retcode == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                    {
                        DialogResult dialogResult = MessageBox.Show(Localization.IncompleteTransactionDesc, Localization.IncompleteTransactionDesc, MessageBoxButtons.OKCancel);
                        switch (dialogResult)
                        {
                            case DialogResult.OK:
                                retcode = ReloadTransaction();
                                transactionReloaded = true;
                                break;
                            case DialogResult.Cancel:
                                OnBnClickedButtonVoidAll();
                                break;
                        }
                    }
                    if (!transactionReloaded)
                    {
                        ulong activeHandle = GetTransactionHandle(CurrentInterface);
                        retcode = 0;
                        if (activeHandle != 0)
                        {
                            retcode = GMPSmartDLL.FP3_Close(CurrentInterface, activeHandle, 10000);
                            if (retcode == 0) DeleteTrxHandles(CurrentInterface, activeHandle);
                            ClearTransactionUniqueId(CurrentInterface);
                        }
                    }
                    HandleErrorCode(retcode);
                }
                catch (Exception ex)
                {
                    YKHata.Kaydet(Sorgu, DateTime.Now.ToString(), this.ToString(), MethodBase.GetCurrentMethod().Name, Application.ProductVersion, ex.Message, ex.ToString());
                }
            }
            finally
            {
                DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false);
            }
        }

        private void btnTamamla_Click(object sender, EventArgs e)
        {
            try
            {
                if (radioButton028.Checked && txtTutar.Text == "")
                {
                    MessageBox.Show("İşlem Tutarı Giriniz!", "UYARI", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                FrmBilgiAl frmBilgiAl = new FrmBilgiAl("Yönetici Şifresini Giriniz!");
                frmBilgiAl.btnTamam.Text = "Tamam";
                frmBilgiAl.ShowDialog();
                if (frmBilgiAl.Bilgi.Length > 0)
                {
                    int islem = 0;
                    foreach (Control control in groupBox5.Controls)
                    {
                        RadioButton radioButton = (RadioButton)control;
                        if (radioButton.Checked)
                        {
                            islem = Convert.ToInt32(radioButton.Name.Substring(radioButton.Name.Length - 2));
                        }
                    }
                    Fonksiyonlar(islem, m_Date_Start.Value, m_Date_Finish.Value, (DateTime)timeStart.EditValue, (DateTime)timeFinish.EditValue, m_ZNo_Start.Text, m_ZNo_Finish.Text, m_FNo_Start.Text, m_FNo_Finish.Text, m_EkuNo.Text, checkBox1.Checked, frmBilgiAl.Bilgi);
                }
            }
            catch (Exception ex)
            {
                YKHata.Kaydet(Sorgu, DateTime.Now.ToString(), this.ToString(), MethodBase.GetCurrentMethod().Name, Application.ProductVersion, ex.Message, ex.ToString());
            }
        }

        public void Fonksiyonlar(int Islem, DateTime start, DateTime finish, DateTime startTime, DateTime finishTime, string m_ZNo_Start, string m_ZNo_Finish, string m_FNo_Start, string m_FNo_Finish, string m_EkuNo, bool tarihchecked, string sifre)
        {
            uint retcode = 0;
            ST_FUNCTION_PARAMETERS functionParameters = default(ST_FUNCTION_PARAMETERS);
            ST_PAYMENT_REQUEST paymentRequest = new ST_PAYMENT_REQUEST();
            byte numberOfTotalRecords = 0;
            byte numberOfRecordsReceived = 0;
            ST_PAYMENT_APPLICATION_INFO[] paymentApplicationInfo = new ST_PAYMENT_APPLICATION_INFO[24];
            uint amount = 0;
            FunctionFlags function = (FunctionFlags)Islem;
            switch (function)
            {
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_PARAM_YUKLE:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_Z_RAPOR:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_X_RAPOR:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_MALI_RAPOR:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_EKU_RAPOR:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_MALI_KUMULATIF:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_Z_RAPOR_GONDER:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_EKU_RAPOR_SON_KOPYA:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_EKU_RAPOR_IKI_TARIH_ARASI:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_CEKMECE_AC:
                    if (m_ZNo_Start != "") functionParameters.start.ZNo = Convert.ToUInt32(m_ZNo_Start);
                    if (m_ZNo_Finish != "") functionParameters.finish.ZNo = Convert.ToUInt32(m_ZNo_Finish);
                    if (m_FNo_Start != "") functionParameters.start.FNo = Convert.ToUInt32(m_FNo_Start);
                    if (m_FNo_Finish != "") functionParameters.finish.FNo = Convert.ToUInt32(m_FNo_Finish);
                    if (m_EkuNo != "") functionParameters.EKUNo = Convert.ToUInt32(m_EkuNo);
                    functionParameters.Password.supervisor = "";
                    if (sifre != "") functionParameters.Password.supervisor = sifre;
                    if (tarihchecked)
                    {
                        functionParameters.start.date.day = (byte)start.Day;
                        functionParameters.start.date.month = (byte)start.Month;
                        functionParameters.start.date.year = Convert.ToByte(start.Year.ToString().Substring(2, 2));
                        functionParameters.start.time.hour = (byte)startTime.Hour;
                        functionParameters.start.time.minute = (byte)startTime.Minute;
                        functionParameters.start.time.second = (byte)startTime.Second;
                        functionParameters.finish.date.day = (byte)finish.Day;
                        functionParameters.finish.date.month = (byte)finish.Month;
                        functionParameters.finish.date.year = Convert.ToByte(finish.Year.ToString().Substring(2, 2));
                        functionParameters.finish.time.hour = (byte)finishTime.Hour;
                        functionParameters.finish.time.minute = (byte)finishTime.Minute;
                        functionParameters.finish.time.second = (byte)finishTime.Second;
                    }
                    if (function == FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_PARAM_YUKLE)
                    {
                        if (sifre != "") retcode = GMPSmartDLL.FP3_FunctionEcrParameter(CurrentInterface, SystemTimeOut);
                    }
                    if (function == FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_Z_RAPOR_GONDER)
                    {
                        ST_Z_REPORT zReport = new ST_Z_REPORT();
                        retcode = Json_GMPSmartDLL.FP3_FunctionReadZReport(CurrentInterface, ref functionParameters, ref zReport, SystemTimeOut);
                    }
                    else
                    {
                        if (sifre != "") retcode = Json_GMPSmartDLL.FP3_FunctionReports(CurrentInterface, (int)function, ref functionParameters, SystemTimeOut);
                    }
                    break;
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BANKA_IPTAL:
                    uint batchNo = 0;
                    uint stanNo = 0;
                    string terminalNo = "";
                    if (txtTutar.Text != "")
                    {
                        amount = Convert.ToUInt32(txtTutar.Text);
                    }
                    else
                    {
                        MessageBox.Show("Tutar Girin...");
                        return;
                    }
                    paymentRequest.typeOfPayment = (uint)EPaymentTypes.PAYMENT_REFUND;
                    paymentRequest.subtypeOfPayment = 0;
                    paymentRequest.payAmount = amount;
                    paymentRequest.payAmountCurrencyCode = 949;
                    paymentRequest.BankPaymentUniqueId = GenerateUniqueId();
                    retcode = Json_GMPSmartDLL.FP3_GetPaymentApplicationInfo(CurrentInterface, ref numberOfTotalRecords, ref numberOfRecordsReceived, ref paymentApplicationInfo, 24);
                    if (retcode != 0)
                    {
                        HandleErrorCode(retcode);
                        return;
                    }
                    if (numberOfRecordsReceived == 0)
                    {
                        MessageBox.Show("ÖKC Üzerinde Ödeme Uygulanaması Bulunamadı", "HATA", MessageBoxButtons.OK);
                        return;
                    }
                    FrmBankaIptal frmBankaIptal = new FrmBankaIptal(numberOfRecordsReceived, paymentApplicationInfo);
                    frmBankaIptal.ShowDialog();
                    batchNo = frmBankaIptal.batchno;
                    stanNo = frmBankaIptal.stanno;
                    terminalNo = frmBankaIptal.TerminalNo;
                    if (frmBankaIptal.pstPaymentApplicationInfoSelected.u16BKMId.Equals(null))
                        paymentRequest.bankBkmId = 0;
                    else
                        paymentRequest.bankBkmId = frmBankaIptal.pstPaymentApplicationInfoSelected.u16BKMId;
                    paymentRequest.payAmount = amount;
                    paymentRequest.terminalId = Encoding.Default.GetBytes(terminalNo);
                    paymentRequest.batchNo = batchNo;
                    paymentRequest.stanNo = stanNo;
                    paymentRequest.rawData = Encoding.Default.GetBytes("RawData from external application for the payment application");
                    paymentRequest.rawDataLen = (ushort)paymentRequest.rawData.Length;
                    paymentRequest.BankPaymentUniqueId = GenerateUniqueId();
                    retcode = Json_GMPSmartDLL.FP3_FunctionBankingRefund(CurrentInterface, ref paymentRequest, 120000);
                    break;
            }
            HandleErrorCode(retcode);
        }

        private string GenerateUniqueId()
        {
            byte[] uniqueId = new byte[17];
            GMPSmartDLL.GenerateUniqueID(uniqueId);
            return GMP_Tools.GetStringFromBytes(uniqueId);
        }

        private void FrmIngenico_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopListen();
            notifyIcon1.Visible = false;
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                Show();
                WindowState = FormWindowState.Normal;
                Activate();
            }));
        }

        private void m_treeHandleList_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        private void XmLConnection()
        {
            TreeNode selectedNode = m_treeHandleList.SelectedNode;
            if (selectedNode.Parent == null)
            {
                CurrentInterface = (uint)selectedNode.Tag;
                if (selectedNode.Nodes == null || selectedNode.Nodes.Count == 0)
                    ActiveTransactionHandle = 0;
                else
                    ActiveTransactionHandle = (ulong)selectedNode.Nodes[0].Tag;
            }
            else
            {
                CurrentInterface = (uint)selectedNode.Parent.Tag;
                ActiveTransactionHandle = (ulong)selectedNode.Tag;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            FisIptalLocal();
        }

        private uint GetPayment(ST_PAYMENT_REQUEST[] stPaymentRequest, int numberOfPayments)
        {
            uint retcode;
            ST_TICKET ticket = new ST_TICKET();
            string paymentErrorText = "";
            retcode = Json_GMPSmartDLL.FP3_Payment(CurrentInterface, GetTransactionHandle(CurrentInterface), ref stPaymentRequest[0], ref ticket, 120000);
            if (retcode == 0)
            {
                try
                {
                    HandleErrorCode(retcode);
                }
                catch (Exception)
                {
                }
            }
            uint totalAmount = ticket.TotalReceiptAmount + ticket.KatkiPayiAmount;
            switch (retcode)
            {
                case 0:
                    if (ticket.TotalReceiptPayment >= totalAmount)
                    {
                        retcode = GMPSmartDLL.FP3_PrintTotalsAndPayments(CurrentInterface, GetTransactionHandle(CurrentInterface), SystemTimeOut);
                        if (retcode != 0 && retcode != (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                        {
                            break;
                        }
                        retcode = GMPSmartDLL.FP3_PrintBeforeMF(CurrentInterface, GetTransactionHandle(CurrentInterface), SystemTimeOut);
                        if (retcode != 0 && retcode != (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                        {
                            break;
                        }
                        ST_USER_MESSAGE[] userMessages = new ST_USER_MESSAGE[2];
                        for (int i = 0; i < userMessages.Length; i++)
                        {
                            userMessages[i] = new ST_USER_MESSAGE();
                        }
                        userMessages[0].flag = (int)GMPResponseCodes.SET_MSG_ALIGN_CENTER | (int)GMPResponseCodes.TAG_PRT_MSG_TEXT;
                        userMessages[0].message = "Teşekkur Ederiz";
                        userMessages[0].len = (byte)"Teşekkur Ederiz".Length;
                        userMessages[1].flag = 1040;
                        userMessages[1].message = "/Bitmap/INGEW.bmp";
                        userMessages[1].len = (byte)"/Bitmap/INGEW.bmp".Length;
                        retcode = Json_GMPSmartDLL.FP3_PrintUserMessage(CurrentInterface, GetTransactionHandle(CurrentInterface), ref userMessages, 2, ref ticket, SystemTimeOut);
                        retcode = GMPSmartDLL.FP3_PrintMF(CurrentInterface, GetTransactionHandle(CurrentInterface), SystemTimeOut);
                        if (retcode != 0 && retcode != (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                        {
                            break;
                        }
                        ClearTransactionUniqueId(CurrentInterface);
                        ulong transactionHandle = GetTransactionHandle(CurrentInterface);
                        retcode = GMPSmartDLL.FP3_Close(CurrentInterface, transactionHandle, SystemTimeOut);
                        DeleteTrxHandles(CurrentInterface, transactionHandle);
                    }
                    break;
                case (uint)GMPResponseCodes.GMP_BANK_APPLICATION_INTERRUPTED_BANK_ERROR:
                    break;
                case (uint)GMPResponseCodes.GMP_BANK_APPLICATION_INTERRUPTED_TIMEOUT:
                    if (ticket.totalNumberOfPayments != 0 && ticket.stPayment[0] != null)
                    {
                        if (stPaymentRequest[0].typeOfPayment == (uint)EPaymentTypes.PAYMENT_CREDIT_CARD || stPaymentRequest[0].typeOfPayment == (uint)EPaymentTypes.PAYMENT_COMMERCIAL_CARD)
                        {
                            paymentErrorText += string.Format(Environment.NewLine + "{0}({1})", ticket.stPayment[ticket.totalNumberOfPayments - 1].stBankPayment.stPaymentErrMessage.ErrorMsg, ticket.stPayment[ticket.totalNumberOfPayments - 1].stBankPayment.stPaymentErrMessage.ErrorCode);
                            paymentErrorText += string.Format(Environment.NewLine + "{0}({1})", ticket.stPayment[ticket.totalNumberOfPayments - 1].stBankPayment.stPaymentErrMessage.AppErrorMsg, ticket.stPayment[ticket.totalNumberOfPayments - 1].stBankPayment.stPaymentErrMessage.AppErrorCode);
                        }
                    }
                    break;
            }
            HandleErrorCode(retcode);
            return retcode;
        }

        private uint GetPaymentBatch(ST_PAYMENT_REQUEST[] stPaymentRequest, int numberOfPayments)
        {
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            bufferLen = Json_GMPSmartDLL.prepare_Payment(buffer, buffer.Length, ref stPaymentRequest[0]);
            AddIntoCommandBatch("prepare_Payment", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
            return 0;
        }

        public void HandleErrorCode(uint errorCode)
        {
            ulong transactionHandle = 0;
            if (errorCode == (uint)GMPResponseCodes.GMP_UNIQUEID_ALREADY_IN_LIST)
            {
                uint retcode = GMPSmartDLL.FP3_Start(CurrentInterface, ref transactionHandle, isBackground, m_uniqueId, 24, TsmSign, TsmSign == null ? 0 : TsmSign.Length, null, 0, 10000);
                if (retcode == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE) retcode = ReloadTransaction();
            }
            errorResponseReturning = errorCode;
        }

        private uint ReloadTransaction()
        {
            uint retcode = 0;
            ST_TICKET ticket = new ST_TICKET();
            ulong activeFlags = 0;
            retcode = GMPSmartDLL.FP3_OptionFlags(CurrentInterface, GetTransactionHandle(CurrentInterface), ref activeFlags, 7ul, 0ul, SystemTimeOut);
            if (retcode != 0) return retcode;
            retcode = Json_GMPSmartDLL.FP3_GetTicket(CurrentInterface, GetTransactionHandle(CurrentInterface), ref ticket, SystemTimeOut);
            return retcode;
        }

        private uint ReloadTransactionBatch()
        {
            uint retcode = 0;
            ulong activeFlags = 0;
            ST_TICKET ticket = new ST_TICKET();
            retcode = GMPSmartDLL.FP3_OptionFlags(CurrentInterface, GetTransactionHandle(CurrentInterface), ref activeFlags, 7ul, 0ul, 10000);
            if (retcode != 0) return retcode;
            retcode = Json_GMPSmartDLL.FP3_GetTicket(CurrentInterface, GetTransactionHandle(CurrentInterface), ref ticket, 10000);
            if (retcode != 0) return retcode;
            if (ticket.stPayment[0].payAmount == ticket.stPayment[0].orgAmount) return 0;
            return (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE;
        }

        private void UpdateTrxHandles(uint hInt)
        {
            uint retcode = 0;
            ushort maxHandles = 20;
            ushort numberOfHandles = 0;
            ushort totalHandles = 0;
            ST_HANDLE_LIST[] handleList = new ST_HANDLE_LIST[maxHandles];
            retcode = Json_GMPSmartDLL.FP3_FunctionGetHandleList(CurrentInterface, ref handleList, 1, 0, maxHandles, ref numberOfHandles, ref totalHandles, SystemTimeOut);
            if (retcode == 0)
            {
                foreach (TreeNode interfaceNode in m_treeHandleList.Nodes)
                {
                    if ((uint)interfaceNode.Tag == hInt)
                    {
                        interfaceNode.Nodes.Clear();
                        for (int i = 0; i < numberOfHandles; i++)
                        {
                            if (i == 0)
                            {
                                if (handleList[i].Handle != 0)
                                {
                                    TreeNode foregroundNode = interfaceNode.Nodes.Add(handleList[i].Handle.ToString("X2") + " FG");
                                    foregroundNode.Tag = handleList[i].Handle;
                                }
                            }
                            else
                            {
                                TreeNode backgroundNode = interfaceNode.Nodes.Add(handleList[i].Handle.ToString("X2") + " BG");
                                backgroundNode.Tag = handleList[i].Handle;
                            }
                        }
                        if (CurrentInterface == hInt)
                        {
                            bool found = false;
                            foreach (TreeNode transactionNode in interfaceNode.Nodes)
                            {
                                if ((ulong)transactionNode.Tag == ActiveTransactionHandle)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found) ActiveTransactionHandle = 0;
                        }
                        break;
                    }
                }
            }
            else
                HandleErrorCode(retcode);
        }

        private uint CheckInterfacePairingStatus()
        {
            return GMPSmartDLL.FP3_IsGmpPairingDone(CurrentInterface);
        }

        private byte[] GetUniqueIdByInterface(uint InterfaceHandle)
        {
            byte[] uniqueId = new byte[24];
            if (TransactionUniqueIdList.ContainsKey(InterfaceHandle))
                Array.Copy(TransactionUniqueIdList[InterfaceHandle], uniqueId, 24);
            return uniqueId;
        }

        public string formatAmount(uint amount, ECurrency currency)
        {
            string text = "";
            text = string.Format("{0}.{1:00}", amount / 100u, amount % 100u);
            switch (currency)
            {
                case ECurrency.CURRENCY_NONE:
                    break;
                case ECurrency.CURRENCY_DOLAR:
                    text += " $";
                    break;
                case ECurrency.CURRENCY_EU:
                    text += " €";
                    break;
                case ECurrency.CURRENCY_TL:
                    text += " TL";
                    break;
                default:
                    text += " ?";
                    break;
            }
            return text;
        }

        private ulong GetTransactionHandle(uint InterfaceHandle)
        {
            return ActiveTransactionHandle;
        }

        private uint StartTicket(TTicketType ticketType)
        {
            ulong transactionHandle = 0;
            uint retcode = 0;
            if (GetTransactionHandle(CurrentInterface) == 0)
            {
                if (ticketType != TTicketType.TProcessSale) Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                byte[] userData = new byte[] { 116, 101, 115, 116, 100, 97, 116, 97 };
                retcode = GMPSmartDLL.FP3_Start(CurrentInterface, ref transactionHandle, isBackground, m_uniqueId, 24, TsmSign, TsmSign == null ? 0 : TsmSign.Length, userData, userData.Length, 10000);
                AddTrxHandles(CurrentInterface, transactionHandle, isBackground);
                if (retcode == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                {
                    HandleErrorCode(retcode);
                    ulong activeHandle = GetTransactionHandle(CurrentInterface);
                    uint closeResult = GMPSmartDLL.FP3_Close(CurrentInterface, activeHandle, SystemTimeOut);
                    if (closeResult == 0) DeleteTrxHandles(CurrentInterface, activeHandle);
                    retcode = StartTicketGotoEngelleme(ticketType, ref transactionHandle);
                }
                else if (retcode == 0)
                    retcode = GMPSmartDLL.FP3_TicketHeader(CurrentInterface, GetTransactionHandle(CurrentInterface), ticketType, SystemTimeOut);
            }
            if (retcode != 0)
            {
                HandleErrorCode(retcode);
                ulong activeHandle = GetTransactionHandle(CurrentInterface);
                uint closeResult = GMPSmartDLL.FP3_Close(CurrentInterface, activeHandle, SystemTimeOut);
                if (closeResult == 0) DeleteTrxHandles(CurrentInterface, activeHandle);
            }
            return retcode;
        }

        private uint StartTicketGotoEngelleme(TTicketType ticketType, ref ulong TranHandle)
        {
            uint retcode = 0;
            if (GetTransactionHandle(CurrentInterface) == 0)
            {
                if (ticketType != TTicketType.TProcessSale) Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                byte[] userData = new byte[] { 116, 101, 115, 116, 100, 97, 116, 97 };
                retcode = GMPSmartDLL.FP3_Start(CurrentInterface, ref TranHandle, isBackground, m_uniqueId, 24, TsmSign, TsmSign == null ? 0 : TsmSign.Length, userData, userData.Length, 10000);
                AddTrxHandles(CurrentInterface, TranHandle, isBackground);
                if (retcode == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                {
                    HandleErrorCode(retcode);
                    ulong activeHandle = GetTransactionHandle(CurrentInterface);
                    uint closeResult = GMPSmartDLL.FP3_Close(CurrentInterface, activeHandle, SystemTimeOut);
                    if (closeResult == 0) DeleteTrxHandles(CurrentInterface, activeHandle);
                }
                else if (retcode == 0)
                    retcode = GMPSmartDLL.FP3_TicketHeader(CurrentInterface, GetTransactionHandle(CurrentInterface), ticketType, SystemTimeOut);
                if (retcode == 0)
                {
                    ulong activeFlags = 0;
                    retcode = GMPSmartDLL.FP3_OptionFlags(CurrentInterface, GetTransactionHandle(CurrentInterface), ref activeFlags, 7ul, 0ul, SystemTimeOut);
                }
            }
            return retcode;
        }

        private uint? FisKapat()
        {
            if (GetTransactionHandle(CurrentInterface) == 0) return 123u;

            uint retcode = GMPSmartDLL.FP3_PrintTotalsAndPayments(CurrentInterface, GetTransactionHandle(CurrentInterface), 10000);
            if (retcode == 0)
            {
                retcode = GMPSmartDLL.FP3_PrintBeforeMF(CurrentInterface, GetTransactionHandle(CurrentInterface), 10000);
                if (retcode == 0)
                {
                    retcode = GMPSmartDLL.FP3_PrintMF(CurrentInterface, GetTransactionHandle(CurrentInterface), 10000);
                    if (retcode == 0)
                    {
                        ClearTransactionUniqueId(CurrentInterface);
                        ulong transactionHandle = GetTransactionHandle(CurrentInterface);
                        retcode = GMPSmartDLL.FP3_Close(CurrentInterface, transactionHandle, 10000);
                        if (retcode == 0) DeleteTrxHandles(CurrentInterface, transactionHandle);
                        HandleErrorCode(retcode);
                    }
                }
            }
            HandleErrorCode(retcode);
            return retcode;
        }

        private void OnBnClickedButtonVoidAll()
        {
            FisIptalLocal();
        }

        private uint OnBnClickedButtonStatus()
        {
            uint retcode = ReloadTransaction();
            if (retcode != 0)
            {
                HandleErrorCode(retcode);
            }
            return retcode;
        }

        private void AddTrxHandles(uint hInt, ulong hTrx, byte IsBackGround)
        {
            ACTIVE_TRX_HANDLE = hTrx;
            foreach (TreeNode interfaceNode in m_treeHandleList.Nodes)
            {
                if ((uint)interfaceNode.Tag == hInt)
                {
                    if (IsBackGround == 0)
                    {
                        TreeNode foregroundNode = interfaceNode.Nodes.Add(hTrx.ToString("X2") + " FG");
                        foregroundNode.Tag = hTrx;
                    }
                    else
                    {
                        TreeNode backgroundNode = interfaceNode.Nodes.Add(hTrx.ToString("X2") + " BG");
                        backgroundNode.Tag = hTrx;
                    }
                    break;
                }
            }
        }

        private void DeleteTrxHandles(uint hInt, ulong hTrx)
        {
            foreach (TreeNode interfaceNode in m_treeHandleList.Nodes)
            {
                if ((uint)interfaceNode.Tag == hInt)
                {
                    foreach (TreeNode transactionNode in interfaceNode.Nodes)
                    {
                        if ((ulong)transactionNode.Tag == hTrx)
                        {
                            interfaceNode.Nodes.Remove(transactionNode);
                            if (CurrentInterface == hInt)
                            {
                                if (ACTIVE_TRX_HANDLE == hTrx) ACTIVE_TRX_HANDLE = 0;
                            }
                            break;
                        }
                    }
                    break;
                }
            }
        }

        private void ClearTransactionUniqueId(uint InterfaceHandle)
        {
            if (TransactionUniqueIdList.ContainsKey(InterfaceHandle))
                Array.Clear(TransactionUniqueIdList[InterfaceHandle], 0, 24);
        }

        public static void ConvertAscToBcdArray(string str, ref byte[] arr, int arrLen)
        {
            arrLen = str.Length;
            Array.Copy(Encoding.Default.GetBytes(str), 0, arr, 0, str.Length);
        }

        public static void ConvertStringToHexArray(string s, ref byte[] Out_byteArr, int byteArrLen)
        {
            byte[] bytes = new byte[s.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                string hexByte = s.Substring(i * 2, 2);
                bytes[i] = Convert.ToByte(hexByte, 16);
            }
            byteArrLen = bytes.Length;
            Array.Copy(bytes, 0, Out_byteArr, 0, bytes.Length);
        }

        private void SetUniqueIdByInterface(uint InterfaceHandle, byte[] UniqueId)
        {
            if (TransactionUniqueIdList.ContainsKey(InterfaceHandle))
            {
                TransactionUniqueIdList[InterfaceHandle] = UniqueId;
            }
            else
            {
                TransactionUniqueIdList.Add(InterfaceHandle, UniqueId);
            }
        }

        private void InvalidHandleStart()
        {
            ulong transactionHandle = 0;
            uint retcode = GMPSmartDLL.FP3_Start(CurrentInterface, ref transactionHandle, isBackground, GetUniqueIdByInterface(CurrentInterface), 24, TsmSign, TsmSign == null ? 0 : TsmSign.Length, null, 0, 10000);
            AddTrxHandles(CurrentInterface, transactionHandle, isBackground);
            if (retcode == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE) retcode = ReloadTransaction();
        }

        public string UNIQ(bool yeni)
        {
            if (uniqid == "" | yeni)
            {
                uniqid = string.Empty;
                uniqidResponse = string.Empty;
                if (GetTransactionHandle(CurrentInterface) == 0)
                {
                    ulong transactionHandle = 0;
                    Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                    uint retcode = GMPSmartDLL.FP3_Start(CurrentInterface, ref transactionHandle, isBackground, m_uniqueId, 24, null, 0, null, 0, SystemTimeOut);
                    AddTrxHandles(CurrentInterface, transactionHandle, isBackground);
                    if (retcode == 0)
                    {
                        for (int i = 0; i < m_uniqueId.Length; i++)
                        {
                            uniqid += m_uniqueId[i].ToString("X2");
                        }
                        ulong activeHandle = GetTransactionHandle(CurrentInterface);
                        retcode = GMPSmartDLL.FP3_Close(CurrentInterface, activeHandle, SystemTimeOut);
                        if (retcode == 0) DeleteTrxHandles(CurrentInterface, activeHandle);
                    }
                    HandleErrorCode(retcode);
                    return uniqid;
                }
            }
            return "";
        }

        public string Create_UNIQ()
        {
            string newUniqueId = UNIQ(true);
            uniqidResponse = newUniqueId;
            return newUniqueId;
        }

        public void BilgiFisiLocal(bool irsaliye, decimal ParcaliToplamIndirim, uint NakitToplam, uint KrediToplam, string faturaTipi, string faturaNo, string tckNo, string vknNo, DateTime faturaTarihi, DataTable dt, out uint? error, int basamak, bool tahsilat, bool veresiye, string uniqid = "")
        {
            string uniqueIdText = "";
            error = 0u;
            try
            {
                try
                {
                    FisIptal = false;
                    error = null;
                    uint retcode = 0;
                    ST_TICKET ticket = new ST_TICKET();
                    uniqid = Create_UNIQ();
                    ST_INVIOCE_INFO invoiceInfo = new ST_INVIOCE_INFO();
                    ulong activeFlags = 0;
                    invoiceInfo.source = Convert.ToByte(faturaTipi);
                    if (tahsilat)
                        invoiceInfo.amount = NakitToplam + KrediToplam;
                    else
                        invoiceInfo.amount = 0;
                    invoiceInfo.currency = 949;
                    invoiceInfo.no = new byte[25];
                    ConvertAscToBcdArray(faturaNo, ref invoiceInfo.no, invoiceInfo.no.Length);
                    invoiceInfo.tck_no = new byte[12];
                    ConvertAscToBcdArray(tckNo, ref invoiceInfo.tck_no, invoiceInfo.tck_no.Length);
                    invoiceInfo.vk_no = new byte[12];
                    ConvertAscToBcdArray(vknNo, ref invoiceInfo.vk_no, invoiceInfo.vk_no.Length);
                    invoiceInfo.date = new byte[3];
                    string invoiceDate = faturaTarihi.Day.ToString().PadLeft(2, '0') + faturaTarihi.Month.ToString().PadLeft(2, '0') + faturaTarihi.Year.ToString().Substring(2, 2).PadLeft(2, '0');
                    ConvertStringToHexArray(invoiceDate, ref invoiceInfo.date, 3);
                    Array.Reverse(invoiceInfo.date);
                    if (irsaliye) invoiceInfo.flag |= 1u;
                    if (GetTransactionHandle(CurrentInterface) == 0)
                    {
                        ulong transactionHandle = 0;
                        retcode = GMPSmartDLL.FP3_Start(CurrentInterface, ref transactionHandle, isBackground, GetUniqueIdByInterface(CurrentInterface), 24, null, 0, null, 0, 10000);
                        AddTrxHandles(CurrentInterface, transactionHandle, isBackground);
                        if (retcode != 0) HandleErrorCode(retcode);
                        retcode = GMPSmartDLL.FP3_OptionFlags(CurrentInterface, GetTransactionHandle(CurrentInterface), ref activeFlags, 7ul, 0ul, SystemTimeOut);
                        if (retcode != 0) HandleErrorCode(retcode);
                    }
                    retcode = Json_GMPSmartDLL.FP3_SetInvoice(CurrentInterface, GetTransactionHandle(CurrentInterface), ref invoiceInfo, ref ticket, SystemTimeOut);
                    if (retcode != 0)
                    {
                        HandleErrorCode(retcode);
                    }
                    retcode = GMPSmartDLL.FP3_TicketHeader(CurrentInterface, GetTransactionHandle(CurrentInterface), TTicketType.TInvoice, SystemTimeOut);
                    if (retcode != 0 && retcode != (uint)GMPResponseCodes.GMP_RECEIPT_HEADER_ALREADY_SET)
                    {
                        HandleErrorCode(retcode);
                    }
                    if (veresiye)
                    {
                        DigerOdemeLocal(EPaymentTypes.PAYMENT_ACIK_HESAP, ParcaliToplamIndirim, dt, basamak, out error, uniqid);
                    }
                    else
                    {
                        DepartmentSale(dt, basamak);
                        YazarkasayaVeriGonder();
                        if (NakitToplam != 0)
                        {
                            ushort currency = 949;
                            ST_PAYMENT_REQUEST[] cashRequests = new ST_PAYMENT_REQUEST[1];
                            for (int i = 0; i < cashRequests.Length; i++)
                            {
                                cashRequests[i] = new ST_PAYMENT_REQUEST();
                            }
                            cashRequests[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CASH_TL;
                            cashRequests[0].subtypeOfPayment = 0;
                            cashRequests[0].payAmount = NakitToplam;
                            cashRequests[0].payAmountCurrencyCode = currency;
                            GetPayment(cashRequests, 1);
                        }
                        if (KrediToplam != 0)
                        {
                            byte numberOfTotalRecords = 0;
                            byte numberOfRecordsReceived = 0;
                            ST_PAYMENT_APPLICATION_INFO[] paymentApplicationInfo = new ST_PAYMENT_APPLICATION_INFO[24];
                            ushort currency = 949;
                            retcode = Json_GMPSmartDLL.FP3_GetPaymentApplicationInfo(CurrentInterface, ref numberOfTotalRecords, ref numberOfRecordsReceived, ref paymentApplicationInfo, 24);
                            if (retcode != 0)
                                HandleErrorCode(retcode);
                            else
                            {
                                if (numberOfRecordsReceived == 0) return;
                                int numberOfInstallments = 0;
                                ST_PAYMENT_REQUEST[] cardRequests = new ST_PAYMENT_REQUEST[1];
                                for (int i = 0; i < cardRequests.Length; i++)
                                {
                                    cardRequests[i] = new ST_PAYMENT_REQUEST();
                                }
                                cardRequests[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CREDIT_CARD;
                                cardRequests[0].subtypeOfPayment = 0;
                                cardRequests[0].payAmount = KrediToplam;
                                cardRequests[0].payAmountCurrencyCode = currency;
                                ushort bkmId = 0;
                                if (numberOfRecordsReceived > 0) bkmId = paymentApplicationInfo[0].u16BKMId;
                                if (bkmId.Equals(null))
                                    cardRequests[0].bankBkmId = 0;
                                else
                                    cardRequests[0].bankBkmId = bkmId;
                                cardRequests[0].numberOfinstallments = (ushort)numberOfInstallments;
                                cardRequests[0].rawData = Encoding.Default.GetBytes("RawData from external application for the payment application");
                                cardRequests[0].rawDataLen = (ushort)cardRequests[0].rawData.Length;
                                GetPayment(cardRequests, 1);
                            }
                        }
                    }
                    bool failed;
                    if (string.IsNullOrEmpty(ticket.LastPaymentErrorCode) && retcode == 0)
                        failed = errorResponseReturning > 0;
                    else
                        failed = true;
                    if (failed)
                    {
                        string errorDescription = "";
                        error = !string.IsNullOrEmpty(ticket.LastPaymentErrorCode) ? Convert.ToUInt32(ticket.LastPaymentErrorCode) : retcode;
                        if (ticket.LastPaymentErrorMsg != "") errorDescription = "Hata Açıklama : " + ticket.LastPaymentErrorMsg + " [" + ticket.LastPaymentErrorCode + "]";
                        if (retcode != 0)
                        {
                            string errorText = DisplayErrorMessage(retcode);
                            errorMessage = errorText.Replace("\0", "") + "\n\n" + errorDescription.Trim();
                        }
                        bool paymentCompleted;
                        if (ticket.BankPaymentUniqueId != null)
                            paymentCompleted = ticket.stPayment?[0].payAmount == ticket.stPayment?[0].orgAmount;
                        else
                            paymentCompleted = false;
                        if (paymentCompleted)
                        {
                            OdemeIptal();
                            ProcessBatchCommand(ref retcode, ref ticket);
                        }
                        FisIptalLocal();
                    }
                    for (int i = 0; i < 24; i++)
                    {
                        uniqueIdText += ticket.uniqueId[i].ToString("X2");
                    }
                    uniqidResponse = uniqueIdText;
                    errorResponseReturning = error;
                }
                catch (Exception ex)
                {
                    YKHata.Kaydet(Sorgu, DateTime.Now.ToString(), this.ToString(), MethodBase.GetCurrentMethod().Name, Application.ProductVersion, ex.Message, ex.ToString());
                }
            }
            finally
            {
                uniqidResponse = uniqueIdText;
                errorResponseReturning = error;
            }
        }

        public string ParcaliOdeme(DataTable dt, decimal ParcaliToplamIndirim, out uint? error, uint NakitToplam = 0u, uint KrediToplam = 0u, uint YemekCekiToplam = 0u, int basamak = 0, string uniqid = "")
        {
            error = null;
            errorResponseReturning = null;
            try
            {
                if (uniqid != "")
                {
                    ConvertStringToHexArray(uniqid, ref m_uniqueId, m_uniqueId.Length);
                }
                string stokIsim = "";
                string barkod = "";
                uint tutar = 0;
                int kisim = 1;
                uint miktar = 0;
                ushort currency = 949;
                byte unitType = 0;
                byte countPrecision = Convert.ToByte(basamak);
                List<ST_ITEM> items = new List<ST_ITEM>();
                foreach (DataRow row in dt.Rows)
                {
                    stokIsim = row["StokIsim"].ToString();
                    barkod = row["Barkod"].ToString();
                    tutar = Convert.ToUInt32(row["Tutar"]);
                    kisim = Convert.ToInt32(row["Kisim"]);
                    miktar = Convert.ToUInt32(row["Miktar"]);
                    ST_ITEM item = new ST_ITEM();
                    unitType = 0;
                    item.type = 1;
                    item.subType = 0;
                    item.deptIndex = (byte)(kisim - 1);
                    item.amount = tutar;
                    item.currency = currency;
                    item.count = miktar;
                    item.unitType = unitType;
                    item.pluPriceIndex = 0;
                    item.countPrecition = countPrecision;
                    item.name = stokIsim;
                    item.barcode = barkod;
                    items.Add(item);
                }
                foreach (ST_ITEM item in items)
                {
                    error = KisimClick(item);
                    if (error == 32u)
                    {
                        this.uniqid = m_uniqueId.ToString();
                        errorResponseReturning = error;
                        return "";
                    }
                }
                if (ParcaliToplamIndirim > decimal.Zero)
                {
                    ST_TICKET ticket = new ST_TICKET();
                    ushort itemIndex = 65535;
                    int discountAmount = Convert.ToInt32(ParcaliToplamIndirim);
                    error = Json_GMPSmartDLL.FP3_Minus(CurrentInterface, GetTransactionHandle(CurrentInterface), discountAmount, "Indirim", ref ticket, itemIndex, SystemTimeOut);
                }
                if (NakitToplam != 0)
                {
                    error = NakitClick(NakitToplam);
                }
                if (KrediToplam != 0)
                {
                    error = KrediKartı(KrediToplam);
                }
            }
            catch (Exception ex)
            {
                error = (uint)ex.HResult;
            }
            this.uniqid = m_uniqueId.ToString();
            errorResponseReturning = error;
            return UNIQ(false);
        }

        public uint KisimClick(ST_ITEM stItem)
        {
            uint retcode;
            ST_TICKET ticket = new ST_TICKET();
            ulong activeFlags = 0;
            retcode = StartTicket(TTicketType.TProcessSale);
            if (retcode != 0)
            {
                LogWriter.Instance.LogInfo(retcode.ToString() + " KisimClick 96");
                return retcode;
            }
            retcode = GMPSmartDLL.FP3_OptionFlags(CurrentInterface, GetTransactionHandle(CurrentInterface), ref activeFlags, 7ul, 0ul, SystemTimeOut);
            retcode = Json_GMPSmartDLL.FP3_ItemSale(CurrentInterface, GetTransactionHandle(CurrentInterface), ref stItem, ref ticket, SystemTimeOut);
            if (retcode == 2077)
            {
                Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                ulong transactionHandle = GetTransactionHandle(CurrentInterface);
                uint closeResult = GMPSmartDLL.FP3_Close(CurrentInterface, transactionHandle, SystemTimeOut);
                if (closeResult == 0) DeleteTrxHandles(CurrentInterface, transactionHandle);
                retcode = KisimClickGoToEngelleme(ref activeFlags, ref ticket, ref stItem);
            }
            if (retcode == 32)
            {
                retcode = KisimClickGoToEngelleme(ref activeFlags, ref ticket, ref stItem);
            }
            HandleErrorCode(retcode);
            return retcode;
        }

        private uint KisimClickGoToEngelleme(ref ulong activeFlags, ref ST_TICKET m_stTicket, ref ST_ITEM stItem)
        {
            uint retcode = StartTicket(TTicketType.TProcessSale);
            if (retcode != 0)
            {
                LogWriter.Instance.LogInfo(retcode.ToString() + " KisimClick 96");
                return retcode;
            }
            retcode = GMPSmartDLL.FP3_OptionFlags(CurrentInterface, GetTransactionHandle(CurrentInterface), ref activeFlags, 7ul, 0ul, SystemTimeOut);
            retcode = Json_GMPSmartDLL.FP3_ItemSale(CurrentInterface, GetTransactionHandle(CurrentInterface), ref stItem, ref m_stTicket, SystemTimeOut);
            if (retcode == 2077)
            {
                Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                ulong transactionHandle = GetTransactionHandle(CurrentInterface);
                uint closeResult = GMPSmartDLL.FP3_Close(CurrentInterface, transactionHandle, SystemTimeOut);
                if (closeResult == 0) DeleteTrxHandles(CurrentInterface, transactionHandle);
            }
            HandleErrorCode(retcode);
            return retcode;
        }

        private uint? NakitClick(uint amount)
        {
            ushort currency = 949;
            ST_PAYMENT_REQUEST[] paymentRequests = new ST_PAYMENT_REQUEST[1];
            for (int i = 0; i < paymentRequests.Length; i++)
            {
                paymentRequests[i] = new ST_PAYMENT_REQUEST();
            }
            paymentRequests[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CASH_TL;
            paymentRequests[0].subtypeOfPayment = 0;
            paymentRequests[0].payAmount = amount;
            paymentRequests[0].payAmountCurrencyCode = currency;
            return GetPayment(paymentRequests, 1);
        }

        public uint? KrediKartı(uint amount)
        {
            try
            {
                byte numberOfTotalRecords = 0;
                byte numberOfRecordsReceived = 0;
                ST_PAYMENT_APPLICATION_INFO[] paymentApplicationInfo = new ST_PAYMENT_APPLICATION_INFO[24];
                ushort currency = 949;
                uint retcode = Json_GMPSmartDLL.FP3_GetPaymentApplicationInfo(CurrentInterface, ref numberOfTotalRecords, ref numberOfRecordsReceived, ref paymentApplicationInfo, 24);
                if (retcode != 0)
                    HandleErrorCode(retcode);
                else
                {
                    if (numberOfRecordsReceived == 0)
                    {
                        return null;
                    }
                    int numberOfInstallments = 0;
                    ST_PAYMENT_REQUEST[] paymentRequests = new ST_PAYMENT_REQUEST[1];
                    for (int i = 0; i < paymentRequests.Length; i++)
                    {
                        paymentRequests[i] = new ST_PAYMENT_REQUEST();
                    }
                    paymentRequests[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CREDIT_CARD;
                    paymentRequests[0].subtypeOfPayment = 0;
                    paymentRequests[0].payAmount = amount;
                    paymentRequests[0].payAmountCurrencyCode = currency;
                    ushort bkmId = 0;
                    if (numberOfRecordsReceived > 0) bkmId = paymentApplicationInfo[0].u16BKMId;
                    if (bkmId.Equals(null))
                        paymentRequests[0].bankBkmId = 0;
                    else
                        paymentRequests[0].bankBkmId = bkmId;
                    paymentRequests[0].numberOfinstallments = (ushort)numberOfInstallments;
                    paymentRequests[0].rawData = Encoding.Default.GetBytes("RawData from external application for the payment application");
                    paymentRequests[0].rawDataLen = (ushort)paymentRequests[0].rawData.Length;
                    return GetPayment(paymentRequests, 1);
                }
            }
            catch (Exception ex)
            {
                return (uint)ex.HResult;
            }
            return null;
        }

        public uint? DigerOdemeLocal(EPaymentTypes paymentType, decimal ParcaliToplamIndirim, DataTable dt, int basamak, out uint? error, string uniqid = "")
        {
            error = null;
            try
            {
                if (uniqid != "")
                {
                    ConvertStringToHexArray(uniqid, ref m_uniqueId, m_uniqueId.Length);
                }
                uint paymentAmount = 0;
                ushort currency = 949;
                byte countPrecision = Convert.ToByte(basamak);
                List<ST_ITEM> items = new List<ST_ITEM>();
                foreach (DataRow row in dt.Rows)
                {
                    int deptIndex = 0;
                    DataRow[] kdvRows = KdvList.Select("KdvOrani = '" + Convert.ToInt32(row["Kdv"]).ToString() + "'");
                    if (kdvRows.Length != 0) deptIndex = Convert.ToInt32(kdvRows[0]["Index"]);
                    ST_ITEM item = new ST_ITEM();
                    item.type = 1;
                    item.subType = 0;
                    item.deptIndex = (byte)deptIndex;
                    item.amount = Convert.ToUInt32(row["Tutar"]);
                    item.currency = currency;
                    item.count = Convert.ToUInt32(row["Miktar"]);
                    item.unitType = Convert.ToByte(row["Birim"]);
                    item.pluPriceIndex = 0;
                    item.countPrecition = countPrecision;
                    item.name = row["StokIsim"].ToString();
                    item.barcode = row["Barkod"].ToString();
                    items.Add(item);
                    paymentAmount += item.amount;
                }
                foreach (ST_ITEM item in items)
                {
                    error = KisimClick(item);
                    if (error == 32u)
                    {
                        return error;
                    }
                }
                if (ParcaliToplamIndirim > decimal.Zero)
                {
                    ST_TICKET ticket = new ST_TICKET();
                    ushort itemIndex = 65535;
                    int discountAmount = Convert.ToInt32(ParcaliToplamIndirim);
                    error = Json_GMPSmartDLL.FP3_Minus(CurrentInterface, GetTransactionHandle(CurrentInterface), discountAmount, "Indirim", ref ticket, itemIndex, SystemTimeOut);
                    paymentAmount -= (uint)discountAmount;
                }
                switch (paymentType)
                {
                    case EPaymentTypes.PAYMENT_CASH_TL:
                    case EPaymentTypes.PAYMENT_CASH_CURRENCY:
                    case EPaymentTypes.PAYMENT_YEMEKCEKI:
                    case EPaymentTypes.PAYMENT_MOBILE:
                    case EPaymentTypes.PAYMENT_HEDIYE_CEKI:
                    case EPaymentTypes.PAYMENT_IKRAM:
                    case EPaymentTypes.PAYMENT_ODEMESIZ:
                    case EPaymentTypes.PAYMENT_KAPORA:
                    case EPaymentTypes.PAYMENT_PUAN:
                    case EPaymentTypes.PAYMENT_GIDER_PUSULASI:
                    case EPaymentTypes.PAYMENT_BANKA_TRANSFERI:
                    case EPaymentTypes.PAYMENT_CEK:
                    case EPaymentTypes.PAYMENT_ACIK_HESAP:
                        ST_PAYMENT_REQUEST[] paymentRequests = new ST_PAYMENT_REQUEST[1];
                        for (int i = 0; i < paymentRequests.Length; i++) paymentRequests[i] = new ST_PAYMENT_REQUEST();
                        paymentRequests[0].typeOfPayment = (uint)paymentType;
                        paymentRequests[0].subtypeOfPayment = 0;
                        paymentRequests[0].payAmount = paymentAmount;
                        paymentRequests[0].payAmountCurrencyCode = currency;
                        error = GetPayment(paymentRequests, 1);
                        break;
                }
                if (errorResponseReturning > 0)
                {
                    FisIptalLocal();
                }
                string uniqueIdText = "";
                for (int i = 0; i < 24; i++)
                {
                    uniqueIdText += m_uniqueId[i].ToString("X2");
                }
                uniqidResponse = uniqueIdText;
                errorResponseReturning = error;
                errorMessage = errorResponseReturning != 0u ? DisplayErrorMessage(errorResponseReturning.Value) : "";
                return error;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return error;
            }
        }

        public void FisIptalLocal()
        {
            uint retcode = 0;
            ST_TICKET ticket = new ST_TICKET();
            retcode = Json_GMPSmartDLL.FP3_VoidAll(CurrentInterface, GetTransactionHandle(CurrentInterface), ref ticket, 10000);
            if (retcode != 0)
            {
                HandleErrorCode(retcode);
            }
            GMPSmartDLL.FP3_Close(CurrentInterface, GetTransactionHandle(CurrentInterface), 10000);
            if (retcode != 0)
            {
                HandleErrorCode(retcode);
            }
            DeleteTrxHandles(CurrentInterface, GetTransactionHandle(CurrentInterface));
            ClearTransactionUniqueId(CurrentInterface);
            HandleErrorCode(retcode);
        }

        public bool IngenicopEslesme(string In_DeviceBrand, string In_DeviceModel, string In_DeviceEcrRegisterNo, string In_DeviceSerialNum, string In_ProcOrderNum)
        {
            bool paired = false;
            try
            {
                ST_ECHO echo = new ST_ECHO();
                ST_GMP_PAIR pair = new ST_GMP_PAIR();
                ulong transactionHandle = 0;
                uint retcode = Json_GMPSmartDLL.FP3_Echo(CurrentInterface, ref echo, 10000);
                if (retcode != 0)
                {
                    HandleErrorCode(retcode);
                    return false;
                }
                pair.szExternalDeviceBrand = In_DeviceBrand;
                pair.szExternalDeviceModel = In_DeviceModel;
                pair.szEcrSerialNumber = In_DeviceEcrRegisterNo;
                pair.szExternalDeviceSerialNumber = In_DeviceSerialNum;
                pair.szProcOrderNumber = In_ProcOrderNum;
                ST_GMP_PAIR_RESP pairResponse = new ST_GMP_PAIR_RESP();
                retcode = Json_GMPSmartDLL.FP3_StartPairingInit(CurrentInterface, ref pair, ref pairResponse, 10000);
                if (retcode != 0)
                {
                    HandleErrorCode(retcode);
                    return false;
                }
                ParserClass.DisplayEcrStatus(pairResponse, echo);
                byte[] uniqueId = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                retcode = GMPSmartDLL.FP3_Start(CurrentInterface, ref transactionHandle, isBackground, uniqueId, uniqueId.Length, null, 0, null, 0, SystemTimeOut);
                AddTrxHandles(CurrentInterface, transactionHandle, isBackground);
                bool transactionReloaded = false;
                if (retcode == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                {
                    DialogResult dialogResult = MessageBox.Show("OKC İçersinde İşlem Mevcut İptal Etmek İstermisiniz", "Uyarı", MessageBoxButtons.OKCancel);
                    switch (dialogResult)
                    {
                        case DialogResult.OK:
                            transactionReloaded = true;
                            retcode = ReloadTransaction();
                            break;
                        case DialogResult.Cancel:
                            OnBnClickedButtonVoidAll();
                            break;
                    }
                }
                if (!transactionReloaded)
                {
                    ulong activeHandle = GetTransactionHandle(CurrentInterface);
                    retcode = 0;
                    if (activeHandle != 0)
                    {
                        retcode = GMPSmartDLL.FP3_Close(CurrentInterface, activeHandle, SystemTimeOut);
                        if (retcode == 0) DeleteTrxHandles(CurrentInterface, activeHandle);
                        ClearTransactionUniqueId(CurrentInterface);
                        paired = true;
                    }
                }
                HandleErrorCode(retcode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "HATA", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return paired;
        }

        private void btnfisIptal_Click(object sender, EventArgs e)
        {
            uint retcode;
            ulong transactionHandle = GetTransactionHandle(CurrentInterface);
            retcode = 0;
            if (transactionHandle != 0)
            {
                retcode = GMPSmartDLL.FP3_Close(CurrentInterface, transactionHandle, SystemTimeOut);
                if (retcode == 0) DeleteTrxHandles(CurrentInterface, transactionHandle);
                ClearTransactionUniqueId(CurrentInterface);
            }
            HandleErrorCode(retcode);
        }

        private void CariHesapTahsilati(Enums.GenelEnumlar2.CariTahsilatTipi tahsilatTipi, decimal tutar, bool nakitOrKredi, string adSoyadUnvan, DateTime belgeTarihi, string TCNo, string VKNo, string BelgeNo)
        {
            try
            {
                uint retcode = 0;
                uint? paymentResult;
                ST_TICKET ticket = new ST_TICKET();
                uint amount = Convert.ToUInt32(tutar);
                if (tahsilatTipi == Enums.GenelEnumlar2.CariTahsilatTipi.KasaAvans)
                {
                    retcode = StartTicket(TTicketType.TKasaAvans);
                    if (retcode != 0)
                    {
                        HandleErrorCode(retcode);
                        errorResponseReturning = retcode;
                        return;
                    }
                    retcode = Json_GMPSmartDLL.FP3_KasaAvans(CurrentInterface, GetTransactionHandle(CurrentInterface), Convert.ToInt32(tutar), ref ticket, SystemTimeOut);
                }
                if (tahsilatTipi == Enums.GenelEnumlar2.CariTahsilatTipi.MusteriAvans)
                {
                    retcode = StartTicket(TTicketType.TAvans);
                    if (retcode != 0)
                    {
                        HandleErrorCode(retcode);
                        errorResponseReturning = retcode;
                        return;
                    }
                    retcode = Json_GMPSmartDLL.Json_FP3_CustomerAvans(CurrentInterface, GetTransactionHandle(CurrentInterface), Convert.ToInt32(tutar), ref ticket, adSoyadUnvan, TCNo, VKNo, SystemTimeOut);
                }
                if (tahsilatTipi == Enums.GenelEnumlar2.CariTahsilatTipi.KasaOdeme)
                {
                    retcode = StartTicket(TTicketType.TPayment);
                    if (retcode != 0)
                    {
                        HandleErrorCode(retcode);
                        errorResponseReturning = retcode;
                        return;
                    }
                    retcode = Json_GMPSmartDLL.FP3_KasaPayment(CurrentInterface, GetTransactionHandle(CurrentInterface), Convert.ToInt32(tutar), ref ticket, SystemTimeOut);
                }
                if (retcode != 0)
                {
                    HandleErrorCode(retcode);
                    errorResponseReturning = retcode;
                    return;
                }
                HandleErrorCode(retcode);
                if (!nakitOrKredi)
                {
                    paymentResult = NakitClick(amount);
                }
                else
                {
                    paymentResult = KrediKartı(amount);
                }
                errorResponseReturning = paymentResult;
            }
            catch (Exception ex)
            {
                YKHata.Kaydet(Sorgu, DateTime.Now.ToString(), this.ToString(), MethodBase.GetCurrentMethod().Name, Application.ProductVersion, ex.Message, ex.ToString());
            }
        }

        private void GetInterfaceInfo()
        {
            ST_INTERFACE_XML_DATA interfaceData = new ST_INTERFACE_XML_DATA();
            Json_GMPSmartDLL.FP3_GetInterfaceXmlDataByHandle(CurrentInterface, ref interfaceData);
            byte[] interfaceId = new byte[64];
            string info = "Handle : " + CurrentInterface.ToString("X8") + Environment.NewLine;
            GMPSmartDLL.FP3_GetInterfaceID(CurrentInterface, interfaceId, (uint)interfaceId.Length);
            info = info + "ID : " + GMP_Tools.GetStringFromBytes(interfaceId) + Environment.NewLine;
            if (interfaceData.IsTcpConnection == 0)
            {
                info = info + "ConnectionState Type : Port" + Environment.NewLine;
                info = info + "Port Name :" + interfaceData.PortName + Environment.NewLine;
                info = info + "Baudrate : " + interfaceData.BaudRate.ToString() + Environment.NewLine;
                info = info + "ByteSize : " + interfaceData.ByteSize.ToString() + Environment.NewLine;
                info = info + "fParity : " + interfaceData.fParity.ToString() + Environment.NewLine;
                info = info + "Parity : " + interfaceData.Parity.ToString() + Environment.NewLine;
                info = info + "StopBit : " + interfaceData.StopBit.ToString() + Environment.NewLine;
                info = info + "RetryCounter : " + interfaceData.RetryCounter.ToString() + Environment.NewLine;
            }
            else
            {
                info = info + "ConnectionState Type : IP" + Environment.NewLine;
                info = info + "IP :" + interfaceData.IP + interfaceData.Port.ToString() + Environment.NewLine;
                info = info + "IpRetryCount : " + interfaceData.IpRetryCount.ToString() + Environment.NewLine;
            }
            info = info + "AckTimeOut : " + interfaceData.AckTimeOut.ToString() + Environment.NewLine;
            info = info + "CommTimeOut : " + interfaceData.CommTimeOut.ToString() + Environment.NewLine;
            info = info + "InterCharacterTimeOut : " + interfaceData.InterCharacterTimeOut.ToString() + Environment.NewLine;
            m_CurrentHandleDisplay.Text = info;
        }

        public void BilgiFisiBatch(bool irsaliye, decimal ParcaliToplamIndirim, uint NakitToplam, uint KrediToplam, string faturaTipi, string faturaNo, string tckNo, string vknNo, DateTime faturaTarihi, DataTable dt, out uint? error, int basamak, bool tahsilat, bool veresiye, string uniqid = "")
        {
            FisIptal = false;
            error = null;
            try
            {
                uniqid = Create_UNIQ();
                ST_TICKET ticket = new ST_TICKET();
                ST_INVIOCE_INFO invoiceInfo = new ST_INVIOCE_INFO();
                ulong activeFlags = 0;
                invoiceInfo.source = 0;
                if (tahsilat)
                    invoiceInfo.amount = NakitToplam + KrediToplam;
                else
                    invoiceInfo.amount = 0;
                invoiceInfo.currency = 949;
                invoiceInfo.no = new byte[25];
                ConvertAscToBcdArray(faturaNo, ref invoiceInfo.no, invoiceInfo.no.Length);
                invoiceInfo.tck_no = new byte[12];
                ConvertAscToBcdArray(tckNo, ref invoiceInfo.tck_no, invoiceInfo.tck_no.Length);
                invoiceInfo.vk_no = new byte[12];
                ConvertAscToBcdArray(vknNo, ref invoiceInfo.vk_no, invoiceInfo.vk_no.Length);
                invoiceInfo.date = new byte[3];
                string invoiceDate = faturaTarihi.Day.ToString().PadLeft(2, '0') + faturaTarihi.Month.ToString().PadLeft(2, '0') + faturaTarihi.Year.ToString().Substring(2, 2).PadLeft(2, '0');
                ConvertStringToHexArray(invoiceDate, ref invoiceInfo.date, 3);
                Array.Reverse(invoiceInfo.date);
                if (irsaliye) invoiceInfo.flag |= 1u;
                uint retcode = 0;
                if (GetTransactionHandle(CurrentInterface) == 0)
                {
                    ulong transactionHandle = 0;
                    retcode = GMPSmartDLL.FP3_Start(CurrentInterface, ref transactionHandle, isBackground, GetUniqueIdByInterface(CurrentInterface), 24, null, 0, null, 0, 10000);
                    AddTrxHandles(CurrentInterface, transactionHandle, isBackground);
                    if (retcode != 0) HandleErrorCode(retcode);
                    retcode = GMPSmartDLL.FP3_OptionFlags(CurrentInterface, GetTransactionHandle(CurrentInterface), ref activeFlags, 7ul, 0ul, SystemTimeOut);
                    if (retcode != 0) HandleErrorCode(retcode);
                }
                retcode = Json_GMPSmartDLL.FP3_SetInvoice(CurrentInterface, GetTransactionHandle(CurrentInterface), ref invoiceInfo, ref ticket, SystemTimeOut);
                if (retcode != 0)
                {
                    HandleErrorCode(retcode);
                }
                retcode = GMPSmartDLL.FP3_TicketHeader(CurrentInterface, GetTransactionHandle(CurrentInterface), TTicketType.TInvoice, SystemTimeOut);
                if (retcode != 0 && retcode != (uint)GMPResponseCodes.GMP_RECEIPT_HEADER_ALREADY_SET)
                {
                    HandleErrorCode(retcode);
                }
                if (veresiye)
                {
                    DigerOdemeLocal(EPaymentTypes.PAYMENT_ACIK_HESAP, ParcaliToplamIndirim, dt, basamak, out error, uniqid);
                }
                else
                {
                    DepartmentSale(dt, basamak);
                    YazarkasayaVeriGonder();
                    ST_TICKET discountTicket = new ST_TICKET();
                    ushort itemIndex = 65535;
                    int discountAmount = Convert.ToInt32(ParcaliToplamIndirim);
                    errorResponseReturning = Json_GMPSmartDLL.FP3_Minus(CurrentInterface, GetTransactionHandle(CurrentInterface), discountAmount, "Indirim", ref discountTicket, itemIndex, SystemTimeOut);
                    if (NakitToplam != 0)
                    {
                        ushort currency = 949;
                        ST_PAYMENT_REQUEST[] cashRequests = new ST_PAYMENT_REQUEST[1];
                        for (int i = 0; i < cashRequests.Length; i++)
                        {
                            cashRequests[i] = new ST_PAYMENT_REQUEST();
                        }
                        cashRequests[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CASH_TL;
                        cashRequests[0].subtypeOfPayment = 0;
                        cashRequests[0].payAmount = NakitToplam;
                        cashRequests[0].payAmountCurrencyCode = currency;
                        GetPayment(cashRequests, 1);
                    }
                    if (KrediToplam != 0)
                    {
                        byte numberOfTotalRecords = 0;
                        byte numberOfRecordsReceived = 0;
                        ST_PAYMENT_APPLICATION_INFO[] paymentApplicationInfo = new ST_PAYMENT_APPLICATION_INFO[24];
                        ushort currency = 949;
                        retcode = Json_GMPSmartDLL.FP3_GetPaymentApplicationInfo(CurrentInterface, ref numberOfTotalRecords, ref numberOfRecordsReceived, ref paymentApplicationInfo, 24);
                        if (retcode != 0)
                            HandleErrorCode(retcode);
                        else
                        {
                            if (numberOfRecordsReceived == 0) return;
                            int numberOfInstallments = 0;
                            ST_PAYMENT_REQUEST[] cardRequests = new ST_PAYMENT_REQUEST[1];
                            for (int i = 0; i < cardRequests.Length; i++)
                            {
                                cardRequests[i] = new ST_PAYMENT_REQUEST();
                            }
                            cardRequests[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CREDIT_CARD;
                            cardRequests[0].subtypeOfPayment = 0;
                            cardRequests[0].payAmount = KrediToplam;
                            cardRequests[0].payAmountCurrencyCode = currency;
                            ushort bkmId = 0;
                            if (numberOfRecordsReceived > 0) bkmId = paymentApplicationInfo[0].u16BKMId;
                            if (bkmId.Equals(null))
                                cardRequests[0].bankBkmId = 0;
                            else
                                cardRequests[0].bankBkmId = bkmId;
                            cardRequests[0].numberOfinstallments = (ushort)numberOfInstallments;
                            cardRequests[0].rawData = Encoding.Default.GetBytes("RawData from external application for the payment application");
                            cardRequests[0].rawDataLen = (ushort)cardRequests[0].rawData.Length;
                            GetPayment(cardRequests, 1);
                        }
                    }
                    this.uniqid = m_uniqueId.ToString();
                }
            }
            catch (Exception ex)
            {
                error = (uint)ex.HResult;
            }
        }

        public void ParcaliOdemeBatch(DataTable dt, DataTable dtOdeme, decimal ParcaliToplamIndirim, out uint? error, uint NakitToplam = 0u, uint KrediToplam = 0u, uint YemekCekiToplam = 0u, string YemekCekiIsim = "", uint VeresiyeToplam = 0u, int basamak = 0, string uniqid = "")
        {
            string uniqueIdText = "";
            error = 0u;
            try
            {
                try
                {
                    uint retcode = 0;
                    m_listBatchCommand.Items.Clear();
                    listBatchCommand.Items.Clear();
                    errorResponseReturning = 0u;
                    FisIptal = false;
                    ST_TICKET ticket = new ST_TICKET();
                    ulong transactionHandle = 0;
                    byte[] startUniqueId = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                    retcode = GMPSmartDLL.FP3_Start(CurrentInterface, ref transactionHandle, isBackground, startUniqueId, startUniqueId.Length, null, 0, null, 0, 10000);
                    AddTrxHandles(CurrentInterface, transactionHandle, isBackground);
                    if (retcode == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                    {
                        FisIptalLocal();
                        retcode = 0;
                    }
                    if (retcode == 0)
                    {
                        if (GetTransactionHandle(CurrentInterface) == 0) HandleAc();
                        OptionFlags();
                        FisBasligiYazdir();
                        DepartmentSale(dt, basamak);
                        if (ParcaliToplamIndirim > decimal.Zero)
                        {
                            try
                            {
                                Indirim(65535, false, Convert.ToInt32(ParcaliToplamIndirim));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.ToString());
                            }
                        }
                        foreach (DataRow row in dtOdeme.Rows)
                        {
                            switch (row["OdemeTuru"].ToString())
                            {
                                case "Nakit":
                                    NakitOdeme(EPaymentTypes.PAYMENT_CASH_TL, (uint)row["Tutar"]);
                                    break;
                                case "Kredi Kartı":
                                    KrediKartiOdeme(EPaymentTypes.PAYMENT_BANK_CARD, (uint)row["Tutar"], (int)row["OdemeID"]);
                                    break;
                                case "Yemek Çeki":
                                    YemekCekiOdeme((uint)row["Tutar"], (int)row["OdemeID"]);
                                    break;
                                case "Veresiye":
                                    NakitOdeme(EPaymentTypes.PAYMENT_ACIK_HESAP, (uint)row["Tutar"]);
                                    break;
                            }
                        }
                        ToplamYazdir();
                        MFOnceYazdir();
                        MFYazdir();
                        HandleKapat();
                        ProcessBatchCommand(ref retcode, ref ticket);
                    }
                    bool failed;
                    if (string.IsNullOrEmpty(ticket.LastPaymentErrorCode) && retcode == 0)
                        failed = errorResponseReturning > 0;
                    else
                        failed = true;
                    if (failed)
                    {
                        string errorDescription = "";
                        error = !string.IsNullOrEmpty(ticket.LastPaymentErrorCode) ? Convert.ToUInt32(ticket.LastPaymentErrorCode) : retcode;
                        if (ticket.LastPaymentErrorMsg != "") errorDescription = "Hata Açıklama : " + ticket.LastPaymentErrorMsg + " [" + ticket.LastPaymentErrorCode + "]";
                        if (retcode != 0)
                        {
                            string errorText = DisplayErrorMessage(retcode);
                            errorMessage = errorText.Replace("\0", "") + "\n\n" + errorDescription.Trim();
                        }
                        bool paymentCompleted;
                        if (ticket.BankPaymentUniqueId != null)
                            paymentCompleted = ticket.stPayment?[0].payAmount == ticket.stPayment?[0].orgAmount;
                        else
                            paymentCompleted = false;
                        if (paymentCompleted)
                        {
                            OdemeIptal();
                            ProcessBatchCommand(ref retcode, ref ticket);
                        }
                        FisIptalLocal();
                    }
                    for (int i = 0; i < 24; i++)
                    {
                        uniqueIdText += ticket.uniqueId[i].ToString("X2");
                    }
                    uniqidResponse = uniqueIdText;
                    errorResponseReturning = error;
                }
                catch (Exception ex)
                {
                    YKHata.Kaydet(Sorgu, DateTime.Now.ToString(), this.ToString(), MethodBase.GetCurrentMethod().Name, Application.ProductVersion, ex.Message, ex.ToString());
                }
            }
            finally
            {
                uniqidResponse = uniqueIdText;
                errorResponseReturning = error;
            }
        }

        private void FisIptalBatch()
        {
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            bufferLen = GMPSmartDLL.prepare_VoidAll(buffer, buffer.Length);
            AddIntoCommandBatch("prepare_VoidAll", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
            Array.Clear(buffer, 0, buffer.Length);
            bufferLen = 0;
            bufferLen = GMPSmartDLL.prepare_Close(buffer, buffer.Length);
            AddIntoCommandBatch("prepare_Close", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
            ClearTransactionUniqueId(CurrentInterface);
        }

        private void HandleAc()
        {
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            bufferLen = GMPSmartDLL.prepare_Start(buffer, buffer.Length, GetUniqueIdByInterface(CurrentInterface), 24, null, 0, null, 0);
            AddIntoCommandBatch("prepare_Start", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
        }

        private void FisBasligiYazdir()
        {
            string ticketHeader = "ticketHeader_001";
            int ticketType = Convert.ToInt32(ticketHeader.Substring(ticketHeader.IndexOf('_') + 1));
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            bufferLen = GMPSmartDLL.prepare_TicketHeader(buffer, buffer.Length, (TTicketType)ticketType);
            AddIntoCommandBatch("prepare_TicketHeader", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
        }

        private void OptionFlags()
        {
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            bufferLen = GMPSmartDLL.prepare_OptionFlags(buffer, buffer.Length, 7ul, 0ul);
            AddIntoCommandBatch("prepare_OptionFlags", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
        }

        private void OdemeSekliYazdir(uint NakitToplam = 0u, uint KrediToplam = 0u)
        {
            if (NakitToplam != 0)
            {
                uint amount = 0;
                ushort currency = 0;
                if (currency == 0) currency = 949;
                amount = (uint)getAmount(NakitToplam.ToString());
                ST_PAYMENT_REQUEST[] paymentRequests = new ST_PAYMENT_REQUEST[1];
                for (int i = 0; i < paymentRequests.Length; i++)
                {
                    paymentRequests[i] = new ST_PAYMENT_REQUEST();
                }
                paymentRequests[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CASH_TL;
                paymentRequests[0].subtypeOfPayment = 0;
                paymentRequests[0].payAmount = amount;
                paymentRequests[0].payAmountCurrencyCode = currency;
                GetPaymentBatch(paymentRequests, 1);
            }
            else if (KrediToplam != 0)
            {
                byte numberOfTotalRecords = 0;
                byte numberOfRecordsReceived = 0;
                ST_PAYMENT_APPLICATION_INFO[] paymentApplicationInfo = new ST_PAYMENT_APPLICATION_INFO[24];
                ushort currency = 949;
                uint retcode = Json_GMPSmartDLL.FP3_GetPaymentApplicationInfo(CurrentInterface, ref numberOfTotalRecords, ref numberOfRecordsReceived, ref paymentApplicationInfo, 24);
                if (retcode != 0)
                    HandleErrorCode(retcode);
                else if (numberOfRecordsReceived != 0)
                {
                    int numberOfInstallments = 0;
                    ST_PAYMENT_REQUEST[] paymentRequests = new ST_PAYMENT_REQUEST[1];
                    for (int i = 0; i < paymentRequests.Length; i++)
                    {
                        paymentRequests[i] = new ST_PAYMENT_REQUEST();
                    }
                    paymentRequests[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CREDIT_CARD;
                    paymentRequests[0].subtypeOfPayment = 0;
                    paymentRequests[0].payAmount = KrediToplam;
                    paymentRequests[0].payAmountCurrencyCode = currency;
                    ushort bkmId = 0;
                    if (numberOfRecordsReceived > 0) bkmId = paymentApplicationInfo[0].u16BKMId;
                    if (bkmId.Equals(null))
                        paymentRequests[0].bankBkmId = 0;
                    else
                        paymentRequests[0].bankBkmId = bkmId;
                    paymentRequests[0].numberOfinstallments = (ushort)numberOfInstallments;
                    paymentRequests[0].rawData = Encoding.Default.GetBytes("RawData from external application for the payment application");
                    paymentRequests[0].rawDataLen = (ushort)paymentRequests[0].rawData.Length;
                    GetPaymentBatch(paymentRequests, 1);
                }
            }
        }

        private void NakitOdeme(EPaymentTypes paymentType, uint amount)
        {
            ST_PAYMENT_REQUEST[] paymentRequests = new ST_PAYMENT_REQUEST[1];
            for (int i = 0; i < paymentRequests.Length; i++)
            {
                paymentRequests[i] = new ST_PAYMENT_REQUEST();
            }
            paymentRequests[0].typeOfPayment = (uint)paymentType;
            paymentRequests[0].subtypeOfPayment = 0;
            paymentRequests[0].payAmount = amount;
            paymentRequests[0].payAmountCurrencyCode = 949;
            GetPaymentBatch(paymentRequests, 1);
        }

        private void YemekCekiOdeme(uint Amount, int PaymentID)
        {
            byte numberOfTotalRecords = 0;
            byte numberOfRecordsReceived = 0;
            ST_PAYMENT_APPLICATION_INFO[] vasApplicationInfo = new ST_PAYMENT_APPLICATION_INFO[24];
            uint retcode = Json_GMPSmartDLL.FP3_GetVasApplicationInfo(CurrentInterface, ref numberOfTotalRecords, ref numberOfRecordsReceived, ref vasApplicationInfo, 8);
            if (retcode != 0)
                HandleErrorCode(retcode);
            else
            {
                ST_PAYMENT_REQUEST[] paymentRequests = new ST_PAYMENT_REQUEST[1];
                paymentRequests[0] = new ST_PAYMENT_REQUEST();
                paymentRequests[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_YEMEKCEKI;
                paymentRequests[0].subtypeOfPayment = 0;
                paymentRequests[0].payAmount = Amount;
                paymentRequests[0].payAmountCurrencyCode = 949;
                paymentRequests[0].bankBkmId = (ushort)PaymentID;
                paymentRequests[0].numberOfinstallments = 0;
                GetPaymentBatch(paymentRequests, 1);
            }
        }

        private void KrediKartiOdeme(EPaymentTypes paymentType, uint amount, int PaymentID)
        {
            byte numberOfTotalRecords = 0;
            byte numberOfRecordsReceived = 0;
            ST_PAYMENT_APPLICATION_INFO[] paymentApplicationInfo = new ST_PAYMENT_APPLICATION_INFO[24];
            uint retcode = Json_GMPSmartDLL.FP3_GetPaymentApplicationInfo(CurrentInterface, ref numberOfTotalRecords, ref numberOfRecordsReceived, ref paymentApplicationInfo, 24);
            if (retcode != 0)
                HandleErrorCode(retcode);
            else
            {
                if (numberOfRecordsReceived == 0)
                {
                    return;
                }
                int numberOfInstallments = 0;
                ST_PAYMENT_REQUEST[] paymentRequests = new ST_PAYMENT_REQUEST[1];
                for (int i = 0; i < paymentRequests.Length; i++)
                {
                    paymentRequests[i] = new ST_PAYMENT_REQUEST();
                }
                paymentRequests[0].typeOfPayment = (uint)paymentType;
                paymentRequests[0].subtypeOfPayment = 0;
                paymentRequests[0].payAmount = amount;
                paymentRequests[0].payAmountCurrencyCode = 949;
                if (PaymentID == 0 && paymentApplicationInfo != null) PaymentID = paymentApplicationInfo[0].u16BKMId;
                paymentRequests[0].bankBkmId = (ushort)PaymentID;
                paymentRequests[0].numberOfinstallments = (ushort)numberOfInstallments;
                paymentRequests[0].rawData = Encoding.Default.GetBytes("RawData from external application for the payment application");
                paymentRequests[0].rawDataLen = (ushort)paymentRequests[0].rawData.Length;
                GetPaymentBatch(paymentRequests, 1);
            }
        }

        private void DepartmentSale(DataTable dt, int basamak)
        {
            foreach (DataRow row in dt.Rows)
            {
                byte countPrecision = Convert.ToByte(row["Ondalik"]);
                ushort currency = 949;
                int deptIndex = 0;
                DataRow[] kdvRows = KdvList.Select("KdvOrani = '" + Convert.ToInt32(row["Kdv"]).ToString() + "'");
                if (kdvRows.Length != 0) deptIndex = Convert.ToInt32(kdvRows[0]["Index"]);
                ST_ITEM item = new ST_ITEM();
                item.type = 1;
                item.subType = 0;
                item.deptIndex = (byte)deptIndex;
                item.amount = Convert.ToUInt32(row["Tutar"]);
                item.currency = currency;
                item.count = Convert.ToUInt32(row["Miktar"]);
                item.unitType = Convert.ToByte(row["Birim"]);
                item.pluPriceIndex = 0;
                item.countPrecition = countPrecision;
                item.name = row["StokIsim"].ToString();
                item.barcode = row["Barkod"].ToString();
                if (PromotionModel.Instance.Amount != 0)
                {
                    item.promotion.amount = (int)PromotionModel.Instance.Amount;
                    item.promotion.ticketMsg = PromotionModel.Instance.Message;
                    item.promotion.type = (byte)PromotionModel.Instance.Type;
                    PromotionModel.Instance.Clear();
                }
                byte[] buffer = new byte[1024];
                int bufferLen = 0;
                bufferLen = Json_GMPSmartDLL.prepare_ItemSale(buffer, buffer.Length, ref item);
                AddIntoCommandBatch("prepare_ItemSale", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
            }
        }

        private void Indirim(ushort m_itemNo, bool YuzdeselIndirim, int changedAmount)
        {
            if (m_itemNo != 65535) m_itemNo--;
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            byte[] message = new byte[0];
            if (YuzdeselIndirim)
            {
                bufferLen = GMPSmartDLL.prepare_Dec(buffer, buffer.Length, Convert.ToByte(changedAmount.ToString()), m_itemNo);
                AddIntoCommandBatch("prepare_Dec", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
            }
            else
            {
                bufferLen = GMPSmartDLL.prepare_Minus_Ex(buffer, buffer.Length, changedAmount, message, m_itemNo);
                AddIntoCommandBatch("prepare_Minus_Ex", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
            }
        }

        private void Total()
        {
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            bufferLen = GMPSmartDLL.prepare_Pretotal(buffer, buffer.Length);
            AddIntoCommandBatch("prepare_Pretotal", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
        }

        private void ToplamYazdir()
        {
            uint retcode = 61451;
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            bufferLen = GMPSmartDLL.prepare_PrintTotalsAndPayments(buffer, buffer.Length);
            AddIntoCommandBatch("prepare_PrintTotalsAndPayments", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
            HandleErrorCode(retcode);
        }

        private void MFOnceYazdir()
        {
            uint retcode = 61451;
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            bufferLen = GMPSmartDLL.prepare_PrintBeforeMF(buffer, buffer.Length);
            AddIntoCommandBatch("prepare_PrintBeforeMF", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
            HandleErrorCode(retcode);
        }

        private void MFYazdir()
        {
            uint retcode = 61451;
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            bufferLen = GMPSmartDLL.prepare_PrintMF(buffer, buffer.Length);
            AddIntoCommandBatch("prepare_PrintMF", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
            HandleErrorCode(retcode);
        }

        private void HandleKapat()
        {
            uint retcode = 61451;
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            bufferLen = GMPSmartDLL.prepare_Close(buffer, buffer.Length);
            AddIntoCommandBatch("prepare_Close", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
            if (retcode == 0) ClearTransactionUniqueId(CurrentInterface);
            HandleErrorCode(retcode);
        }

        private void OdemeIptal()
        {
            uint retcode = 61451;
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            bufferLen = GMPSmartDLL.prepare_VoidPayment(buffer, buffer.Length, 0);
            AddIntoCommandBatch("prepare_VoidPayment", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
            HandleErrorCode(retcode);
        }

        private void AddIntoCommandBatch(string commandName, int commandType, byte[] buffer, int bufferLen)
        {
            byte[] command = new byte[bufferLen + 6];
            byte[] commandTypeBytes = new byte[4];
            int commandTypeLen = 0;
            StringToByteArray(commandType.ToString("X2"), commandTypeBytes, ref commandTypeLen);
            Buffer.BlockCopy(commandTypeBytes, 0, command, 0, 4);
            byte[] lengthBytes = new byte[2];
            int lengthLen = 0;
            string lengthHex = bufferLen.ToString("X2");
            if (lengthHex.Length % 2 == 1) lengthHex = "0" + lengthHex;
            StringToByteArray(lengthHex, lengthBytes, ref lengthLen);
            Buffer.BlockCopy(lengthBytes, 0, command, 4, 2);
            Buffer.BlockCopy(buffer, 0, command, 6, bufferLen);
            ListViewItem listItem = new ListViewItem((m_listBatchCommand.Items.Count + 1).ToString());
            listItem.SubItems.Add(commandName);
            listItem.SubItems.Add(ByteArrayToString(command, bufferLen + 6));
            listBatchCommand.Items.Add(listItem);
        }

        private int getAmount(string textAmount)
        {
            int amount = 0;
            if (textAmount != "")
            {
                if (textAmount.Contains("X"))
                {
                    int count = Convert.ToInt32(textAmount.Substring(0, textAmount.IndexOf('X')));
                    int separatorIndex = textAmount.IndexOf('X');
                    amount = Convert.ToInt32(textAmount.Substring(separatorIndex + 1));
                }
                else
                {
                    amount = Convert.ToInt32(textAmount);
                }
            }
            return amount;
        }

        private string ByteArrayToString(byte[] buffer, int bufferLen)
        {
            string hex = "";
            for (int i = 0; i < bufferLen; i++)
            {
                hex += buffer[i].ToString("X2");
            }
            return hex;
        }

        public void StringToByteArray(string s, byte[] Out_byteArr, ref int Out_byteArrLen)
        {
            byte[] bytes = new byte[s.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                string hexByte = s.Substring(i * 2, 2);
                bytes[bytes.Length - 1 - i] = Convert.ToByte(hexByte, 16);
            }
            Out_byteArrLen = bytes.Length;
            Array.Copy(bytes, 0, Out_byteArr, 0, bytes.Length);
        }

        private int GetBatchCommand(byte[] sendBuffer)
        {
            int commandCount = listBatchCommand.Items.Count;
            uint currentTag = 0;
            int sendBufferLen = 0;
            byte[] tlvData = new byte[16384];
            ushort tlvDataLen = 0;
            for (int i = 0; i < commandCount; i++)
            {
                byte[] commandBytes = new byte[1024];
                int commandLen = 0;
                ushort dataLen = 0;
                uint tag;
                string commandText = listBatchCommand.Items[i].SubItems[2].Text;
                StringToByteArray(commandText, commandBytes, ref commandLen);
                if (commandLen == 0)
                {
                    continue;
                }
                string hex = "";
                for (int j = commandLen - 4; j < commandLen; j++)
                {
                    hex += commandBytes[j].ToString("X2");
                }
                tag = uint.Parse(hex, NumberStyles.HexNumber);
                hex = "";
                for (int j = commandLen - 6; j < commandLen - 4; j++)
                {
                    hex += commandBytes[j].ToString("X2");
                }
                dataLen = ushort.Parse(hex, NumberStyles.HexNumber);
                if (currentTag == 0) currentTag = tag;
                if (currentTag != tag)
                {
                    sendBufferLen += GMPSmartDLL.gmpSetTLV_HL(sendBuffer, sendBufferLen, currentTag, tlvData, tlvDataLen);
                    tlvDataLen = 0;
                    currentTag = tag;
                }
                StringToByteArray_Rev(commandText, commandBytes, ref commandLen);
                Buffer.BlockCopy(commandBytes, 6, tlvData, tlvDataLen, dataLen);
                tlvDataLen += dataLen;
            }
            if (tlvDataLen != 0)
            {
                sendBufferLen += GMPSmartDLL.gmpSetTLV_HL(sendBuffer, sendBufferLen, currentTag, tlvData, tlvDataLen);
                tlvDataLen = 0;
            }
            return sendBufferLen;
        }

        public void StringToByteArray_Rev(string s, byte[] Out_byteArr, ref int Out_byteArrLen)
        {
            byte[] bytes = new byte[s.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                string hexByte = s.Substring(i * 2, 2);
                bytes[i] = Convert.ToByte(hexByte, 16);
            }
            Out_byteArrLen = bytes.Length;
            Array.Copy(bytes, 0, Out_byteArr, 0, bytes.Length);
        }

        public void ProcessBatchCommand(ref uint retcode, ref ST_TICKET m_stTicket)
        {
            retcode = 0;
            byte[] sendBuffer = new byte[16384];
            ushort sendBufferLen = 0;
            ST_MULTIPLE_RETURN_CODE[] returnCodes = new ST_MULTIPLE_RETURN_CODE[1024];
            uint tag = 0;
            byte[] commandData = new byte[16384];
            ushort commandDataLen = 0;
            ushort numberOfReturnCodes = 512;
            sendBufferLen = (ushort)GetBatchCommand(sendBuffer);
            if (sendBufferLen == 0)
            {
                return;
            }

            ushort offset = 0;
            ulong transactionHandle = 0;
            while (offset < sendBufferLen && retcode == 0)
            {
                offset += GMPSmartDLL.gmpReadTLVtag(ref tag, sendBuffer, offset);
                offset += GMPSmartDLL.gmpReadTLVlen_HL(ref commandDataLen, sendBuffer, offset);
                Buffer.BlockCopy(sendBuffer, offset, commandData, 0, commandDataLen);
                offset += commandDataLen;
                switch (tag)
                {
                    case (uint)GMPResponseCodes.TAG_APP_SYS_SALE:
                    case (uint)GMPResponseCodes.TAG_APP_SYS_VAS:
                        transactionHandle = GetTransactionHandle(CurrentInterface);
                        retcode = Json_GMPSmartDLL.FP3_MultipleCommand(CurrentInterface, ref transactionHandle, ref returnCodes, ref numberOfReturnCodes, commandData, commandDataLen, ref m_stTicket, 100000);
                        ACTIVE_TRX_HANDLE = transactionHandle;
                        break;
                    case (uint)GMPResponseCodes.TAG_APP_SYS_SALE_UNATTENDED:
                    case (uint)GMPResponseCodes.TAG_APP_SYS_VAS_UNATTENDED:
                        retcode = (uint)GMPResponseCodes.GMP_NOT_IMPLEMENTED_FEATURE;
                        break;
                }
            }
            if (retcode == 0)
            {
                numberOfReturnCodes = (ushort)listBatchCommand.Items.Count;
                for (int i = 0; i < numberOfReturnCodes; i++)
                {
                    if (returnCodes.Length - 1 < i)
                    {
                        break;
                    }
                    byte[] errorText = new byte[256];
                    if (returnCodes[i] != null)
                    {
                        if (returnCodes[i].indexOfSubCommand == 0 || returnCodes[i].subCommand == 0) continue;
                        if (returnCodes[i].retcode != 0) retcode = returnCodes[i].retcode;
                        GMPSmartDLL.GetErrorMessage(returnCodes[i].retcode, errorText);
                    }
                    listBatchCommand.Items[i].SubItems[2].Text = GMP_Tools.SetEncoding(errorText);
                }
                for (int i = 0; i < listBatchCommand.Items.Count; i++)
                {
                    ListViewItem listItem = new ListViewItem(Convert.ToString(m_listBatchCommand.Items.Count + 1));
                    listItem.SubItems.Add(listBatchCommand.Items[i].SubItems[1].Text);
                    listItem.SubItems.Add(listBatchCommand.Items[i].SubItems[2].Text);
                    m_listBatchCommand.Items.Add(listItem);
                }
                DisplayTransaction(m_stTicket, false);
            }
            listBatchCommand.Items.Clear();
            HandleErrorCode(retcode);
        }

        public string DisplayErrorMessage(uint errorCode)
        {
            byte[] errorText = new byte[256];
            GMPSmartDLL.GetErrorMessage(errorCode, errorText);
            return "Hata Kodu = 0x" + errorCode.ToString("X2").PadLeft(4, '0') + " : " + GMP_Tools.SetEncoding(errorText);
        }

        public void GetAllBank(string DosyaYolu)
        {
            try
            {
                List<OKCOdeme> paymentList = new List<OKCOdeme>();
                byte numberOfTotalRecords = 0;
                byte numberOfRecordsReceived = 0;
                ST_PAYMENT_APPLICATION_INFO[] applicationInfo = new ST_PAYMENT_APPLICATION_INFO[24];
                uint retcode = Json_GMPSmartDLL.FP3_GetPaymentApplicationInfo(CurrentInterface, ref numberOfTotalRecords, ref numberOfRecordsReceived, ref applicationInfo, 24);
                if (retcode != 0)
                {
                    HandleErrorCode(retcode);
                    return;
                }
                for (int i = 0; i < numberOfRecordsReceived; i++)
                {
                    OKCOdeme bank = new OKCOdeme();
                    bank.ID = applicationInfo[i].u16BKMId;
                    bank.Adi = GMP_Tools.GetStringFromBytes(applicationInfo[i].name);
                    bank.Tip = "BANKA";
                    paymentList.Add(bank);
                }
                retcode = Json_GMPSmartDLL.FP3_GetVasApplicationInfo(CurrentInterface, ref numberOfTotalRecords, ref numberOfRecordsReceived, ref applicationInfo, 256);
                if (retcode != 0)
                {
                    HandleErrorCode(retcode);
                    return;
                }
                for (int i = 0; i < numberOfRecordsReceived; i++)
                {
                    OKCOdeme application = new OKCOdeme();
                    application.ID = applicationInfo[i].u16AppId;
                    application.Adi = GMP_Tools.GetStringFromBytes(applicationInfo[i].name);
                    application.Tip = "APP";
                    paymentList.Add(application);
                }
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(paymentList, Newtonsoft.Json.Formatting.Indented);
                System.IO.File.WriteAllText(DosyaYolu + "\\İngenico Ödeme Listesi.json", json);
            }
            catch (Exception ex)
            {
                YKHata.Kaydet(Sorgu, DateTime.Now.ToString(), this.ToString(), MethodBase.GetCurrentMethod().Name, Application.ProductVersion, ex.Message, ex.ToString());
            }
        }

        private uint YazarkasayaVeriGonder()
        {
            uint retcode = 0;
            byte[] sendBuffer = new byte[16384];
            ushort sendBufferLen = 0;
            ST_MULTIPLE_RETURN_CODE[] returnCodes = new ST_MULTIPLE_RETURN_CODE[1024];
            ST_TICKET ticket = new ST_TICKET();
            uint tag = 0;
            byte[] commandData = new byte[16384];
            ushort commandDataLen = 0;
            ushort numberOfReturnCodes = 512;
            sendBufferLen = (ushort)GetBatchCommand(sendBuffer);
            if (sendBufferLen == 0) return retcode;

            ushort offset = 0;
            ulong transactionHandle = 0;
            while (offset < sendBufferLen && retcode == 0)
            {
                offset += GMPSmartDLL.gmpReadTLVtag(ref tag, sendBuffer, offset);
                offset += GMPSmartDLL.gmpReadTLVlen_HL(ref commandDataLen, sendBuffer, offset);
                Buffer.BlockCopy(sendBuffer, offset, commandData, 0, commandDataLen);
                offset += commandDataLen;
                switch (tag)
                {
                    case (uint)GMPResponseCodes.TAG_APP_SYS_SALE:
                    case (uint)GMPResponseCodes.TAG_APP_SYS_VAS:
                        transactionHandle = GetTransactionHandle(CurrentInterface);
                        retcode = Json_GMPSmartDLL.FP3_MultipleCommand(CurrentInterface, ref transactionHandle, ref returnCodes, ref numberOfReturnCodes, commandData, commandDataLen, ref ticket, 100000);
                        ACTIVE_TRX_HANDLE = transactionHandle;
                        break;
                    case (uint)GMPResponseCodes.TAG_APP_SYS_SALE_UNATTENDED:
                    case (uint)GMPResponseCodes.TAG_APP_SYS_VAS_UNATTENDED:
                        retcode = (uint)GMPResponseCodes.GMP_NOT_IMPLEMENTED_FEATURE;
                        break;
                }
            }
            if (retcode == 0)
            {
                numberOfReturnCodes = (ushort)listBatchCommand.Items.Count;
                for (int i = 0; i < numberOfReturnCodes; i++)
                {
                    byte[] errorText = new byte[256];
                    if (returnCodes[i] != null)
                    {
                        if (returnCodes[i].indexOfSubCommand == 0 || returnCodes[i].subCommand == 0) continue;
                        GMPSmartDLL.GetErrorMessage(returnCodes[i].retcode, errorText);
                        if (returnCodes[i].retcode != 0) retcode = returnCodes[i].retcode;
                    }
                    listBatchCommand.Items[i].SubItems[2].Text = GMP_Tools.SetEncoding(errorText);
                }
                for (int i = 0; i < listBatchCommand.Items.Count; i++)
                {
                    ListViewItem listItem = new ListViewItem(Convert.ToString(m_listBatchCommand.Items.Count + 1));
                    listItem.SubItems.Add(listBatchCommand.Items[i].SubItems[1].Text);
                    listItem.SubItems.Add(listBatchCommand.Items[i].SubItems[2].Text);
                    m_listBatchCommand.Items.Add(listItem);
                }
                listBatchCommand.Items.Clear();
                DisplayTransaction(ticket, false);
            }
            HandleErrorCode(retcode);
            return retcode;
        }

        private void DisplayTransaction(ST_TICKET pstTicket, bool itemDetail)
        {
            try
            {
                m_listTransaction.Items.Clear();
                string uniqueIdText = "";
                for (int i = 0; i < 24; i++)
                {
                    uniqueIdText += pstTicket.uniqueId[i].ToString("X2");
                }
                TransactionInfo(m_listTransaction, string.Format("UNIQUE ID        : " + uniqueIdText));
                TransactionInfo(m_listTransaction, string.Format("TICKET TYPE      : " + pstTicket.ticketType.ToString()));
                TransactionInfo(m_listTransaction, string.Format("Z NO             : " + pstTicket.ZNo.ToString()));
                TransactionInfo(m_listTransaction, string.Format("F NO             : " + pstTicket.FNo.ToString()));
                TransactionInfo(m_listTransaction, string.Format("EJNO             : " + pstTicket.EJNo.ToString()));
                TransactionInfo(m_listTransaction, string.Format("TRANSACTION FLAG : " + pstTicket.TransactionFlags.ToString().PadLeft(8, '0')));
                if ((pstTicket.TransactionFlags & 2u) != 0) TransactionInfo(m_listTransaction, string.Format("                : FLG_XTRANS_GMP3"));
                if ((pstTicket.TransactionFlags & 131072u) != 0) TransactionInfo(m_listTransaction, string.Format("                : FLG_XTRANS_TICKET_HEADER_PRINTED"));
                if ((pstTicket.TransactionFlags & 262144u) != 0) TransactionInfo(m_listTransaction, string.Format("                : FLG_XTRANS_TICKET_TOTALS_AND_PAYMENTS_PRINTED"));
                if ((pstTicket.TransactionFlags & 524288u) != 0) TransactionInfo(m_listTransaction, string.Format("                : FLG_XTRANS_TICKET_FOOTER_BEFORE_MF_PRINTED"));
                if ((pstTicket.TransactionFlags & 1048576u) != 0) TransactionInfo(m_listTransaction, string.Format("                : FLG_XTRANS_TICKET_FOOTER_MF_PRINTED"));
                if ((pstTicket.TransactionFlags & 2097152u) != 0) TransactionInfo(m_listTransaction, string.Format("                : FLG_XTRANS_ONLINE_INVOICE_PARAMETERS_SET"));
                if ((pstTicket.TransactionFlags & 256u) != 0) TransactionInfo(m_listTransaction, string.Format("                : FLG_XTRANS_TAXFREE_PARAMETERS_SET"));
                if ((pstTicket.TransactionFlags & 32768u) != 0) TransactionInfo(m_listTransaction, string.Format("                : FLG_XTRANS_INVOICE_PARAMETERS_SET"));
                if ((pstTicket.TransactionFlags & 4096u) != 0) TransactionInfo(m_listTransaction, string.Format("                : FLG_XTRANS_FULL_RCPT_CANCEL"));
                if ((pstTicket.TransactionFlags & 8192u) != 0) TransactionInfo(m_listTransaction, string.Format("                : FLG_XTRANS_NONEY_COLLECTION_EXISTS"));
                if ((pstTicket.TransactionFlags & 16384u) != 0) TransactionInfo(m_listTransaction, string.Format("                : FLG_XTRANS_TAXLESS_ITEM_EXISTS"));
                if ((pstTicket.TransactionFlags & 512u) != 0) TransactionInfo(m_listTransaction, string.Format("                : FLG_XTRANS_TICKETTING_EXISTS"));
                TransactionInfo(m_listTransaction, string.Format("OPTION FLAG      : " + pstTicket.OptionFlags.ToString().PadLeft(8, '0')));
                TransactionInfo(m_listTransaction, string.Format(Localization.ProcDate.PadRight(30) + " : {0}/{1}/20{2}", pstTicket.szTicketDate.Substring(4, 2), pstTicket.szTicketDate.Substring(2, 2), pstTicket.szTicketDate.Substring(0, 2)));
                TransactionInfo(m_listTransaction, string.Format(Localization.ProcTime.PadRight(30) + " : {0}:{1}:{2}", pstTicket.szTicketTime.Substring(0, 2), pstTicket.szTicketTime.Substring(2, 2), pstTicket.szTicketTime.Substring(4, 2)));
                TransactionInfo(m_listTransaction, string.Format(Localization.Total.PadRight(30) + " : {0}.{1}", (pstTicket.TotalReceiptAmount / 100u).ToString(), (pstTicket.TotalReceiptAmount % 100u).ToString().PadLeft(2, '0')));
                if (pstTicket.KatkiPayiAmount != 0) TransactionInfo(m_listTransaction, string.Format("MATRAHSZ        : {0}.{1}", pstTicket.KatkiPayiAmount / 100u, pstTicket.KatkiPayiAmount % 100u));
                TransactionInfo(m_listTransaction, string.Format(Localization.TotalTax.PadRight(30) + " : {0}.{1}", pstTicket.TotalReceiptTax / 100u, (pstTicket.TotalReceiptTax % 100u).ToString().PadLeft(2, '0')));
                TransactionInfo(m_listTransaction, Localization.ItemTable.PadRight(30) + " : " + pstTicket.totalNumberOfItems.ToString());
                if (pstTicket.TotalReceiptDiscount != 0) TransactionInfo(m_listTransaction, string.Format("TOTAL DISCOUNT  : {0}.{1}", pstTicket.TotalReceiptDiscount / 100u, pstTicket.TotalReceiptDiscount % 100u));
                if (pstTicket.TotalReceiptIncrement != 0) TransactionInfo(m_listTransaction, string.Format("TOTAL INCREAE   : {0}.{1}", pstTicket.TotalReceiptIncrement / 100u, pstTicket.TotalReceiptIncrement % 100u));
                if (pstTicket.TotalReceiptItemCancel != 0) TransactionInfo(m_listTransaction, string.Format("TOTAL VOID      : {0}.{1}", pstTicket.TotalReceiptItemCancel / 100u, pstTicket.TotalReceiptItemCancel % 100u));
                if (pstTicket.KasaAvansAmount != 0) TransactionInfo(m_listTransaction, string.Format("KASA AVANS      : {0}.{1}", pstTicket.KasaAvansAmount / 100u, pstTicket.KasaAvansAmount % 100u));
                if (pstTicket.KasaPaymentAmount != 0) TransactionInfo(m_listTransaction, string.Format("KASA PAYMENT    : {0}.{1}", pstTicket.KasaPaymentAmount / 100u, pstTicket.KasaPaymentAmount % 100u));
                if (pstTicket.CashBackAmount != 0) TransactionInfo(m_listTransaction, string.Format("CASHBACK        : {0}.{1}", pstTicket.CashBackAmount / 100u, pstTicket.CashBackAmount % 100u));
                if (pstTicket.invoiceAmount != 0) TransactionInfo(m_listTransaction, string.Format("INVOICE         : {0}.{1}", pstTicket.invoiceAmount / 100u, pstTicket.invoiceAmount % 100u));
                if (pstTicket.TaxFreeCalculated != 0) TransactionInfo(m_listTransaction, string.Format("TAXFREE CALCULA : {0}.{1}", pstTicket.TaxFreeCalculated / 100u, pstTicket.TaxFreeCalculated % 100u));
                if (pstTicket.TaxFreeRefund != 0) TransactionInfo(m_listTransaction, string.Format("TAXFREE REFUND  : {0}.{1}", pstTicket.TaxFreeRefund / 100u, pstTicket.TaxFreeRefund % 100u));
                if (pstTicket.TotalReceiptReversedPayment != 0) TransactionInfo(m_listTransaction, string.Format("REVERSE PAYMENTS: {0} ", formatAmount(pstTicket.TotalReceiptReversedPayment, ECurrency.CURRENCY_NONE)));
                if (pstTicket.TotalReceiptIncrement != 0) TransactionInfo(m_listTransaction, string.Format("INSTALLMENT COUNT   : {0}.{1}", pstTicket.TotalReceiptIncrement / 100u, pstTicket.TotalReceiptIncrement % 100u));
                if (pstTicket.TotalReceiptPayment != 0) TransactionInfo(m_listTransaction, string.Format("PAYMENTS        : {0} ", formatAmount(pstTicket.TotalReceiptPayment, ECurrency.CURRENCY_NONE)));
                if (!string.IsNullOrEmpty(pstTicket.LastPaymentErrorCode))
                {
                    TransactionInfo(m_listTransaction, string.Format("Error Code        : {0} ", pstTicket.LastPaymentErrorCode));
                    TransactionInfo(m_listTransaction, string.Format("Error Message     : {0} ", pstTicket.LastPaymentErrorMsg));
                }
                for (int i = 0; i < pstTicket.stPayment.Count(); i++)
                {
                    if (pstTicket.stPayment[i] != null)
                    {
                        for (int j = 0; j < pstTicket.stPayment[i].stBankPayment.numberOfsubPayment; j++)
                        {
                            if (pstTicket.stPayment[i].stBankPayment.stBankSubPaymentInfo[j].amount != 0)
                            {
                                TransactionInfo(m_listTransaction, string.Format("BONUS NAME      : {0} ", pstTicket.stPayment[i].stBankPayment.stBankSubPaymentInfo[j].name));
                                TransactionInfo(m_listTransaction, string.Format("BONUS TYPE      : {0} ", pstTicket.stPayment[i].stBankPayment.stBankSubPaymentInfo[j].type));
                                TransactionInfo(m_listTransaction, string.Format("BONUS AMOUNT    : {0} ", pstTicket.stPayment[i].stBankPayment.stBankSubPaymentInfo[j].amount));
                            }
                        }
                        if (pstTicket.stPayment[i].stBankPayment.numberOfInstallments != 0)
                            TransactionInfo(m_listTransaction, string.Format("INSTALLMENT COUNT      : {0} ", pstTicket.stPayment[i].stBankPayment.numberOfInstallments));
                    }
                }
                TransactionInfo(m_listTransaction, "Kampanya Tablosu : " + pstTicket.numberOfLoyaltyInThis.ToString());
                for (int i = 0; i < pstTicket.stLoyaltyService?.Length; i++)
                {
                    if (pstTicket.stLoyaltyService[i] != null)
                    {
                        TransactionInfo(m_listTransaction, "------------");
                        TransactionInfo(m_listTransaction, string.Format("  " + "CUSTOMER ID".PadRight(20) + " : {0} ", pstTicket.stLoyaltyService[i].CustomerId));
                        TransactionInfo(m_listTransaction, string.Format("  " + "CUSTOMER ID TYPE".PadRight(20) + " : {0} ", pstTicket.stLoyaltyService[i].CustomerIdType));
                        TransactionInfo(m_listTransaction, string.Format("  " + "NAME".PadRight(20) + " : {0} ", GMP_Tools.SetEncoding(pstTicket.stLoyaltyService[i].name)));
                        TransactionInfo(m_listTransaction, string.Format("  " + "SERVICE ID".PadRight(20) + " : {0} ", pstTicket.stLoyaltyService[i].ServiceId));
                        TransactionInfo(m_listTransaction, string.Format("  " + "DISCOUNT AMOUNT".PadRight(20) + " : {0} ", pstTicket.stLoyaltyService[i].TotalDiscountAmount));
                        TransactionInfo(m_listTransaction, string.Format("  " + "APP ID".PadRight(20) + " : {0} ", pstTicket.stLoyaltyService[i].u16AppId.ToString("X2")));
                    }
                }
                if (itemDetail)
                {
                    for (int i = pstTicket.totalNumberOfItems - pstTicket.numberOfItemsInThis; i < pstTicket.totalNumberOfItems; i++)
                    {
                        TransactionInfo(m_listTransaction, Localization.Item + (i + 1).ToString());
                        TransactionInfo(m_listTransaction, string.Format("  " + Localization.Name.PadRight(20) + " : {0}", pstTicket.SaleInfo[i].Name));
                        TransactionInfo(m_listTransaction, string.Format("  " + Localization.Barcode.PadRight(20) + " : {0}", pstTicket.SaleInfo[i].Barcode));
                        TransactionInfo(m_listTransaction, string.Format("  " + Localization.Amount.PadRight(20) + " : {0}", formatAmount((uint)pstTicket.SaleInfo[i].ItemPrice, (ECurrency)pstTicket.SaleInfo[i].ItemCurrencyType)));
                        TransactionInfo(m_listTransaction, string.Format("  " + Localization.OriginalAmount.PadRight(20) + " : {0}", formatAmount(pstTicket.SaleInfo[i].OrigialItemAmount, (ECurrency)pstTicket.SaleInfo[i].OriginalItemAmountCurrency)));
                        TransactionInfo(m_listTransaction, string.Format("  " + Localization.Discount.PadRight(20) + " : {0}", formatAmount((uint)pstTicket.SaleInfo[i].DecAmount, ECurrency.CURRENCY_TL)));
                        TransactionInfo(m_listTransaction, string.Format("  " + Localization.Save.PadRight(20) + " : {0}", formatAmount((uint)pstTicket.SaleInfo[i].IncAmount, ECurrency.CURRENCY_TL)));
                        TransactionInfo(m_listTransaction, string.Format("  " + Localization.Count.PadRight(20) + " : {0}", formatCount(pstTicket.SaleInfo[i].ItemCount, pstTicket.SaleInfo[i].ItemCountPrecision, (EItemUnitTypes)pstTicket.SaleInfo[i].ItemUnitType)));
                    }
                }
                TransactionInfo(m_listTransaction, Localization.PaymentTable.PadRight(30) + " : " + pstTicket.totalNumberOfPayments.ToString());
            }
            catch
            {
            }
        }

        private string formatCount(int itemCount, byte ItemCountPrecision, EItemUnitTypes itemUnitType)
        {
            return itemCount.ToString();
        }

        private void TransactionInfo(ListBox lst, string Item)
        {
            lst.Items.Add(Item);
        }

        private void radioButton028_CheckedChanged(object sender, EventArgs e)
        {
            lblTutar.Visible = radioButton028.Checked;
            txtTutar.Visible = radioButton028.Checked;
        }

        private void wrkEslesmeBaslat_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.Invoke(new UIIngenico(EslesmeBaslat));
            }
            catch (Exception ex)
            {
                YKHata.Kaydet(Sorgu, DateTime.Now.ToString(), this.ToString(), MethodBase.GetCurrentMethod().Name, Application.ProductVersion, ex.Message, ex.ToString());
            }
        }

        private void wrkEslesmeBaslat_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (txtModel.Text != "" && txtSicilNo.Text != "")
                {
                    uint pairingStatus = CheckInterfacePairingStatus();
                    if (pairingStatus == 0)
                        MessageBox.Show("Yazarkasa Eşleşme Başarısız!!!", "UYARI", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    else
                    {
                        WindowState = FormWindowState.Minimized;
                        btnTamamla.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                YKHata.Kaydet(Sorgu, DateTime.Now.ToString(), this.ToString(), MethodBase.GetCurrentMethod().Name, Application.ProductVersion, ex.Message, ex.ToString());
            }
        }

        private class OKCOdeme
        {
            public int ID { get; set; }
            public string Adi { get; set; }
            public string Tip { get; set; }
        }

        private delegate void UICallerIDListener(IDDAL.RemoteIngenico.kAction k_Action);

        private delegate void UIIngenico();
    }
}
