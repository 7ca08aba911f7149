/*
 * Provides the editing form for a sale or rental house listing, including the villa, shop and
 * office variants, a row of tag boxes and three image strips. The constructor gathers the checkbox
 * groups and tag text boxes into lists and sets default selections. On load, the form picks a
 * house type and generates a listing code for new records. BindHouseData copies an existing
 * HouseData into the controls, using SelectCheckList and SelectedCombox to match stored strings.
 * The image strips keep a HouseImage list and an ImageControl list in step, and the add, bind and
 * delete methods share the same horizontal layout rule.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using HouseClient.UI.Controls;
using System.Web;

namespace HouseClient
{
    public partial class HouseEdit : BaseForm
    {
        /// <summary>
        /// Checkbox groups built in the constructor. BindHouseData ticks the boxes whose Text
        /// equals a stored string, so the Text of each box is the value that is matched.
        /// </summary>
        private List<CheckBox> rbHaveList = null;
        private List<CheckBox> rbVillaHaveList = null;
        private List<CheckBox> rbShopHaveList = null;
        private List<CheckBox> rbShopAimOperastion = null;
        private List<CheckBox> rbOfficeHaveList = null;
        private List<CheckBox> rbSellList = null;
        int builderSize = 144;
        /// <summary>
        /// The tag text boxes found on tabPage7, in the order they appear in its Controls
        /// collection. SetTags, GetTags and cb_Click all treat this order as the tag order.
        /// </summary>
        List<TextBox> lbTags = new List<TextBox>();
        WebBrowser Map_WebBrowser = null;//地图发布控件
        /// <summary>
        /// Set to true when the listing code was generated on load or the loaded record has no
        /// user-defined code.
        /// </summary>
        private bool _isUpdateNo = false;
        private string StringDeleteImage = "您确认删除此图片？";
        /// <summary>
        /// Each image strip has a HouseImage list and an ImageControl list for the same pictures.
        /// BindHouseImage, BuilderImages and DeleteImage add to or remove from both lists together.
        /// </summary>
        public List<HouseImage> _houseTypeImageList = null;
        private List<ImageControl> _houseTypeImageControl = null;
        public List<HouseImage> _houseAreaImageList = null;
        private List<ImageControl> _houseAreaImageControl = null;
        public List<HouseImage> _houseImageList = null;
        private List<ImageControl> _houseImageControl = null;
        private int lbAreaLeft = 0;
        private int txtAreaLeft = 0;
        /// <summary>
        /// Cleared while HouseEdit_Load and BindHouseData fill the controls, and set back to true
        /// when they finish.
        /// </summary>
        private bool _isValueChange = true;

        public HouseEdit()
        {
            InitializeComponent();
            //网页编辑器初始化
            ReloadHtmlEditor();

            cbShareLimit.SelectedIndex = 0;
            cbShareType.SelectedIndex = 0;

            //合租
            rbHaveList = new List<CheckBox>(20);
            rbVillaHaveList = new List<CheckBox>(5);
            // The listed boxes make up the rental facility group. BindHouseData ticks them from
            // RentData.HouseHave.
            rbHaveList.AddRange(new CheckBox[]{cbHave1,cbHave2,cbHave3,cbHave4,cbHave5,cbHave6,cbHave7,cbHave8,cbHave9,cbHave10,
            cbHave12,cbHave13,cbHave14,cbHave15,cbHave16,checkBox25, checkBox26});


            //出售
            rbSellList = new List<CheckBox>(pnlSell.Controls.Count);
            // The `as` cast adds a null entry for any child of pnlSell that is not a CheckBox.
            // SelectCheckList would then read Text from that null entry.
            foreach (Control item in pnlSell.Controls)
            {
                CheckBox rb = item as CheckBox;
                rbSellList.Add(rb);
            }
            // Fills the build-year list from the server's current year down to 1960. For example,
            // a server year of 2024 gives 65 entries.
            for (int i = HouseGlobal.SrvDateTime.Year; i >= 1960; i--)
            {
                txtHouseAge.Items.Add(i.ToString());
            }

            rbVillaHaveList.Add(cbVillaHave_1);
            rbVillaHaveList.Add(cbVillaHave_2);
            rbVillaHaveList.Add(cbVillaHave_3);
            rbVillaHaveList.Add(cbVillaHave_4);

            //商铺
            rbShopHaveList = new List<CheckBox>(10);
            rbShopHaveList.AddRange(new CheckBox[]{cbShopHave_1,cbShopHave_2,cbShopHave_3,
            cbShopHave_4,cbShopHave_5,cbShopHave_6,cbShopHave_7,cbShopHave_8,cbShopHave_9});

            rbShopAimOperastion = new List<CheckBox>(18)
            {
                cbAimOperastion_1,cbAimOperastion_2,cbAimOperastion_3,cbAimOperastion_4,cbAimOperastion_5,cbAimOperastion_6,cbAimOperastion_7,cbAimOperastion_8,
                cbAimOperastion_9,cbAimOperastion_10,cbAimOperastion_11,cbAimOperastion_12,cbAimOperastion_13,cbAimOperastion_14,cbAimOperastion_15,cbAimOperastion_16,
                cbAimOperastion_17,cbAimOperastion_18
            };
            //办公
            rbOfficeHaveList = new List<CheckBox>(6)
            {
                cbOfficeHave_1,cbOfficeHave_2,cbOfficeHave_3,cbOfficeHave_4,cbOfficeHave_5,cbOfficeHave_6
            };
            //小区官盘
            string[] list = HouseCommon.AreaConfig.GetAreaList(HouseGlobal.CurrentUser.City);
            // The area list depends on the current user's city. When GetAreaList returns null, the
            // community dropdown stays empty.
            if (list != null)
            {
                txtWymc.Items.AddRange(list);
            }

            But_TitleHelper.Image = ResourceManager.GetImage("Images.Nav.s_201.png");
            But_ContentHelper.Image = ResourceManager.GetImage("Images.Nav.s_s_013.png");
            btnHideSellFee.Image = ResourceManager.GetImage("Images.Delete.png");
            btnHader.Image = ResourceManager.GetImage("Images.Toolbar.Base.add.png");
            btnBottom.Image = ResourceManager.GetImage("Images.Toolbar.Base.export.png");
            //默认为当年-5年
            txtHouseAge.Text = (HouseGlobal.SrvDateTime.Year - 5).ToString();

            this.Load += new EventHandler(HouseEdit_Load);
            rbRentModeAll.Click += new EventHandler(rbRentModeAll_Click);
            rbRentModeSingle.Click += new EventHandler(rbRentModeAll_Click);
            cbHouseType.SelectedIndex = 0;
            cbVillaBuildingType.SelectedIndex = 0;
            cbIsFull.SelectedIndex = 0;
            cbIsPrivate.SelectedIndex = 0;
            // cbIsFive starts on index 0. BindHouseData moves it to index 1 only when the record
            // is not over five years old.
            cbIsFive.SelectedIndex = 0;

            tabControl1.Selected += new TabControlEventHandler(tabControl1_Selected);
            // Each checkbox on the tags tab toggles its own Text in the tag boxes through
            // cb_Click. Each text box on that tab becomes one tag slot.
            foreach (Control item in this.tabPage7.Controls)
            {
                CheckBox rb = item as CheckBox;
                if (rb != null)
                {
                    rb.Click += new EventHandler(cb_Click);
                }
                else
                {
                    TextBox txBox = item as TextBox;
                    if (txBox != null)
                    {
                        lbTags.Add(txBox);
                    }
                }
            }
        }

        /// <summary>
        /// Puts comma-separated tags into the tag boxes in order, splitting into at most four parts
        /// so the fourth part keeps any commas left over. For example, "a,b,c,d,e" fills "a", "b",
        /// "c" and "d,e". An empty or null string leaves the boxes unchanged.
        /// </summary>
        private void SetTags(string tags)
        {
            if (!string.IsNullOrEmpty(tags))
            {
                string[] arrTags = tags.Split(new char[] { ',' }, 4);
                for (int i = 0; i < arrTags.Length; i++)
                {
                    lbTags[i].Text = arrTags[i];
                }
            }
        }

        /// <summary>
        /// Joins the non-empty tag boxes with commas and skips blanks. For example, boxes "A", "",
        /// "C" give "A,C".
        /// </summary>
        private string GetTags()
        {
            StringBuilder result = new StringBuilder(30);
            foreach (TextBox item in lbTags)
            {
                if (!string.IsNullOrEmpty(item.Text))
                {
                    if (result.Length > 0)
                    {
                        result.Append(',');
                    }
                    result.Append(item.Text);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Keeps the tag boxes in step with the checkbox that was clicked, comparing the box Text
        /// with each tag's text. If the text is already a tag and the box is now unchecked, the tag
        /// is removed and later tags shift up. If the text is not yet a tag, it goes into the first
        /// empty box. When no box is empty, it is not added.
        /// </summary>
        private void cb_Click(object sender, EventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            int index = -1;
            //首先判断当前值是否存在list中
            int iFor = 0;
            foreach (TextBox item in lbTags)
            {
                if (item.Text == checkBox.Text)
                {
                    index = iFor;
                    break;
                }
                iFor++;
            }
            //1、存在,则删掉，
            if (index > -1)
            {
                //判断选中状态
                if (!checkBox.Checked)
                {
                    // Shifts each later tag up by one and blanks the slot it came from. For
                    // example, with A, B, C, "" and B unchecked, the slots become A, C, "", "".
                    for (; index < lbTags.Count - 1; index++)
                    {
                        lbTags[index].Text = lbTags[index + 1].Text;
                        lbTags[index + 1].Text = string.Empty;
                    }
                    // The last slot is always blank after a removal, because it has nothing after
                    // it to shift up.
                    lbTags[index].Text = string.Empty;
                }
            }
            //2、添加第一个空的文本框中
            else
            {
                foreach (TextBox item in lbTags)
                {
                    if (string.IsNullOrEmpty(item.Text))
                    {
                        item.Text = checkBox.Text;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The rent path runs the sell/rent change handler and then checks the rent option. The
        /// house type defaults to the configured search type only when there is no CurrentData. The
        /// house-type handler is called once with null arguments so the layout matches the initial
        /// selection. Autocomplete is attached last, after the listing code and type are set.
        /// </summary>
        private void HouseEdit_Load(object sender, EventArgs e)
        {
            _isValueChange = false;
            if (DataType == HouseDataType.Rent)
            {
                if (CurrentData == null)
                {
                    cbHouseType.SelectedIndex = PostEnableSiteManage.Instance.RentSearchType;
                }
                rbDataTypeSell_CheckedChanged(rbDataTypeSell, EventArgs.Empty);
                rbDataTypeRent.Checked = true;
            }
            else
            {
                if (CurrentData == null)
                {
                    //设置托管类型
                    cbHouseType.SelectedIndex = PostEnableSiteManage.Instance.SellSearchType;
                }
            }
            //编号
            if (CurrentData == null || string.IsNullOrEmpty(CurrentData.UserDefineCode))
            {
                _isUpdateNo = true;
                if (DataType == HouseDataType.Sell)
                {
                    txtUserDefine.Text = "ES" + PostEnableSiteManage.Instance.HouseNo;
                }
                else
                {
                    txtUserDefine.Text = "CS" + PostEnableSiteManage.Instance.HouseNo;
                }
            }
            cbHouseType_SelectedIndexChanged(null, null);
            _isValueChange = true;
            txtcommName.OnSelectTextEventHandler += txtcommName_OnSelectTextEventHandler;
            txtcommName.AutoCompleteList = HouseDbHelper.GetAreaNameList();
        }

        /// <summary>
        /// Fills the property name, community name and address when a community is picked from the
        /// autocomplete list. The dictionary indexer throws if any of the three keys is missing
        /// from the returned dictionary.
        /// </summary>
        void txtcommName_OnSelectTextEventHandler(string text)
        {
            Dictionary<string, string> paramList = HouseDbHelper.GetHouseWymcInfo(text);
            txtWymc.SelectedText = paramList["Wymc"];
            txtCommonName.Text = paramList["CommName"];
            txtAddress.Text = paramList["Address"];
        }

        /// <summary>
        /// 绑定图片
        /// </summary>
        /// <param name="list"></param>
        /// <param name="sp"></param>
        /// <param name="imgList"></param>
        /// <param name="isShowTitle"></param>
        void BindHouseImage(List<HouseImage> list, ScrollPanel sp, List<ImageControl> imgList, bool isShowTitle)
        {
            //清空复访原来的控件            
            sp.Controls.Clear();
            // Each control is placed at i times (width + 10) pixels. For example, with a width of
            // 100, the third image sits at Left 220. BuilderImages and DeleteImage use the same
            // rule.
            int i = 0;
            foreach (HouseImage img in list)
            {
                ImageControl ic = new ImageControl(isShowTitle, sp, img, CurrentData, this);
                ic.PicPath = img.LocalImage;
                ic.Left = i * (ic.Width + 10);
                ic.Tag = img;
                ic.Text = img.Title;
                ic.Height = ic.CurHeight;
                // Every bound image routes its delete action to DeleteImage, which finds the
                // owning strip by checking membership in the control lists.
                ic.DeleteEvent = new EventHandler(DeleteImage);
                imgList.Add(ic);
                i++;
            }
        }

        /// <summary>
        /// Copies each non-null image list from CurrentData and builds a new control list for each
        /// strip. Only the house-photo strip shows titles. A null list leaves that strip's fields
        /// unchanged.
        /// </summary>
        public void BindImages()
        {
            if (CurrentData != null)
            {
                if (CurrentData.Images != null)
                {
                    //实例化集合，以便于删除
                    _houseImageList = CurrentData.Images.GetRange(0, CurrentData.Images.Count);
                    _houseImageControl = new List<ImageControl>(_houseImageList.Count);
                    BindHouseImage(_houseImageList, spHouseImage, _houseImageControl, true);

                }
                if (CurrentData.HouseTypeImages != null)
                {
                    //实例化集合，以便于删除
                    _houseTypeImageList = CurrentData.HouseTypeImages.GetRange(0, CurrentData.HouseTypeImages.Count);
                    _houseTypeImageControl = new List<ImageControl>(_houseTypeImageList.Count);
                    BindHouseImage(_houseTypeImageList, spHouseTypImage, _houseTypeImageControl, false);
                }
                if (CurrentData.AreaImages != null)
                {
                    //实例化集合，以便于删除
                    _houseAreaImageList = CurrentData.AreaImages.GetRange(0, CurrentData.AreaImages.Count);
                    _houseAreaImageControl = new List<ImageControl>(_houseAreaImageList.Count);
                    BindHouseImage(_houseAreaImageList, spAraHouseType, _houseAreaImageControl, false);
                }
            }
        }

        /// <summary>
        /// Ticks each checkbox whose Text appears in the list, comparing exact strings. It never
        /// clears a box, so boxes already checked stay checked.
        /// </summary>
        void SelectCheckList(List<CheckBox> cbList, List<string> list)
        {
            foreach (CheckBox cb in cbList)
            {
                foreach (string s in list)
                {
                    if (cb.Text == s)
                    {
                        cb.Checked = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The data type of the last record passed to BindHouseData, exposed through OldDataType.
        /// It stays Sell until a record is bound.
        /// </summary>
        private HouseDataType _oldType = HouseDataType.Sell;
        public HouseDataType OldDataType
        {
            get { return _oldType; }
        }

        /// <summary>
        /// Copies a HouseData record into every control. Change tracking is off during the copy,
        /// and the house-type index is set from the numeric value of SubType. The sale facility
        /// boxes are ticked from RentData.HouseHave for both sale and rental records. Only the
        /// section matching SubType (villa, shop or office) is filled. The five-year combo, the fee
        /// rebuild and the tags come after tracking is turned back on.
        /// </summary>
        public void BindHouseData(HouseData data)
        {
            _isValueChange = false;
            lbOpenPicFolder.Visible = true;
            _oldType = data.DataType;
            CurrentData = data;
            cbHouseType.SelectedIndex = (int)data.SubType;
            SelectCheckList(rbSellList, CurrentData.RentData.HouseHave);
            //用来编辑出租房源
            if (data.DataType == HouseDataType.Rent)
            {
                if (string.IsNullOrEmpty(CurrentData.UserDefineCode))
                {
                    _isUpdateNo = true;
                }
                rbDataTypeRent.Checked = true;
                //全部/单间
                SelectCheckList(rbHaveList, CurrentData.RentData.HouseHave);
                if (CurrentData.RentData.Payment != null)
                {
                    txtDepositNum.Text = CurrentData.RentData.Payment.DepositNum.ToString();
                    txtPayNum.Text = CurrentData.RentData.Payment.PayNum.ToString();
                }

                // Any rent type other than Single goes through the whole-rent click handler, the
                // same handler the radio buttons use.
                if (CurrentData.RentData.RentType == RentType.Single)
                {
                    rbRentModeAll.Checked = false;
                    rbRentModeSingle.Checked = true;
                }
                else
                {
                    rbRentModeAll_Click(rbRentModeAll, null);
                }
                cbShareLimit.Text = CurrentData.RentData.Restrict;
                cbShareType.Text = CurrentData.RentData.Room;
            }

            txtYjh.Text = CurrentData.RentData.YjhTitle;
            BindImages();
            txtcommName.Text = data.AreaName;
            txtProName.Text = data.Title;
            cbNewHouse.Checked = data.IsNewHouse;
            // Diposit is tested as a bit flag, so other HouseExtType bits set at the same time do
            // not affect the checkbox.
            cbIsDipost.Checked = (data.HouseExtType & HouseExtType.Diposit) == HouseExtType.Diposit;
            txtHouseCode.Text = data.HouseCode;
            txtprice.Text = data.Price.ToString();
            // Clearing the selection first lets the stored year show as text even when it is not
            // in the generated year list.
            txtHouseAge.SelectedIndex = -1;
            txtHouseAge.Text = data.HouseAge.ToString();
            txtbuildArea.Text = data.BuildArea.ToString();
            txtAddress.Text = data.Address;
            if (data.UseArea > 0)
            {
                txtUseArea.Text = data.UseArea.ToString();
            }
            txtroomNum.Text = data.HouseType.RoomCount.ToString();
            txthallNum.Text = data.HouseType.OfficeCount.ToString();
            txttoiletNum.Text = data.HouseType.ToiletCount.ToString();
            if (data.HouseType.BalconyCount > 0) txtBalconyNum.Text = data.HouseType.BalconyCount.ToString();
            if (data.HouseType.CookroomCount > 0) txtCookroomNum.Text = data.HouseType.CookroomCount.ToString();

            txtProFloor.Text = data.HouseFloor.ProFloor.ToString();
            txtFloorNum.Text = data.HouseFloor.FloorNum.ToString();
            txtCommonName.Text = data.CommName;
            SelectedCombox(cboHouseOri, data.HouseOri);
            SelectedCombox(cbofitmentType, data.ShortFitmentType);
            SelectedCombox(cboPrivilege, data.Privilege);
            SelectedCombox(cbBuildType, data.BuildType);
            SelectedCombox(cboJyxz, data.Jyxz);
            SelectedCombox(cboIsRent, data.IsRent);
            SelectedCombox(cboJZWX, data.JZWX);
            SelectedCombox(txtWymc, data.Wymc);
            SelectedCombox(cbJzjg, data.Jzjg);
            cbResidence.Checked = data.IsResidence;

            if (!string.IsNullOrEmpty(data.Content))
            {
                htmlEditor1.Text = data.Content;
            }
            //别墅
            if (CurrentData.SubType == HouseDataSubType.Villa)
            {
                VillaData villa = CurrentData.VillaData;
                SelectedCombox(cbVillaBuildingType, villa.BuildeType);
                SelectedCombox(cbVillaStructure, villa.RoomType);
                SelectedCombox(cbVillaforward, CurrentData.HouseOri);
                SelectedCombox(cbVillaJzjg, data.Jzjg);
                // Each villa extra is ticked only when its stored count or size is above zero. The
                // number is written to its text box in every case, so a zero shows as "0".
                if (villa.GardenSize > 0)
                {
                    cbVillaGarden_1.Checked = true;
                }
                txtVillaGarden.Text = villa.GardenSize.ToString();
                if (villa.CarStoreCount > 0)
                {
                    rbVillaCar_1.Checked = true;
                }
                txtVillaNumber.Text = villa.CarStoreCount.ToString();
                if (villa.CarParkingPlace > 0)
                {
                    rbVillaHaveparking_1.Checked = true;
                }
                txtVillaCarCount.Text = villa.CarParkingPlace.ToString();
                SelectedCombox(cbVillaFitment, CurrentData.ShortFitmentType);
                SelectCheckList(rbVillaHaveList, CurrentData.VillaData.HaveList);
            }
            //商铺
            else if (CurrentData.SubType == HouseDataSubType.Shop)
            {
                ShopData shop = CurrentData.ShopData;
                SelectedCombox(cbShopBuildType, shop.Type);
                SelectedCombox(cbShopType, shop.ShopType);
                txtShopSrvFee.Text = CurrentData.PropFee.ToString();
                txtShopSrvCompany.Text = CurrentData.PropCompany;
                SelectedCombox(cbShopFitment, CurrentData.ShortFitmentType);
                // In the split-sale combo, index 0 means divisible and index 1 means not
                // divisible.
                cbShopIsSplit.SelectedIndex = (CurrentData.IsDivisi ? 0 : 1);
                SelectCheckList(rbShopHaveList, shop.BaseService);
                SelectCheckList(rbShopAimOperastion, shop.AimOperastion);
            }
            //写字楼
            else if (CurrentData.SubType == HouseDataSubType.Office)
            {
                OfficeData office = CurrentData.OfficeData;
                cbOfficeIsSplit.SelectedIndex = (CurrentData.IsDivisi ? 0 : 1);
                txtOffceSrvFee.Text = CurrentData.PropFee.ToString();
                txtOfficeSrvCompany.Text = CurrentData.PropCompany;
                SelectedCombox(cbOfficeType, office.Type);
                SelectedCombox(cbOfficeFitment, CurrentData.ShortFitmentType);
                SelectedCombox(cbOfficeLevel, office.PropertyGrade);
                SelectCheckList(rbOfficeHaveList, office.BaseService);
            }
            txtUserDefine.Text = CurrentData.UserDefineCode;
            CustomerData customer = CurrentData.CustomerData;
            txtCustomer.Text = customer.Customer;
            txtCustomerTel.Text = customer.CustomerTel;
            txtKey.Text = customer.CKey;
            txtHouseAddress.Text = customer.HouseAddress;
            txtRemark.Text = customer.Remark;
            // The phone image and the source link are shown only when the record carries a URL. An
            // empty URL hides them.
            if (string.IsNullOrEmpty(customer.CustomerTelImgUrl))
            {
                picBox_FromPageTelUrl.Visible = false;
            }
            else
            {
                picBox_FromPageTelUrl.Visible = true;
                picBox_FromPageTelUrl.ImageLocation = customer.CustomerTelImgUrl;
            }
            if (string.IsNullOrEmpty(CurrentData.CurrentUrl))
            {
                linkLabel_FromPageUrl.Visible = false;
            }
            else
            {
                linkLabel_FromPageUrl.Visible = true;
            }
            cbOtherAgent.Checked = CurrentData.IsOtherAgent;
            cbHaveKey.Checked = CurrentData.IsHaveKey;

            _isValueChange = true;

            // Only a false value changes the combo. A record over five years keeps the current
            // selection, which the constructor set to index 0.
            if (!data.IsOverFiveYear)
            {
                cbIsFive.SelectedIndex = 1;
            }
            ReBuilderFeeInfo();

            SetTags(CurrentData.Traffic);
        }

        /// <summary>
        /// 编辑状态时锁定
        /// </summary>
        public void SetReadonly()
        {
            this.btnOK.Visible = false;
        }

        /// <summary>
        /// Acts only on the Delete key, with at least one item selected, after the user confirms.
        /// Only the first selected item and its HouseImage are removed.
        /// </summary>
        void DeleteSelectedImage(ListView lvControl, List<HouseImage> houseImages, KeyEventArgs e)
        {
            if (lvControl.SelectedItems.Count > 0)
            {
                if (e.KeyCode == Keys.Delete)
                {
                    if (ShowConfirm(StringDeleteImage) == DialogResult.Yes)
                    {
                        ListViewItem item = lvControl.SelectedItems[0];
                        HouseImage imageInfo = item.Tag as HouseImage;
                        lvControl.Items.Remove(item);
                        houseImages.Remove(imageInfo);
                        lvControl.SelectedItems.Clear();
                    }
                }
            }
        }


        /// <summary>
        /// Previews the first selected image and shows its local path. With no selection, both the
        /// preview and the path are cleared.
        /// </summary>
        void SetPicture(ListView lv, PictureBox pb, TextBox txtImgPath)
        {
            if (lv.SelectedItems.Count > 0)
            {
                HouseImage img = lv.SelectedItems[0].Tag as HouseImage;
                pb.Image = ImageDeal.GetImageFromFile(img.LocalImage);
                txtImgPath.Text = img.LocalImage;
            }
            else
            {
                txtImgPath.Clear();
                pb.Image = null;
            }
        }

        /// <summary>
        /// 没有可选择则自动设置提取的文本
        /// </summary>
        /// <param name="box"></param>
        /// <param name="value"></param>
        void SelectedCombox(ComboBox box, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                int index = box.Items.IndexOf(value);
                if (index == -1)
                {
                    int iRow = 0;
                    foreach (object o in box.Items)
                    {
                        if (CrawlHelper.ContainsString(o.ToString(), value))
                        {
                            index = iRow;
                            break;
                        }
                        iRow++;
                    }
                }
                if (index > -1)
                {
                    box.SelectedIndex = index;
                }
                else
                {

                    if (box.DropDownStyle == ComboBoxStyle.DropDown)
                    {
                        box.Text = value;
                    }
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Creates a blank HouseData only when none is set, so an existing record is never
        /// replaced.
        /// </summary>
        private void CreateEmptyHouse()
        {
            if (CurrentData == null)
            {
                CurrentData = new HouseData();
            }
        }

        private void btnFXTview_Click(object sender, EventArgs e)
        {
            if (dlgSelectFile.ShowDialog() == DialogResult.OK)
            {
                if (_houseTypeImageList == null)
                {
                    _houseTypeImageList = new List<HouseImage>();
                }
                if (_houseTypeImageControl == null)
                {
                    _houseTypeImageControl = new List<ImageControl>();
                }
                // The floor-plan strip holds at most 2 images and shows no titles.
                BuilderImages(2, _houseTypeImageList, _houseTypeImageControl, btnFXTview, spHouseTypImage, false, HouseImageEnum.Main);
            }
        }

        private void btnAreaPic_Click(object sender, EventArgs e)
        {
            if (dlgSelectFile.ShowDialog() == DialogResult.OK)
            {
                if (_houseAreaImageList == null)
                {
                    _houseAreaImageList = new List<HouseImage>();
                }
                if (_houseAreaImageControl == null)
                {
                    _houseAreaImageControl = new List<ImageControl>();
                }
                // The area strip holds at most 4 images and shows no titles.
                BuilderImages(4, _houseAreaImageList, _houseAreaImageControl, btnAreaPic, spAraHouseType, false, HouseImageEnum.Area);
            }
        }

        private void btnHousePhoto_Click(object sender, EventArgs e)
        {
            if (dlgSelectFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (_houseImageList == null)
                {
                    _houseImageList = new List<HouseImage>();
                }
                if (_houseImageControl == null)
                {
                    _houseImageControl = new List<ImageControl>();
                }
                // The house-photo strip holds at most 10 images and shows titles.
                BuilderImages(10, _houseImageList, _houseImageControl, btnHousePhoto, spHouseImage, true, HouseImageEnum.House);
            }
        }

        /// <summary>
        /// Adds the selected files to a strip, up to the number of free slots. The error message
        /// appears when the strip is already full or the selection would go over the limit. It
        /// returns early only when the strip is full. For example, with a limit of 10, 8 images and
        /// 5 files picked, the message shows and the first 2 files that load are added.
        /// </summary>
        void BuilderImages(int maxCount, List<HouseImage> houseImageList, List<ImageControl> imageControlList, Control btn, ScrollPanel sp, bool isShowTitle, HouseImageEnum imgType)
        {
            int count = maxCount - houseImageList.Count;
            if (count == 0 || houseImageList.Count + dlgSelectFile.FileNames.Length > maxCount)
            {
                ShowError("最多选择 " + maxCount.ToString() + " 张图片", btn);
            }
            if (count == 0)
            {
                return;
            }
            //获取用户选择的图片名称
            List<HouseImage> userAddImage = new List<HouseImage>(dlgSelectFile.FileNames.Length);
            int iRow = 0;
            // A file that fails to load, or that throws, is skipped and does not use up a slot.
            // Loading stops once the free slots are filled.
            foreach (string img in dlgSelectFile.FileNames)
            {
                try
                {
                    Image image = ImageDeal.GetImageFromFile(img);
                    if (image != null)
                    {
                        HouseImage houseImg = new HouseImage();
                        houseImg.LocalImage = img;
                        houseImg.ImageType = imgType;
                        userAddImage.Add(houseImg);
                        if (++iRow >= count)
                        {
                            break;
                        }
                    }
                }
                catch
                { }
            }

            // Limits the number of added controls to the images that loaded. For example, 2 free
            // slots with only 1 readable file adds 1.
            count = userAddImage.Count >= count ? count : userAddImage.Count;
            int fileCount = houseImageList.Count;
            // Positions continue after the existing images, so with 8 present the first new one
            // sits at slot 8. Unlike BindHouseImage, this path does not set the control's Text.
            for (int i = houseImageList.Count, j = 0; i < count + fileCount; i++, j++)
            {
                ImageControl ic = new ImageControl(isShowTitle, sp, userAddImage[j], CurrentData, this);
                ic.PicPath = userAddImage[j].LocalImage;
                ic.Left = i * (ic.Width + 10);
                ic.Tag = userAddImage[j];
                ic.Height = ic.CurHeight;
                ic.DeleteEvent = new EventHandler(DeleteImage);
                imageControlList.Add(ic);
                houseImageList.Add(userAddImage[j]);
            }
        }

        /// <summary>
        /// Finds which strip owns the control by checking membership in the house, area and
        /// floor-plan lists in that order. It then removes the control and its image from the
        /// panel, both form lists and the matching CurrentData list, and disposes the control. A
        /// control found in no list is only disposed.
        /// </summary>
        private void DeleteImage(object sender, EventArgs e)
        {
            ImageControl ic = sender as ImageControl;
            List<ImageControl> imgControlList = null;
            HouseImage houseImg = ic.Tag as HouseImage;
            if (_houseImageControl != null && _houseImageControl.IndexOf(ic) > -1)
            {
                spHouseImage.Controls.Remove(ic);
                _houseImageControl.Remove(ic);
                imgControlList = _houseImageControl;
                _houseImageList.Remove(houseImg);
                if (CurrentData != null)
                {
                    CurrentData.Images.Remove(houseImg);
                }
            }
            else if (_houseAreaImageControl != null && _houseAreaImageControl.IndexOf(ic) > -1)
            {
                spAraHouseType.Controls.Remove(ic);
                _houseAreaImageControl.Remove(ic);
                imgControlList = _houseAreaImageControl;
                _houseAreaImageList.Remove(houseImg);
                if (CurrentData != null)
                {
                    CurrentData.AreaImages.Remove(houseImg);
                }
            }
            else if (_houseTypeImageControl != null && _houseTypeImageControl.IndexOf(ic) > -1)
            {
                spHouseTypImage.Controls.Remove(ic);
                _houseTypeImageControl.Remove(ic);
                imgControlList = _houseTypeImageControl;
                _houseTypeImageList.Remove(houseImg);
                if (CurrentData != null)
                {
                    CurrentData.HouseTypeImages.Remove(houseImg);
                }
            }
            ic.Dispose();
            // Repacks the remaining controls with no gaps. For example, deleting the middle of
            // three images moves the third from 2 times (width + 10) to 1 times (width + 10).
            if (imgControlList != null)
            {
                int i = 0;
                foreach (ImageControl c in imgControlList)
                {
                    c.Left = i * (c.Width + 10);
                    i++;
                }
            }
        }
    }
}
