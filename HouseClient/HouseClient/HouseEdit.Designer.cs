namespace HouseClient
{
    partial class HouseEdit
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlDataType = new System.Windows.Forms.Panel();
            this.rbDataTypeSell = new System.Windows.Forms.RadioButton();
            this.rbDataTypeRent = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.cbHouseType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtUserDefine = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtcommName = new HouseClient.UI.Controls.AutoCompleteTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtWymc = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtCommonName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtProName = new System.Windows.Forms.TextBox();
            this.But_TitleHelper = new Gipmis.Client.Controls.ButtonXP();
            this.label9 = new System.Windows.Forms.Label();
            this.txtprice = new System.Windows.Forms.TextBox();
            this.lbPriceUnit = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtbuildArea = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtUseArea = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txtHouseAge = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtroomNum = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txthallNum = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txttoiletNum = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtCookroomNum = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtBalconyNum = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.txtProFloor = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtFloorNum = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.cboHouseOri = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.cbofitmentType = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.cboPrivilege = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.cbBuildType = new System.Windows.Forms.ComboBox();
            this.label29 = new System.Windows.Forms.Label();
            this.cboJZWX = new System.Windows.Forms.ComboBox();
            this.label30 = new System.Windows.Forms.Label();
            this.cbJzjg = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.cboJyxz = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.cboIsRent = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.txtHouseCode = new System.Windows.Forms.TextBox();
            this.cbNewHouse = new System.Windows.Forms.CheckBox();
            this.cbIsDipost = new System.Windows.Forms.CheckBox();
            this.cbResidence = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.grpSell = new System.Windows.Forms.GroupBox();
            this.pnlSell = new System.Windows.Forms.Panel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.checkBox9 = new System.Windows.Forms.CheckBox();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.grpSellFee = new System.Windows.Forms.GroupBox();
            this.label34 = new System.Windows.Forms.Label();
            this.cbIsFive = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.cbIsFull = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.cbIsPrivate = new System.Windows.Forms.ComboBox();
            this.btnHideSellFee = new Gipmis.Client.Controls.ButtonXP();
            this.grpRent = new System.Windows.Forms.GroupBox();
            this.rbRentModeAll = new System.Windows.Forms.RadioButton();
            this.rbRentModeSingle = new System.Windows.Forms.RadioButton();
            this.label37 = new System.Windows.Forms.Label();
            this.txtDepositNum = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.txtPayNum = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.cbShareLimit = new System.Windows.Forms.ComboBox();
            this.label40 = new System.Windows.Forms.Label();
            this.cbShareType = new System.Windows.Forms.ComboBox();
            this.cbHave1 = new System.Windows.Forms.CheckBox();
            this.cbHave2 = new System.Windows.Forms.CheckBox();
            this.cbHave3 = new System.Windows.Forms.CheckBox();
            this.cbHave4 = new System.Windows.Forms.CheckBox();
            this.cbHave5 = new System.Windows.Forms.CheckBox();
            this.cbHave6 = new System.Windows.Forms.CheckBox();
            this.cbHave7 = new System.Windows.Forms.CheckBox();
            this.cbHave8 = new System.Windows.Forms.CheckBox();
            this.cbHave9 = new System.Windows.Forms.CheckBox();
            this.cbHave10 = new System.Windows.Forms.CheckBox();
            this.cbHave12 = new System.Windows.Forms.CheckBox();
            this.cbHave13 = new System.Windows.Forms.CheckBox();
            this.cbHave14 = new System.Windows.Forms.CheckBox();
            this.cbHave15 = new System.Windows.Forms.CheckBox();
            this.cbHave16 = new System.Windows.Forms.CheckBox();
            this.checkBox25 = new System.Windows.Forms.CheckBox();
            this.checkBox26 = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.pnlVilla = new System.Windows.Forms.Panel();
            this.label41 = new System.Windows.Forms.Label();
            this.cbVillaBuildingType = new System.Windows.Forms.ComboBox();
            this.label42 = new System.Windows.Forms.Label();
            this.cbVillaStructure = new System.Windows.Forms.ComboBox();
            this.label43 = new System.Windows.Forms.Label();
            this.cbVillaforward = new System.Windows.Forms.ComboBox();
            this.label44 = new System.Windows.Forms.Label();
            this.cbVillaJzjg = new System.Windows.Forms.ComboBox();
            this.label45 = new System.Windows.Forms.Label();
            this.cbVillaFitment = new System.Windows.Forms.ComboBox();
            this.cbVillaGarden_1 = new System.Windows.Forms.CheckBox();
            this.txtVillaGarden = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.pnlCar = new System.Windows.Forms.Panel();
            this.rbVillaCar_1 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.txtVillaNumber = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.pnlParking = new System.Windows.Forms.Panel();
            this.rbVillaHaveparking_1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.txtVillaCarCount = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.cbVillaHave_1 = new System.Windows.Forms.CheckBox();
            this.cbVillaHave_2 = new System.Windows.Forms.CheckBox();
            this.cbVillaHave_3 = new System.Windows.Forms.CheckBox();
            this.cbVillaHave_4 = new System.Windows.Forms.CheckBox();
            this.pnlShop = new System.Windows.Forms.Panel();
            this.label49 = new System.Windows.Forms.Label();
            this.cbShopBuildType = new System.Windows.Forms.ComboBox();
            this.label50 = new System.Windows.Forms.Label();
            this.cbShopType = new System.Windows.Forms.ComboBox();
            this.label51 = new System.Windows.Forms.Label();
            this.cbShopFitment = new System.Windows.Forms.ComboBox();
            this.label52 = new System.Windows.Forms.Label();
            this.txtShopSrvFee = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.txtShopSrvCompany = new System.Windows.Forms.TextBox();
            this.label54 = new System.Windows.Forms.Label();
            this.cbShopIsSplit = new System.Windows.Forms.ComboBox();
            this.cbShopHave_1 = new System.Windows.Forms.CheckBox();
            this.cbShopHave_2 = new System.Windows.Forms.CheckBox();
            this.cbShopHave_3 = new System.Windows.Forms.CheckBox();
            this.cbShopHave_4 = new System.Windows.Forms.CheckBox();
            this.cbShopHave_5 = new System.Windows.Forms.CheckBox();
            this.cbShopHave_6 = new System.Windows.Forms.CheckBox();
            this.cbShopHave_7 = new System.Windows.Forms.CheckBox();
            this.cbShopHave_8 = new System.Windows.Forms.CheckBox();
            this.cbShopHave_9 = new System.Windows.Forms.CheckBox();
            this.label55 = new System.Windows.Forms.Label();
            this.cbAimOperastion_1 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_2 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_3 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_4 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_5 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_6 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_7 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_8 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_9 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_10 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_11 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_12 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_13 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_14 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_15 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_16 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_17 = new System.Windows.Forms.CheckBox();
            this.cbAimOperastion_18 = new System.Windows.Forms.CheckBox();
            this.pnlOffice = new System.Windows.Forms.Panel();
            this.label56 = new System.Windows.Forms.Label();
            this.cbOfficeType = new System.Windows.Forms.ComboBox();
            this.label57 = new System.Windows.Forms.Label();
            this.cbOfficeLevel = new System.Windows.Forms.ComboBox();
            this.label58 = new System.Windows.Forms.Label();
            this.cbOfficeFitment = new System.Windows.Forms.ComboBox();
            this.label59 = new System.Windows.Forms.Label();
            this.txtOffceSrvFee = new System.Windows.Forms.TextBox();
            this.label60 = new System.Windows.Forms.Label();
            this.txtOfficeSrvCompany = new System.Windows.Forms.TextBox();
            this.label61 = new System.Windows.Forms.Label();
            this.cbOfficeIsSplit = new System.Windows.Forms.ComboBox();
            this.cbOfficeHave_1 = new System.Windows.Forms.CheckBox();
            this.cbOfficeHave_2 = new System.Windows.Forms.CheckBox();
            this.cbOfficeHave_3 = new System.Windows.Forms.CheckBox();
            this.cbOfficeHave_4 = new System.Windows.Forms.CheckBox();
            this.cbOfficeHave_5 = new System.Windows.Forms.CheckBox();
            this.cbOfficeHave_6 = new System.Windows.Forms.CheckBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label62 = new System.Windows.Forms.Label();
            this.txtYjh = new System.Windows.Forms.TextBox();
            this.But_ContentHelper = new Gipmis.Client.Controls.ButtonXP();
            this.btnHader = new Gipmis.Client.Controls.ButtonXP();
            this.btnBottom = new Gipmis.Client.Controls.ButtonXP();
            this.pnlWeb = new System.Windows.Forms.Panel();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.btnHousePhoto = new Gipmis.Client.Controls.ButtonXP();
            this.label63 = new System.Windows.Forms.Label();
            this.lbOpenPicFolder = new System.Windows.Forms.LinkLabel();
            this.spHouseImage = new HouseClient.ScrollPanel();
            this.btnFXTview = new Gipmis.Client.Controls.ButtonXP();
            this.label64 = new System.Windows.Forms.Label();
            this.spHouseTypImage = new HouseClient.ScrollPanel();
            this.btnAreaPic = new Gipmis.Client.Controls.ButtonXP();
            this.label65 = new System.Windows.Forms.Label();
            this.spAraHouseType = new HouseClient.ScrollPanel();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.label66 = new System.Windows.Forms.Label();
            this.txtCustomer = new System.Windows.Forms.TextBox();
            this.label67 = new System.Windows.Forms.Label();
            this.txtCustomerTel = new System.Windows.Forms.TextBox();
            this.picBox_FromPageTelUrl = new System.Windows.Forms.PictureBox();
            this.label68 = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.label69 = new System.Windows.Forms.Label();
            this.txtHouseAddress = new System.Windows.Forms.TextBox();
            this.label70 = new System.Windows.Forms.Label();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.cbHaveKey = new System.Windows.Forms.CheckBox();
            this.cbOtherAgent = new System.Windows.Forms.CheckBox();
            this.linkLabel_FromPageUrl = new System.Windows.Forms.LinkLabel();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.label71 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.checkBox12 = new System.Windows.Forms.CheckBox();
            this.checkBox13 = new System.Windows.Forms.CheckBox();
            this.checkBox14 = new System.Windows.Forms.CheckBox();
            this.checkBox15 = new System.Windows.Forms.CheckBox();
            this.checkBox16 = new System.Windows.Forms.CheckBox();
            this.checkBox17 = new System.Windows.Forms.CheckBox();
            this.checkBox18 = new System.Windows.Forms.CheckBox();
            this.checkBox19 = new System.Windows.Forms.CheckBox();
            this.checkBox20 = new System.Windows.Forms.CheckBox();
            this.checkBox21 = new System.Windows.Forms.CheckBox();
            this.checkBox22 = new System.Windows.Forms.CheckBox();
            this.btnOK = new Gipmis.Client.Controls.ButtonXP();
            this.btnCancel = new Gipmis.Client.Controls.ButtonXP();
            this.dlgSelectFile = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.pnlDataType.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.grpSell.SuspendLayout();
            this.pnlSell.SuspendLayout();
            this.grpSellFee.SuspendLayout();
            this.grpRent.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.pnlVilla.SuspendLayout();
            this.pnlCar.SuspendLayout();
            this.pnlParking.SuspendLayout();
            this.pnlShop.SuspendLayout();
            this.pnlOffice.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(764, 566);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.pnlDataType);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.cbHouseType);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.txtUserDefine);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.txtcommName);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.txtWymc);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.txtCommonName);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.txtAddress);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.txtProName);
            this.tabPage1.Controls.Add(this.But_TitleHelper);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.txtprice);
            this.tabPage1.Controls.Add(this.lbPriceUnit);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.txtbuildArea);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.txtUseArea);
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Controls.Add(this.label14);
            this.tabPage1.Controls.Add(this.txtHouseAge);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.txtroomNum);
            this.tabPage1.Controls.Add(this.label16);
            this.tabPage1.Controls.Add(this.txthallNum);
            this.tabPage1.Controls.Add(this.label17);
            this.tabPage1.Controls.Add(this.txttoiletNum);
            this.tabPage1.Controls.Add(this.label18);
            this.tabPage1.Controls.Add(this.txtCookroomNum);
            this.tabPage1.Controls.Add(this.label19);
            this.tabPage1.Controls.Add(this.txtBalconyNum);
            this.tabPage1.Controls.Add(this.label20);
            this.tabPage1.Controls.Add(this.label21);
            this.tabPage1.Controls.Add(this.label22);
            this.tabPage1.Controls.Add(this.txtProFloor);
            this.tabPage1.Controls.Add(this.label23);
            this.tabPage1.Controls.Add(this.txtFloorNum);
            this.tabPage1.Controls.Add(this.label24);
            this.tabPage1.Controls.Add(this.label25);
            this.tabPage1.Controls.Add(this.cboHouseOri);
            this.tabPage1.Controls.Add(this.label26);
            this.tabPage1.Controls.Add(this.cbofitmentType);
            this.tabPage1.Controls.Add(this.label27);
            this.tabPage1.Controls.Add(this.cboPrivilege);
            this.tabPage1.Controls.Add(this.label28);
            this.tabPage1.Controls.Add(this.cbBuildType);
            this.tabPage1.Controls.Add(this.label29);
            this.tabPage1.Controls.Add(this.cboJZWX);
            this.tabPage1.Controls.Add(this.label30);
            this.tabPage1.Controls.Add(this.cbJzjg);
            this.tabPage1.Controls.Add(this.label31);
            this.tabPage1.Controls.Add(this.cboJyxz);
            this.tabPage1.Controls.Add(this.label32);
            this.tabPage1.Controls.Add(this.cboIsRent);
            this.tabPage1.Controls.Add(this.label33);
            this.tabPage1.Controls.Add(this.txtHouseCode);
            this.tabPage1.Controls.Add(this.cbNewHouse);
            this.tabPage1.Controls.Add(this.cbIsDipost);
            this.tabPage1.Controls.Add(this.cbResidence);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(757, 540);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "基本信息";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "房源类型";
            // 
            // pnlDataType
            // 
            this.pnlDataType.Controls.Add(this.rbDataTypeSell);
            this.pnlDataType.Controls.Add(this.rbDataTypeRent);
            this.pnlDataType.Location = new System.Drawing.Point(80, 10);
            this.pnlDataType.Name = "pnlDataType";
            this.pnlDataType.Size = new System.Drawing.Size(130, 26);
            this.pnlDataType.TabIndex = 1;
            // 
            // rbDataTypeSell
            // 
            this.rbDataTypeSell.Checked = true;
            this.rbDataTypeSell.Location = new System.Drawing.Point(0, 3);
            this.rbDataTypeSell.Name = "rbDataTypeSell";
            this.rbDataTypeSell.Size = new System.Drawing.Size(52, 20);
            this.rbDataTypeSell.TabIndex = 0;
            this.rbDataTypeSell.Text = "出售";
            this.rbDataTypeSell.CheckedChanged += new System.EventHandler(this.rbDataTypeSell_CheckedChanged);
            // 
            // rbDataTypeRent
            // 
            this.rbDataTypeRent.Location = new System.Drawing.Point(64, 3);
            this.rbDataTypeRent.Name = "rbDataTypeRent";
            this.rbDataTypeRent.Size = new System.Drawing.Size(52, 20);
            this.rbDataTypeRent.TabIndex = 1;
            this.rbDataTypeRent.Text = "出租";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(230, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 18);
            this.label2.TabIndex = 2;
            this.label2.Text = "物业类型";
            // 
            // cbHouseType
            // 
            this.cbHouseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHouseType.Items.AddRange(new object[] {
            "普通住宅",
            "别墅",
            "商铺",
            "写字楼",
            "厂房",
            "仓库",
            "土地",
            "车位"});
            this.cbHouseType.Location = new System.Drawing.Point(300, 12);
            this.cbHouseType.Name = "cbHouseType";
            this.cbHouseType.Size = new System.Drawing.Size(100, 21);
            this.cbHouseType.TabIndex = 3;
            this.cbHouseType.SelectedIndexChanged += new System.EventHandler(this.cbHouseType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(420, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(25, 18);
            this.label3.TabIndex = 4;
            this.label3.Text = "编号";
            // 
            // txtUserDefine
            // 
            this.txtUserDefine.Location = new System.Drawing.Point(484, 12);
            this.txtUserDefine.Name = "txtUserDefine";
            this.txtUserDefine.Size = new System.Drawing.Size(120, 20);
            this.txtUserDefine.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 18);
            this.label4.TabIndex = 6;
            this.label4.Text = "小区名称";
            // 
            // txtcommName
            // 
            this.txtcommName.Location = new System.Drawing.Point(80, 44);
            this.txtcommName.Name = "txtcommName";
            this.txtcommName.Size = new System.Drawing.Size(140, 20);
            this.txtcommName.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(230, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(25, 18);
            this.label5.TabIndex = 8;
            this.label5.Text = "区域";
            // 
            // txtWymc
            // 
            this.txtWymc.Location = new System.Drawing.Point(300, 44);
            this.txtWymc.Name = "txtWymc";
            this.txtWymc.Size = new System.Drawing.Size(100, 21);
            this.txtWymc.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(420, 47);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(25, 18);
            this.label6.TabIndex = 10;
            this.label6.Text = "商圈";
            // 
            // txtCommonName
            // 
            this.txtCommonName.Location = new System.Drawing.Point(484, 44);
            this.txtCommonName.Name = "txtCommonName";
            this.txtCommonName.Size = new System.Drawing.Size(120, 20);
            this.txtCommonName.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 79);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(25, 18);
            this.label7.TabIndex = 12;
            this.label7.Text = "地址";
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(80, 76);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(524, 20);
            this.txtAddress.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 111);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(26, 18);
            this.label8.TabIndex = 14;
            this.label8.Text = "标题";
            // 
            // txtProName
            // 
            this.txtProName.Location = new System.Drawing.Point(80, 108);
            this.txtProName.Name = "txtProName";
            this.txtProName.Size = new System.Drawing.Size(400, 20);
            this.txtProName.TabIndex = 15;
            // 
            // But_TitleHelper
            // 
            this.But_TitleHelper.Location = new System.Drawing.Point(484, 106);
            this.But_TitleHelper.Name = "But_TitleHelper";
            this.But_TitleHelper.Size = new System.Drawing.Size(96, 26);
            this.But_TitleHelper.TabIndex = 16;
            this.But_TitleHelper.Text = "标题模板";
            this.But_TitleHelper.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 143);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(25, 18);
            this.label9.TabIndex = 17;
            this.label9.Text = "价格";
            // 
            // txtprice
            // 
            this.txtprice.Location = new System.Drawing.Point(80, 140);
            this.txtprice.Name = "txtprice";
            this.txtprice.Size = new System.Drawing.Size(80, 20);
            this.txtprice.TabIndex = 18;
            // 
            // lbPriceUnit
            // 
            this.lbPriceUnit.AutoSize = true;
            this.lbPriceUnit.Location = new System.Drawing.Point(164, 143);
            this.lbPriceUnit.Name = "lbPriceUnit";
            this.lbPriceUnit.Size = new System.Drawing.Size(25, 18);
            this.lbPriceUnit.TabIndex = 19;
            this.lbPriceUnit.Text = "万元";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(230, 143);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 18);
            this.label10.TabIndex = 20;
            this.label10.Text = "建筑面积";
            // 
            // txtbuildArea
            // 
            this.txtbuildArea.Location = new System.Drawing.Point(300, 140);
            this.txtbuildArea.Name = "txtbuildArea";
            this.txtbuildArea.Size = new System.Drawing.Size(60, 20);
            this.txtbuildArea.TabIndex = 21;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(364, 143);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(14, 18);
            this.label11.TabIndex = 22;
            this.label11.Text = "㎡";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(420, 143);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(47, 18);
            this.label12.TabIndex = 23;
            this.label12.Text = "使用面积";
            // 
            // txtUseArea
            // 
            this.txtUseArea.Location = new System.Drawing.Point(484, 140);
            this.txtUseArea.Name = "txtUseArea";
            this.txtUseArea.Size = new System.Drawing.Size(60, 20);
            this.txtUseArea.TabIndex = 24;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(548, 143);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(14, 18);
            this.label13.TabIndex = 25;
            this.label13.Text = "㎡";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 175);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(47, 18);
            this.label14.TabIndex = 26;
            this.label14.Text = "建筑年代";
            // 
            // txtHouseAge
            // 
            this.txtHouseAge.Location = new System.Drawing.Point(80, 172);
            this.txtHouseAge.Name = "txtHouseAge";
            this.txtHouseAge.Size = new System.Drawing.Size(80, 21);
            this.txtHouseAge.TabIndex = 27;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(230, 175);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(25, 18);
            this.label15.TabIndex = 28;
            this.label15.Text = "户型";
            // 
            // txtroomNum
            // 
            this.txtroomNum.Location = new System.Drawing.Point(300, 172);
            this.txtroomNum.Name = "txtroomNum";
            this.txtroomNum.Size = new System.Drawing.Size(30, 20);
            this.txtroomNum.TabIndex = 29;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(332, 175);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(14, 18);
            this.label16.TabIndex = 30;
            this.label16.Text = "室";
            // 
            // txthallNum
            // 
            this.txthallNum.Location = new System.Drawing.Point(352, 172);
            this.txthallNum.Name = "txthallNum";
            this.txthallNum.Size = new System.Drawing.Size(30, 20);
            this.txthallNum.TabIndex = 31;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(384, 175);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(14, 18);
            this.label17.TabIndex = 32;
            this.label17.Text = "厅";
            // 
            // txttoiletNum
            // 
            this.txttoiletNum.Location = new System.Drawing.Point(404, 172);
            this.txttoiletNum.Name = "txttoiletNum";
            this.txttoiletNum.Size = new System.Drawing.Size(30, 20);
            this.txttoiletNum.TabIndex = 33;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(436, 175);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(14, 18);
            this.label18.TabIndex = 34;
            this.label18.Text = "卫";
            // 
            // txtCookroomNum
            // 
            this.txtCookroomNum.Location = new System.Drawing.Point(456, 172);
            this.txtCookroomNum.Name = "txtCookroomNum";
            this.txtCookroomNum.Size = new System.Drawing.Size(30, 20);
            this.txtCookroomNum.TabIndex = 35;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(488, 175);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(14, 18);
            this.label19.TabIndex = 36;
            this.label19.Text = "厨";
            // 
            // txtBalconyNum
            // 
            this.txtBalconyNum.Location = new System.Drawing.Point(508, 172);
            this.txtBalconyNum.Name = "txtBalconyNum";
            this.txtBalconyNum.Size = new System.Drawing.Size(30, 20);
            this.txtBalconyNum.TabIndex = 37;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(540, 175);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(25, 18);
            this.label20.TabIndex = 38;
            this.label20.Text = "阳台";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(12, 207);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(25, 18);
            this.label21.TabIndex = 39;
            this.label21.Text = "楼层";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(80, 207);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(14, 18);
            this.label22.TabIndex = 40;
            this.label22.Text = "第";
            // 
            // txtProFloor
            // 
            this.txtProFloor.Location = new System.Drawing.Point(98, 204);
            this.txtProFloor.Name = "txtProFloor";
            this.txtProFloor.Size = new System.Drawing.Size(36, 20);
            this.txtProFloor.TabIndex = 41;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(136, 207);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(28, 18);
            this.label23.TabIndex = 42;
            this.label23.Text = "层 共";
            // 
            // txtFloorNum
            // 
            this.txtFloorNum.Location = new System.Drawing.Point(170, 204);
            this.txtFloorNum.Name = "txtFloorNum";
            this.txtFloorNum.Size = new System.Drawing.Size(36, 20);
            this.txtFloorNum.TabIndex = 43;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(208, 207);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(14, 18);
            this.label24.TabIndex = 44;
            this.label24.Text = "层";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(230, 207);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(25, 18);
            this.label25.TabIndex = 45;
            this.label25.Text = "朝向";
            // 
            // cboHouseOri
            // 
            this.cboHouseOri.Items.AddRange(new object[] {
            "南",
            "北",
            "东",
            "西",
            "南北",
            "东西",
            "东南",
            "西南",
            "东北",
            "西北"});
            this.cboHouseOri.Location = new System.Drawing.Point(300, 204);
            this.cboHouseOri.Name = "cboHouseOri";
            this.cboHouseOri.Size = new System.Drawing.Size(100, 21);
            this.cboHouseOri.TabIndex = 46;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(420, 207);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(25, 18);
            this.label26.TabIndex = 47;
            this.label26.Text = "装修";
            // 
            // cbofitmentType
            // 
            this.cbofitmentType.Items.AddRange(new object[] {
            "毛坯",
            "简装",
            "中装",
            "精装",
            "豪装"});
            this.cbofitmentType.Location = new System.Drawing.Point(484, 204);
            this.cbofitmentType.Name = "cbofitmentType";
            this.cbofitmentType.Size = new System.Drawing.Size(120, 21);
            this.cbofitmentType.TabIndex = 48;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(12, 239);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(47, 18);
            this.label27.TabIndex = 49;
            this.label27.Text = "产权性质";
            // 
            // cboPrivilege
            // 
            this.cboPrivilege.Items.AddRange(new object[] {
            "个人产权",
            "商品房",
            "经济适用房",
            "房改房",
            "使用权房",
            "其他"});
            this.cboPrivilege.Location = new System.Drawing.Point(80, 236);
            this.cboPrivilege.Name = "cboPrivilege";
            this.cboPrivilege.Size = new System.Drawing.Size(126, 21);
            this.cboPrivilege.TabIndex = 50;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(230, 239);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(47, 18);
            this.label28.TabIndex = 51;
            this.label28.Text = "住宅类别";
            // 
            // cbBuildType
            // 
            this.cbBuildType.Items.AddRange(new object[] {
            "普通住宅",
            "公寓",
            "平房",
            "四合院",
            "其他"});
            this.cbBuildType.Location = new System.Drawing.Point(300, 236);
            this.cbBuildType.Name = "cbBuildType";
            this.cbBuildType.Size = new System.Drawing.Size(100, 21);
            this.cbBuildType.TabIndex = 52;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(420, 239);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(47, 18);
            this.label29.TabIndex = 53;
            this.label29.Text = "建筑类别";
            // 
            // cboJZWX
            // 
            this.cboJZWX.Items.AddRange(new object[] {
            "板楼",
            "塔楼",
            "板塔结合",
            "砖楼",
            "其他"});
            this.cboJZWX.Location = new System.Drawing.Point(484, 236);
            this.cboJZWX.Name = "cboJZWX";
            this.cboJZWX.Size = new System.Drawing.Size(120, 21);
            this.cboJZWX.TabIndex = 54;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(12, 271);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(47, 18);
            this.label30.TabIndex = 55;
            this.label30.Text = "建筑结构";
            // 
            // cbJzjg
            // 
            this.cbJzjg.Items.AddRange(new object[] {
            "钢混",
            "砖混",
            "框架",
            "砖木",
            "钢结构",
            "其他"});
            this.cbJzjg.Location = new System.Drawing.Point(80, 268);
            this.cbJzjg.Name = "cbJzjg";
            this.cbJzjg.Size = new System.Drawing.Size(126, 21);
            this.cbJzjg.TabIndex = 56;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(230, 271);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(47, 18);
            this.label31.TabIndex = 57;
            this.label31.Text = "交易性质";
            // 
            // cboJyxz
            // 
            this.cboJyxz.Items.AddRange(new object[] {
            "普通住宅",
            "非普通住宅"});
            this.cboJyxz.Location = new System.Drawing.Point(300, 268);
            this.cboJyxz.Name = "cboJyxz";
            this.cboJyxz.Size = new System.Drawing.Size(100, 21);
            this.cboJyxz.TabIndex = 58;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(420, 271);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(47, 18);
            this.label32.TabIndex = 59;
            this.label32.Text = "出租状态";
            // 
            // cboIsRent
            // 
            this.cboIsRent.Items.AddRange(new object[] {
            "未出租",
            "已出租"});
            this.cboIsRent.Location = new System.Drawing.Point(484, 268);
            this.cboIsRent.Name = "cboIsRent";
            this.cboIsRent.Size = new System.Drawing.Size(120, 21);
            this.cboIsRent.TabIndex = 60;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(12, 303);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(47, 18);
            this.label33.TabIndex = 61;
            this.label33.Text = "房源编码";
            // 
            // txtHouseCode
            // 
            this.txtHouseCode.Location = new System.Drawing.Point(80, 300);
            this.txtHouseCode.Name = "txtHouseCode";
            this.txtHouseCode.Size = new System.Drawing.Size(126, 20);
            this.txtHouseCode.TabIndex = 62;
            // 
            // cbNewHouse
            // 
            this.cbNewHouse.AutoSize = true;
            this.cbNewHouse.Location = new System.Drawing.Point(230, 301);
            this.cbNewHouse.Name = "cbNewHouse";
            this.cbNewHouse.Size = new System.Drawing.Size(50, 19);
            this.cbNewHouse.TabIndex = 63;
            this.cbNewHouse.Text = "新房";
            // 
            // cbIsDipost
            // 
            this.cbIsDipost.AutoSize = true;
            this.cbIsDipost.Location = new System.Drawing.Point(300, 301);
            this.cbIsDipost.Name = "cbIsDipost";
            this.cbIsDipost.Size = new System.Drawing.Size(72, 19);
            this.cbIsDipost.TabIndex = 64;
            this.cbIsDipost.Text = "已收定金";
            // 
            // cbResidence
            // 
            this.cbResidence.AutoSize = true;
            this.cbResidence.Location = new System.Drawing.Point(400, 301);
            this.cbResidence.Name = "cbResidence";
            this.cbResidence.Size = new System.Drawing.Size(61, 19);
            this.cbResidence.TabIndex = 65;
            this.cbResidence.Text = "可落户";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.grpSell);
            this.tabPage2.Controls.Add(this.grpSellFee);
            this.tabPage2.Controls.Add(this.grpRent);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(757, 540);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "配套信息";
            // 
            // grpSell
            // 
            this.grpSell.Controls.Add(this.pnlSell);
            this.grpSell.Location = new System.Drawing.Point(8, 8);
            this.grpSell.Name = "grpSell";
            this.grpSell.Size = new System.Drawing.Size(740, 90);
            this.grpSell.TabIndex = 0;
            this.grpSell.Text = "房屋配套";
            // 
            // pnlSell
            // 
            this.pnlSell.Controls.Add(this.checkBox1);
            this.pnlSell.Controls.Add(this.checkBox2);
            this.pnlSell.Controls.Add(this.checkBox3);
            this.pnlSell.Controls.Add(this.checkBox4);
            this.pnlSell.Controls.Add(this.checkBox5);
            this.pnlSell.Controls.Add(this.checkBox6);
            this.pnlSell.Controls.Add(this.checkBox7);
            this.pnlSell.Controls.Add(this.checkBox8);
            this.pnlSell.Controls.Add(this.checkBox9);
            this.pnlSell.Controls.Add(this.checkBox10);
            this.pnlSell.Location = new System.Drawing.Point(8, 18);
            this.pnlSell.Name = "pnlSell";
            this.pnlSell.Size = new System.Drawing.Size(724, 64);
            this.pnlSell.TabIndex = 0;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(0, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(39, 19);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "水";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(88, 0);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(39, 19);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "电";
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(176, 0);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(50, 19);
            this.checkBox3.TabIndex = 2;
            this.checkBox3.Text = "煤气";
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(264, 0);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(50, 19);
            this.checkBox4.TabIndex = 3;
            this.checkBox4.Text = "暖气";
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(352, 0);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(72, 19);
            this.checkBox5.TabIndex = 4;
            this.checkBox5.Text = "有线电视";
            // 
            // checkBox6
            // 
            this.checkBox6.AutoSize = true;
            this.checkBox6.Location = new System.Drawing.Point(440, 0);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(50, 19);
            this.checkBox6.TabIndex = 5;
            this.checkBox6.Text = "宽带";
            // 
            // checkBox7
            // 
            this.checkBox7.AutoSize = true;
            this.checkBox7.Location = new System.Drawing.Point(528, 0);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(50, 19);
            this.checkBox7.TabIndex = 6;
            this.checkBox7.Text = "电话";
            // 
            // checkBox8
            // 
            this.checkBox8.AutoSize = true;
            this.checkBox8.Location = new System.Drawing.Point(616, 0);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(50, 19);
            this.checkBox8.TabIndex = 7;
            this.checkBox8.Text = "电梯";
            // 
            // checkBox9
            // 
            this.checkBox9.AutoSize = true;
            this.checkBox9.Location = new System.Drawing.Point(0, 26);
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.Size = new System.Drawing.Size(50, 19);
            this.checkBox9.TabIndex = 8;
            this.checkBox9.Text = "车位";
            // 
            // checkBox10
            // 
            this.checkBox10.AutoSize = true;
            this.checkBox10.Location = new System.Drawing.Point(88, 26);
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.Size = new System.Drawing.Size(61, 19);
            this.checkBox10.TabIndex = 9;
            this.checkBox10.Text = "储藏室";
            // 
            // grpSellFee
            // 
            this.grpSellFee.Controls.Add(this.label34);
            this.grpSellFee.Controls.Add(this.cbIsFive);
            this.grpSellFee.Controls.Add(this.label35);
            this.grpSellFee.Controls.Add(this.cbIsFull);
            this.grpSellFee.Controls.Add(this.label36);
            this.grpSellFee.Controls.Add(this.cbIsPrivate);
            this.grpSellFee.Controls.Add(this.btnHideSellFee);
            this.grpSellFee.Location = new System.Drawing.Point(8, 104);
            this.grpSellFee.Name = "grpSellFee";
            this.grpSellFee.Size = new System.Drawing.Size(740, 56);
            this.grpSellFee.TabIndex = 1;
            this.grpSellFee.Text = "税费信息";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(12, 25);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(36, 18);
            this.label34.TabIndex = 0;
            this.label34.Text = "满五年";
            // 
            // cbIsFive
            // 
            this.cbIsFive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIsFive.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cbIsFive.Location = new System.Drawing.Point(64, 22);
            this.cbIsFive.Name = "cbIsFive";
            this.cbIsFive.Size = new System.Drawing.Size(60, 21);
            this.cbIsFive.TabIndex = 1;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(150, 25);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(36, 18);
            this.label35.TabIndex = 2;
            this.label35.Text = "满两年";
            // 
            // cbIsFull
            // 
            this.cbIsFull.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIsFull.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cbIsFull.Location = new System.Drawing.Point(202, 22);
            this.cbIsFull.Name = "cbIsFull";
            this.cbIsFull.Size = new System.Drawing.Size(60, 21);
            this.cbIsFull.TabIndex = 3;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(288, 25);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(25, 18);
            this.label36.TabIndex = 4;
            this.label36.Text = "产权";
            // 
            // cbIsPrivate
            // 
            this.cbIsPrivate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIsPrivate.Items.AddRange(new object[] {
            "私产",
            "公产"});
            this.cbIsPrivate.Location = new System.Drawing.Point(326, 22);
            this.cbIsPrivate.Name = "cbIsPrivate";
            this.cbIsPrivate.Size = new System.Drawing.Size(70, 21);
            this.cbIsPrivate.TabIndex = 5;
            // 
            // btnHideSellFee
            // 
            this.btnHideSellFee.Location = new System.Drawing.Point(704, 18);
            this.btnHideSellFee.Name = "btnHideSellFee";
            this.btnHideSellFee.Size = new System.Drawing.Size(28, 28);
            this.btnHideSellFee.TabIndex = 6;
            this.btnHideSellFee.Click += new System.EventHandler(this.btnHideSellFee_Click);
            // 
            // grpRent
            // 
            this.grpRent.Controls.Add(this.rbRentModeAll);
            this.grpRent.Controls.Add(this.rbRentModeSingle);
            this.grpRent.Controls.Add(this.label37);
            this.grpRent.Controls.Add(this.txtDepositNum);
            this.grpRent.Controls.Add(this.label38);
            this.grpRent.Controls.Add(this.txtPayNum);
            this.grpRent.Controls.Add(this.label39);
            this.grpRent.Controls.Add(this.cbShareLimit);
            this.grpRent.Controls.Add(this.label40);
            this.grpRent.Controls.Add(this.cbShareType);
            this.grpRent.Controls.Add(this.cbHave1);
            this.grpRent.Controls.Add(this.cbHave2);
            this.grpRent.Controls.Add(this.cbHave3);
            this.grpRent.Controls.Add(this.cbHave4);
            this.grpRent.Controls.Add(this.cbHave5);
            this.grpRent.Controls.Add(this.cbHave6);
            this.grpRent.Controls.Add(this.cbHave7);
            this.grpRent.Controls.Add(this.cbHave8);
            this.grpRent.Controls.Add(this.cbHave9);
            this.grpRent.Controls.Add(this.cbHave10);
            this.grpRent.Controls.Add(this.cbHave12);
            this.grpRent.Controls.Add(this.cbHave13);
            this.grpRent.Controls.Add(this.cbHave14);
            this.grpRent.Controls.Add(this.cbHave15);
            this.grpRent.Controls.Add(this.cbHave16);
            this.grpRent.Controls.Add(this.checkBox25);
            this.grpRent.Controls.Add(this.checkBox26);
            this.grpRent.Location = new System.Drawing.Point(8, 8);
            this.grpRent.Name = "grpRent";
            this.grpRent.Size = new System.Drawing.Size(740, 220);
            this.grpRent.TabIndex = 2;
            this.grpRent.Text = "出租信息";
            this.grpRent.Visible = false;
            // 
            // rbRentModeAll
            // 
            this.rbRentModeAll.Checked = true;
            this.rbRentModeAll.Location = new System.Drawing.Point(12, 22);
            this.rbRentModeAll.Name = "rbRentModeAll";
            this.rbRentModeAll.Size = new System.Drawing.Size(52, 20);
            this.rbRentModeAll.TabIndex = 0;
            this.rbRentModeAll.Text = "整租";
            // 
            // rbRentModeSingle
            // 
            this.rbRentModeSingle.Location = new System.Drawing.Point(80, 22);
            this.rbRentModeSingle.Name = "rbRentModeSingle";
            this.rbRentModeSingle.Size = new System.Drawing.Size(52, 20);
            this.rbRentModeSingle.TabIndex = 1;
            this.rbRentModeSingle.Text = "单间";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(160, 25);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(14, 18);
            this.label37.TabIndex = 2;
            this.label37.Text = "押";
            // 
            // txtDepositNum
            // 
            this.txtDepositNum.Location = new System.Drawing.Point(180, 22);
            this.txtDepositNum.Name = "txtDepositNum";
            this.txtDepositNum.Size = new System.Drawing.Size(30, 20);
            this.txtDepositNum.TabIndex = 3;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(214, 25);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(14, 18);
            this.label38.TabIndex = 4;
            this.label38.Text = "付";
            // 
            // txtPayNum
            // 
            this.txtPayNum.Location = new System.Drawing.Point(234, 22);
            this.txtPayNum.Name = "txtPayNum";
            this.txtPayNum.Size = new System.Drawing.Size(30, 20);
            this.txtPayNum.TabIndex = 5;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(300, 25);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(47, 18);
            this.label39.TabIndex = 6;
            this.label39.Text = "性别限制";
            // 
            // cbShareLimit
            // 
            this.cbShareLimit.Enabled = false;
            this.cbShareLimit.Items.AddRange(new object[] {
            "男女不限",
            "限男",
            "限女"});
            this.cbShareLimit.Location = new System.Drawing.Point(360, 22);
            this.cbShareLimit.Name = "cbShareLimit";
            this.cbShareLimit.Size = new System.Drawing.Size(90, 21);
            this.cbShareLimit.TabIndex = 7;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(470, 25);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(47, 18);
            this.label40.TabIndex = 8;
            this.label40.Text = "出租房间";
            // 
            // cbShareType
            // 
            this.cbShareType.Enabled = false;
            this.cbShareType.Items.AddRange(new object[] {
            "主卧",
            "次卧",
            "单间",
            "床位"});
            this.cbShareType.Location = new System.Drawing.Point(530, 22);
            this.cbShareType.Name = "cbShareType";
            this.cbShareType.Size = new System.Drawing.Size(90, 21);
            this.cbShareType.TabIndex = 9;
            // 
            // cbHave1
            // 
            this.cbHave1.AutoSize = true;
            this.cbHave1.Location = new System.Drawing.Point(12, 56);
            this.cbHave1.Name = "cbHave1";
            this.cbHave1.Size = new System.Drawing.Size(39, 19);
            this.cbHave1.TabIndex = 10;
            this.cbHave1.Text = "水";
            // 
            // cbHave2
            // 
            this.cbHave2.AutoSize = true;
            this.cbHave2.Location = new System.Drawing.Point(100, 56);
            this.cbHave2.Name = "cbHave2";
            this.cbHave2.Size = new System.Drawing.Size(39, 19);
            this.cbHave2.TabIndex = 11;
            this.cbHave2.Text = "电";
            // 
            // cbHave3
            // 
            this.cbHave3.AutoSize = true;
            this.cbHave3.Location = new System.Drawing.Point(188, 56);
            this.cbHave3.Name = "cbHave3";
            this.cbHave3.Size = new System.Drawing.Size(50, 19);
            this.cbHave3.TabIndex = 12;
            this.cbHave3.Text = "煤气";
            // 
            // cbHave4
            // 
            this.cbHave4.AutoSize = true;
            this.cbHave4.Location = new System.Drawing.Point(276, 56);
            this.cbHave4.Name = "cbHave4";
            this.cbHave4.Size = new System.Drawing.Size(50, 19);
            this.cbHave4.TabIndex = 13;
            this.cbHave4.Text = "暖气";
            // 
            // cbHave5
            // 
            this.cbHave5.AutoSize = true;
            this.cbHave5.Location = new System.Drawing.Point(364, 56);
            this.cbHave5.Name = "cbHave5";
            this.cbHave5.Size = new System.Drawing.Size(72, 19);
            this.cbHave5.TabIndex = 14;
            this.cbHave5.Text = "有线电视";
            // 
            // cbHave6
            // 
            this.cbHave6.AutoSize = true;
            this.cbHave6.Location = new System.Drawing.Point(452, 56);
            this.cbHave6.Name = "cbHave6";
            this.cbHave6.Size = new System.Drawing.Size(50, 19);
            this.cbHave6.TabIndex = 15;
            this.cbHave6.Text = "宽带";
            // 
            // cbHave7
            // 
            this.cbHave7.AutoSize = true;
            this.cbHave7.Location = new System.Drawing.Point(540, 56);
            this.cbHave7.Name = "cbHave7";
            this.cbHave7.Size = new System.Drawing.Size(50, 19);
            this.cbHave7.TabIndex = 16;
            this.cbHave7.Text = "电话";
            // 
            // cbHave8
            // 
            this.cbHave8.AutoSize = true;
            this.cbHave8.Location = new System.Drawing.Point(628, 56);
            this.cbHave8.Name = "cbHave8";
            this.cbHave8.Size = new System.Drawing.Size(50, 19);
            this.cbHave8.TabIndex = 17;
            this.cbHave8.Text = "空调";
            // 
            // cbHave9
            // 
            this.cbHave9.AutoSize = true;
            this.cbHave9.Location = new System.Drawing.Point(12, 82);
            this.cbHave9.Name = "cbHave9";
            this.cbHave9.Size = new System.Drawing.Size(61, 19);
            this.cbHave9.TabIndex = 18;
            this.cbHave9.Text = "热水器";
            // 
            // cbHave10
            // 
            this.cbHave10.AutoSize = true;
            this.cbHave10.Location = new System.Drawing.Point(100, 82);
            this.cbHave10.Name = "cbHave10";
            this.cbHave10.Size = new System.Drawing.Size(50, 19);
            this.cbHave10.TabIndex = 19;
            this.cbHave10.Text = "冰箱";
            // 
            // cbHave12
            // 
            this.cbHave12.AutoSize = true;
            this.cbHave12.Location = new System.Drawing.Point(188, 82);
            this.cbHave12.Name = "cbHave12";
            this.cbHave12.Size = new System.Drawing.Size(61, 19);
            this.cbHave12.TabIndex = 20;
            this.cbHave12.Text = "洗衣机";
            // 
            // cbHave13
            // 
            this.cbHave13.AutoSize = true;
            this.cbHave13.Location = new System.Drawing.Point(276, 82);
            this.cbHave13.Name = "cbHave13";
            this.cbHave13.Size = new System.Drawing.Size(39, 19);
            this.cbHave13.TabIndex = 21;
            this.cbHave13.Text = "床";
            // 
            // cbHave14
            // 
            this.cbHave14.AutoSize = true;
            this.cbHave14.Location = new System.Drawing.Point(364, 82);
            this.cbHave14.Name = "cbHave14";
            this.cbHave14.Size = new System.Drawing.Size(50, 19);
            this.cbHave14.TabIndex = 22;
            this.cbHave14.Text = "家具";
            // 
            // cbHave15
            // 
            this.cbHave15.AutoSize = true;
            this.cbHave15.Location = new System.Drawing.Point(452, 82);
            this.cbHave15.Name = "cbHave15";
            this.cbHave15.Size = new System.Drawing.Size(50, 19);
            this.cbHave15.TabIndex = 23;
            this.cbHave15.Text = "电视";
            // 
            // cbHave16
            // 
            this.cbHave16.AutoSize = true;
            this.cbHave16.Location = new System.Drawing.Point(540, 82);
            this.cbHave16.Name = "cbHave16";
            this.cbHave16.Size = new System.Drawing.Size(61, 19);
            this.cbHave16.TabIndex = 24;
            this.cbHave16.Text = "微波炉";
            // 
            // checkBox25
            // 
            this.checkBox25.AutoSize = true;
            this.checkBox25.Location = new System.Drawing.Point(628, 82);
            this.checkBox25.Name = "checkBox25";
            this.checkBox25.Size = new System.Drawing.Size(50, 19);
            this.checkBox25.TabIndex = 25;
            this.checkBox25.Text = "电梯";
            // 
            // checkBox26
            // 
            this.checkBox26.AutoSize = true;
            this.checkBox26.Location = new System.Drawing.Point(12, 108);
            this.checkBox26.Name = "checkBox26";
            this.checkBox26.Size = new System.Drawing.Size(50, 19);
            this.checkBox26.TabIndex = 26;
            this.checkBox26.Text = "车位";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.pnlVilla);
            this.tabPage3.Controls.Add(this.pnlShop);
            this.tabPage3.Controls.Add(this.pnlOffice);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(757, 540);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "物业详情";
            // 
            // pnlVilla
            // 
            this.pnlVilla.Controls.Add(this.label41);
            this.pnlVilla.Controls.Add(this.cbVillaBuildingType);
            this.pnlVilla.Controls.Add(this.label42);
            this.pnlVilla.Controls.Add(this.cbVillaStructure);
            this.pnlVilla.Controls.Add(this.label43);
            this.pnlVilla.Controls.Add(this.cbVillaforward);
            this.pnlVilla.Controls.Add(this.label44);
            this.pnlVilla.Controls.Add(this.cbVillaJzjg);
            this.pnlVilla.Controls.Add(this.label45);
            this.pnlVilla.Controls.Add(this.cbVillaFitment);
            this.pnlVilla.Controls.Add(this.cbVillaGarden_1);
            this.pnlVilla.Controls.Add(this.txtVillaGarden);
            this.pnlVilla.Controls.Add(this.label46);
            this.pnlVilla.Controls.Add(this.pnlCar);
            this.pnlVilla.Controls.Add(this.pnlParking);
            this.pnlVilla.Controls.Add(this.cbVillaHave_1);
            this.pnlVilla.Controls.Add(this.cbVillaHave_2);
            this.pnlVilla.Controls.Add(this.cbVillaHave_3);
            this.pnlVilla.Controls.Add(this.cbVillaHave_4);
            this.pnlVilla.Location = new System.Drawing.Point(8, 8);
            this.pnlVilla.Name = "pnlVilla";
            this.pnlVilla.Size = new System.Drawing.Size(740, 300);
            this.pnlVilla.TabIndex = 0;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(4, 7);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(47, 18);
            this.label41.TabIndex = 0;
            this.label41.Text = "别墅类型";
            // 
            // cbVillaBuildingType
            // 
            this.cbVillaBuildingType.Items.AddRange(new object[] {
            "独栋",
            "联排",
            "双拼",
            "叠加"});
            this.cbVillaBuildingType.Location = new System.Drawing.Point(70, 4);
            this.cbVillaBuildingType.Name = "cbVillaBuildingType";
            this.cbVillaBuildingType.Size = new System.Drawing.Size(100, 21);
            this.cbVillaBuildingType.TabIndex = 1;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(200, 7);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(47, 18);
            this.label42.TabIndex = 2;
            this.label42.Text = "别墅结构";
            // 
            // cbVillaStructure
            // 
            this.cbVillaStructure.Items.AddRange(new object[] {
            "平层",
            "复式",
            "跃层",
            "错层"});
            this.cbVillaStructure.Location = new System.Drawing.Point(266, 4);
            this.cbVillaStructure.Name = "cbVillaStructure";
            this.cbVillaStructure.Size = new System.Drawing.Size(100, 21);
            this.cbVillaStructure.TabIndex = 3;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(396, 7);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(25, 18);
            this.label43.TabIndex = 4;
            this.label43.Text = "朝向";
            // 
            // cbVillaforward
            // 
            this.cbVillaforward.Items.AddRange(new object[] {
            "南",
            "北",
            "东",
            "西",
            "南北",
            "东西",
            "东南",
            "西南",
            "东北",
            "西北"});
            this.cbVillaforward.Location = new System.Drawing.Point(440, 4);
            this.cbVillaforward.Name = "cbVillaforward";
            this.cbVillaforward.Size = new System.Drawing.Size(100, 21);
            this.cbVillaforward.TabIndex = 5;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(4, 39);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(47, 18);
            this.label44.TabIndex = 6;
            this.label44.Text = "建筑结构";
            // 
            // cbVillaJzjg
            // 
            this.cbVillaJzjg.Items.AddRange(new object[] {
            "钢混",
            "砖混",
            "框架",
            "砖木",
            "钢结构",
            "其他"});
            this.cbVillaJzjg.Location = new System.Drawing.Point(70, 36);
            this.cbVillaJzjg.Name = "cbVillaJzjg";
            this.cbVillaJzjg.Size = new System.Drawing.Size(100, 21);
            this.cbVillaJzjg.TabIndex = 7;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(200, 39);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(25, 18);
            this.label45.TabIndex = 8;
            this.label45.Text = "装修";
            // 
            // cbVillaFitment
            // 
            this.cbVillaFitment.Items.AddRange(new object[] {
            "毛坯",
            "简装",
            "中装",
            "精装",
            "豪装"});
            this.cbVillaFitment.Location = new System.Drawing.Point(266, 36);
            this.cbVillaFitment.Name = "cbVillaFitment";
            this.cbVillaFitment.Size = new System.Drawing.Size(100, 21);
            this.cbVillaFitment.TabIndex = 9;
            // 
            // cbVillaGarden_1
            // 
            this.cbVillaGarden_1.AutoSize = true;
            this.cbVillaGarden_1.Location = new System.Drawing.Point(4, 70);
            this.cbVillaGarden_1.Name = "cbVillaGarden_1";
            this.cbVillaGarden_1.Size = new System.Drawing.Size(61, 19);
            this.cbVillaGarden_1.TabIndex = 10;
            this.cbVillaGarden_1.Text = "有花园";
            // 
            // txtVillaGarden
            // 
            this.txtVillaGarden.Location = new System.Drawing.Point(90, 68);
            this.txtVillaGarden.Name = "txtVillaGarden";
            this.txtVillaGarden.Size = new System.Drawing.Size(50, 20);
            this.txtVillaGarden.TabIndex = 11;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(142, 71);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(14, 18);
            this.label46.TabIndex = 12;
            this.label46.Text = "㎡";
            // 
            // pnlCar
            // 
            this.pnlCar.Controls.Add(this.rbVillaCar_1);
            this.pnlCar.Controls.Add(this.radioButton1);
            this.pnlCar.Controls.Add(this.txtVillaNumber);
            this.pnlCar.Controls.Add(this.label47);
            this.pnlCar.Location = new System.Drawing.Point(0, 96);
            this.pnlCar.Name = "pnlCar";
            this.pnlCar.Size = new System.Drawing.Size(400, 26);
            this.pnlCar.TabIndex = 13;
            // 
            // rbVillaCar_1
            // 
            this.rbVillaCar_1.Location = new System.Drawing.Point(4, 3);
            this.rbVillaCar_1.Name = "rbVillaCar_1";
            this.rbVillaCar_1.Size = new System.Drawing.Size(66, 20);
            this.rbVillaCar_1.TabIndex = 0;
            this.rbVillaCar_1.Text = "有车库";
            // 
            // radioButton1
            // 
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(90, 3);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(66, 20);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.Text = "无车库";
            // 
            // txtVillaNumber
            // 
            this.txtVillaNumber.Location = new System.Drawing.Point(180, 2);
            this.txtVillaNumber.Name = "txtVillaNumber";
            this.txtVillaNumber.Size = new System.Drawing.Size(40, 20);
            this.txtVillaNumber.TabIndex = 2;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(222, 5);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(14, 18);
            this.label47.TabIndex = 3;
            this.label47.Text = "个";
            // 
            // pnlParking
            // 
            this.pnlParking.Controls.Add(this.rbVillaHaveparking_1);
            this.pnlParking.Controls.Add(this.radioButton2);
            this.pnlParking.Controls.Add(this.txtVillaCarCount);
            this.pnlParking.Controls.Add(this.label48);
            this.pnlParking.Location = new System.Drawing.Point(0, 124);
            this.pnlParking.Name = "pnlParking";
            this.pnlParking.Size = new System.Drawing.Size(400, 26);
            this.pnlParking.TabIndex = 14;
            // 
            // rbVillaHaveparking_1
            // 
            this.rbVillaHaveparking_1.Location = new System.Drawing.Point(4, 3);
            this.rbVillaHaveparking_1.Name = "rbVillaHaveparking_1";
            this.rbVillaHaveparking_1.Size = new System.Drawing.Size(66, 20);
            this.rbVillaHaveparking_1.TabIndex = 0;
            this.rbVillaHaveparking_1.Text = "有车位";
            // 
            // radioButton2
            // 
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(90, 3);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(66, 20);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "无车位";
            // 
            // txtVillaCarCount
            // 
            this.txtVillaCarCount.Location = new System.Drawing.Point(180, 2);
            this.txtVillaCarCount.Name = "txtVillaCarCount";
            this.txtVillaCarCount.Size = new System.Drawing.Size(40, 20);
            this.txtVillaCarCount.TabIndex = 2;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(222, 5);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(14, 18);
            this.label48.TabIndex = 3;
            this.label48.Text = "个";
            // 
            // cbVillaHave_1
            // 
            this.cbVillaHave_1.AutoSize = true;
            this.cbVillaHave_1.Location = new System.Drawing.Point(4, 156);
            this.cbVillaHave_1.Name = "cbVillaHave_1";
            this.cbVillaHave_1.Size = new System.Drawing.Size(61, 19);
            this.cbVillaHave_1.TabIndex = 15;
            this.cbVillaHave_1.Text = "地下室";
            // 
            // cbVillaHave_2
            // 
            this.cbVillaHave_2.AutoSize = true;
            this.cbVillaHave_2.Location = new System.Drawing.Point(92, 156);
            this.cbVillaHave_2.Name = "cbVillaHave_2";
            this.cbVillaHave_2.Size = new System.Drawing.Size(50, 19);
            this.cbVillaHave_2.TabIndex = 16;
            this.cbVillaHave_2.Text = "露台";
            // 
            // cbVillaHave_3
            // 
            this.cbVillaHave_3.AutoSize = true;
            this.cbVillaHave_3.Location = new System.Drawing.Point(180, 156);
            this.cbVillaHave_3.Name = "cbVillaHave_3";
            this.cbVillaHave_3.Size = new System.Drawing.Size(50, 19);
            this.cbVillaHave_3.TabIndex = 17;
            this.cbVillaHave_3.Text = "阁楼";
            // 
            // cbVillaHave_4
            // 
            this.cbVillaHave_4.AutoSize = true;
            this.cbVillaHave_4.Location = new System.Drawing.Point(268, 156);
            this.cbVillaHave_4.Name = "cbVillaHave_4";
            this.cbVillaHave_4.Size = new System.Drawing.Size(61, 19);
            this.cbVillaHave_4.TabIndex = 18;
            this.cbVillaHave_4.Text = "游泳池";
            // 
            // pnlShop
            // 
            this.pnlShop.Controls.Add(this.label49);
            this.pnlShop.Controls.Add(this.cbShopBuildType);
            this.pnlShop.Controls.Add(this.label50);
            this.pnlShop.Controls.Add(this.cbShopType);
            this.pnlShop.Controls.Add(this.label51);
            this.pnlShop.Controls.Add(this.cbShopFitment);
            this.pnlShop.Controls.Add(this.label52);
            this.pnlShop.Controls.Add(this.txtShopSrvFee);
            this.pnlShop.Controls.Add(this.label53);
            this.pnlShop.Controls.Add(this.txtShopSrvCompany);
            this.pnlShop.Controls.Add(this.label54);
            this.pnlShop.Controls.Add(this.cbShopIsSplit);
            this.pnlShop.Controls.Add(this.cbShopHave_1);
            this.pnlShop.Controls.Add(this.cbShopHave_2);
            this.pnlShop.Controls.Add(this.cbShopHave_3);
            this.pnlShop.Controls.Add(this.cbShopHave_4);
            this.pnlShop.Controls.Add(this.cbShopHave_5);
            this.pnlShop.Controls.Add(this.cbShopHave_6);
            this.pnlShop.Controls.Add(this.cbShopHave_7);
            this.pnlShop.Controls.Add(this.cbShopHave_8);
            this.pnlShop.Controls.Add(this.cbShopHave_9);
            this.pnlShop.Controls.Add(this.label55);
            this.pnlShop.Controls.Add(this.cbAimOperastion_1);
            this.pnlShop.Controls.Add(this.cbAimOperastion_2);
            this.pnlShop.Controls.Add(this.cbAimOperastion_3);
            this.pnlShop.Controls.Add(this.cbAimOperastion_4);
            this.pnlShop.Controls.Add(this.cbAimOperastion_5);
            this.pnlShop.Controls.Add(this.cbAimOperastion_6);
            this.pnlShop.Controls.Add(this.cbAimOperastion_7);
            this.pnlShop.Controls.Add(this.cbAimOperastion_8);
            this.pnlShop.Controls.Add(this.cbAimOperastion_9);
            this.pnlShop.Controls.Add(this.cbAimOperastion_10);
            this.pnlShop.Controls.Add(this.cbAimOperastion_11);
            this.pnlShop.Controls.Add(this.cbAimOperastion_12);
            this.pnlShop.Controls.Add(this.cbAimOperastion_13);
            this.pnlShop.Controls.Add(this.cbAimOperastion_14);
            this.pnlShop.Controls.Add(this.cbAimOperastion_15);
            this.pnlShop.Controls.Add(this.cbAimOperastion_16);
            this.pnlShop.Controls.Add(this.cbAimOperastion_17);
            this.pnlShop.Controls.Add(this.cbAimOperastion_18);
            this.pnlShop.Location = new System.Drawing.Point(8, 8);
            this.pnlShop.Name = "pnlShop";
            this.pnlShop.Size = new System.Drawing.Size(740, 300);
            this.pnlShop.TabIndex = 1;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(4, 7);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(47, 18);
            this.label49.TabIndex = 0;
            this.label49.Text = "商铺类型";
            // 
            // cbShopBuildType
            // 
            this.cbShopBuildType.Items.AddRange(new object[] {
            "住宅底商",
            "商业街商铺",
            "写字楼配套",
            "购物中心",
            "临街门面",
            "其他"});
            this.cbShopBuildType.Location = new System.Drawing.Point(70, 4);
            this.cbShopBuildType.Name = "cbShopBuildType";
            this.cbShopBuildType.Size = new System.Drawing.Size(110, 21);
            this.cbShopBuildType.TabIndex = 1;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(200, 7);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(47, 18);
            this.label50.TabIndex = 2;
            this.label50.Text = "铺面形式";
            // 
            // cbShopType
            // 
            this.cbShopType.Items.AddRange(new object[] {
            "独栋",
            "独立",
            "商场内",
            "临街"});
            this.cbShopType.Location = new System.Drawing.Point(266, 4);
            this.cbShopType.Name = "cbShopType";
            this.cbShopType.Size = new System.Drawing.Size(100, 21);
            this.cbShopType.TabIndex = 3;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(396, 7);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(25, 18);
            this.label51.TabIndex = 4;
            this.label51.Text = "装修";
            // 
            // cbShopFitment
            // 
            this.cbShopFitment.Items.AddRange(new object[] {
            "毛坯",
            "简装",
            "中装",
            "精装",
            "豪装"});
            this.cbShopFitment.Location = new System.Drawing.Point(440, 4);
            this.cbShopFitment.Name = "cbShopFitment";
            this.cbShopFitment.Size = new System.Drawing.Size(100, 21);
            this.cbShopFitment.TabIndex = 5;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(4, 39);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(36, 18);
            this.label52.TabIndex = 6;
            this.label52.Text = "物业费";
            // 
            // txtShopSrvFee
            // 
            this.txtShopSrvFee.Location = new System.Drawing.Point(70, 36);
            this.txtShopSrvFee.Name = "txtShopSrvFee";
            this.txtShopSrvFee.Size = new System.Drawing.Size(60, 20);
            this.txtShopSrvFee.TabIndex = 7;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(200, 39);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(47, 18);
            this.label53.TabIndex = 8;
            this.label53.Text = "物业公司";
            // 
            // txtShopSrvCompany
            // 
            this.txtShopSrvCompany.Location = new System.Drawing.Point(266, 36);
            this.txtShopSrvCompany.Name = "txtShopSrvCompany";
            this.txtShopSrvCompany.Size = new System.Drawing.Size(160, 20);
            this.txtShopSrvCompany.TabIndex = 9;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(440, 39);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(47, 18);
            this.label54.TabIndex = 10;
            this.label54.Text = "可否分割";
            // 
            // cbShopIsSplit
            // 
            this.cbShopIsSplit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbShopIsSplit.Items.AddRange(new object[] {
            "可分割",
            "不可分割"});
            this.cbShopIsSplit.Location = new System.Drawing.Point(506, 36);
            this.cbShopIsSplit.Name = "cbShopIsSplit";
            this.cbShopIsSplit.Size = new System.Drawing.Size(80, 21);
            this.cbShopIsSplit.TabIndex = 11;
            // 
            // cbShopHave_1
            // 
            this.cbShopHave_1.AutoSize = true;
            this.cbShopHave_1.Location = new System.Drawing.Point(4, 70);
            this.cbShopHave_1.Name = "cbShopHave_1";
            this.cbShopHave_1.Size = new System.Drawing.Size(39, 19);
            this.cbShopHave_1.TabIndex = 12;
            this.cbShopHave_1.Text = "水";
            // 
            // cbShopHave_2
            // 
            this.cbShopHave_2.AutoSize = true;
            this.cbShopHave_2.Location = new System.Drawing.Point(84, 70);
            this.cbShopHave_2.Name = "cbShopHave_2";
            this.cbShopHave_2.Size = new System.Drawing.Size(39, 19);
            this.cbShopHave_2.TabIndex = 13;
            this.cbShopHave_2.Text = "电";
            // 
            // cbShopHave_3
            // 
            this.cbShopHave_3.AutoSize = true;
            this.cbShopHave_3.Location = new System.Drawing.Point(164, 70);
            this.cbShopHave_3.Name = "cbShopHave_3";
            this.cbShopHave_3.Size = new System.Drawing.Size(50, 19);
            this.cbShopHave_3.TabIndex = 14;
            this.cbShopHave_3.Text = "燃气";
            // 
            // cbShopHave_4
            // 
            this.cbShopHave_4.AutoSize = true;
            this.cbShopHave_4.Location = new System.Drawing.Point(244, 70);
            this.cbShopHave_4.Name = "cbShopHave_4";
            this.cbShopHave_4.Size = new System.Drawing.Size(50, 19);
            this.cbShopHave_4.TabIndex = 15;
            this.cbShopHave_4.Text = "暖气";
            // 
            // cbShopHave_5
            // 
            this.cbShopHave_5.AutoSize = true;
            this.cbShopHave_5.Location = new System.Drawing.Point(324, 70);
            this.cbShopHave_5.Name = "cbShopHave_5";
            this.cbShopHave_5.Size = new System.Drawing.Size(50, 19);
            this.cbShopHave_5.TabIndex = 16;
            this.cbShopHave_5.Text = "电话";
            // 
            // cbShopHave_6
            // 
            this.cbShopHave_6.AutoSize = true;
            this.cbShopHave_6.Location = new System.Drawing.Point(404, 70);
            this.cbShopHave_6.Name = "cbShopHave_6";
            this.cbShopHave_6.Size = new System.Drawing.Size(50, 19);
            this.cbShopHave_6.TabIndex = 17;
            this.cbShopHave_6.Text = "宽带";
            // 
            // cbShopHave_7
            // 
            this.cbShopHave_7.AutoSize = true;
            this.cbShopHave_7.Location = new System.Drawing.Point(484, 70);
            this.cbShopHave_7.Name = "cbShopHave_7";
            this.cbShopHave_7.Size = new System.Drawing.Size(50, 19);
            this.cbShopHave_7.TabIndex = 18;
            this.cbShopHave_7.Text = "空调";
            // 
            // cbShopHave_8
            // 
            this.cbShopHave_8.AutoSize = true;
            this.cbShopHave_8.Location = new System.Drawing.Point(564, 70);
            this.cbShopHave_8.Name = "cbShopHave_8";
            this.cbShopHave_8.Size = new System.Drawing.Size(50, 19);
            this.cbShopHave_8.TabIndex = 19;
            this.cbShopHave_8.Text = "电梯";
            // 
            // cbShopHave_9
            // 
            this.cbShopHave_9.AutoSize = true;
            this.cbShopHave_9.Location = new System.Drawing.Point(644, 70);
            this.cbShopHave_9.Name = "cbShopHave_9";
            this.cbShopHave_9.Size = new System.Drawing.Size(61, 19);
            this.cbShopHave_9.TabIndex = 20;
            this.cbShopHave_9.Text = "停车位";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(4, 100);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(47, 18);
            this.label55.TabIndex = 21;
            this.label55.Text = "经营行业";
            // 
            // cbAimOperastion_1
            // 
            this.cbAimOperastion_1.AutoSize = true;
            this.cbAimOperastion_1.Location = new System.Drawing.Point(4, 122);
            this.cbAimOperastion_1.Name = "cbAimOperastion_1";
            this.cbAimOperastion_1.Size = new System.Drawing.Size(50, 19);
            this.cbAimOperastion_1.TabIndex = 22;
            this.cbAimOperastion_1.Text = "餐饮";
            // 
            // cbAimOperastion_2
            // 
            this.cbAimOperastion_2.AutoSize = true;
            this.cbAimOperastion_2.Location = new System.Drawing.Point(92, 122);
            this.cbAimOperastion_2.Name = "cbAimOperastion_2";
            this.cbAimOperastion_2.Size = new System.Drawing.Size(50, 19);
            this.cbAimOperastion_2.TabIndex = 23;
            this.cbAimOperastion_2.Text = "服装";
            // 
            // cbAimOperastion_3
            // 
            this.cbAimOperastion_3.AutoSize = true;
            this.cbAimOperastion_3.Location = new System.Drawing.Point(180, 122);
            this.cbAimOperastion_3.Name = "cbAimOperastion_3";
            this.cbAimOperastion_3.Size = new System.Drawing.Size(50, 19);
            this.cbAimOperastion_3.TabIndex = 24;
            this.cbAimOperastion_3.Text = "百货";
            // 
            // cbAimOperastion_4
            // 
            this.cbAimOperastion_4.AutoSize = true;
            this.cbAimOperastion_4.Location = new System.Drawing.Point(268, 122);
            this.cbAimOperastion_4.Name = "cbAimOperastion_4";
            this.cbAimOperastion_4.Size = new System.Drawing.Size(72, 19);
            this.cbAimOperastion_4.TabIndex = 25;
            this.cbAimOperastion_4.Text = "美容美发";
            // 
            // cbAimOperastion_5
            // 
            this.cbAimOperastion_5.AutoSize = true;
            this.cbAimOperastion_5.Location = new System.Drawing.Point(356, 122);
            this.cbAimOperastion_5.Name = "cbAimOperastion_5";
            this.cbAimOperastion_5.Size = new System.Drawing.Size(72, 19);
            this.cbAimOperastion_5.TabIndex = 26;
            this.cbAimOperastion_5.Text = "酒店宾馆";
            // 
            // cbAimOperastion_6
            // 
            this.cbAimOperastion_6.AutoSize = true;
            this.cbAimOperastion_6.Location = new System.Drawing.Point(444, 122);
            this.cbAimOperastion_6.Name = "cbAimOperastion_6";
            this.cbAimOperastion_6.Size = new System.Drawing.Size(50, 19);
            this.cbAimOperastion_6.TabIndex = 27;
            this.cbAimOperastion_6.Text = "娱乐";
            // 
            // cbAimOperastion_7
            // 
            this.cbAimOperastion_7.AutoSize = true;
            this.cbAimOperastion_7.Location = new System.Drawing.Point(532, 122);
            this.cbAimOperastion_7.Name = "cbAimOperastion_7";
            this.cbAimOperastion_7.Size = new System.Drawing.Size(50, 19);
            this.cbAimOperastion_7.TabIndex = 28;
            this.cbAimOperastion_7.Text = "休闲";
            // 
            // cbAimOperastion_8
            // 
            this.cbAimOperastion_8.AutoSize = true;
            this.cbAimOperastion_8.Location = new System.Drawing.Point(620, 122);
            this.cbAimOperastion_8.Name = "cbAimOperastion_8";
            this.cbAimOperastion_8.Size = new System.Drawing.Size(50, 19);
            this.cbAimOperastion_8.TabIndex = 29;
            this.cbAimOperastion_8.Text = "超市";
            // 
            // cbAimOperastion_9
            // 
            this.cbAimOperastion_9.AutoSize = true;
            this.cbAimOperastion_9.Location = new System.Drawing.Point(4, 148);
            this.cbAimOperastion_9.Name = "cbAimOperastion_9";
            this.cbAimOperastion_9.Size = new System.Drawing.Size(61, 19);
            this.cbAimOperastion_9.TabIndex = 30;
            this.cbAimOperastion_9.Text = "便利店";
            // 
            // cbAimOperastion_10
            // 
            this.cbAimOperastion_10.AutoSize = true;
            this.cbAimOperastion_10.Location = new System.Drawing.Point(92, 148);
            this.cbAimOperastion_10.Name = "cbAimOperastion_10";
            this.cbAimOperastion_10.Size = new System.Drawing.Size(50, 19);
            this.cbAimOperastion_10.TabIndex = 31;
            this.cbAimOperastion_10.Text = "药店";
            // 
            // cbAimOperastion_11
            // 
            this.cbAimOperastion_11.AutoSize = true;
            this.cbAimOperastion_11.Location = new System.Drawing.Point(180, 148);
            this.cbAimOperastion_11.Name = "cbAimOperastion_11";
            this.cbAimOperastion_11.Size = new System.Drawing.Size(72, 19);
            this.cbAimOperastion_11.TabIndex = 32;
            this.cbAimOperastion_11.Text = "家居建材";
            // 
            // cbAimOperastion_12
            // 
            this.cbAimOperastion_12.AutoSize = true;
            this.cbAimOperastion_12.Location = new System.Drawing.Point(268, 148);
            this.cbAimOperastion_12.Name = "cbAimOperastion_12";
            this.cbAimOperastion_12.Size = new System.Drawing.Size(50, 19);
            this.cbAimOperastion_12.TabIndex = 33;
            this.cbAimOperastion_12.Text = "电器";
            // 
            // cbAimOperastion_13
            // 
            this.cbAimOperastion_13.AutoSize = true;
            this.cbAimOperastion_13.Location = new System.Drawing.Point(356, 148);
            this.cbAimOperastion_13.Name = "cbAimOperastion_13";
            this.cbAimOperastion_13.Size = new System.Drawing.Size(50, 19);
            this.cbAimOperastion_13.TabIndex = 34;
            this.cbAimOperastion_13.Text = "通讯";
            // 
            // cbAimOperastion_14
            // 
            this.cbAimOperastion_14.AutoSize = true;
            this.cbAimOperastion_14.Location = new System.Drawing.Point(444, 148);
            this.cbAimOperastion_14.Name = "cbAimOperastion_14";
            this.cbAimOperastion_14.Size = new System.Drawing.Size(50, 19);
            this.cbAimOperastion_14.TabIndex = 35;
            this.cbAimOperastion_14.Text = "书店";
            // 
            // cbAimOperastion_15
            // 
            this.cbAimOperastion_15.AutoSize = true;
            this.cbAimOperastion_15.Location = new System.Drawing.Point(532, 148);
            this.cbAimOperastion_15.Name = "cbAimOperastion_15";
            this.cbAimOperastion_15.Size = new System.Drawing.Size(72, 19);
            this.cbAimOperastion_15.TabIndex = 36;
            this.cbAimOperastion_15.Text = "教育培训";
            // 
            // cbAimOperastion_16
            // 
            this.cbAimOperastion_16.AutoSize = true;
            this.cbAimOperastion_16.Location = new System.Drawing.Point(620, 148);
            this.cbAimOperastion_16.Name = "cbAimOperastion_16";
            this.cbAimOperastion_16.Size = new System.Drawing.Size(72, 19);
            this.cbAimOperastion_16.TabIndex = 37;
            this.cbAimOperastion_16.Text = "汽车服务";
            // 
            // cbAimOperastion_17
            // 
            this.cbAimOperastion_17.AutoSize = true;
            this.cbAimOperastion_17.Location = new System.Drawing.Point(4, 174);
            this.cbAimOperastion_17.Name = "cbAimOperastion_17";
            this.cbAimOperastion_17.Size = new System.Drawing.Size(50, 19);
            this.cbAimOperastion_17.TabIndex = 38;
            this.cbAimOperastion_17.Text = "办公";
            // 
            // cbAimOperastion_18
            // 
            this.cbAimOperastion_18.AutoSize = true;
            this.cbAimOperastion_18.Location = new System.Drawing.Point(92, 174);
            this.cbAimOperastion_18.Name = "cbAimOperastion_18";
            this.cbAimOperastion_18.Size = new System.Drawing.Size(50, 19);
            this.cbAimOperastion_18.TabIndex = 39;
            this.cbAimOperastion_18.Text = "其他";
            // 
            // pnlOffice
            // 
            this.pnlOffice.Controls.Add(this.label56);
            this.pnlOffice.Controls.Add(this.cbOfficeType);
            this.pnlOffice.Controls.Add(this.label57);
            this.pnlOffice.Controls.Add(this.cbOfficeLevel);
            this.pnlOffice.Controls.Add(this.label58);
            this.pnlOffice.Controls.Add(this.cbOfficeFitment);
            this.pnlOffice.Controls.Add(this.label59);
            this.pnlOffice.Controls.Add(this.txtOffceSrvFee);
            this.pnlOffice.Controls.Add(this.label60);
            this.pnlOffice.Controls.Add(this.txtOfficeSrvCompany);
            this.pnlOffice.Controls.Add(this.label61);
            this.pnlOffice.Controls.Add(this.cbOfficeIsSplit);
            this.pnlOffice.Controls.Add(this.cbOfficeHave_1);
            this.pnlOffice.Controls.Add(this.cbOfficeHave_2);
            this.pnlOffice.Controls.Add(this.cbOfficeHave_3);
            this.pnlOffice.Controls.Add(this.cbOfficeHave_4);
            this.pnlOffice.Controls.Add(this.cbOfficeHave_5);
            this.pnlOffice.Controls.Add(this.cbOfficeHave_6);
            this.pnlOffice.Location = new System.Drawing.Point(8, 8);
            this.pnlOffice.Name = "pnlOffice";
            this.pnlOffice.Size = new System.Drawing.Size(740, 300);
            this.pnlOffice.TabIndex = 2;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(4, 7);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(58, 18);
            this.label56.TabIndex = 0;
            this.label56.Text = "写字楼类型";
            // 
            // cbOfficeType
            // 
            this.cbOfficeType.Items.AddRange(new object[] {
            "纯写字楼",
            "商住楼",
            "商业综合体",
            "酒店写字楼"});
            this.cbOfficeType.Location = new System.Drawing.Point(76, 4);
            this.cbOfficeType.Name = "cbOfficeType";
            this.cbOfficeType.Size = new System.Drawing.Size(104, 21);
            this.cbOfficeType.TabIndex = 1;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(200, 7);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(25, 18);
            this.label57.TabIndex = 2;
            this.label57.Text = "等级";
            // 
            // cbOfficeLevel
            // 
            this.cbOfficeLevel.Items.AddRange(new object[] {
            "甲级",
            "乙级",
            "丙级"});
            this.cbOfficeLevel.Location = new System.Drawing.Point(266, 4);
            this.cbOfficeLevel.Name = "cbOfficeLevel";
            this.cbOfficeLevel.Size = new System.Drawing.Size(100, 21);
            this.cbOfficeLevel.TabIndex = 3;
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(396, 7);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(25, 18);
            this.label58.TabIndex = 4;
            this.label58.Text = "装修";
            // 
            // cbOfficeFitment
            // 
            this.cbOfficeFitment.Items.AddRange(new object[] {
            "毛坯",
            "简装",
            "中装",
            "精装",
            "豪装"});
            this.cbOfficeFitment.Location = new System.Drawing.Point(440, 4);
            this.cbOfficeFitment.Name = "cbOfficeFitment";
            this.cbOfficeFitment.Size = new System.Drawing.Size(100, 21);
            this.cbOfficeFitment.TabIndex = 5;
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(4, 39);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(36, 18);
            this.label59.TabIndex = 6;
            this.label59.Text = "物业费";
            // 
            // txtOffceSrvFee
            // 
            this.txtOffceSrvFee.Location = new System.Drawing.Point(76, 36);
            this.txtOffceSrvFee.Name = "txtOffceSrvFee";
            this.txtOffceSrvFee.Size = new System.Drawing.Size(60, 20);
            this.txtOffceSrvFee.TabIndex = 7;
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(200, 39);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(47, 18);
            this.label60.TabIndex = 8;
            this.label60.Text = "物业公司";
            // 
            // txtOfficeSrvCompany
            // 
            this.txtOfficeSrvCompany.Location = new System.Drawing.Point(266, 36);
            this.txtOfficeSrvCompany.Name = "txtOfficeSrvCompany";
            this.txtOfficeSrvCompany.Size = new System.Drawing.Size(160, 20);
            this.txtOfficeSrvCompany.TabIndex = 9;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(440, 39);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(47, 18);
            this.label61.TabIndex = 10;
            this.label61.Text = "可否分割";
            // 
            // cbOfficeIsSplit
            // 
            this.cbOfficeIsSplit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOfficeIsSplit.Items.AddRange(new object[] {
            "可分割",
            "不可分割"});
            this.cbOfficeIsSplit.Location = new System.Drawing.Point(506, 36);
            this.cbOfficeIsSplit.Name = "cbOfficeIsSplit";
            this.cbOfficeIsSplit.Size = new System.Drawing.Size(80, 21);
            this.cbOfficeIsSplit.TabIndex = 11;
            // 
            // cbOfficeHave_1
            // 
            this.cbOfficeHave_1.AutoSize = true;
            this.cbOfficeHave_1.Location = new System.Drawing.Point(4, 70);
            this.cbOfficeHave_1.Name = "cbOfficeHave_1";
            this.cbOfficeHave_1.Size = new System.Drawing.Size(50, 19);
            this.cbOfficeHave_1.TabIndex = 12;
            this.cbOfficeHave_1.Text = "电梯";
            // 
            // cbOfficeHave_2
            // 
            this.cbOfficeHave_2.AutoSize = true;
            this.cbOfficeHave_2.Location = new System.Drawing.Point(84, 70);
            this.cbOfficeHave_2.Name = "cbOfficeHave_2";
            this.cbOfficeHave_2.Size = new System.Drawing.Size(50, 19);
            this.cbOfficeHave_2.TabIndex = 13;
            this.cbOfficeHave_2.Text = "空调";
            // 
            // cbOfficeHave_3
            // 
            this.cbOfficeHave_3.AutoSize = true;
            this.cbOfficeHave_3.Location = new System.Drawing.Point(164, 70);
            this.cbOfficeHave_3.Name = "cbOfficeHave_3";
            this.cbOfficeHave_3.Size = new System.Drawing.Size(50, 19);
            this.cbOfficeHave_3.TabIndex = 14;
            this.cbOfficeHave_3.Text = "宽带";
            // 
            // cbOfficeHave_4
            // 
            this.cbOfficeHave_4.AutoSize = true;
            this.cbOfficeHave_4.Location = new System.Drawing.Point(244, 70);
            this.cbOfficeHave_4.Name = "cbOfficeHave_4";
            this.cbOfficeHave_4.Size = new System.Drawing.Size(50, 19);
            this.cbOfficeHave_4.TabIndex = 15;
            this.cbOfficeHave_4.Text = "电话";
            // 
            // cbOfficeHave_5
            // 
            this.cbOfficeHave_5.AutoSize = true;
            this.cbOfficeHave_5.Location = new System.Drawing.Point(324, 70);
            this.cbOfficeHave_5.Name = "cbOfficeHave_5";
            this.cbOfficeHave_5.Size = new System.Drawing.Size(61, 19);
            this.cbOfficeHave_5.TabIndex = 16;
            this.cbOfficeHave_5.Text = "停车位";
            // 
            // cbOfficeHave_6
            // 
            this.cbOfficeHave_6.AutoSize = true;
            this.cbOfficeHave_6.Location = new System.Drawing.Point(404, 70);
            this.cbOfficeHave_6.Name = "cbOfficeHave_6";
            this.cbOfficeHave_6.Size = new System.Drawing.Size(50, 19);
            this.cbOfficeHave_6.TabIndex = 17;
            this.cbOfficeHave_6.Text = "暖气";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label62);
            this.tabPage4.Controls.Add(this.txtYjh);
            this.tabPage4.Controls.Add(this.But_ContentHelper);
            this.tabPage4.Controls.Add(this.btnHader);
            this.tabPage4.Controls.Add(this.btnBottom);
            this.tabPage4.Controls.Add(this.pnlWeb);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(757, 540);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "房源描述";
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(8, 13);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(59, 18);
            this.label62.TabIndex = 0;
            this.label62.Text = "一句话标题";
            // 
            // txtYjh
            // 
            this.txtYjh.Location = new System.Drawing.Point(84, 10);
            this.txtYjh.Name = "txtYjh";
            this.txtYjh.Size = new System.Drawing.Size(400, 20);
            this.txtYjh.TabIndex = 1;
            // 
            // But_ContentHelper
            // 
            this.But_ContentHelper.Location = new System.Drawing.Point(8, 40);
            this.But_ContentHelper.Name = "But_ContentHelper";
            this.But_ContentHelper.Size = new System.Drawing.Size(96, 26);
            this.But_ContentHelper.TabIndex = 2;
            this.But_ContentHelper.Text = "内容模板";
            this.But_ContentHelper.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // btnHader
            // 
            this.btnHader.Location = new System.Drawing.Point(112, 40);
            this.btnHader.Name = "btnHader";
            this.btnHader.Size = new System.Drawing.Size(96, 26);
            this.btnHader.TabIndex = 3;
            this.btnHader.Text = "页眉";
            this.btnHader.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // btnBottom
            // 
            this.btnBottom.Location = new System.Drawing.Point(216, 40);
            this.btnBottom.Name = "btnBottom";
            this.btnBottom.Size = new System.Drawing.Size(96, 26);
            this.btnBottom.TabIndex = 4;
            this.btnBottom.Text = "页脚";
            this.btnBottom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // pnlWeb
            // 
            this.pnlWeb.Location = new System.Drawing.Point(8, 76);
            this.pnlWeb.Name = "pnlWeb";
            this.pnlWeb.Size = new System.Drawing.Size(740, 452);
            this.pnlWeb.TabIndex = 5;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.btnHousePhoto);
            this.tabPage5.Controls.Add(this.label63);
            this.tabPage5.Controls.Add(this.lbOpenPicFolder);
            this.tabPage5.Controls.Add(this.spHouseImage);
            this.tabPage5.Controls.Add(this.btnFXTview);
            this.tabPage5.Controls.Add(this.label64);
            this.tabPage5.Controls.Add(this.spHouseTypImage);
            this.tabPage5.Controls.Add(this.btnAreaPic);
            this.tabPage5.Controls.Add(this.label65);
            this.tabPage5.Controls.Add(this.spAraHouseType);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(757, 540);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "图片";
            // 
            // btnHousePhoto
            // 
            this.btnHousePhoto.Location = new System.Drawing.Point(8, 6);
            this.btnHousePhoto.Name = "btnHousePhoto";
            this.btnHousePhoto.Size = new System.Drawing.Size(96, 26);
            this.btnHousePhoto.TabIndex = 0;
            this.btnHousePhoto.Text = "室内图";
            this.btnHousePhoto.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnHousePhoto.Click += new System.EventHandler(this.btnHousePhoto_Click);
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(112, 11);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(56, 19);
            this.label63.TabIndex = 1;
            this.label63.Text = "最多 10 张";
            // 
            // lbOpenPicFolder
            // 
            this.lbOpenPicFolder.Location = new System.Drawing.Point(620, 11);
            this.lbOpenPicFolder.Name = "lbOpenPicFolder";
            this.lbOpenPicFolder.Size = new System.Drawing.Size(128, 16);
            this.lbOpenPicFolder.TabIndex = 2;
            this.lbOpenPicFolder.Text = "打开图片文件夹";
            this.lbOpenPicFolder.Visible = false;
            this.lbOpenPicFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbOpenPicFolder_LinkClicked);
            // 
            // spHouseImage
            // 
            this.spHouseImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.spHouseImage.Location = new System.Drawing.Point(8, 36);
            this.spHouseImage.Name = "spHouseImage";
            this.spHouseImage.Size = new System.Drawing.Size(740, 156);
            this.spHouseImage.TabIndex = 3;
            // 
            // btnFXTview
            // 
            this.btnFXTview.Location = new System.Drawing.Point(8, 198);
            this.btnFXTview.Name = "btnFXTview";
            this.btnFXTview.Size = new System.Drawing.Size(96, 26);
            this.btnFXTview.TabIndex = 4;
            this.btnFXTview.Text = "户型图";
            this.btnFXTview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFXTview.Click += new System.EventHandler(this.btnFXTview_Click);
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(112, 203);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(49, 19);
            this.label64.TabIndex = 5;
            this.label64.Text = "最多 2 张";
            // 
            // spHouseTypImage
            // 
            this.spHouseTypImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.spHouseTypImage.Location = new System.Drawing.Point(8, 228);
            this.spHouseTypImage.Name = "spHouseTypImage";
            this.spHouseTypImage.Size = new System.Drawing.Size(740, 132);
            this.spHouseTypImage.TabIndex = 6;
            // 
            // btnAreaPic
            // 
            this.btnAreaPic.Location = new System.Drawing.Point(8, 366);
            this.btnAreaPic.Name = "btnAreaPic";
            this.btnAreaPic.Size = new System.Drawing.Size(96, 26);
            this.btnAreaPic.TabIndex = 7;
            this.btnAreaPic.Text = "小区图";
            this.btnAreaPic.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAreaPic.Click += new System.EventHandler(this.btnAreaPic_Click);
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(112, 371);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(49, 19);
            this.label65.TabIndex = 8;
            this.label65.Text = "最多 4 张";
            // 
            // spAraHouseType
            // 
            this.spAraHouseType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.spAraHouseType.Location = new System.Drawing.Point(8, 396);
            this.spAraHouseType.Name = "spAraHouseType";
            this.spAraHouseType.Size = new System.Drawing.Size(740, 132);
            this.spAraHouseType.TabIndex = 9;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.label66);
            this.tabPage6.Controls.Add(this.txtCustomer);
            this.tabPage6.Controls.Add(this.label67);
            this.tabPage6.Controls.Add(this.txtCustomerTel);
            this.tabPage6.Controls.Add(this.picBox_FromPageTelUrl);
            this.tabPage6.Controls.Add(this.label68);
            this.tabPage6.Controls.Add(this.txtKey);
            this.tabPage6.Controls.Add(this.label69);
            this.tabPage6.Controls.Add(this.txtHouseAddress);
            this.tabPage6.Controls.Add(this.label70);
            this.tabPage6.Controls.Add(this.txtRemark);
            this.tabPage6.Controls.Add(this.cbHaveKey);
            this.tabPage6.Controls.Add(this.cbOtherAgent);
            this.tabPage6.Controls.Add(this.linkLabel_FromPageUrl);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(757, 540);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "业主信息";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(12, 15);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(25, 18);
            this.label66.TabIndex = 0;
            this.label66.Text = "业主";
            // 
            // txtCustomer
            // 
            this.txtCustomer.Location = new System.Drawing.Point(80, 12);
            this.txtCustomer.Name = "txtCustomer";
            this.txtCustomer.Size = new System.Drawing.Size(160, 20);
            this.txtCustomer.TabIndex = 1;
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(12, 47);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(25, 18);
            this.label67.TabIndex = 2;
            this.label67.Text = "电话";
            // 
            // txtCustomerTel
            // 
            this.txtCustomerTel.Location = new System.Drawing.Point(80, 44);
            this.txtCustomerTel.Name = "txtCustomerTel";
            this.txtCustomerTel.Size = new System.Drawing.Size(160, 20);
            this.txtCustomerTel.TabIndex = 3;
            // 
            // picBox_FromPageTelUrl
            // 
            this.picBox_FromPageTelUrl.Location = new System.Drawing.Point(250, 42);
            this.picBox_FromPageTelUrl.Name = "picBox_FromPageTelUrl";
            this.picBox_FromPageTelUrl.Size = new System.Drawing.Size(140, 26);
            this.picBox_FromPageTelUrl.TabIndex = 4;
            this.picBox_FromPageTelUrl.Visible = false;
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(12, 79);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(47, 18);
            this.label68.TabIndex = 5;
            this.label68.Text = "钥匙编号";
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(80, 76);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(160, 20);
            this.txtKey.TabIndex = 6;
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.Location = new System.Drawing.Point(12, 111);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(47, 18);
            this.label69.TabIndex = 7;
            this.label69.Text = "房屋地址";
            // 
            // txtHouseAddress
            // 
            this.txtHouseAddress.Location = new System.Drawing.Point(80, 108);
            this.txtHouseAddress.Name = "txtHouseAddress";
            this.txtHouseAddress.Size = new System.Drawing.Size(500, 20);
            this.txtHouseAddress.TabIndex = 8;
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(12, 143);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(25, 18);
            this.label70.TabIndex = 9;
            this.label70.Text = "备注";
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new System.Drawing.Point(80, 140);
            this.txtRemark.Multiline = true;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(500, 100);
            this.txtRemark.TabIndex = 10;
            // 
            // cbHaveKey
            // 
            this.cbHaveKey.AutoSize = true;
            this.cbHaveKey.Location = new System.Drawing.Point(80, 250);
            this.cbHaveKey.Name = "cbHaveKey";
            this.cbHaveKey.Size = new System.Drawing.Size(61, 19);
            this.cbHaveKey.TabIndex = 11;
            this.cbHaveKey.Text = "有钥匙";
            // 
            // cbOtherAgent
            // 
            this.cbOtherAgent.AutoSize = true;
            this.cbOtherAgent.Location = new System.Drawing.Point(180, 250);
            this.cbOtherAgent.Name = "cbOtherAgent";
            this.cbOtherAgent.Size = new System.Drawing.Size(94, 19);
            this.cbOtherAgent.TabIndex = 12;
            this.cbOtherAgent.Text = "其他中介代理";
            // 
            // linkLabel_FromPageUrl
            // 
            this.linkLabel_FromPageUrl.Location = new System.Drawing.Point(80, 282);
            this.linkLabel_FromPageUrl.Name = "linkLabel_FromPageUrl";
            this.linkLabel_FromPageUrl.Size = new System.Drawing.Size(160, 16);
            this.linkLabel_FromPageUrl.TabIndex = 13;
            this.linkLabel_FromPageUrl.Text = "打开来源网页";
            this.linkLabel_FromPageUrl.Visible = false;
            this.linkLabel_FromPageUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_FromPageUrl_LinkClicked);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.label71);
            this.tabPage7.Controls.Add(this.textBox1);
            this.tabPage7.Controls.Add(this.textBox2);
            this.tabPage7.Controls.Add(this.textBox3);
            this.tabPage7.Controls.Add(this.textBox4);
            this.tabPage7.Controls.Add(this.checkBox11);
            this.tabPage7.Controls.Add(this.checkBox12);
            this.tabPage7.Controls.Add(this.checkBox13);
            this.tabPage7.Controls.Add(this.checkBox14);
            this.tabPage7.Controls.Add(this.checkBox15);
            this.tabPage7.Controls.Add(this.checkBox16);
            this.tabPage7.Controls.Add(this.checkBox17);
            this.tabPage7.Controls.Add(this.checkBox18);
            this.tabPage7.Controls.Add(this.checkBox19);
            this.tabPage7.Controls.Add(this.checkBox20);
            this.tabPage7.Controls.Add(this.checkBox21);
            this.tabPage7.Controls.Add(this.checkBox22);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Size = new System.Drawing.Size(757, 540);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "标签";
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(12, 15);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(47, 18);
            this.label71.TabIndex = 0;
            this.label71.Text = "房源标签";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(80, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(120, 20);
            this.textBox1.TabIndex = 1;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(210, 12);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(120, 20);
            this.textBox2.TabIndex = 2;
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(340, 12);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(120, 20);
            this.textBox3.TabIndex = 3;
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(470, 12);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(120, 20);
            this.textBox4.TabIndex = 4;
            // 
            // checkBox11
            // 
            this.checkBox11.AutoSize = true;
            this.checkBox11.Location = new System.Drawing.Point(80, 48);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Size = new System.Drawing.Size(61, 19);
            this.checkBox11.TabIndex = 5;
            this.checkBox11.Text = "学区房";
            // 
            // checkBox12
            // 
            this.checkBox12.AutoSize = true;
            this.checkBox12.Location = new System.Drawing.Point(180, 48);
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.Size = new System.Drawing.Size(61, 19);
            this.checkBox12.TabIndex = 6;
            this.checkBox12.Text = "地铁房";
            // 
            // checkBox13
            // 
            this.checkBox13.AutoSize = true;
            this.checkBox13.Location = new System.Drawing.Point(280, 48);
            this.checkBox13.Name = "checkBox13";
            this.checkBox13.Size = new System.Drawing.Size(61, 19);
            this.checkBox13.TabIndex = 7;
            this.checkBox13.Text = "满五年";
            // 
            // checkBox14
            // 
            this.checkBox14.AutoSize = true;
            this.checkBox14.Location = new System.Drawing.Point(380, 48);
            this.checkBox14.Name = "checkBox14";
            this.checkBox14.Size = new System.Drawing.Size(50, 19);
            this.checkBox14.TabIndex = 8;
            this.checkBox14.Text = "急售";
            // 
            // checkBox15
            // 
            this.checkBox15.AutoSize = true;
            this.checkBox15.Location = new System.Drawing.Point(480, 48);
            this.checkBox15.Name = "checkBox15";
            this.checkBox15.Size = new System.Drawing.Size(72, 19);
            this.checkBox15.TabIndex = 9;
            this.checkBox15.Text = "南北通透";
            // 
            // checkBox16
            // 
            this.checkBox16.AutoSize = true;
            this.checkBox16.Location = new System.Drawing.Point(580, 48);
            this.checkBox16.Name = "checkBox16";
            this.checkBox16.Size = new System.Drawing.Size(61, 19);
            this.checkBox16.TabIndex = 10;
            this.checkBox16.Text = "精装修";
            // 
            // checkBox17
            // 
            this.checkBox17.AutoSize = true;
            this.checkBox17.Location = new System.Drawing.Point(80, 74);
            this.checkBox17.Name = "checkBox17";
            this.checkBox17.Size = new System.Drawing.Size(72, 19);
            this.checkBox17.TabIndex = 11;
            this.checkBox17.Text = "拎包入住";
            // 
            // checkBox18
            // 
            this.checkBox18.AutoSize = true;
            this.checkBox18.Location = new System.Drawing.Point(180, 74);
            this.checkBox18.Name = "checkBox18";
            this.checkBox18.Size = new System.Drawing.Size(61, 19);
            this.checkBox18.TabIndex = 12;
            this.checkBox18.Text = "采光好";
            // 
            // checkBox19
            // 
            this.checkBox19.AutoSize = true;
            this.checkBox19.Location = new System.Drawing.Point(280, 74);
            this.checkBox19.Name = "checkBox19";
            this.checkBox19.Size = new System.Drawing.Size(72, 19);
            this.checkBox19.TabIndex = 13;
            this.checkBox19.Text = "交通便利";
            // 
            // checkBox20
            // 
            this.checkBox20.AutoSize = true;
            this.checkBox20.Location = new System.Drawing.Point(380, 74);
            this.checkBox20.Name = "checkBox20";
            this.checkBox20.Size = new System.Drawing.Size(72, 19);
            this.checkBox20.TabIndex = 14;
            this.checkBox20.Text = "配套齐全";
            // 
            // checkBox21
            // 
            this.checkBox21.AutoSize = true;
            this.checkBox21.Location = new System.Drawing.Point(480, 74);
            this.checkBox21.Name = "checkBox21";
            this.checkBox21.Size = new System.Drawing.Size(72, 19);
            this.checkBox21.TabIndex = 15;
            this.checkBox21.Text = "环境优美";
            // 
            // checkBox22
            // 
            this.checkBox22.AutoSize = true;
            this.checkBox22.Location = new System.Drawing.Point(580, 74);
            this.checkBox22.Name = "checkBox22";
            this.checkBox22.Size = new System.Drawing.Size(72, 19);
            this.checkBox22.TabIndex = 16;
            this.checkBox22.Text = "随时看房";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(596, 582);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "保存";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(684, 582);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // dlgSelectFile
            // 
            this.dlgSelectFile.Filter = "图片|*.jpg;*.jpeg;*.png;*.gif;*.bmp|所有文件|*.*";
            this.dlgSelectFile.Multiselect = true;
            // 
            // HouseEdit
            // 
            this.ClientSize = new System.Drawing.Size(780, 620);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "HouseEdit";
            this.Text = "房源信息";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.pnlDataType.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.grpSell.ResumeLayout(false);
            this.pnlSell.ResumeLayout(false);
            this.pnlSell.PerformLayout();
            this.grpSellFee.ResumeLayout(false);
            this.grpSellFee.PerformLayout();
            this.grpRent.ResumeLayout(false);
            this.grpRent.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.pnlVilla.ResumeLayout(false);
            this.pnlVilla.PerformLayout();
            this.pnlCar.ResumeLayout(false);
            this.pnlCar.PerformLayout();
            this.pnlParking.ResumeLayout(false);
            this.pnlParking.PerformLayout();
            this.pnlShop.ResumeLayout(false);
            this.pnlShop.PerformLayout();
            this.pnlOffice.ResumeLayout(false);
            this.pnlOffice.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlDataType;
        private System.Windows.Forms.RadioButton rbDataTypeSell;
        private System.Windows.Forms.RadioButton rbDataTypeRent;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbHouseType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtUserDefine;
        private System.Windows.Forms.Label label4;
        private HouseClient.UI.Controls.AutoCompleteTextBox txtcommName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox txtWymc;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtCommonName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtProName;
        private Gipmis.Client.Controls.ButtonXP But_TitleHelper;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtprice;
        private System.Windows.Forms.Label lbPriceUnit;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtbuildArea;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtUseArea;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox txtHouseAge;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtroomNum;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txthallNum;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txttoiletNum;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtCookroomNum;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtBalconyNum;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtProFloor;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtFloorNum;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox cboHouseOri;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox cbofitmentType;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox cboPrivilege;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox cbBuildType;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox cboJZWX;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ComboBox cbJzjg;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox cboJyxz;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox cboIsRent;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox txtHouseCode;
        private System.Windows.Forms.CheckBox cbNewHouse;
        private System.Windows.Forms.CheckBox cbIsDipost;
        private System.Windows.Forms.CheckBox cbResidence;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox grpSell;
        private System.Windows.Forms.Panel pnlSell;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.CheckBox checkBox9;
        private System.Windows.Forms.CheckBox checkBox10;
        private System.Windows.Forms.GroupBox grpSellFee;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.ComboBox cbIsFive;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.ComboBox cbIsFull;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.ComboBox cbIsPrivate;
        private Gipmis.Client.Controls.ButtonXP btnHideSellFee;
        private System.Windows.Forms.GroupBox grpRent;
        private System.Windows.Forms.RadioButton rbRentModeAll;
        private System.Windows.Forms.RadioButton rbRentModeSingle;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox txtDepositNum;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox txtPayNum;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.ComboBox cbShareLimit;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.ComboBox cbShareType;
        private System.Windows.Forms.CheckBox cbHave1;
        private System.Windows.Forms.CheckBox cbHave2;
        private System.Windows.Forms.CheckBox cbHave3;
        private System.Windows.Forms.CheckBox cbHave4;
        private System.Windows.Forms.CheckBox cbHave5;
        private System.Windows.Forms.CheckBox cbHave6;
        private System.Windows.Forms.CheckBox cbHave7;
        private System.Windows.Forms.CheckBox cbHave8;
        private System.Windows.Forms.CheckBox cbHave9;
        private System.Windows.Forms.CheckBox cbHave10;
        private System.Windows.Forms.CheckBox cbHave12;
        private System.Windows.Forms.CheckBox cbHave13;
        private System.Windows.Forms.CheckBox cbHave14;
        private System.Windows.Forms.CheckBox cbHave15;
        private System.Windows.Forms.CheckBox cbHave16;
        private System.Windows.Forms.CheckBox checkBox25;
        private System.Windows.Forms.CheckBox checkBox26;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Panel pnlVilla;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.ComboBox cbVillaBuildingType;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.ComboBox cbVillaStructure;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.ComboBox cbVillaforward;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.ComboBox cbVillaJzjg;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.ComboBox cbVillaFitment;
        private System.Windows.Forms.CheckBox cbVillaGarden_1;
        private System.Windows.Forms.TextBox txtVillaGarden;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Panel pnlCar;
        private System.Windows.Forms.RadioButton rbVillaCar_1;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.TextBox txtVillaNumber;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Panel pnlParking;
        private System.Windows.Forms.RadioButton rbVillaHaveparking_1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.TextBox txtVillaCarCount;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.CheckBox cbVillaHave_1;
        private System.Windows.Forms.CheckBox cbVillaHave_2;
        private System.Windows.Forms.CheckBox cbVillaHave_3;
        private System.Windows.Forms.CheckBox cbVillaHave_4;
        private System.Windows.Forms.Panel pnlShop;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.ComboBox cbShopBuildType;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.ComboBox cbShopType;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.ComboBox cbShopFitment;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.TextBox txtShopSrvFee;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.TextBox txtShopSrvCompany;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.ComboBox cbShopIsSplit;
        private System.Windows.Forms.CheckBox cbShopHave_1;
        private System.Windows.Forms.CheckBox cbShopHave_2;
        private System.Windows.Forms.CheckBox cbShopHave_3;
        private System.Windows.Forms.CheckBox cbShopHave_4;
        private System.Windows.Forms.CheckBox cbShopHave_5;
        private System.Windows.Forms.CheckBox cbShopHave_6;
        private System.Windows.Forms.CheckBox cbShopHave_7;
        private System.Windows.Forms.CheckBox cbShopHave_8;
        private System.Windows.Forms.CheckBox cbShopHave_9;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.CheckBox cbAimOperastion_1;
        private System.Windows.Forms.CheckBox cbAimOperastion_2;
        private System.Windows.Forms.CheckBox cbAimOperastion_3;
        private System.Windows.Forms.CheckBox cbAimOperastion_4;
        private System.Windows.Forms.CheckBox cbAimOperastion_5;
        private System.Windows.Forms.CheckBox cbAimOperastion_6;
        private System.Windows.Forms.CheckBox cbAimOperastion_7;
        private System.Windows.Forms.CheckBox cbAimOperastion_8;
        private System.Windows.Forms.CheckBox cbAimOperastion_9;
        private System.Windows.Forms.CheckBox cbAimOperastion_10;
        private System.Windows.Forms.CheckBox cbAimOperastion_11;
        private System.Windows.Forms.CheckBox cbAimOperastion_12;
        private System.Windows.Forms.CheckBox cbAimOperastion_13;
        private System.Windows.Forms.CheckBox cbAimOperastion_14;
        private System.Windows.Forms.CheckBox cbAimOperastion_15;
        private System.Windows.Forms.CheckBox cbAimOperastion_16;
        private System.Windows.Forms.CheckBox cbAimOperastion_17;
        private System.Windows.Forms.CheckBox cbAimOperastion_18;
        private System.Windows.Forms.Panel pnlOffice;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.ComboBox cbOfficeType;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.ComboBox cbOfficeLevel;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.ComboBox cbOfficeFitment;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.TextBox txtOffceSrvFee;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.TextBox txtOfficeSrvCompany;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.ComboBox cbOfficeIsSplit;
        private System.Windows.Forms.CheckBox cbOfficeHave_1;
        private System.Windows.Forms.CheckBox cbOfficeHave_2;
        private System.Windows.Forms.CheckBox cbOfficeHave_3;
        private System.Windows.Forms.CheckBox cbOfficeHave_4;
        private System.Windows.Forms.CheckBox cbOfficeHave_5;
        private System.Windows.Forms.CheckBox cbOfficeHave_6;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.TextBox txtYjh;
        private Gipmis.Client.Controls.ButtonXP But_ContentHelper;
        private Gipmis.Client.Controls.ButtonXP btnHader;
        private Gipmis.Client.Controls.ButtonXP btnBottom;
        private System.Windows.Forms.Panel pnlWeb;
        private System.Windows.Forms.TabPage tabPage5;
        private Gipmis.Client.Controls.ButtonXP btnHousePhoto;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.LinkLabel lbOpenPicFolder;
        private HouseClient.ScrollPanel spHouseImage;
        private Gipmis.Client.Controls.ButtonXP btnFXTview;
        private System.Windows.Forms.Label label64;
        private HouseClient.ScrollPanel spHouseTypImage;
        private Gipmis.Client.Controls.ButtonXP btnAreaPic;
        private System.Windows.Forms.Label label65;
        private HouseClient.ScrollPanel spAraHouseType;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.TextBox txtCustomer;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.TextBox txtCustomerTel;
        private System.Windows.Forms.PictureBox picBox_FromPageTelUrl;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.TextBox txtHouseAddress;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.CheckBox cbHaveKey;
        private System.Windows.Forms.CheckBox cbOtherAgent;
        private System.Windows.Forms.LinkLabel linkLabel_FromPageUrl;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.CheckBox checkBox11;
        private System.Windows.Forms.CheckBox checkBox12;
        private System.Windows.Forms.CheckBox checkBox13;
        private System.Windows.Forms.CheckBox checkBox14;
        private System.Windows.Forms.CheckBox checkBox15;
        private System.Windows.Forms.CheckBox checkBox16;
        private System.Windows.Forms.CheckBox checkBox17;
        private System.Windows.Forms.CheckBox checkBox18;
        private System.Windows.Forms.CheckBox checkBox19;
        private System.Windows.Forms.CheckBox checkBox20;
        private System.Windows.Forms.CheckBox checkBox21;
        private System.Windows.Forms.CheckBox checkBox22;
        private Gipmis.Client.Controls.ButtonXP btnOK;
        private Gipmis.Client.Controls.ButtonXP btnCancel;
        private System.Windows.Forms.OpenFileDialog dlgSelectFile;
        private HouseClient.UI.Controls.HtmlEditor htmlEditor1;
    }
}
