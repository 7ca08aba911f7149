using System.Drawing;
using System.Windows.Forms;
using Gipmis.Client.Controls;
using HouseClient.UI.Controls;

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
            components = new System.ComponentModel.Container();
            SuspendLayout();
            Text = "房源信息";
            ClientSize = new Size(780, 620);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            dlgSelectFile = new OpenFileDialog();
            dlgSelectFile.Multiselect = true;
            dlgSelectFile.Filter = "图片|*.jpg;*.jpeg;*.png;*.gif;*.bmp|所有文件|*.*";

            tabControl1 = Put(this, new TabControl(), 8, 8, 764, 566);
            tabPage1 = Page("基本信息");
            tabPage2 = Page("配套信息");
            tabPage3 = Page("物业详情");
            tabPage4 = Page("房源描述");
            tabPage5 = Page("图片");
            tabPage6 = Page("业主信息");
            tabPage7 = Page("标签");
            btnOK = Put(this, new ButtonXP(), 596, 582, 80, 28);
            btnOK.Text = "保存";
            btnOK.Click += btnOK_Click;
            btnCancel = Put(this, new ButtonXP(), 684, 582, 80, 28);
            btnCancel.Text = "取消";
            btnCancel.Click += btnCancel_Click;

            // 基本信息
            Control p = tabPage1;
            Lbl(p, "房源类型", 12, 15);
            Panel pnlDataType = Put(p, new Panel(), 80, 10, 130, 26);
            rbDataTypeSell = Rad(pnlDataType, "出售", 0, 3);
            rbDataTypeSell.Checked = true;
            rbDataTypeSell.CheckedChanged += rbDataTypeSell_CheckedChanged;
            rbDataTypeRent = Rad(pnlDataType, "出租", 64, 3);
            Lbl(p, "物业类型", 230, 15);
            cbHouseType = Cmb(p, 300, 12, 100, true, "普通住宅", "别墅", "商铺", "写字楼", "厂房", "仓库", "土地", "车位");
            cbHouseType.SelectedIndexChanged += cbHouseType_SelectedIndexChanged;
            Lbl(p, "编号", 420, 15);
            txtUserDefine = Txt(p, 484, 12, 120);
            Lbl(p, "小区名称", 12, 47);
            txtcommName = Put(p, new AutoCompleteTextBox(), 80, 44, 140, 21);
            Lbl(p, "区域", 230, 47);
            txtWymc = Cmb(p, 300, 44, 100, false);
            Lbl(p, "商圈", 420, 47);
            txtCommonName = Txt(p, 484, 44, 120);
            Lbl(p, "地址", 12, 79);
            txtAddress = Txt(p, 80, 76, 524);
            Lbl(p, "标题", 12, 111);
            txtProName = Txt(p, 80, 108, 400);
            But_TitleHelper = Btn(p, "标题模板", 484, 106);
            Lbl(p, "价格", 12, 143);
            txtprice = Txt(p, 80, 140, 80);
            lbPriceUnit = Lbl(p, "万元", 164, 143);
            Lbl(p, "建筑面积", 230, 143);
            txtbuildArea = Txt(p, 300, 140, 60);
            Lbl(p, "㎡", 364, 143);
            Lbl(p, "使用面积", 420, 143);
            txtUseArea = Txt(p, 484, 140, 60);
            Lbl(p, "㎡", 548, 143);
            Lbl(p, "建筑年代", 12, 175);
            txtHouseAge = Cmb(p, 80, 172, 80, false);
            Lbl(p, "户型", 230, 175);
            txtroomNum = Txt(p, 300, 172, 30);
            Lbl(p, "室", 332, 175);
            txthallNum = Txt(p, 352, 172, 30);
            Lbl(p, "厅", 384, 175);
            txttoiletNum = Txt(p, 404, 172, 30);
            Lbl(p, "卫", 436, 175);
            txtCookroomNum = Txt(p, 456, 172, 30);
            Lbl(p, "厨", 488, 175);
            txtBalconyNum = Txt(p, 508, 172, 30);
            Lbl(p, "阳台", 540, 175);
            Lbl(p, "楼层", 12, 207);
            Lbl(p, "第", 80, 207);
            txtProFloor = Txt(p, 98, 204, 36);
            Lbl(p, "层 共", 136, 207);
            txtFloorNum = Txt(p, 170, 204, 36);
            Lbl(p, "层", 208, 207);
            Lbl(p, "朝向", 230, 207);
            cboHouseOri = Cmb(p, 300, 204, 100, false, "南", "北", "东", "西", "南北", "东西", "东南", "西南", "东北", "西北");
            Lbl(p, "装修", 420, 207);
            cbofitmentType = Cmb(p, 484, 204, 120, false, "毛坯", "简装", "中装", "精装", "豪装");
            Lbl(p, "产权性质", 12, 239);
            cboPrivilege = Cmb(p, 80, 236, 126, false, "个人产权", "商品房", "经济适用房", "房改房", "使用权房", "其他");
            Lbl(p, "住宅类别", 230, 239);
            cbBuildType = Cmb(p, 300, 236, 100, false, "普通住宅", "公寓", "平房", "四合院", "其他");
            Lbl(p, "建筑类别", 420, 239);
            cboJZWX = Cmb(p, 484, 236, 120, false, "板楼", "塔楼", "板塔结合", "砖楼", "其他");
            Lbl(p, "建筑结构", 12, 271);
            cbJzjg = Cmb(p, 80, 268, 126, false, "钢混", "砖混", "框架", "砖木", "钢结构", "其他");
            Lbl(p, "交易性质", 230, 271);
            cboJyxz = Cmb(p, 300, 268, 100, false, "普通住宅", "非普通住宅");
            Lbl(p, "出租状态", 420, 271);
            cboIsRent = Cmb(p, 484, 268, 120, false, "未出租", "已出租");
            Lbl(p, "房源编码", 12, 303);
            txtHouseCode = Txt(p, 80, 300, 126);
            cbNewHouse = Chk(p, "新房", 230, 301);
            cbIsDipost = Chk(p, "已收定金", 300, 301);
            cbResidence = Chk(p, "可落户", 400, 301);

            // 配套信息
            p = tabPage2;
            grpSell = Put(p, new GroupBox(), 8, 8, 740, 90);
            grpSell.Text = "房屋配套";
            pnlSell = Put(grpSell, new Panel(), 8, 18, 724, 64);
            string[] sellHave = { "水", "电", "煤气", "暖气", "有线电视", "宽带", "电话", "电梯", "车位", "储藏室" };
            for (int i = 0; i < sellHave.Length; i++)
            {
                Chk(pnlSell, sellHave[i], (i % 8) * 88, (i / 8) * 26);
            }
            grpSellFee = Put(p, new GroupBox(), 8, 104, 740, 56);
            grpSellFee.Text = "税费信息";
            Lbl(grpSellFee, "满五年", 12, 25);
            cbIsFive = Cmb(grpSellFee, 64, 22, 60, true, "是", "否");
            Lbl(grpSellFee, "满两年", 150, 25);
            cbIsFull = Cmb(grpSellFee, 202, 22, 60, true, "是", "否");
            Lbl(grpSellFee, "产权", 288, 25);
            cbIsPrivate = Cmb(grpSellFee, 326, 22, 70, true, "私产", "公产");
            btnHideSellFee = Put(grpSellFee, new ButtonXP(), 704, 18, 28, 28);
            btnHideSellFee.Click += btnHideSellFee_Click;
            grpRent = Put(p, new GroupBox(), 8, 8, 740, 220);
            grpRent.Text = "出租信息";
            grpRent.Visible = false;
            rbRentModeAll = Rad(grpRent, "整租", 12, 22);
            rbRentModeAll.Checked = true;
            rbRentModeSingle = Rad(grpRent, "单间", 80, 22);
            Lbl(grpRent, "押", 160, 25);
            txtDepositNum = Txt(grpRent, 180, 22, 30);
            Lbl(grpRent, "付", 214, 25);
            txtPayNum = Txt(grpRent, 234, 22, 30);
            Lbl(grpRent, "性别限制", 300, 25);
            cbShareLimit = Cmb(grpRent, 360, 22, 90, false, "男女不限", "限男", "限女");
            Lbl(grpRent, "出租房间", 470, 25);
            cbShareType = Cmb(grpRent, 530, 22, 90, false, "主卧", "次卧", "单间", "床位");
            cbShareLimit.Enabled = false;
            cbShareType.Enabled = false;
            cbHave1 = Chk(grpRent, "水", 12, 56);
            cbHave2 = Chk(grpRent, "电", 100, 56);
            cbHave3 = Chk(grpRent, "煤气", 188, 56);
            cbHave4 = Chk(grpRent, "暖气", 276, 56);
            cbHave5 = Chk(grpRent, "有线电视", 364, 56);
            cbHave6 = Chk(grpRent, "宽带", 452, 56);
            cbHave7 = Chk(grpRent, "电话", 540, 56);
            cbHave8 = Chk(grpRent, "空调", 628, 56);
            cbHave9 = Chk(grpRent, "热水器", 12, 82);
            cbHave10 = Chk(grpRent, "冰箱", 100, 82);
            cbHave12 = Chk(grpRent, "洗衣机", 188, 82);
            cbHave13 = Chk(grpRent, "床", 276, 82);
            cbHave14 = Chk(grpRent, "家具", 364, 82);
            cbHave15 = Chk(grpRent, "电视", 452, 82);
            cbHave16 = Chk(grpRent, "微波炉", 540, 82);
            checkBox25 = Chk(grpRent, "电梯", 628, 82);
            checkBox26 = Chk(grpRent, "车位", 12, 108);

            // 物业详情: one panel for the chosen property type
            p = tabPage3;
            pnlVilla = Put(p, new Panel(), 8, 8, 740, 300);
            Lbl(pnlVilla, "别墅类型", 4, 7);
            cbVillaBuildingType = Cmb(pnlVilla, 70, 4, 100, false, "独栋", "联排", "双拼", "叠加");
            Lbl(pnlVilla, "别墅结构", 200, 7);
            cbVillaStructure = Cmb(pnlVilla, 266, 4, 100, false, "平层", "复式", "跃层", "错层");
            Lbl(pnlVilla, "朝向", 396, 7);
            cbVillaforward = Cmb(pnlVilla, 440, 4, 100, false, "南", "北", "东", "西", "南北", "东西", "东南", "西南", "东北", "西北");
            Lbl(pnlVilla, "建筑结构", 4, 39);
            cbVillaJzjg = Cmb(pnlVilla, 70, 36, 100, false, "钢混", "砖混", "框架", "砖木", "钢结构", "其他");
            Lbl(pnlVilla, "装修", 200, 39);
            cbVillaFitment = Cmb(pnlVilla, 266, 36, 100, false, "毛坯", "简装", "中装", "精装", "豪装");
            cbVillaGarden_1 = Chk(pnlVilla, "有花园", 4, 70);
            txtVillaGarden = Txt(pnlVilla, 90, 68, 50);
            Lbl(pnlVilla, "㎡", 142, 71);
            Panel pnlCar = Put(pnlVilla, new Panel(), 0, 96, 400, 26);
            rbVillaCar_1 = Rad(pnlCar, "有车库", 4, 3);
            Rad(pnlCar, "无车库", 90, 3).Checked = true;
            txtVillaNumber = Txt(pnlCar, 180, 2, 40);
            Lbl(pnlCar, "个", 222, 5);
            Panel pnlParking = Put(pnlVilla, new Panel(), 0, 124, 400, 26);
            rbVillaHaveparking_1 = Rad(pnlParking, "有车位", 4, 3);
            Rad(pnlParking, "无车位", 90, 3).Checked = true;
            txtVillaCarCount = Txt(pnlParking, 180, 2, 40);
            Lbl(pnlParking, "个", 222, 5);
            cbVillaHave_1 = Chk(pnlVilla, "地下室", 4, 156);
            cbVillaHave_2 = Chk(pnlVilla, "露台", 92, 156);
            cbVillaHave_3 = Chk(pnlVilla, "阁楼", 180, 156);
            cbVillaHave_4 = Chk(pnlVilla, "游泳池", 268, 156);

            pnlShop = Put(p, new Panel(), 8, 8, 740, 300);
            Lbl(pnlShop, "商铺类型", 4, 7);
            cbShopBuildType = Cmb(pnlShop, 70, 4, 110, false, "住宅底商", "商业街商铺", "写字楼配套", "购物中心", "临街门面", "其他");
            Lbl(pnlShop, "铺面形式", 200, 7);
            cbShopType = Cmb(pnlShop, 266, 4, 100, false, "独栋", "独立", "商场内", "临街");
            Lbl(pnlShop, "装修", 396, 7);
            cbShopFitment = Cmb(pnlShop, 440, 4, 100, false, "毛坯", "简装", "中装", "精装", "豪装");
            Lbl(pnlShop, "物业费", 4, 39);
            txtShopSrvFee = Txt(pnlShop, 70, 36, 60);
            Lbl(pnlShop, "物业公司", 200, 39);
            txtShopSrvCompany = Txt(pnlShop, 266, 36, 160);
            Lbl(pnlShop, "可否分割", 440, 39);
            cbShopIsSplit = Cmb(pnlShop, 506, 36, 80, true, "可分割", "不可分割");
            string[] shopHave = { "水", "电", "燃气", "暖气", "电话", "宽带", "空调", "电梯", "停车位" };
            CheckBox[] shopBoxes = new CheckBox[shopHave.Length];
            for (int i = 0; i < shopHave.Length; i++)
            {
                shopBoxes[i] = Chk(pnlShop, shopHave[i], 4 + i * 80, 70);
            }
            cbShopHave_1 = shopBoxes[0]; cbShopHave_2 = shopBoxes[1]; cbShopHave_3 = shopBoxes[2];
            cbShopHave_4 = shopBoxes[3]; cbShopHave_5 = shopBoxes[4]; cbShopHave_6 = shopBoxes[5];
            cbShopHave_7 = shopBoxes[6]; cbShopHave_8 = shopBoxes[7]; cbShopHave_9 = shopBoxes[8];
            Lbl(pnlShop, "经营行业", 4, 100);
            string[] aims = { "餐饮", "服装", "百货", "美容美发", "酒店宾馆", "娱乐", "休闲", "超市", "便利店",
                "药店", "家居建材", "电器", "通讯", "书店", "教育培训", "汽车服务", "办公", "其他" };
            CheckBox[] aimBoxes = new CheckBox[aims.Length];
            for (int i = 0; i < aims.Length; i++)
            {
                aimBoxes[i] = Chk(pnlShop, aims[i], 4 + (i % 8) * 88, 122 + (i / 8) * 26);
            }
            cbAimOperastion_1 = aimBoxes[0]; cbAimOperastion_2 = aimBoxes[1]; cbAimOperastion_3 = aimBoxes[2];
            cbAimOperastion_4 = aimBoxes[3]; cbAimOperastion_5 = aimBoxes[4]; cbAimOperastion_6 = aimBoxes[5];
            cbAimOperastion_7 = aimBoxes[6]; cbAimOperastion_8 = aimBoxes[7]; cbAimOperastion_9 = aimBoxes[8];
            cbAimOperastion_10 = aimBoxes[9]; cbAimOperastion_11 = aimBoxes[10]; cbAimOperastion_12 = aimBoxes[11];
            cbAimOperastion_13 = aimBoxes[12]; cbAimOperastion_14 = aimBoxes[13]; cbAimOperastion_15 = aimBoxes[14];
            cbAimOperastion_16 = aimBoxes[15]; cbAimOperastion_17 = aimBoxes[16]; cbAimOperastion_18 = aimBoxes[17];

            pnlOffice = Put(p, new Panel(), 8, 8, 740, 300);
            Lbl(pnlOffice, "写字楼类型", 4, 7);
            cbOfficeType = Cmb(pnlOffice, 76, 4, 104, false, "纯写字楼", "商住楼", "商业综合体", "酒店写字楼");
            Lbl(pnlOffice, "等级", 200, 7);
            cbOfficeLevel = Cmb(pnlOffice, 266, 4, 100, false, "甲级", "乙级", "丙级");
            Lbl(pnlOffice, "装修", 396, 7);
            cbOfficeFitment = Cmb(pnlOffice, 440, 4, 100, false, "毛坯", "简装", "中装", "精装", "豪装");
            Lbl(pnlOffice, "物业费", 4, 39);
            txtOffceSrvFee = Txt(pnlOffice, 76, 36, 60);
            Lbl(pnlOffice, "物业公司", 200, 39);
            txtOfficeSrvCompany = Txt(pnlOffice, 266, 36, 160);
            Lbl(pnlOffice, "可否分割", 440, 39);
            cbOfficeIsSplit = Cmb(pnlOffice, 506, 36, 80, true, "可分割", "不可分割");
            cbOfficeHave_1 = Chk(pnlOffice, "电梯", 4, 70);
            cbOfficeHave_2 = Chk(pnlOffice, "空调", 84, 70);
            cbOfficeHave_3 = Chk(pnlOffice, "宽带", 164, 70);
            cbOfficeHave_4 = Chk(pnlOffice, "电话", 244, 70);
            cbOfficeHave_5 = Chk(pnlOffice, "停车位", 324, 70);
            cbOfficeHave_6 = Chk(pnlOffice, "暖气", 404, 70);

            // 房源描述
            p = tabPage4;
            Lbl(p, "一句话标题", 8, 13);
            txtYjh = Txt(p, 84, 10, 400);
            But_ContentHelper = Btn(p, "内容模板", 8, 40);
            btnHader = Btn(p, "页眉", 112, 40);
            btnBottom = Btn(p, "页脚", 216, 40);
            pnlWeb = Put(p, new Panel(), 8, 76, 740, 452);

            // 图片
            p = tabPage5;
            btnHousePhoto = Btn(p, "室内图", 8, 6);
            Lbl(p, "最多 10 张", 112, 11);
            lbOpenPicFolder = Put(p, new LinkLabel(), 620, 11, 128, 16);
            lbOpenPicFolder.Text = "打开图片文件夹";
            lbOpenPicFolder.Visible = false;
            lbOpenPicFolder.LinkClicked += lbOpenPicFolder_LinkClicked;
            spHouseImage = Put(p, new ScrollPanel(), 8, 36, 740, 156);
            btnFXTview = Btn(p, "户型图", 8, 198);
            Lbl(p, "最多 2 张", 112, 203);
            spHouseTypImage = Put(p, new ScrollPanel(), 8, 228, 740, 132);
            btnAreaPic = Btn(p, "小区图", 8, 366);
            Lbl(p, "最多 4 张", 112, 371);
            spAraHouseType = Put(p, new ScrollPanel(), 8, 396, 740, 132);
            foreach (ScrollPanel sp in new ScrollPanel[] { spHouseImage, spHouseTypImage, spAraHouseType })
            {
                sp.BorderStyle = BorderStyle.FixedSingle;
            }
            btnHousePhoto.Click += btnHousePhoto_Click;
            btnFXTview.Click += btnFXTview_Click;
            btnAreaPic.Click += btnAreaPic_Click;

            // 业主信息
            p = tabPage6;
            Lbl(p, "业主", 12, 15);
            txtCustomer = Txt(p, 80, 12, 160);
            Lbl(p, "电话", 12, 47);
            txtCustomerTel = Txt(p, 80, 44, 160);
            picBox_FromPageTelUrl = Put(p, new PictureBox(), 250, 42, 140, 26);
            picBox_FromPageTelUrl.Visible = false;
            Lbl(p, "钥匙编号", 12, 79);
            txtKey = Txt(p, 80, 76, 160);
            Lbl(p, "房屋地址", 12, 111);
            txtHouseAddress = Txt(p, 80, 108, 500);
            Lbl(p, "备注", 12, 143);
            txtRemark = Txt(p, 80, 140, 500);
            txtRemark.Multiline = true;
            txtRemark.Height = 100;
            cbHaveKey = Chk(p, "有钥匙", 80, 250);
            cbOtherAgent = Chk(p, "其他中介代理", 180, 250);
            linkLabel_FromPageUrl = Put(p, new LinkLabel(), 80, 282, 160, 16);
            linkLabel_FromPageUrl.Text = "打开来源网页";
            linkLabel_FromPageUrl.Visible = false;
            linkLabel_FromPageUrl.LinkClicked += linkLabel_FromPageUrl_LinkClicked;

            // 标签: the text boxes first, they are the tag slots in control order
            p = tabPage7;
            Lbl(p, "房源标签", 12, 15);
            for (int i = 0; i < 4; i++)
            {
                Txt(p, 80 + i * 130, 12, 120);
            }
            string[] tags = { "学区房", "地铁房", "满五年", "急售", "南北通透", "精装修", "拎包入住", "采光好",
                "交通便利", "配套齐全", "环境优美", "随时看房" };
            for (int i = 0; i < tags.Length; i++)
            {
                Chk(p, tags[i], 80 + (i % 6) * 100, 48 + (i / 6) * 26);
            }
            ResumeLayout(false);
        }

        private T Put<T>(Control parent, T c, int x, int y, int w, int h) where T : Control
        {
            c.SetBounds(x, y, w, h);
            parent.Controls.Add(c);
            return c;
        }

        private TabPage Page(string text)
        {
            TabPage page = new TabPage(text);
            tabControl1.TabPages.Add(page);
            return page;
        }

        private Label Lbl(Control parent, string text, int x, int y)
        {
            Label l = Put(parent, new Label(), x, y, 0, 0);
            l.AutoSize = true;
            l.Text = text;
            return l;
        }

        private TextBox Txt(Control parent, int x, int y, int w)
        {
            return Put(parent, new TextBox(), x, y, w, 21);
        }

        private ComboBox Cmb(Control parent, int x, int y, int w, bool list, params string[] items)
        {
            ComboBox c = Put(parent, new ComboBox(), x, y, w, 21);
            c.DropDownStyle = list ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            c.Items.AddRange(items);
            return c;
        }

        private CheckBox Chk(Control parent, string text, int x, int y)
        {
            CheckBox c = Put(parent, new CheckBox(), x, y, 86, 22);
            c.AutoSize = true;
            c.Text = text;
            return c;
        }

        private RadioButton Rad(Control parent, string text, int x, int y)
        {
            RadioButton r = Put(parent, new RadioButton(), x, y, 24 + 14 * text.Length, 20);
            r.Text = text;
            return r;
        }

        private ButtonXP Btn(Control parent, string text, int x, int y)
        {
            ButtonXP b = Put(parent, new ButtonXP(), x, y, 96, 26);
            b.Text = text;
            b.TextImageRelation = TextImageRelation.ImageBeforeText;
            return b;
        }

        private TabControl tabControl1;
        private TabPage tabPage1, tabPage2, tabPage3, tabPage4, tabPage5, tabPage6, tabPage7;
        private OpenFileDialog dlgSelectFile;
        private ButtonXP btnOK, btnCancel, But_TitleHelper, But_ContentHelper, btnHader, btnBottom, btnHideSellFee;
        private ButtonXP btnHousePhoto, btnFXTview, btnAreaPic;
        private RadioButton rbDataTypeSell, rbDataTypeRent, rbRentModeAll, rbRentModeSingle, rbVillaCar_1, rbVillaHaveparking_1;
        private ComboBox cbHouseType, txtWymc, txtHouseAge, cboHouseOri, cbofitmentType, cboPrivilege, cbBuildType, cboJZWX;
        private ComboBox cbJzjg, cboJyxz, cboIsRent, cbIsFive, cbIsFull, cbIsPrivate, cbShareLimit, cbShareType;
        private ComboBox cbVillaBuildingType, cbVillaStructure, cbVillaforward, cbVillaJzjg, cbVillaFitment;
        private ComboBox cbShopBuildType, cbShopType, cbShopFitment, cbShopIsSplit;
        private ComboBox cbOfficeType, cbOfficeLevel, cbOfficeFitment, cbOfficeIsSplit;
        private AutoCompleteTextBox txtcommName;
        private TextBox txtUserDefine, txtCommonName, txtAddress, txtProName, txtprice, txtbuildArea, txtUseArea;
        private TextBox txtroomNum, txthallNum, txttoiletNum, txtCookroomNum, txtBalconyNum, txtProFloor, txtFloorNum;
        private TextBox txtHouseCode, txtDepositNum, txtPayNum, txtYjh, txtVillaGarden, txtVillaNumber, txtVillaCarCount;
        private TextBox txtShopSrvFee, txtShopSrvCompany, txtOffceSrvFee, txtOfficeSrvCompany;
        private TextBox txtCustomer, txtCustomerTel, txtKey, txtHouseAddress, txtRemark;
        private CheckBox cbNewHouse, cbIsDipost, cbResidence, cbHaveKey, cbOtherAgent, cbVillaGarden_1;
        private CheckBox cbHave1, cbHave2, cbHave3, cbHave4, cbHave5, cbHave6, cbHave7, cbHave8, cbHave9, cbHave10;
        private CheckBox cbHave12, cbHave13, cbHave14, cbHave15, cbHave16, checkBox25, checkBox26;
        private CheckBox cbVillaHave_1, cbVillaHave_2, cbVillaHave_3, cbVillaHave_4;
        private CheckBox cbShopHave_1, cbShopHave_2, cbShopHave_3, cbShopHave_4, cbShopHave_5, cbShopHave_6, cbShopHave_7, cbShopHave_8, cbShopHave_9;
        private CheckBox cbAimOperastion_1, cbAimOperastion_2, cbAimOperastion_3, cbAimOperastion_4, cbAimOperastion_5, cbAimOperastion_6;
        private CheckBox cbAimOperastion_7, cbAimOperastion_8, cbAimOperastion_9, cbAimOperastion_10, cbAimOperastion_11, cbAimOperastion_12;
        private CheckBox cbAimOperastion_13, cbAimOperastion_14, cbAimOperastion_15, cbAimOperastion_16, cbAimOperastion_17, cbAimOperastion_18;
        private CheckBox cbOfficeHave_1, cbOfficeHave_2, cbOfficeHave_3, cbOfficeHave_4, cbOfficeHave_5, cbOfficeHave_6;
        private GroupBox grpSell, grpSellFee, grpRent;
        private Panel pnlSell, pnlVilla, pnlShop, pnlOffice, pnlWeb;
        private Label lbPriceUnit;
        private LinkLabel lbOpenPicFolder, linkLabel_FromPageUrl;
        private PictureBox picBox_FromPageTelUrl;
        private HtmlEditor htmlEditor1;
        private ScrollPanel spHouseImage, spHouseTypImage, spAraHouseType;
    }
}
