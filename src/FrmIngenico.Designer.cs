namespace AllaNia
{
    partial class FrmIngenico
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmIngenico));
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.btnEslesmeBaslat = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_listTransaction = new System.Windows.Forms.ListBox();
            this.m_listBatchCommand = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.txtTimeout = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSicilNo = new System.Windows.Forms.TextBox();
            this.txtModel = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.grKdv = new DevExpress.XtraGrid.GridControl();
            this.gvKdv = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_tvEcho = new System.Windows.Forms.TreeView();
            this.m_CurrentInterfaceGroup = new System.Windows.Forms.GroupBox();
            this.m_treeHandleList = new System.Windows.Forms.TreeView();
            this.m_CurrentHandleDisplay = new System.Windows.Forms.TextBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.txtTutar = new System.Windows.Forms.TextBox();
            this.lblTutar = new System.Windows.Forms.Label();
            this.btnTamamla = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.radioButton01 = new System.Windows.Forms.RadioButton();
            this.radioButton028 = new System.Windows.Forms.RadioButton();
            this.radioButton020 = new System.Windows.Forms.RadioButton();
            this.radioButton022 = new System.Windows.Forms.RadioButton();
            this.radioButton06 = new System.Windows.Forms.RadioButton();
            this.radioButton07 = new System.Windows.Forms.RadioButton();
            this.radioButton14 = new System.Windows.Forms.RadioButton();
            this.radioButton05 = new System.Windows.Forms.RadioButton();
            this.radioButton04 = new System.Windows.Forms.RadioButton();
            this.radioButton02 = new System.Windows.Forms.RadioButton();
            this.radioButton03 = new System.Windows.Forms.RadioButton();
            this.m_ZNo_Finish = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.m_ZNo_Start = new System.Windows.Forms.TextBox();
            this.m_Date_Start = new System.Windows.Forms.DateTimePicker();
            this.label20 = new System.Windows.Forms.Label();
            this.timeFinish = new DevExpress.XtraEditors.TimeEdit();
            this.m_Date_Finish = new System.Windows.Forms.DateTimePicker();
            this.timeStart = new DevExpress.XtraEditors.TimeEdit();
            this.label16 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.m_EkuNo = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.m_FNo_Start = new System.Windows.Forms.TextBox();
            this.m_FNo_Finish = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.wrkEslesmeBaslat = new System.ComponentModel.BackgroundWorker();
            this.groupBox7.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grKdv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvKdv)).BeginInit();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.m_CurrentInterfaceGroup.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeFinish.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeStart.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Tag = "WelleTro";
            this.notifyIcon1.Text = "ALLANIA ENTEGRASYONU";
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.btnEslesmeBaslat);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox7.Location = new System.Drawing.Point(3, 582);
            this.groupBox7.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.groupBox7.Size = new System.Drawing.Size(937, 58);
            this.groupBox7.TabIndex = 137;
            this.groupBox7.TabStop = false;
            // 
            // btnEslesmeBaslat
            // 
            this.btnEslesmeBaslat.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(160)))), ((int)(((byte)(133)))));
            this.btnEslesmeBaslat.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.btnEslesmeBaslat.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(240)))), ((int)(((byte)(241)))));
            this.btnEslesmeBaslat.Appearance.Options.UseBackColor = true;
            this.btnEslesmeBaslat.Appearance.Options.UseFont = true;
            this.btnEslesmeBaslat.Appearance.Options.UseForeColor = true;
            this.btnEslesmeBaslat.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnEslesmeBaslat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnEslesmeBaslat.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnEslesmeBaslat.ImageOptions.Image")));
            this.btnEslesmeBaslat.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnEslesmeBaslat.Location = new System.Drawing.Point(3, 13);
            this.btnEslesmeBaslat.Margin = new System.Windows.Forms.Padding(0);
            this.btnEslesmeBaslat.Name = "btnEslesmeBaslat";
            this.btnEslesmeBaslat.Size = new System.Drawing.Size(931, 42);
            this.btnEslesmeBaslat.TabIndex = 16;
            this.btnEslesmeBaslat.Text = "Eşleşme Başlat";
            this.btnEslesmeBaslat.Click += new System.EventHandler(this.btnEslesmeBaslat_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_listTransaction);
            this.groupBox1.Controls.Add(this.m_listBatchCommand);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox1.Location = new System.Drawing.Point(592, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox1.Size = new System.Drawing.Size(348, 582);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Fiş Durumu";
            // 
            // m_listTransaction
            // 
            this.m_listTransaction.BackColor = System.Drawing.SystemColors.Control;
            this.m_listTransaction.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listTransaction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listTransaction.FormattingEnabled = true;
            this.m_listTransaction.Location = new System.Drawing.Point(5, 245);
            this.m_listTransaction.Name = "m_listTransaction";
            this.m_listTransaction.Size = new System.Drawing.Size(338, 332);
            this.m_listTransaction.TabIndex = 0;
            // 
            // m_listBatchCommand
            // 
            this.m_listBatchCommand.BackColor = System.Drawing.SystemColors.Control;
            this.m_listBatchCommand.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.m_listBatchCommand.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_listBatchCommand.HideSelection = false;
            this.m_listBatchCommand.Location = new System.Drawing.Point(5, 18);
            this.m_listBatchCommand.Name = "m_listBatchCommand";
            this.m_listBatchCommand.Size = new System.Drawing.Size(338, 227);
            this.m_listBatchCommand.TabIndex = 1;
            this.m_listBatchCommand.UseCompatibleStateImageBehavior = false;
            this.m_listBatchCommand.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Line";
            this.columnHeader5.Width = 35;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Command";
            this.columnHeader6.Width = 187;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Data";
            this.columnHeader7.Width = 200;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(304, 184);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.txtTimeout);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.txtSicilNo);
            this.tabPage1.Controls.Add(this.txtModel);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(296, 158);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Cihaz Bilgileri";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label3.Location = new System.Drawing.Point(10, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Time Out :";
            // 
            // txtTimeout
            // 
            this.txtTimeout.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::AllaNia.Properties.Settings.Default, "Timeout", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtTimeout.Location = new System.Drawing.Point(78, 79);
            this.txtTimeout.Name = "txtTimeout";
            this.txtTimeout.Size = new System.Drawing.Size(205, 20);
            this.txtTimeout.TabIndex = 4;
            this.txtTimeout.Text = global::AllaNia.Properties.Settings.Default.Timeout;
            this.txtTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label2.Location = new System.Drawing.Point(10, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Sicil No :";
            // 
            // txtSicilNo
            // 
            this.txtSicilNo.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::AllaNia.Properties.Settings.Default, "SicilNo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtSicilNo.Location = new System.Drawing.Point(78, 53);
            this.txtSicilNo.Name = "txtSicilNo";
            this.txtSicilNo.Size = new System.Drawing.Size(205, 20);
            this.txtSicilNo.TabIndex = 2;
            this.txtSicilNo.Text = global::AllaNia.Properties.Settings.Default.SicilNo;
            this.txtSicilNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtModel
            // 
            this.txtModel.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::AllaNia.Properties.Settings.Default, "Model", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtModel.FormattingEnabled = true;
            this.txtModel.Items.AddRange(new object[] {
            "",
            "IWE280",
            "İDE280",
            "MOVE5000F"});
            this.txtModel.Location = new System.Drawing.Point(78, 26);
            this.txtModel.Name = "txtModel";
            this.txtModel.Size = new System.Drawing.Size(205, 21);
            this.txtModel.TabIndex = 1;
            this.txtModel.Text = global::AllaNia.Properties.Settings.Default.Model;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label1.Location = new System.Drawing.Point(10, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Model :";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.grKdv);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(296, 158);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "KDV Bilgileri";
            // 
            // grKdv
            // 
            this.grKdv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grKdv.Location = new System.Drawing.Point(3, 3);
            this.grKdv.MainView = this.gvKdv;
            this.grKdv.Name = "grKdv";
            this.grKdv.Size = new System.Drawing.Size(290, 152);
            this.grKdv.TabIndex = 0;
            this.grKdv.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvKdv});
            // 
            // gvKdv
            // 
            this.gvKdv.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gvKdv.GridControl = this.grKdv;
            this.gvKdv.Name = "gvKdv";
            this.gvKdv.OptionsBehavior.Editable = false;
            this.gvKdv.OptionsSelection.MultiSelect = true;
            this.gvKdv.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gridColumn1.AppearanceHeader.Options.UseFont = true;
            this.gridColumn1.Caption = "Kısım Adı";
            this.gridColumn1.FieldName = "KisimAdi";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // gridColumn2
            // 
            this.gridColumn2.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gridColumn2.AppearanceHeader.Options.UseFont = true;
            this.gridColumn2.Caption = "Kdv Oranı";
            this.gridColumn2.FieldName = "KdvOrani";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Controls.Add(this.m_CurrentInterfaceGroup);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(3, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(285, 582);
            this.panel2.TabIndex = 180;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_tvEcho);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 217);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(285, 365);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Bağlantı Durumu";
            // 
            // m_tvEcho
            // 
            this.m_tvEcho.BackColor = System.Drawing.SystemColors.Control;
            this.m_tvEcho.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_tvEcho.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tvEcho.Location = new System.Drawing.Point(3, 16);
            this.m_tvEcho.Margin = new System.Windows.Forms.Padding(2);
            this.m_tvEcho.Name = "m_tvEcho";
            this.m_tvEcho.Size = new System.Drawing.Size(279, 346);
            this.m_tvEcho.TabIndex = 139;
            // 
            // m_CurrentInterfaceGroup
            // 
            this.m_CurrentInterfaceGroup.Controls.Add(this.m_treeHandleList);
            this.m_CurrentInterfaceGroup.Controls.Add(this.m_CurrentHandleDisplay);
            this.m_CurrentInterfaceGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_CurrentInterfaceGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_CurrentInterfaceGroup.Location = new System.Drawing.Point(0, 0);
            this.m_CurrentInterfaceGroup.Margin = new System.Windows.Forms.Padding(2);
            this.m_CurrentInterfaceGroup.Name = "m_CurrentInterfaceGroup";
            this.m_CurrentInterfaceGroup.Padding = new System.Windows.Forms.Padding(20, 10, 10, 10);
            this.m_CurrentInterfaceGroup.Size = new System.Drawing.Size(285, 217);
            this.m_CurrentInterfaceGroup.TabIndex = 179;
            this.m_CurrentInterfaceGroup.TabStop = false;
            this.m_CurrentInterfaceGroup.Text = "Bağlantı Bilgileri";
            // 
            // m_treeHandleList
            // 
            this.m_treeHandleList.Location = new System.Drawing.Point(13, 167);
            this.m_treeHandleList.Name = "m_treeHandleList";
            this.m_treeHandleList.Size = new System.Drawing.Size(54, 40);
            this.m_treeHandleList.TabIndex = 0;
            this.m_treeHandleList.Visible = false;
            this.m_treeHandleList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeHandleList_AfterSelect);
            // 
            // m_CurrentHandleDisplay
            // 
            this.m_CurrentHandleDisplay.BackColor = System.Drawing.SystemColors.Control;
            this.m_CurrentHandleDisplay.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_CurrentHandleDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CurrentHandleDisplay.Location = new System.Drawing.Point(20, 23);
            this.m_CurrentHandleDisplay.Multiline = true;
            this.m_CurrentHandleDisplay.Name = "m_CurrentHandleDisplay";
            this.m_CurrentHandleDisplay.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.m_CurrentHandleDisplay.Size = new System.Drawing.Size(255, 184);
            this.m_CurrentHandleDisplay.TabIndex = 0;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.txtTutar);
            this.groupBox8.Controls.Add(this.lblTutar);
            this.groupBox8.Controls.Add(this.btnTamamla);
            this.groupBox8.Controls.Add(this.groupBox5);
            this.groupBox8.Controls.Add(this.m_ZNo_Finish);
            this.groupBox8.Controls.Add(this.label17);
            this.groupBox8.Controls.Add(this.m_ZNo_Start);
            this.groupBox8.Controls.Add(this.m_Date_Start);
            this.groupBox8.Controls.Add(this.label20);
            this.groupBox8.Controls.Add(this.timeFinish);
            this.groupBox8.Controls.Add(this.m_Date_Finish);
            this.groupBox8.Controls.Add(this.timeStart);
            this.groupBox8.Controls.Add(this.label16);
            this.groupBox8.Controls.Add(this.label19);
            this.groupBox8.Controls.Add(this.m_EkuNo);
            this.groupBox8.Controls.Add(this.label21);
            this.groupBox8.Controls.Add(this.checkBox1);
            this.groupBox8.Controls.Add(this.label15);
            this.groupBox8.Controls.Add(this.label18);
            this.groupBox8.Controls.Add(this.m_FNo_Start);
            this.groupBox8.Controls.Add(this.m_FNo_Finish);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.groupBox8.Location = new System.Drawing.Point(0, 184);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(304, 398);
            this.groupBox8.TabIndex = 15;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Fonksiyonlar";
            // 
            // txtTutar
            // 
            this.txtTutar.Location = new System.Drawing.Point(80, 166);
            this.txtTutar.Name = "txtTutar";
            this.txtTutar.Size = new System.Drawing.Size(207, 20);
            this.txtTutar.TabIndex = 29;
            this.txtTutar.Visible = false;
            // 
            // lblTutar
            // 
            this.lblTutar.AutoSize = true;
            this.lblTutar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblTutar.Location = new System.Drawing.Point(16, 169);
            this.lblTutar.Name = "lblTutar";
            this.lblTutar.Size = new System.Drawing.Size(41, 13);
            this.lblTutar.TabIndex = 28;
            this.lblTutar.Text = "Tutar:";
            this.lblTutar.Visible = false;
            // 
            // btnTamamla
            // 
            this.btnTamamla.Appearance.BorderColor = System.Drawing.Color.Black;
            this.btnTamamla.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnTamamla.Appearance.Options.UseBorderColor = true;
            this.btnTamamla.Appearance.Options.UseFont = true;
            this.btnTamamla.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnTamamla.Enabled = false;
            this.btnTamamla.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnTamamla.ImageOptions.Image")));
            this.btnTamamla.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnTamamla.Location = new System.Drawing.Point(6, 350);
            this.btnTamamla.Name = "btnTamamla";
            this.btnTamamla.Size = new System.Drawing.Size(292, 42);
            this.btnTamamla.TabIndex = 17;
            this.btnTamamla.Text = "İşlem Gönder";
            this.btnTamamla.Click += new System.EventHandler(this.btnTamamla_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.Color.LavenderBlush;
            this.groupBox5.Controls.Add(this.radioButton01);
            this.groupBox5.Controls.Add(this.radioButton028);
            this.groupBox5.Controls.Add(this.radioButton020);
            this.groupBox5.Controls.Add(this.radioButton022);
            this.groupBox5.Controls.Add(this.radioButton06);
            this.groupBox5.Controls.Add(this.radioButton07);
            this.groupBox5.Controls.Add(this.radioButton14);
            this.groupBox5.Controls.Add(this.radioButton05);
            this.groupBox5.Controls.Add(this.radioButton04);
            this.groupBox5.Controls.Add(this.radioButton02);
            this.groupBox5.Controls.Add(this.radioButton03);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.Location = new System.Drawing.Point(3, 16);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.groupBox5.Size = new System.Drawing.Size(298, 148);
            this.groupBox5.TabIndex = 24;
            this.groupBox5.TabStop = false;
            // 
            // radioButton01
            // 
            this.radioButton01.AutoSize = true;
            this.radioButton01.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.radioButton01.Location = new System.Drawing.Point(9, 9);
            this.radioButton01.Name = "radioButton01";
            this.radioButton01.Size = new System.Drawing.Size(118, 17);
            this.radioButton01.TabIndex = 0;
            this.radioButton01.TabStop = true;
            this.radioButton01.Text = "Parametre Yükle";
            this.radioButton01.UseVisualStyleBackColor = true;
            // 
            // radioButton028
            // 
            this.radioButton028.AutoSize = true;
            this.radioButton028.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.radioButton028.Location = new System.Drawing.Point(144, 101);
            this.radioButton028.Name = "radioButton028";
            this.radioButton028.Size = new System.Drawing.Size(90, 17);
            this.radioButton028.TabIndex = 14;
            this.radioButton028.TabStop = true;
            this.radioButton028.Text = "Banka İptal";
            this.radioButton028.UseVisualStyleBackColor = true;
            this.radioButton028.CheckedChanged += new System.EventHandler(this.radioButton028_CheckedChanged);
            // 
            // radioButton020
            // 
            this.radioButton020.AutoSize = true;
            this.radioButton020.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.radioButton020.Location = new System.Drawing.Point(144, 9);
            this.radioButton020.Name = "radioButton020";
            this.radioButton020.Size = new System.Drawing.Size(86, 17);
            this.radioButton020.TabIndex = 13;
            this.radioButton020.TabStop = true;
            this.radioButton020.Text = "Son Kopya";
            this.radioButton020.UseVisualStyleBackColor = true;
            // 
            // radioButton022
            // 
            this.radioButton022.AutoSize = true;
            this.radioButton022.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.radioButton022.Location = new System.Drawing.Point(9, 124);
            this.radioButton022.Name = "radioButton022";
            this.radioButton022.Size = new System.Drawing.Size(175, 17);
            this.radioButton022.TabIndex = 12;
            this.radioButton022.TabStop = true;
            this.radioButton022.Text = "İki Tarih Arası Eku Raporu";
            this.radioButton022.UseVisualStyleBackColor = true;
            // 
            // radioButton06
            // 
            this.radioButton06.AutoSize = true;
            this.radioButton06.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.radioButton06.Location = new System.Drawing.Point(144, 78);
            this.radioButton06.Name = "radioButton06";
            this.radioButton06.Size = new System.Drawing.Size(142, 17);
            this.radioButton06.TabIndex = 9;
            this.radioButton06.TabStop = true;
            this.radioButton06.Text = "Mali Kümülatif Rapor";
            this.radioButton06.UseVisualStyleBackColor = true;
            // 
            // radioButton07
            // 
            this.radioButton07.AutoSize = true;
            this.radioButton07.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.radioButton07.Location = new System.Drawing.Point(144, 32);
            this.radioButton07.Name = "radioButton07";
            this.radioButton07.Size = new System.Drawing.Size(123, 17);
            this.radioButton07.TabIndex = 8;
            this.radioButton07.TabStop = true;
            this.radioButton07.Text = "Z Raporu Gönder";
            this.radioButton07.UseVisualStyleBackColor = true;
            // 
            // radioButton14
            // 
            this.radioButton14.AutoSize = true;
            this.radioButton14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.radioButton14.Location = new System.Drawing.Point(144, 55);
            this.radioButton14.Name = "radioButton14";
            this.radioButton14.Size = new System.Drawing.Size(96, 17);
            this.radioButton14.TabIndex = 7;
            this.radioButton14.TabStop = true;
            this.radioButton14.Text = "Çekmece Aç";
            this.radioButton14.UseVisualStyleBackColor = true;
            // 
            // radioButton05
            // 
            this.radioButton05.AutoSize = true;
            this.radioButton05.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.radioButton05.Location = new System.Drawing.Point(9, 101);
            this.radioButton05.Name = "radioButton05";
            this.radioButton05.Size = new System.Drawing.Size(88, 17);
            this.radioButton05.TabIndex = 4;
            this.radioButton05.TabStop = true;
            this.radioButton05.Text = "EKU Rapor";
            this.radioButton05.UseVisualStyleBackColor = true;
            // 
            // radioButton04
            // 
            this.radioButton04.AutoSize = true;
            this.radioButton04.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.radioButton04.Location = new System.Drawing.Point(9, 78);
            this.radioButton04.Name = "radioButton04";
            this.radioButton04.Size = new System.Drawing.Size(86, 17);
            this.radioButton04.TabIndex = 3;
            this.radioButton04.TabStop = true;
            this.radioButton04.Text = "Mali Rapor";
            this.radioButton04.UseVisualStyleBackColor = true;
            // 
            // radioButton02
            // 
            this.radioButton02.AutoSize = true;
            this.radioButton02.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.radioButton02.Location = new System.Drawing.Point(9, 32);
            this.radioButton02.Name = "radioButton02";
            this.radioButton02.Size = new System.Drawing.Size(78, 17);
            this.radioButton02.TabIndex = 1;
            this.radioButton02.TabStop = true;
            this.radioButton02.Text = "Z Raporu";
            this.radioButton02.UseVisualStyleBackColor = true;
            // 
            // radioButton03
            // 
            this.radioButton03.AutoSize = true;
            this.radioButton03.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.radioButton03.Location = new System.Drawing.Point(9, 55);
            this.radioButton03.Name = "radioButton03";
            this.radioButton03.Size = new System.Drawing.Size(78, 17);
            this.radioButton03.TabIndex = 2;
            this.radioButton03.TabStop = true;
            this.radioButton03.Text = "X Raporu";
            this.radioButton03.UseVisualStyleBackColor = true;
            // 
            // m_ZNo_Finish
            // 
            this.m_ZNo_Finish.Location = new System.Drawing.Point(195, 192);
            this.m_ZNo_Finish.Name = "m_ZNo_Finish";
            this.m_ZNo_Finish.Size = new System.Drawing.Size(92, 20);
            this.m_ZNo_Finish.TabIndex = 8;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label17.Location = new System.Drawing.Point(16, 247);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(61, 13);
            this.label17.TabIndex = 4;
            this.label17.Text = "Eku No : ";
            // 
            // m_ZNo_Start
            // 
            this.m_ZNo_Start.Location = new System.Drawing.Point(80, 192);
            this.m_ZNo_Start.Name = "m_ZNo_Start";
            this.m_ZNo_Start.Size = new System.Drawing.Size(94, 20);
            this.m_ZNo_Start.TabIndex = 7;
            // 
            // m_Date_Start
            // 
            this.m_Date_Start.Enabled = false;
            this.m_Date_Start.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_Date_Start.Location = new System.Drawing.Point(80, 293);
            this.m_Date_Start.Name = "m_Date_Start";
            this.m_Date_Start.Size = new System.Drawing.Size(151, 20);
            this.m_Date_Start.TabIndex = 12;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label20.Location = new System.Drawing.Point(177, 195);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(13, 13);
            this.label20.TabIndex = 1;
            this.label20.Text = "/";
            // 
            // timeFinish
            // 
            this.timeFinish.EditValue = new System.DateTime(2017, 11, 30, 0, 0, 0, 0);
            this.timeFinish.Location = new System.Drawing.Point(237, 319);
            this.timeFinish.Name = "timeFinish";
            this.timeFinish.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.timeFinish.Properties.MaskSettings.Set("mask", "t");
            this.timeFinish.Size = new System.Drawing.Size(50, 20);
            this.timeFinish.TabIndex = 20;
            // 
            // m_Date_Finish
            // 
            this.m_Date_Finish.Enabled = false;
            this.m_Date_Finish.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_Date_Finish.Location = new System.Drawing.Point(80, 319);
            this.m_Date_Finish.Name = "m_Date_Finish";
            this.m_Date_Finish.Size = new System.Drawing.Size(151, 20);
            this.m_Date_Finish.TabIndex = 13;
            // 
            // timeStart
            // 
            this.timeStart.EditValue = new System.DateTime(2017, 11, 30, 0, 0, 0, 0);
            this.timeStart.Location = new System.Drawing.Point(237, 293);
            this.timeStart.Name = "timeStart";
            this.timeStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.timeStart.Properties.MaskSettings.Set("mask", "t");
            this.timeStart.Size = new System.Drawing.Size(50, 20);
            this.timeStart.TabIndex = 19;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label16.Location = new System.Drawing.Point(16, 296);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(51, 13);
            this.label16.TabIndex = 5;
            this.label16.Text = "Tarih 1:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label19.Location = new System.Drawing.Point(16, 221);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(47, 13);
            this.label19.TabIndex = 2;
            this.label19.Text = "Fiş No:";
            // 
            // m_EkuNo
            // 
            this.m_EkuNo.Location = new System.Drawing.Point(80, 244);
            this.m_EkuNo.Name = "m_EkuNo";
            this.m_EkuNo.Size = new System.Drawing.Size(207, 20);
            this.m_EkuNo.TabIndex = 11;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label21.Location = new System.Drawing.Point(16, 195);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(43, 13);
            this.label21.TabIndex = 0;
            this.label21.Text = "Z No: ";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.checkBox1.Location = new System.Drawing.Point(131, 270);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(156, 17);
            this.checkBox1.TabIndex = 14;
            this.checkBox1.Text = "Tarihle işlem etkinleştir";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label15.Location = new System.Drawing.Point(16, 322);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(51, 13);
            this.label15.TabIndex = 6;
            this.label15.Text = "Tarih 2:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label18.Location = new System.Drawing.Point(177, 221);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(13, 13);
            this.label18.TabIndex = 3;
            this.label18.Text = "/";
            // 
            // m_FNo_Start
            // 
            this.m_FNo_Start.Location = new System.Drawing.Point(80, 218);
            this.m_FNo_Start.Name = "m_FNo_Start";
            this.m_FNo_Start.Size = new System.Drawing.Size(94, 20);
            this.m_FNo_Start.TabIndex = 9;
            // 
            // m_FNo_Finish
            // 
            this.m_FNo_Finish.Location = new System.Drawing.Point(193, 218);
            this.m_FNo_Finish.Name = "m_FNo_Finish";
            this.m_FNo_Finish.Size = new System.Drawing.Size(94, 20);
            this.m_FNo_Finish.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox8);
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(288, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(304, 582);
            this.panel1.TabIndex = 181;
            // 
            // wrkEslesmeBaslat
            // 
            this.wrkEslesmeBaslat.DoWork += new System.ComponentModel.DoWorkEventHandler(this.wrkEslesmeBaslat_DoWork);
            this.wrkEslesmeBaslat.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.wrkEslesmeBaslat_RunWorkerCompleted);
            // 
            // FrmIngenico
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(943, 643);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.groupBox7);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmIngenico";
            this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WelleTro Entegrasyonu";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmIngenico_FormClosing);
            this.Load += new System.EventHandler(this.FrmIngenico_Load);
            this.Resize += new System.EventHandler(this.FrmIngenico_Resize);
            this.groupBox7.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grKdv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvKdv)).EndInit();
            this.panel2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.m_CurrentInterfaceGroup.ResumeLayout(false);
            this.m_CurrentInterfaceGroup.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeFinish.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeStart.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.NotifyIcon notifyIcon1;
        public System.Windows.Forms.GroupBox groupBox7;
        public System.Windows.Forms.GroupBox groupBox8;
        public System.Windows.Forms.RadioButton radioButton020;
        public System.Windows.Forms.RadioButton radioButton022;
        public System.Windows.Forms.RadioButton radioButton06;
        public System.Windows.Forms.RadioButton radioButton07;
        public System.Windows.Forms.RadioButton radioButton14;
        public System.Windows.Forms.RadioButton radioButton05;
        public System.Windows.Forms.RadioButton radioButton04;
        public System.Windows.Forms.RadioButton radioButton03;
        public System.Windows.Forms.RadioButton radioButton02;
        public System.Windows.Forms.RadioButton radioButton01;
        public System.Windows.Forms.CheckBox checkBox1;
        public System.Windows.Forms.DateTimePicker m_Date_Finish;
        public System.Windows.Forms.DateTimePicker m_Date_Start;
        public System.Windows.Forms.TextBox m_EkuNo;
        public System.Windows.Forms.TextBox m_FNo_Start;
        public System.Windows.Forms.TextBox m_ZNo_Finish;
        public System.Windows.Forms.TextBox m_ZNo_Start;
        public System.Windows.Forms.Label label15;
        public System.Windows.Forms.Label label16;
        public System.Windows.Forms.Label label17;
        public System.Windows.Forms.Label label18;
        public System.Windows.Forms.Label label19;
        public System.Windows.Forms.Label label20;
        public System.Windows.Forms.Label label21;
        private DevExpress.XtraEditors.SimpleButton btnEslesmeBaslat;
        private DevExpress.XtraEditors.SimpleButton btnTamamla;
        public System.Windows.Forms.RadioButton radioButton028;
        private DevExpress.XtraEditors.TimeEdit timeFinish;
        private DevExpress.XtraEditors.TimeEdit timeStart;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox m_listTransaction;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.TreeView m_tvEcho;
        private System.Windows.Forms.GroupBox m_CurrentInterfaceGroup;
        private System.Windows.Forms.TextBox m_CurrentHandleDisplay;
        public System.Windows.Forms.TextBox m_FNo_Finish;
        private System.Windows.Forms.ListView m_listBatchCommand;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        public System.Windows.Forms.TreeView m_treeHandleList;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraGrid.GridControl grKdv;
        private DevExpress.XtraGrid.Views.Grid.GridView gvKdv;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private System.Windows.Forms.GroupBox groupBox5;
        public System.Windows.Forms.TextBox txtTutar;
        public System.Windows.Forms.Label lblTutar;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.BackgroundWorker wrkEslesmeBaslat;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtTimeout;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSicilNo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox txtModel;
    }
}
