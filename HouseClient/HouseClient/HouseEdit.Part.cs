/*
 * Lets the house edit form switch its field groups between sale and rent and between property
 * types, and on OK copies every field into CurrentData and saves it through HouseStore. Numeric
 * boxes are read through Num and Int, which record the first unparsable box in _badNumber.
 * btnOK_Click clears that field before SaveHouseData and checks it afterwards, so a bad number
 * stops the save on that box's tab page. The radio buttons and the property-type combo set which
 * controls are visible and enabled, and SaveHouseData branches on the same controls. When a
 * generated house number was used, NextHouseNo advances the stored counter after a successful
 * save.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using HouseClient.UI.Controls;

namespace HouseClient
{
    public partial class HouseEdit
    {
        /// <summary>
        /// Holds the first box whose text did not parse during a SaveHouseData pass; null means
        /// every box parsed. btnOK_Click must reset it before each pass, or a box corrected since
        /// the last try would still block the save.
        /// </summary>
        private Control _badNumber;

        public HouseData CurrentData { get; set; }

        /// <summary>Sale or rent for a new house (BindHouseData takes it from the house).</summary>
        public HouseDataType DataType { get; set; }

        /// <summary>The house's id in HouseStore; 0 for a house not saved yet.</summary>
        public int HouseId { get; set; }

        /// <summary>Puts a new editor in the content panel, keeping its text.</summary>
        public void ReloadHtmlEditor()
        {
            // The text starts empty, so the first call, when there is no editor yet, creates a
            // blank one.
            string text = string.Empty;
            if (htmlEditor1 != null)
            {
                text = htmlEditor1.Text;
                // The old editor leaves the panel before it is disposed, so the panel never holds
                // a disposed control.
                pnlWeb.Controls.Remove(htmlEditor1);
                htmlEditor1.Dispose();
            }
            htmlEditor1 = new HtmlEditor();
            htmlEditor1.Name = "htmlEditor1";
            htmlEditor1.Dock = DockStyle.Fill;
            htmlEditor1.Text = text;
            pnlWeb.Controls.Add(htmlEditor1);
        }

        /// <summary>Shows the sale fields or the rent fields; the room fields of a rent only for a single room.</summary>
        void ReBuilderFeeInfo()
        {
            bool rent = rbDataTypeRent.Checked;
            grpSell.Visible = !rent;
            grpSellFee.Visible = !rent;
            grpRent.Visible = rent;
            // The unit is yuan per month for a rent and ten-thousand yuan for a sale.
            lbPriceUnit.Text = rent ? "元/月" : "万元";
            // These two boxes follow rbRentModeSingle even while the rent group is hidden;
            // SaveHouseData reads them only for a rent.
            cbShareLimit.Enabled = rbRentModeSingle.Checked;
            cbShareType.Enabled = rbRentModeSingle.Checked;
        }

        void rbDataTypeSell_CheckedChanged(object sender, EventArgs e)
        {
            // The code is rewritten only when both flags are set: "ES" for a sale or "CS" for a
            // rent, followed by the stored number. For example, HouseNo "0042" with sale checked
            // gives "ES0042".
            if (_isValueChange && _isUpdateNo)
            {
                txtUserDefine.Text = (rbDataTypeSell.Checked ? "ES" : "CS") + PostEnableSiteManage.Instance.HouseNo;
            }
            ReBuilderFeeInfo();
        }

        /// <summary>Shows the details panel of the chosen property type; its own orientation, structure and fitment replace the general ones.</summary>
        void cbHouseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is cast straight to HouseDataSubType, so the items in cbHouseType must
            // follow the enum's order.
            HouseDataSubType type = (HouseDataSubType)cbHouseType.SelectedIndex;
            bool villa = type == HouseDataSubType.Villa;
            bool shop = type == HouseDataSubType.Shop;
            bool office = type == HouseDataSubType.Office;
            pnlVilla.Visible = villa;
            pnlShop.Visible = shop;
            pnlOffice.Visible = office;
            cboHouseOri.Enabled = !villa;
            cbJzjg.Enabled = !villa;
            // Villa, shop and office each have their own fitment box, which SaveHouseData uses
            // instead of cbofitmentType. Only a villa replaces the orientation and structure
            // boxes.
            cbofitmentType.Enabled = !(villa || shop || office);
        }

        void rbRentModeAll_Click(object sender, EventArgs e)
        {
            // Only when the sender is rbRentModeAll is that button forced to checked; the fee
            // fields are recomputed for any sender.
            if (sender == rbRentModeAll)
            {
                rbRentModeAll.Checked = true;
            }
            ReBuilderFeeInfo();
        }

        /// <summary>On the tags page, ticks the boxes of the tags that are in the tag slots.</summary>
        void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage != tabPage7)
            {
                return;
            }
            // Only direct children of the page are scanned, so check boxes inside a nested
            // container are left alone.
            foreach (Control item in tabPage7.Controls)
            {
                CheckBox cb = item as CheckBox;
                if (cb != null)
                {
                    // A box is ticked when some tag slot holds exactly its text, using a
                    // case-sensitive comparison, and unticked otherwise. The boxes therefore
                    // follow the slots each time the page is shown.
                    cb.Checked = lbTags.Exists(delegate(TextBox t) { return t.Text == cb.Text; });
                }
            }
        }

        private void btnHideSellFee_Click(object sender, EventArgs e)
        {
            grpSellFee.Visible = false;
        }

        private void lbOpenPicFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The folder is looked up even for HouseId 0, but it is opened only for a saved house
            // whose folder exists; Process.Start opens a folder path in the shell.
            string folder = HouseStore.GetImageFolder(HouseId);
            if (HouseId > 0 && Directory.Exists(folder))
            {
                try
                {
                    Process.Start(folder);
                }
                catch (Exception ex)
                {
                    ShowError("打开图片文件夹失败：" + ex.Message, lbOpenPicFolder);
                }
            }
            else
            {
                ShowError("房源还没有图片文件夹", lbOpenPicFolder);
            }
        }

        private void linkLabel_FromPageUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Hands CurrentData.CurrentUrl to the shell, which opens it with its default handler.
            Process.Start(CurrentData.CurrentUrl);
        }

        /// <summary>Puts the form's values into CurrentData and keeps the house in the house store.</summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The title is the only required field, and a blank or whitespace-only title stops the
            // save before CurrentData is touched.
            if (txtProName.Text.Trim().Length == 0)
            {
                ShowFieldError("请填写标题", txtProName);
                return;
            }
            // Runs before SaveHouseData, which writes into CurrentData and its sub-objects.
            CreateEmptyHouse();
            _badNumber = null;
            SaveHouseData(CurrentData);
            // After a parse failure, the values already written stay in CurrentData, but nothing
            // reaches HouseStore.
            if (_badNumber != null)
            {
                ShowFieldError("请填写数字", _badNumber);
                return;
            }
            // The id returned by HouseStore.Save is kept in HouseId.
            HouseId = HouseStore.Save(CurrentData, HouseId);
            // The counter advances only after a save, so a rejected or cancelled edit does not use
            // up a number.
            if (_isUpdateNo)
            {
                NextHouseNo();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>The reverse of BindHouseData.</summary>
        private void SaveHouseData(HouseData d)
        {
            HouseDataSubType type = (HouseDataSubType)cbHouseType.SelectedIndex;
            d.DataType = rbDataTypeRent.Checked ? HouseDataType.Rent : HouseDataType.Sell;
            d.SubType = type;
            // RentData also carries the sale facilities and YjhTitle, so it is written for both
            // types.
            RentData rent = d.RentData;
            if (d.DataType == HouseDataType.Rent)
            {
                rent.HouseHave = CheckedTexts(rbHaveList);
                // A payment is created only when one of the two boxes has text, and the empty one
                // then gives 0. When both are empty, the existing Payment is left as it was.
                if (txtDepositNum.Text.Length > 0 || txtPayNum.Text.Length > 0)
                {
                    rent.Payment = new HousePayment();
                    rent.Payment.DepositNum = Int(txtDepositNum);
                    rent.Payment.PayNum = Int(txtPayNum);
                }
                rent.RentType = rbRentModeSingle.Checked ? RentType.Single : RentType.WholeRent;
                rent.Restrict = cbShareLimit.Text;
                rent.Room = cbShareType.Text;
            }
            else
            {
                rent.HouseHave = CheckedTexts(rbSellList);
            }
            rent.YjhTitle = txtYjh.Text;
            d.Images = _houseImageList ?? new List<HouseImage>();
            d.HouseTypeImages = _houseTypeImageList ?? new List<HouseImage>();
            d.AreaImages = _houseAreaImageList ?? new List<HouseImage>();
            d.AreaName = txtcommName.Text.Trim();
            d.Title = txtProName.Text.Trim();
            d.IsNewHouse = cbNewHouse.Checked;
            // Only the Diposit bit is set or cleared; the other HouseExtType bits are kept.
            d.HouseExtType = cbIsDipost.Checked ? d.HouseExtType | HouseExtType.Diposit : d.HouseExtType & ~HouseExtType.Diposit;
            d.HouseCode = txtHouseCode.Text;
            d.Price = Num(txtprice);
            d.HouseAge = Int(txtHouseAge);
            d.BuildArea = Num(txtbuildArea);
            d.Address = txtAddress.Text;
            d.UseArea = Num(txtUseArea);
            d.HouseType.RoomCount = Int(txtroomNum);
            d.HouseType.OfficeCount = Int(txthallNum);
            d.HouseType.ToiletCount = Int(txttoiletNum);
            d.HouseType.BalconyCount = Int(txtBalconyNum);
            d.HouseType.CookroomCount = Int(txtCookroomNum);
            d.HouseFloor.ProFloor = Int(txtProFloor);
            d.HouseFloor.FloorNum = Int(txtFloorNum);
            d.CommName = txtCommonName.Text;
            d.HouseOri = cboHouseOri.Text;
            // Fitment is held in a local because each special type overrides it, and it is written
            // once after the branches.
            string fitment = cbofitmentType.Text;
            d.Privilege = cboPrivilege.Text;
            d.BuildType = cbBuildType.Text;
            d.Jyxz = cboJyxz.Text;
            d.IsRent = cboIsRent.Text;
            d.JZWX = cboJZWX.Text;
            d.Wymc = txtWymc.Text;
            d.Jzjg = cbJzjg.Text;
            d.IsResidence = cbResidence.Checked;
            d.Content = htmlEditor1.Text;
            if (type == HouseDataSubType.Villa)
            {
                VillaData villa = d.VillaData;
                villa.BuildeType = cbVillaBuildingType.Text;
                villa.RoomType = cbVillaStructure.Text;
                // A villa overwrites the orientation and structure written above with its own
                // boxes.
                d.HouseOri = cbVillaforward.Text;
                d.Jzjg = cbVillaJzjg.Text;
                // A box is parsed only when its matching option is ticked; otherwise the value is
                // 0 and bad text in that box is ignored.
                villa.GardenSize = cbVillaGarden_1.Checked ? Num(txtVillaGarden) : 0;
                villa.CarStoreCount = rbVillaCar_1.Checked ? Int(txtVillaNumber) : 0;
                villa.CarParkingPlace = rbVillaHaveparking_1.Checked ? Int(txtVillaCarCount) : 0;
                fitment = cbVillaFitment.Text;
                villa.HaveList = CheckedTexts(rbVillaHaveList);
            }
            else if (type == HouseDataSubType.Shop)
            {
                ShopData shop = d.ShopData;
                shop.Type = cbShopBuildType.Text;
                shop.ShopType = cbShopType.Text;
                d.PropFee = Num(txtShopSrvFee);
                d.PropCompany = txtShopSrvCompany.Text;
                fitment = cbShopFitment.Text;
                // The first item means the space is split; no selection (index -1) reads as false,
                // and the same rule applies to cbIsFive.
                d.IsDivisi = cbShopIsSplit.SelectedIndex == 0;
                shop.BaseService = CheckedTexts(rbShopHaveList);
                shop.AimOperastion = CheckedTexts(rbShopAimOperastion);
            }
            else if (type == HouseDataSubType.Office)
            {
                OfficeData office = d.OfficeData;
                d.IsDivisi = cbOfficeIsSplit.SelectedIndex == 0;
                d.PropFee = Num(txtOffceSrvFee);
                d.PropCompany = txtOfficeSrvCompany.Text;
                office.Type = cbOfficeType.Text;
                fitment = cbOfficeFitment.Text;
                office.PropertyGrade = cbOfficeLevel.Text;
                office.BaseService = CheckedTexts(rbOfficeHaveList);
            }
            d.FitmentType = fitment;
            d.UserDefineCode = txtUserDefine.Text;
            CustomerData customer = d.CustomerData;
            customer.Customer = txtCustomer.Text;
            customer.CustomerTel = txtCustomerTel.Text;
            customer.CKey = txtKey.Text;
            customer.HouseAddress = txtHouseAddress.Text;
            customer.Remark = txtRemark.Text;
            d.IsOtherAgent = cbOtherAgent.Checked;
            d.IsHaveKey = cbHaveKey.Checked;
            d.IsOverFiveYear = cbIsFive.SelectedIndex == 0;
            d.Traffic = GetTags();
        }

        private static List<string> CheckedTexts(List<CheckBox> boxes)
        {
            // Returns the texts of the ticked boxes in list order.
            return boxes.FindAll(delegate(CheckBox cb) { return cb.Checked; }).ConvertAll(delegate(CheckBox cb) { return cb.Text; });
        }

        /// <summary>The number in the box (0 when empty); a box holding no number is remembered in _badNumber.</summary>
        private float Num(Control box)
        {
            float value = 0;
            string text = box.Text.Trim();
            // On failure TryParse leaves 0, so a bad box reads as 0. Only the earliest bad box, in
            // SaveHouseData's order, is kept. For example, "12.5" gives 12.5, while "abc" gives 0
            // and is recorded.
            if (text.Length > 0 && !float.TryParse(text, out value) && _badNumber == null)
            {
                _badNumber = box;
            }
            return value;
        }

        private int Int(Control box)
        {
            // The cast truncates toward zero, so "3.9" gives 3 and "-2.7" gives -2, with no error
            // raised.
            return (int)Num(box);
        }

        private void ShowFieldError(string msg, Control box)
        {
            // Walks from the box up to the top and selects each TabPage ancestor, so the box is on
            // screen before the message shows.
            for (Control c = box; c != null; c = c.Parent)
            {
                if (c is TabPage)
                {
                    tabControl1.SelectedTab = (TabPage)c;
                }
            }
            ShowError(msg, box);
        }

        /// <summary>A generated house code was used: the next house gets the next number.</summary>
        private void NextHouseNo()
        {
            PostEnableSiteManage settings = PostEnableSiteManage.Instance;
            // The number is handled as a zero-padded counter: "0042" becomes 43 and then "0043",
            // "999" becomes "1000", and an empty number becomes "1". A number that is not numeric
            // is left unchanged and is not saved.
            string no = settings.HouseNo ?? string.Empty;
            long n = 0;
            if (no.Length == 0 || long.TryParse(no, out n))
            {
                settings.HouseNo = (n + 1).ToString().PadLeft(no.Length, '0');
                settings.Save();
            }
        }
    }
}
