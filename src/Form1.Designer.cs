namespace EleInvoicePrint
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.listPage = new System.Windows.Forms.TabPage();
            this.buyerMgmtPage = new System.Windows.Forms.TabPage();
            this.prodCodePage = new System.Windows.Forms.TabPage();
            this.helpPage = new System.Windows.Forms.TabPage();
            this.getSoftAuth = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gfjp_home_tb = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.gfmc_home_cb = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.gfsh_home_tb = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.gfyhzh_home_tb = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.gfdhdz_home_tb = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.fhr_home_tb = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.skr_home_tb = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SelDefaultExcelType = new System.Windows.Forms.RadioButton();
            this.SelUserExcelType = new System.Windows.Forms.RadioButton();
            this.button10 = new System.Windows.Forms.Button();
            this.bhsExcelChkBox = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ColNoCB_fpxeHs = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox53 = new System.Windows.Forms.TextBox();
            this.SelSingleSlv_cb = new System.Windows.Forms.CheckBox();
            this.SoftSelSlv_cb = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SelList_RB = new System.Windows.Forms.RadioButton();
            this.SelNoList_RB = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox50 = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.ColNoCB_spmc = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.ColNoCB_ggxh = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.ColNoCB_dw = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.ColNoCB_sl = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.ColNoCB_dj = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.ColNoCB_je = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.ColNoCB_slv = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.ColNoCB_ssflbm = new System.Windows.Forms.ComboBox();
            this.ImportExcelFileBtm = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.Conv2XmlBtm = new System.Windows.Forms.Button();
            this.fpqd_PreviewDGV = new System.Windows.Forms.DataGridView();
            this.label20 = new System.Windows.Forms.Label();
            this.textBox66 = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.textBox65 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.textBox63 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.textBox61 = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.textBox60 = new System.Windows.Forms.TextBox();
            this.button55 = new System.Windows.Forms.Button();
            this.button54 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button53 = new System.Windows.Forms.Button();
            this.button52 = new System.Windows.Forms.Button();
            this.button15 = new System.Windows.Forms.Button();
            this.dataGridView4 = new System.Windows.Forms.DataGridView();
            this.label25 = new System.Windows.Forms.Label();
            this.textBox56 = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.textBox55 = new System.Windows.Forms.TextBox();
            this.button60 = new System.Windows.Forms.Button();
            this.button59 = new System.Windows.Forms.Button();
            this.button61 = new System.Windows.Forms.Button();
            this.button58 = new System.Windows.Forms.Button();
            this.button57 = new System.Windows.Forms.Button();
            this.button56 = new System.Windows.Forms.Button();
            this.UserProdCodeOpTips = new System.Windows.Forms.Label();
            this.dataGridView6 = new System.Windows.Forms.DataGridView();
            this.label90 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.wxgzh_pb = new System.Windows.Forms.PictureBox();
            this.label91 = new System.Windows.Forms.Label();
            this.label92 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label93 = new System.Windows.Forms.Label();
            this.machineCode_tb = new System.Windows.Forms.TextBox();
            this.label94 = new System.Windows.Forms.Label();
            this.authCode_tb = new System.Windows.Forms.TextBox();
            this.activate_btn = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.timer4 = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this.listPage.SuspendLayout();
            this.buyerMgmtPage.SuspendLayout();
            this.prodCodePage.SuspendLayout();
            this.helpPage.SuspendLayout();
            this.getSoftAuth.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpqd_PreviewDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wxgzh_pb)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.listPage);
            this.tabControl1.Controls.Add(this.buyerMgmtPage);
            this.tabControl1.Controls.Add(this.prodCodePage);
            this.tabControl1.Controls.Add(this.helpPage);
            this.tabControl1.Controls.Add(this.getSoftAuth);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(1008, 638);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.TabIndex = 1;
            // 
            // listPage
            // 
            this.listPage.Controls.Add(this.groupBox1);
            this.listPage.Controls.Add(this.groupBox2);
            this.listPage.Controls.Add(this.groupBox3);
            this.listPage.Controls.Add(this.ImportExcelFileBtm);
            this.listPage.Controls.Add(this.button7);
            this.listPage.Controls.Add(this.Conv2XmlBtm);
            this.listPage.Controls.Add(this.fpqd_PreviewDGV);
            this.listPage.Location = new System.Drawing.Point(4, 22);
            this.listPage.Name = "listPage";
            this.listPage.Size = new System.Drawing.Size(1000, 612);
            this.listPage.Padding = new System.Windows.Forms.Padding(3);
            this.listPage.Text = "发票清单转换";
            this.listPage.TabIndex = 2;
            // 
            // buyerMgmtPage
            // 
            this.buyerMgmtPage.Controls.Add(this.label20);
            this.buyerMgmtPage.Controls.Add(this.textBox66);
            this.buyerMgmtPage.Controls.Add(this.label21);
            this.buyerMgmtPage.Controls.Add(this.textBox65);
            this.buyerMgmtPage.Controls.Add(this.label22);
            this.buyerMgmtPage.Controls.Add(this.textBox63);
            this.buyerMgmtPage.Controls.Add(this.label23);
            this.buyerMgmtPage.Controls.Add(this.textBox61);
            this.buyerMgmtPage.Controls.Add(this.label24);
            this.buyerMgmtPage.Controls.Add(this.textBox60);
            this.buyerMgmtPage.Controls.Add(this.button55);
            this.buyerMgmtPage.Controls.Add(this.button54);
            this.buyerMgmtPage.Controls.Add(this.button2);
            this.buyerMgmtPage.Controls.Add(this.button1);
            this.buyerMgmtPage.Controls.Add(this.button53);
            this.buyerMgmtPage.Controls.Add(this.button52);
            this.buyerMgmtPage.Controls.Add(this.button15);
            this.buyerMgmtPage.Controls.Add(this.dataGridView4);
            this.buyerMgmtPage.Location = new System.Drawing.Point(4, 22);
            this.buyerMgmtPage.Name = "buyerMgmtPage";
            this.buyerMgmtPage.Size = new System.Drawing.Size(1000, 612);
            this.buyerMgmtPage.Padding = new System.Windows.Forms.Padding(3);
            this.buyerMgmtPage.Text = "购方信息管理";
            this.buyerMgmtPage.TabIndex = 3;
            // 
            // prodCodePage
            // 
            this.prodCodePage.Controls.Add(this.label25);
            this.prodCodePage.Controls.Add(this.textBox56);
            this.prodCodePage.Controls.Add(this.label26);
            this.prodCodePage.Controls.Add(this.textBox1);
            this.prodCodePage.Controls.Add(this.label27);
            this.prodCodePage.Controls.Add(this.textBox55);
            this.prodCodePage.Controls.Add(this.button60);
            this.prodCodePage.Controls.Add(this.button59);
            this.prodCodePage.Controls.Add(this.button61);
            this.prodCodePage.Controls.Add(this.button58);
            this.prodCodePage.Controls.Add(this.button57);
            this.prodCodePage.Controls.Add(this.button56);
            this.prodCodePage.Controls.Add(this.UserProdCodeOpTips);
            this.prodCodePage.Controls.Add(this.dataGridView6);
            this.prodCodePage.Location = new System.Drawing.Point(4, 22);
            this.prodCodePage.Name = "prodCodePage";
            this.prodCodePage.Size = new System.Drawing.Size(1000, 612);
            this.prodCodePage.Padding = new System.Windows.Forms.Padding(3);
            this.prodCodePage.Text = "商品编码管理";
            this.prodCodePage.TabIndex = 4;
            // 
            // helpPage
            // 
            this.helpPage.Controls.Add(this.label90);
            this.helpPage.Controls.Add(this.pictureBox3);
            this.helpPage.Controls.Add(this.wxgzh_pb);
            this.helpPage.Controls.Add(this.label91);
            this.helpPage.Controls.Add(this.label92);
            this.helpPage.Location = new System.Drawing.Point(4, 22);
            this.helpPage.Name = "helpPage";
            this.helpPage.Size = new System.Drawing.Size(1000, 612);
            this.helpPage.Padding = new System.Windows.Forms.Padding(3);
            this.helpPage.Text = "使用帮助";
            this.helpPage.TabIndex = 5;
            // 
            // getSoftAuth
            // 
            this.getSoftAuth.Controls.Add(this.groupBox9);
            this.getSoftAuth.Location = new System.Drawing.Point(4, 22);
            this.getSoftAuth.Name = "getSoftAuth";
            this.getSoftAuth.Size = new System.Drawing.Size(1000, 612);
            this.getSoftAuth.Padding = new System.Windows.Forms.Padding(3);
            this.getSoftAuth.Text = "软件授权";
            this.getSoftAuth.TabIndex = 6;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.gfjp_home_tb);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.gfmc_home_cb);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.gfsh_home_tb);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.gfyhzh_home_tb);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.gfdhdz_home_tb);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.fhr_home_tb);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.skr_home_tb);
            this.groupBox1.Location = new System.Drawing.Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(480, 206);
            this.groupBox1.Text = "购方信息";
            this.groupBox1.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 26);
            this.label1.Name = "label1";
            this.label1.AutoSize = true;
            this.label1.Text = "购方简拼";
            this.label1.TabIndex = 8;
            // 
            // gfjp_home_tb
            // 
            this.gfjp_home_tb.Location = new System.Drawing.Point(80, 22);
            this.gfjp_home_tb.Name = "gfjp_home_tb";
            this.gfjp_home_tb.Size = new System.Drawing.Size(120, 21);
            this.gfjp_home_tb.TabIndex = 9;
            this.gfjp_home_tb.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox46_KeyUp);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(210, 26);
            this.label2.Name = "label2";
            this.label2.AutoSize = true;
            this.label2.Text = "输入简拼自动查找购方";
            this.label2.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 56);
            this.label3.Name = "label3";
            this.label3.AutoSize = true;
            this.label3.Text = "购方名称";
            this.label3.TabIndex = 11;
            // 
            // gfmc_home_cb
            // 
            this.gfmc_home_cb.Location = new System.Drawing.Point(80, 52);
            this.gfmc_home_cb.Name = "gfmc_home_cb";
            this.gfmc_home_cb.Size = new System.Drawing.Size(385, 20);
            this.gfmc_home_cb.FormattingEnabled = true;
            this.gfmc_home_cb.TabIndex = 12;
            this.gfmc_home_cb.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 86);
            this.label4.Name = "label4";
            this.label4.AutoSize = true;
            this.label4.Text = "购方税号";
            this.label4.TabIndex = 13;
            // 
            // gfsh_home_tb
            // 
            this.gfsh_home_tb.Location = new System.Drawing.Point(80, 82);
            this.gfsh_home_tb.Name = "gfsh_home_tb";
            this.gfsh_home_tb.Size = new System.Drawing.Size(385, 21);
            this.gfsh_home_tb.TabIndex = 14;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 116);
            this.label5.Name = "label5";
            this.label5.AutoSize = true;
            this.label5.Text = "银行账号";
            this.label5.TabIndex = 15;
            // 
            // gfyhzh_home_tb
            // 
            this.gfyhzh_home_tb.Location = new System.Drawing.Point(80, 112);
            this.gfyhzh_home_tb.Name = "gfyhzh_home_tb";
            this.gfyhzh_home_tb.Size = new System.Drawing.Size(385, 21);
            this.gfyhzh_home_tb.TabIndex = 16;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 146);
            this.label6.Name = "label6";
            this.label6.AutoSize = true;
            this.label6.Text = "地址电话";
            this.label6.TabIndex = 17;
            // 
            // gfdhdz_home_tb
            // 
            this.gfdhdz_home_tb.Location = new System.Drawing.Point(80, 142);
            this.gfdhdz_home_tb.Name = "gfdhdz_home_tb";
            this.gfdhdz_home_tb.Size = new System.Drawing.Size(385, 21);
            this.gfdhdz_home_tb.TabIndex = 18;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(12, 176);
            this.label7.Name = "label7";
            this.label7.AutoSize = true;
            this.label7.Text = "复核人";
            this.label7.TabIndex = 19;
            // 
            // fhr_home_tb
            // 
            this.fhr_home_tb.Location = new System.Drawing.Point(80, 172);
            this.fhr_home_tb.Name = "fhr_home_tb";
            this.fhr_home_tb.Size = new System.Drawing.Size(120, 21);
            this.fhr_home_tb.TabIndex = 20;
            this.fhr_home_tb.TextChanged += new System.EventHandler(this.fhr_home_tb_TextChanged);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(220, 176);
            this.label8.Name = "label8";
            this.label8.AutoSize = true;
            this.label8.Text = "收款人";
            this.label8.TabIndex = 21;
            // 
            // skr_home_tb
            // 
            this.skr_home_tb.Location = new System.Drawing.Point(280, 172);
            this.skr_home_tb.Name = "skr_home_tb";
            this.skr_home_tb.Size = new System.Drawing.Size(185, 21);
            this.skr_home_tb.TabIndex = 22;
            this.skr_home_tb.TextChanged += new System.EventHandler(this.skr_home_tb_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.SelDefaultExcelType);
            this.groupBox2.Controls.Add(this.SelUserExcelType);
            this.groupBox2.Controls.Add(this.button10);
            this.groupBox2.Controls.Add(this.bhsExcelChkBox);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.ColNoCB_fpxeHs);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.textBox53);
            this.groupBox2.Controls.Add(this.SelSingleSlv_cb);
            this.groupBox2.Controls.Add(this.SoftSelSlv_cb);
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.textBox50);
            this.groupBox2.Location = new System.Drawing.Point(496, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(500, 206);
            this.groupBox2.Text = "清单设置";
            this.groupBox2.TabIndex = 23;
            // 
            // SelDefaultExcelType
            // 
            this.SelDefaultExcelType.Location = new System.Drawing.Point(12, 22);
            this.SelDefaultExcelType.Name = "SelDefaultExcelType";
            this.SelDefaultExcelType.Size = new System.Drawing.Size(130, 16);
            this.SelDefaultExcelType.AutoSize = true;
            this.SelDefaultExcelType.Text = "默认格式(13列)";
            this.SelDefaultExcelType.TabIndex = 24;
            this.SelDefaultExcelType.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SelDefaultExcelType_MouseClick);
            // 
            // SelUserExcelType
            // 
            this.SelUserExcelType.Location = new System.Drawing.Point(150, 22);
            this.SelUserExcelType.Name = "SelUserExcelType";
            this.SelUserExcelType.Size = new System.Drawing.Size(120, 16);
            this.SelUserExcelType.AutoSize = true;
            this.SelUserExcelType.Text = "自定义列号格式";
            this.SelUserExcelType.TabIndex = 25;
            this.SelUserExcelType.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SelUserExcelType_MouseClick);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(340, 16);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(140, 28);
            this.button10.Text = "下载Excel模板";
            this.button10.TabIndex = 26;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // bhsExcelChkBox
            // 
            this.bhsExcelChkBox.Location = new System.Drawing.Point(12, 52);
            this.bhsExcelChkBox.Name = "bhsExcelChkBox";
            this.bhsExcelChkBox.Size = new System.Drawing.Size(240, 16);
            this.bhsExcelChkBox.AutoSize = true;
            this.bhsExcelChkBox.Text = "Excel中的单价和金额为不含税";
            this.bhsExcelChkBox.TabIndex = 27;
            this.bhsExcelChkBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.bhsExcelChkBox_MouseClick);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(12, 84);
            this.label9.Name = "label9";
            this.label9.AutoSize = true;
            this.label9.Text = "发票限额(元)";
            this.label9.TabIndex = 28;
            // 
            // ColNoCB_fpxeHs
            // 
            this.ColNoCB_fpxeHs.Location = new System.Drawing.Point(110, 80);
            this.ColNoCB_fpxeHs.Name = "ColNoCB_fpxeHs";
            this.ColNoCB_fpxeHs.Size = new System.Drawing.Size(120, 20);
            this.ColNoCB_fpxeHs.FormattingEnabled = true;
            this.ColNoCB_fpxeHs.Items.AddRange(new object[] {
            "9999.99",
            "99999.99",
            "999999.99",
            "9999999.99"});
            this.ColNoCB_fpxeHs.TabIndex = 29;
            this.ColNoCB_fpxeHs.SelectedIndexChanged += new System.EventHandler(this.ColNoCB_fpxeHs_SelectedIndexChanged);
            this.ColNoCB_fpxeHs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ColNoCB_fpxeHs_KeyDown);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(250, 84);
            this.label10.Name = "label10";
            this.label10.AutoSize = true;
            this.label10.Text = "税收编码版本号";
            this.label10.TabIndex = 30;
            // 
            // textBox53
            // 
            this.textBox53.Location = new System.Drawing.Point(350, 80);
            this.textBox53.Name = "textBox53";
            this.textBox53.Size = new System.Drawing.Size(80, 21);
            this.textBox53.TabIndex = 31;
            this.textBox53.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox53_KeyPress);
            // 
            // SelSingleSlv_cb
            // 
            this.SelSingleSlv_cb.Location = new System.Drawing.Point(12, 114);
            this.SelSingleSlv_cb.Name = "SelSingleSlv_cb";
            this.SelSingleSlv_cb.Size = new System.Drawing.Size(90, 16);
            this.SelSingleSlv_cb.AutoSize = true;
            this.SelSingleSlv_cb.Text = "统一税率";
            this.SelSingleSlv_cb.TabIndex = 32;
            this.SelSingleSlv_cb.CheckedChanged += new System.EventHandler(this.SelSingleSlv_cb_CheckedChanged);
            // 
            // SoftSelSlv_cb
            // 
            this.SoftSelSlv_cb.Location = new System.Drawing.Point(110, 110);
            this.SoftSelSlv_cb.Name = "SoftSelSlv_cb";
            this.SoftSelSlv_cb.Size = new System.Drawing.Size(120, 20);
            this.SoftSelSlv_cb.FormattingEnabled = true;
            this.SoftSelSlv_cb.Items.AddRange(new object[] {
            "0%",
            "1%",
            "3%",
            "5%",
            "6%",
            "9%",
            "13%"});
            this.SoftSelSlv_cb.TabIndex = 33;
            this.SoftSelSlv_cb.TextChanged += new System.EventHandler(this.SoftSelSlv_cb_TextChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SelList_RB);
            this.panel1.Controls.Add(this.SelNoList_RB);
            this.panel1.Location = new System.Drawing.Point(12, 138);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(470, 26);
            this.panel1.TabIndex = 34;
            // 
            // SelList_RB
            // 
            this.SelList_RB.Location = new System.Drawing.Point(0, 4);
            this.SelList_RB.Name = "SelList_RB";
            this.SelList_RB.Size = new System.Drawing.Size(100, 16);
            this.SelList_RB.AutoSize = true;
            this.SelList_RB.Text = "附带销货清单";
            this.SelList_RB.TabIndex = 35;
            // 
            // SelNoList_RB
            // 
            this.SelNoList_RB.Location = new System.Drawing.Point(150, 4);
            this.SelNoList_RB.Name = "SelNoList_RB";
            this.SelNoList_RB.Size = new System.Drawing.Size(120, 16);
            this.SelNoList_RB.AutoSize = true;
            this.SelNoList_RB.Text = "不附带销货清单";
            this.SelNoList_RB.TabIndex = 36;
            this.SelNoList_RB.CheckedChanged += new System.EventHandler(this.SelNoList_RB_CheckedChanged);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(12, 176);
            this.label11.Name = "label11";
            this.label11.AutoSize = true;
            this.label11.Text = "备注";
            this.label11.TabIndex = 37;
            // 
            // textBox50
            // 
            this.textBox50.Location = new System.Drawing.Point(110, 172);
            this.textBox50.Name = "textBox50";
            this.textBox50.Size = new System.Drawing.Size(370, 21);
            this.textBox50.TabIndex = 38;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.ColNoCB_spmc);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.ColNoCB_ggxh);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.ColNoCB_dw);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.ColNoCB_sl);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.ColNoCB_dj);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.ColNoCB_je);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.ColNoCB_slv);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.ColNoCB_ssflbm);
            this.groupBox3.Location = new System.Drawing.Point(8, 216);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(988, 52);
            this.groupBox3.Text = "自定义格式Excel的列号";
            this.groupBox3.TabIndex = 39;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(10, 24);
            this.label12.Name = "label12";
            this.label12.AutoSize = true;
            this.label12.Text = "名称列";
            this.label12.TabIndex = 40;
            // 
            // ColNoCB_spmc
            // 
            this.ColNoCB_spmc.Location = new System.Drawing.Point(60, 20);
            this.ColNoCB_spmc.Name = "ColNoCB_spmc";
            this.ColNoCB_spmc.Size = new System.Drawing.Size(60, 20);
            this.ColNoCB_spmc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColNoCB_spmc.FormattingEnabled = true;
            this.ColNoCB_spmc.Tag = "spmcColNo";
            this.ColNoCB_spmc.TabIndex = 41;
            this.ColNoCB_spmc.SelectedIndexChanged += new System.EventHandler(this.ColNoCB_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(132, 24);
            this.label13.Name = "label13";
            this.label13.AutoSize = true;
            this.label13.Text = "规格列";
            this.label13.TabIndex = 42;
            // 
            // ColNoCB_ggxh
            // 
            this.ColNoCB_ggxh.Location = new System.Drawing.Point(182, 20);
            this.ColNoCB_ggxh.Name = "ColNoCB_ggxh";
            this.ColNoCB_ggxh.Size = new System.Drawing.Size(60, 20);
            this.ColNoCB_ggxh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColNoCB_ggxh.FormattingEnabled = true;
            this.ColNoCB_ggxh.Tag = "spggxhColNo";
            this.ColNoCB_ggxh.TabIndex = 43;
            this.ColNoCB_ggxh.SelectedIndexChanged += new System.EventHandler(this.ColNoCB_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(254, 24);
            this.label14.Name = "label14";
            this.label14.AutoSize = true;
            this.label14.Text = "单位列";
            this.label14.TabIndex = 44;
            // 
            // ColNoCB_dw
            // 
            this.ColNoCB_dw.Location = new System.Drawing.Point(304, 20);
            this.ColNoCB_dw.Name = "ColNoCB_dw";
            this.ColNoCB_dw.Size = new System.Drawing.Size(60, 20);
            this.ColNoCB_dw.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColNoCB_dw.FormattingEnabled = true;
            this.ColNoCB_dw.Tag = "jldwColNo";
            this.ColNoCB_dw.TabIndex = 45;
            this.ColNoCB_dw.SelectedIndexChanged += new System.EventHandler(this.ColNoCB_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(376, 24);
            this.label15.Name = "label15";
            this.label15.AutoSize = true;
            this.label15.Text = "数量列";
            this.label15.TabIndex = 46;
            // 
            // ColNoCB_sl
            // 
            this.ColNoCB_sl.Location = new System.Drawing.Point(426, 20);
            this.ColNoCB_sl.Name = "ColNoCB_sl";
            this.ColNoCB_sl.Size = new System.Drawing.Size(60, 20);
            this.ColNoCB_sl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColNoCB_sl.FormattingEnabled = true;
            this.ColNoCB_sl.Tag = "slColNo";
            this.ColNoCB_sl.TabIndex = 47;
            this.ColNoCB_sl.SelectedIndexChanged += new System.EventHandler(this.ColNoCB_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(498, 24);
            this.label16.Name = "label16";
            this.label16.AutoSize = true;
            this.label16.Text = "单价列";
            this.label16.TabIndex = 48;
            // 
            // ColNoCB_dj
            // 
            this.ColNoCB_dj.Location = new System.Drawing.Point(548, 20);
            this.ColNoCB_dj.Name = "ColNoCB_dj";
            this.ColNoCB_dj.Size = new System.Drawing.Size(60, 20);
            this.ColNoCB_dj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColNoCB_dj.FormattingEnabled = true;
            this.ColNoCB_dj.Tag = "djColNo";
            this.ColNoCB_dj.TabIndex = 49;
            this.ColNoCB_dj.SelectedIndexChanged += new System.EventHandler(this.ColNoCB_SelectedIndexChanged);
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(620, 24);
            this.label17.Name = "label17";
            this.label17.AutoSize = true;
            this.label17.Text = "金额列";
            this.label17.TabIndex = 50;
            // 
            // ColNoCB_je
            // 
            this.ColNoCB_je.Location = new System.Drawing.Point(670, 20);
            this.ColNoCB_je.Name = "ColNoCB_je";
            this.ColNoCB_je.Size = new System.Drawing.Size(60, 20);
            this.ColNoCB_je.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColNoCB_je.FormattingEnabled = true;
            this.ColNoCB_je.Tag = "jeColNo";
            this.ColNoCB_je.TabIndex = 51;
            this.ColNoCB_je.SelectedIndexChanged += new System.EventHandler(this.ColNoCB_SelectedIndexChanged);
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(742, 24);
            this.label18.Name = "label18";
            this.label18.AutoSize = true;
            this.label18.Text = "税率列";
            this.label18.TabIndex = 52;
            // 
            // ColNoCB_slv
            // 
            this.ColNoCB_slv.Location = new System.Drawing.Point(792, 20);
            this.ColNoCB_slv.Name = "ColNoCB_slv";
            this.ColNoCB_slv.Size = new System.Drawing.Size(60, 20);
            this.ColNoCB_slv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColNoCB_slv.FormattingEnabled = true;
            this.ColNoCB_slv.Tag = "slvColNo";
            this.ColNoCB_slv.TabIndex = 53;
            this.ColNoCB_slv.SelectedIndexChanged += new System.EventHandler(this.ColNoCB_SelectedIndexChanged);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(864, 24);
            this.label19.Name = "label19";
            this.label19.AutoSize = true;
            this.label19.Text = "编码列";
            this.label19.TabIndex = 54;
            // 
            // ColNoCB_ssflbm
            // 
            this.ColNoCB_ssflbm.Location = new System.Drawing.Point(914, 20);
            this.ColNoCB_ssflbm.Name = "ColNoCB_ssflbm";
            this.ColNoCB_ssflbm.Size = new System.Drawing.Size(60, 20);
            this.ColNoCB_ssflbm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColNoCB_ssflbm.FormattingEnabled = true;
            this.ColNoCB_ssflbm.Tag = "slbmColNo";
            this.ColNoCB_ssflbm.TabIndex = 55;
            this.ColNoCB_ssflbm.SelectedIndexChanged += new System.EventHandler(this.ColNoCB_SelectedIndexChanged);
            // 
            // ImportExcelFileBtm
            // 
            this.ImportExcelFileBtm.Location = new System.Drawing.Point(8, 274);
            this.ImportExcelFileBtm.Name = "ImportExcelFileBtm";
            this.ImportExcelFileBtm.Size = new System.Drawing.Size(130, 28);
            this.ImportExcelFileBtm.Text = "导入Excel清单";
            this.ImportExcelFileBtm.TabIndex = 56;
            this.ImportExcelFileBtm.Click += new System.EventHandler(this.ImportExcelFileBtm_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(146, 274);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(130, 28);
            this.button7.Text = "检查清单内容";
            this.button7.TabIndex = 57;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // Conv2XmlBtm
            // 
            this.Conv2XmlBtm.Location = new System.Drawing.Point(284, 274);
            this.Conv2XmlBtm.Name = "Conv2XmlBtm";
            this.Conv2XmlBtm.Size = new System.Drawing.Size(130, 28);
            this.Conv2XmlBtm.Text = "生成XML文件";
            this.Conv2XmlBtm.TabIndex = 58;
            this.Conv2XmlBtm.Click += new System.EventHandler(this.button14_Click);
            // 
            // fpqd_PreviewDGV
            // 
            this.fpqd_PreviewDGV.Location = new System.Drawing.Point(8, 308);
            this.fpqd_PreviewDGV.Name = "fpqd_PreviewDGV";
            this.fpqd_PreviewDGV.Size = new System.Drawing.Size(988, 298);
            this.fpqd_PreviewDGV.AllowUserToAddRows = false;
            this.fpqd_PreviewDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.fpqd_PreviewDGV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fpqd_PreviewDGV.RowTemplate.Height = 23;
            this.fpqd_PreviewDGV.TabIndex = 59;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(12, 20);
            this.label20.Name = "label20";
            this.label20.AutoSize = true;
            this.label20.Text = "购方简拼";
            this.label20.TabIndex = 60;
            // 
            // textBox66
            // 
            this.textBox66.Location = new System.Drawing.Point(80, 16);
            this.textBox66.Name = "textBox66";
            this.textBox66.Size = new System.Drawing.Size(150, 21);
            this.textBox66.TabIndex = 61;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(250, 20);
            this.label21.Name = "label21";
            this.label21.AutoSize = true;
            this.label21.Text = "购方名称";
            this.label21.TabIndex = 62;
            // 
            // textBox65
            // 
            this.textBox65.Location = new System.Drawing.Point(318, 16);
            this.textBox65.Name = "textBox65";
            this.textBox65.Size = new System.Drawing.Size(300, 21);
            this.textBox65.TabIndex = 63;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(638, 20);
            this.label22.Name = "label22";
            this.label22.AutoSize = true;
            this.label22.Text = "购方税号";
            this.label22.TabIndex = 64;
            // 
            // textBox63
            // 
            this.textBox63.Location = new System.Drawing.Point(706, 16);
            this.textBox63.Name = "textBox63";
            this.textBox63.Size = new System.Drawing.Size(200, 21);
            this.textBox63.TabIndex = 65;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(12, 52);
            this.label23.Name = "label23";
            this.label23.AutoSize = true;
            this.label23.Text = "银行账号";
            this.label23.TabIndex = 66;
            // 
            // textBox61
            // 
            this.textBox61.Location = new System.Drawing.Point(80, 48);
            this.textBox61.Name = "textBox61";
            this.textBox61.Size = new System.Drawing.Size(388, 21);
            this.textBox61.TabIndex = 67;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(488, 52);
            this.label24.Name = "label24";
            this.label24.AutoSize = true;
            this.label24.Text = "地址电话";
            this.label24.TabIndex = 68;
            // 
            // textBox60
            // 
            this.textBox60.Location = new System.Drawing.Point(556, 48);
            this.textBox60.Name = "textBox60";
            this.textBox60.Size = new System.Drawing.Size(350, 21);
            this.textBox60.TabIndex = 69;
            // 
            // button55
            // 
            this.button55.Location = new System.Drawing.Point(12, 82);
            this.button55.Name = "button55";
            this.button55.Size = new System.Drawing.Size(100, 28);
            this.button55.Text = "查询";
            this.button55.TabIndex = 70;
            this.button55.Click += new System.EventHandler(this.button55_Click);
            // 
            // button54
            // 
            this.button54.Location = new System.Drawing.Point(122, 82);
            this.button54.Name = "button54";
            this.button54.Size = new System.Drawing.Size(100, 28);
            this.button54.Text = "添加";
            this.button54.TabIndex = 71;
            this.button54.Click += new System.EventHandler(this.button54_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(232, 82);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 28);
            this.button2.Text = "修改";
            this.button2.TabIndex = 72;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(342, 82);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.Text = "删除";
            this.button1.TabIndex = 73;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button53
            // 
            this.button53.Location = new System.Drawing.Point(452, 82);
            this.button53.Name = "button53";
            this.button53.Size = new System.Drawing.Size(100, 28);
            this.button53.Text = "清空";
            this.button53.TabIndex = 74;
            this.button53.Click += new System.EventHandler(this.button53_Click);
            // 
            // button52
            // 
            this.button52.Location = new System.Drawing.Point(562, 82);
            this.button52.Name = "button52";
            this.button52.Size = new System.Drawing.Size(100, 28);
            this.button52.Text = "导入Excel";
            this.button52.TabIndex = 75;
            this.button52.Click += new System.EventHandler(this.button52_Click);
            // 
            // button15
            // 
            this.button15.Location = new System.Drawing.Point(672, 82);
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size(100, 28);
            this.button15.Text = "导出Excel";
            this.button15.TabIndex = 76;
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // dataGridView4
            // 
            this.dataGridView4.Location = new System.Drawing.Point(12, 120);
            this.dataGridView4.Name = "dataGridView4";
            this.dataGridView4.Size = new System.Drawing.Size(976, 486);
            this.dataGridView4.AllowUserToAddRows = false;
            this.dataGridView4.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView4.RowTemplate.Height = 23;
            this.dataGridView4.ReadOnly = true;
            this.dataGridView4.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView4.TabIndex = 77;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(12, 20);
            this.label25.Name = "label25";
            this.label25.AutoSize = true;
            this.label25.Text = "商品名称";
            this.label25.TabIndex = 78;
            // 
            // textBox56
            // 
            this.textBox56.Location = new System.Drawing.Point(80, 16);
            this.textBox56.Name = "textBox56";
            this.textBox56.Size = new System.Drawing.Size(220, 21);
            this.textBox56.TabIndex = 79;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(320, 20);
            this.label26.Name = "label26";
            this.label26.AutoSize = true;
            this.label26.Text = "规格型号";
            this.label26.TabIndex = 80;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(388, 16);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(180, 21);
            this.textBox1.TabIndex = 81;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(588, 20);
            this.label27.Name = "label27";
            this.label27.AutoSize = true;
            this.label27.Text = "税收编码";
            this.label27.TabIndex = 82;
            // 
            // textBox55
            // 
            this.textBox55.Location = new System.Drawing.Point(656, 16);
            this.textBox55.Name = "textBox55";
            this.textBox55.Size = new System.Drawing.Size(200, 21);
            this.textBox55.TabIndex = 83;
            // 
            // button60
            // 
            this.button60.Location = new System.Drawing.Point(12, 50);
            this.button60.Name = "button60";
            this.button60.Size = new System.Drawing.Size(100, 28);
            this.button60.Text = "查询";
            this.button60.TabIndex = 84;
            this.button60.Click += new System.EventHandler(this.button60_Click);
            // 
            // button59
            // 
            this.button59.Location = new System.Drawing.Point(122, 50);
            this.button59.Name = "button59";
            this.button59.Size = new System.Drawing.Size(100, 28);
            this.button59.Text = "添加";
            this.button59.TabIndex = 85;
            this.button59.Click += new System.EventHandler(this.button59_Click);
            // 
            // button61
            // 
            this.button61.Location = new System.Drawing.Point(232, 50);
            this.button61.Name = "button61";
            this.button61.Size = new System.Drawing.Size(100, 28);
            this.button61.Text = "删除";
            this.button61.TabIndex = 86;
            this.button61.Click += new System.EventHandler(this.button61_Click);
            // 
            // button58
            // 
            this.button58.Location = new System.Drawing.Point(342, 50);
            this.button58.Name = "button58";
            this.button58.Size = new System.Drawing.Size(100, 28);
            this.button58.Text = "清空";
            this.button58.TabIndex = 87;
            this.button58.Click += new System.EventHandler(this.button58_Click);
            // 
            // button57
            // 
            this.button57.Location = new System.Drawing.Point(452, 50);
            this.button57.Name = "button57";
            this.button57.Size = new System.Drawing.Size(100, 28);
            this.button57.Text = "导入编码";
            this.button57.TabIndex = 88;
            this.button57.Click += new System.EventHandler(this.button57_Click);
            // 
            // button56
            // 
            this.button56.Location = new System.Drawing.Point(562, 50);
            this.button56.Name = "button56";
            this.button56.Size = new System.Drawing.Size(100, 28);
            this.button56.Text = "导出编码";
            this.button56.TabIndex = 89;
            this.button56.Click += new System.EventHandler(this.button56_Click);
            // 
            // UserProdCodeOpTips
            // 
            this.UserProdCodeOpTips.Location = new System.Drawing.Point(680, 57);
            this.UserProdCodeOpTips.Name = "UserProdCodeOpTips";
            this.UserProdCodeOpTips.AutoSize = true;
            this.UserProdCodeOpTips.ForeColor = System.Drawing.Color.Red;
            this.UserProdCodeOpTips.Visible = false;
            this.UserProdCodeOpTips.Text = "";
            this.UserProdCodeOpTips.TabIndex = 90;
            // 
            // dataGridView6
            // 
            this.dataGridView6.Location = new System.Drawing.Point(12, 88);
            this.dataGridView6.Name = "dataGridView6";
            this.dataGridView6.Size = new System.Drawing.Size(976, 518);
            this.dataGridView6.AllowUserToAddRows = false;
            this.dataGridView6.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView6.RowTemplate.Height = 23;
            this.dataGridView6.ReadOnly = true;
            this.dataGridView6.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView6.TabIndex = 91;
            // 
            // label90
            // 
            this.label90.Location = new System.Drawing.Point(16, 16);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(960, 140);
            this.label90.Text = "使用说明：\r\n1、在“发票清单转换”页选择Excel清单格式：默认格式为13列（可点击“下载Excel模板”获取模板），自定义格式需设定各项所在的列；\r\n2、设定发票限额、税收编码版本号（从开票软件中查询）、税率和清单选项；\r\n3、点击“导入Excel清单”，软件自动检查清单，并按商品名称和规格从商品编码库中赋税收分类编码；\r\n4、选择购方信息后点击“生成XML文件”，将生成的XML文件导入开票软件，导入后请核对发票内容；\r\n5、购方信息和商品编码可在对应页面中查询、添加、修改、删除、导入和导出。";
            this.label90.TabIndex = 92;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Location = new System.Drawing.Point(40, 170);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(150, 150);
            this.pictureBox3.TabStop = false;
            this.pictureBox3.TabIndex = 93;
            // 
            // wxgzh_pb
            // 
            this.wxgzh_pb.Location = new System.Drawing.Point(240, 170);
            this.wxgzh_pb.Name = "wxgzh_pb";
            this.wxgzh_pb.Size = new System.Drawing.Size(150, 150);
            this.wxgzh_pb.TabStop = false;
            this.wxgzh_pb.TabIndex = 94;
            // 
            // label91
            // 
            this.label91.Location = new System.Drawing.Point(80, 326);
            this.label91.Name = "label91";
            this.label91.AutoSize = true;
            this.label91.Text = "QQ咨询";
            this.label91.TabIndex = 95;
            // 
            // label92
            // 
            this.label92.Location = new System.Drawing.Point(275, 326);
            this.label92.Name = "label92";
            this.label92.AutoSize = true;
            this.label92.Text = "微信公众号";
            this.label92.TabIndex = 96;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label93);
            this.groupBox9.Controls.Add(this.machineCode_tb);
            this.groupBox9.Controls.Add(this.label94);
            this.groupBox9.Controls.Add(this.authCode_tb);
            this.groupBox9.Controls.Add(this.activate_btn);
            this.groupBox9.Location = new System.Drawing.Point(16, 16);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(700, 220);
            this.groupBox9.Text = "软件激活";
            this.groupBox9.TabIndex = 97;
            // 
            // label93
            // 
            this.label93.Location = new System.Drawing.Point(16, 32);
            this.label93.Name = "label93";
            this.label93.AutoSize = true;
            this.label93.Text = "机器码";
            this.label93.TabIndex = 98;
            // 
            // machineCode_tb
            // 
            this.machineCode_tb.Location = new System.Drawing.Point(80, 28);
            this.machineCode_tb.Name = "machineCode_tb";
            this.machineCode_tb.Size = new System.Drawing.Size(600, 21);
            this.machineCode_tb.ReadOnly = true;
            this.machineCode_tb.TabIndex = 99;
            // 
            // label94
            // 
            this.label94.Location = new System.Drawing.Point(16, 66);
            this.label94.Name = "label94";
            this.label94.AutoSize = true;
            this.label94.Text = "激活码";
            this.label94.TabIndex = 100;
            // 
            // authCode_tb
            // 
            this.authCode_tb.Location = new System.Drawing.Point(80, 62);
            this.authCode_tb.Name = "authCode_tb";
            this.authCode_tb.Size = new System.Drawing.Size(600, 100);
            this.authCode_tb.Multiline = true;
            this.authCode_tb.TabIndex = 101;
            // 
            // activate_btn
            // 
            this.activate_btn.Location = new System.Drawing.Point(80, 174);
            this.activate_btn.Name = "activate_btn";
            this.activate_btn.Size = new System.Drawing.Size(130, 28);
            this.activate_btn.Text = "保存激活码";
            this.activate_btn.TabIndex = 102;
            this.activate_btn.Click += new System.EventHandler(this.activate_btn_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel3,
            this.toolStripStatusLabel5,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 638);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1008, 22);
            this.statusStrip1.TabIndex = 0;
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel5
            // 
            this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
            this.toolStripStatusLabel5.Size = new System.Drawing.Size(880, 17);
            this.toolStripStatusLabel5.Spring = true;
            this.toolStripStatusLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // timer4
            // 
            this.timer4.Interval = 500;
            this.timer4.Tick += new System.EventHandler(this.timer4_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 660);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EleInvoicePrint";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fpqd_PreviewDGV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wxgzh_pb)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.getSoftAuth.ResumeLayout(false);
            this.getSoftAuth.PerformLayout();
            this.helpPage.ResumeLayout(false);
            this.helpPage.PerformLayout();
            this.prodCodePage.ResumeLayout(false);
            this.prodCodePage.PerformLayout();
            this.buyerMgmtPage.ResumeLayout(false);
            this.buyerMgmtPage.PerformLayout();
            this.listPage.ResumeLayout(false);
            this.listPage.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage listPage;
        private System.Windows.Forms.TabPage buyerMgmtPage;
        private System.Windows.Forms.TabPage prodCodePage;
        private System.Windows.Forms.TabPage helpPage;
        private System.Windows.Forms.TabPage getSoftAuth;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox gfjp_home_tb;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox gfmc_home_cb;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox gfsh_home_tb;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox gfyhzh_home_tb;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox gfdhdz_home_tb;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox fhr_home_tb;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox skr_home_tb;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton SelDefaultExcelType;
        private System.Windows.Forms.RadioButton SelUserExcelType;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.CheckBox bhsExcelChkBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox ColNoCB_fpxeHs;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBox53;
        private System.Windows.Forms.CheckBox SelSingleSlv_cb;
        private System.Windows.Forms.ComboBox SoftSelSlv_cb;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton SelList_RB;
        private System.Windows.Forms.RadioButton SelNoList_RB;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBox50;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox ColNoCB_spmc;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox ColNoCB_ggxh;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox ColNoCB_dw;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox ColNoCB_sl;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox ColNoCB_dj;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox ColNoCB_je;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox ColNoCB_slv;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox ColNoCB_ssflbm;
        private System.Windows.Forms.Button ImportExcelFileBtm;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button Conv2XmlBtm;
        private System.Windows.Forms.DataGridView fpqd_PreviewDGV;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox textBox66;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox textBox65;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox textBox63;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox textBox61;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox textBox60;
        private System.Windows.Forms.Button button55;
        private System.Windows.Forms.Button button54;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button53;
        private System.Windows.Forms.Button button52;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.DataGridView dataGridView4;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox textBox56;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox textBox55;
        private System.Windows.Forms.Button button60;
        private System.Windows.Forms.Button button59;
        private System.Windows.Forms.Button button61;
        private System.Windows.Forms.Button button58;
        private System.Windows.Forms.Button button57;
        private System.Windows.Forms.Button button56;
        private System.Windows.Forms.Label UserProdCodeOpTips;
        private System.Windows.Forms.DataGridView dataGridView6;
        private System.Windows.Forms.Label label90;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox wxgzh_pb;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.Label label92;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.TextBox machineCode_tb;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.TextBox authCode_tb;
        private System.Windows.Forms.Button activate_btn;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Timer timer4;
    }
}
