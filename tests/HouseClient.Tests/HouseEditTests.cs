/*
 * Drives the HouseEdit WinForms dialog by setting its private controls through reflection,
 * pressing OK, and reading back what HouseStore kept. Each test points HOUSECLIENT_DATA at a new
 * empty temp folder. The xUnit collection keeps these tests from running at the same time as the
 * other class that uses this process-wide variable. The cases are: a house typed in by hand, a
 * fully filled house that binds and saves back unchanged, a chosen file that is not an image, and
 * a floor-plan caption that reaches a SitePost request recorded by StandIn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

namespace HouseClient.Tests
{
    [Collection("HOUSECLIENT_DATA")]
    public class HouseEditTests
    {
        /// <summary>
        /// A GUID-named folder per call means the store starts empty, which Assert.Single on
        /// HouseStore.List relies on.
        /// </summary>
        private static string UseDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "hc-edit-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("HOUSECLIENT_DATA", folder);
            return folder;
        }

        private static T F<T>(HouseEdit form, string name)
        {
            // Reads a field by name whether it is public or not. A misspelt or renamed control
            // makes GetField return null, which throws here.
            return (T)typeof(HouseEdit).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        private static void Set(HouseEdit form, string name, string text)
        {
            // Setting Text works for any control, including combo boxes that accept free text.
            F<Control>(form, name).Text = text;
        }

        private static void PressOK(HouseEdit form)
        {
            // PerformClick runs the OK handler, and the assertion confirms the handler accepted
            // the input and set DialogResult to OK.
            F<Button>(form, "btnOK").PerformClick();
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }

        private static string Png(string folder)
        {
            // An 8x6 blank bitmap saved as PNG gives a real image file. The fixed name means a
            // second call in the same folder overwrites it.
            string path = Path.Combine(folder, "photo.png");
            using (Bitmap bmp = new Bitmap(8, 6))
            {
                bmp.Save(path, ImageFormat.Png);
            }
            return path;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EnteredHouseComesBackFromStore(bool rent)
        {
            UseDataFolder();
            using (HouseEdit form = new HouseEdit())
            {
                // DataType also decides the UserDefineCode prefix checked below: CS for rent, ES
                // for sell.
                form.DataType = rent ? HouseDataType.Rent : HouseDataType.Sell;
                form.Show();
                Set(form, "txtProName", "阳光花园两居");
                Set(form, "txtcommName", "阳光花园");
                Set(form, "txtprice", rent ? "2500" : "120.5");
                Set(form, "txtbuildArea", "89");
                Set(form, "txtroomNum", "2");
                Set(form, "txtFloorNum", "18");
                F<ComboBox>(form, "cboHouseOri").Text = "南北";
                // Fitment index 3 is stored as ShortFitmentType "精装". The house-type index is cast
                // from the enum, so that combo's items must follow the HouseDataSubType order.
                F<ComboBox>(form, "cbofitmentType").SelectedIndex = 3;
                F<ComboBox>(form, "cbHouseType").SelectedIndex = (int)HouseDataSubType.House;
                // The first TextBox on tabPage7 holds a free-text tag, which comes first in
                // d.Traffic ahead of the ticked tags.
                F<TabPage>(form, "tabPage7").Controls.OfType<TextBox>().First().Text = "学区房";
                // Three ticked tags fill the other boxes; unticking the one in the last box takes it out.
                foreach (string tag in new[] { "checkBox12", "checkBox13", "checkBox14", "checkBox14" })
                {
                    // Invoking the protected OnClick raises Click so the form's click handler
                    // runs, which setting Checked alone would not do. The repeated checkBox14 is
                    // the untick.
                    typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(F<CheckBox>(form, tag), new object[] { EventArgs.Empty });
                }
                F<TabControl>(form, "tabControl1").SelectedIndex = 1;
                if (rent)
                {
                    // The single-room rent mode is stored as RentType.Single, and ticking cbHave13
                    // gives HouseHave ["床"].
                    F<RadioButton>(form, "rbRentModeSingle").PerformClick();
                    Set(form, "txtDepositNum", "1");
                    Set(form, "txtPayNum", "3");
                    F<ComboBox>(form, "cbShareLimit").Text = "限女";
                    F<CheckBox>(form, "cbHave13").Checked = true;
                }
                else
                {
                    ((CheckBox)F<Panel>(form, "pnlSell").Controls[7]).Checked = true;
                    // Together with the checkbox at position 7 in pnlSell (stored as HouseHave
                    // "电梯"), index 1 here is expected to give IsOverFiveYear false. The
                    // position-based lookup ties the test to pnlSell's child order.
                    F<ComboBox>(form, "cbIsFive").SelectedIndex = 1;
                }
                PressOK(form);

                // Exactly one house is saved, and the form's HouseId is set to the store id it was
                // saved under.
                HouseItem item = Assert.Single(HouseStore.List());
                Assert.Equal(form.HouseId, item.Id);
                HouseData d = item.Data;
                Assert.Equal(rent ? HouseDataType.Rent : HouseDataType.Sell, d.DataType);
                Assert.StartsWith(rent ? "CS" : "ES", d.UserDefineCode);
                Assert.Equal(HouseDataSubType.House, d.SubType);
                Assert.Equal("阳光花园两居", d.Title);
                Assert.Equal("阳光花园", d.AreaName);
                Assert.Equal(rent ? 2500f : 120.5f, d.Price);
                Assert.Equal(89f, d.BuildArea);
                Assert.Equal(2, d.HouseType.RoomCount);
                Assert.Equal(18, d.HouseFloor.FloorNum);
                Assert.Equal("南北", d.HouseOri);
                Assert.Equal("精装", d.ShortFitmentType);
                // The typed tag comes first, then the two ticked tags that remain, joined with
                // commas.
                Assert.Equal("学区房,地铁房,满五年", d.Traffic);
                if (rent)
                {
                    Assert.Equal(RentType.Single, d.RentData.RentType);
                    Assert.Equal(1, d.RentData.Payment.DepositNum);
                    Assert.Equal(3, d.RentData.Payment.PayNum);
                    Assert.Equal("限女", d.RentData.Restrict);
                    Assert.Equal(new[] { "床" }, d.RentData.HouseHave);
                }
                else
                {
                    // The sell facility list is also kept in RentData.HouseHave.
                    Assert.Equal(new[] { "电梯" }, d.RentData.HouseHave);
                    Assert.False(d.IsOverFiveYear);
                }
            }
        }

        /// <summary>
        /// Builds a house with nearly every field set, so a round trip through the form touches
        /// each tab. Villas get VillaData, other types get property-company fields, and shops and
        /// offices also get their own data. A rented shop uses RentType.Single and other rentals
        /// WholeRent. RentData and Images are used without being assigned, so a new HouseData
        /// already holds them.
        /// </summary>
        private static HouseData FullHouse(HouseDataSubType type, HouseDataType dataType, string photo)
        {
            bool rent = dataType == HouseDataType.Rent;
            HouseData h = new HouseData
            {
                DataType = dataType, SubType = type, HouseExtType = HouseExtType.Diposit, Title = "湖景房", AreaName = "西溪花园",
                Content = "<p>南北通透</p>", Price = rent ? 3200f : 310.5f, BuildArea = 120.5f, UseArea = 100f, HouseAge = 2005,
                Address = "文三路 1 号", Wymc = "西湖", CommName = "文教区", HouseOri = "南北", FitmentType = "精装",
                Traffic = "学区房,地铁房", UserDefineCode = "ES0007", Jzjg = "钢混", Privilege = "商品房", HouseCode = "A-17",
                BuildType = "公寓", Jyxz = "普通住宅", IsRent = "未出租", JZWX = "板楼", IsHaveKey = true, IsNewHouse = true,
                IsOtherAgent = true, IsResidence = true, IsOverFiveYear = !rent,
                HouseType = new HouseType { RoomCount = 3, OfficeCount = 2, ToiletCount = 2, BalconyCount = 1, CookroomCount = 1 },
                HouseFloor = new HouseFloor { ProFloor = 6, FloorNum = 11 },
                CustomerData = new CustomerData { Customer = "王先生", CustomerTel = "13800000000", CKey = "K9", HouseAddress = "3 幢 601", Remark = "周末看房" },
            };
            h.RentData.YjhTitle = "拎包入住";
            h.RentData.HouseHave = rent ? new List<string> { "水", "床" } : new List<string> { "水", "电梯" };
            if (rent)
            {
                h.RentData.Restrict = "限女";
                h.RentData.Room = "主卧";
                h.RentData.RentType = type == HouseDataSubType.Shop ? RentType.Single : RentType.WholeRent;
                h.RentData.Payment = new HousePayment { DepositNum = 1, PayNum = 3 };
            }
            if (type == HouseDataSubType.Villa)
            {
                h.VillaData = new VillaData { BuildeType = "联排", RoomType = "复式", GardenSize = 50f, CarStoreCount = 1, CarParkingPlace = 2,
                    HaveList = new List<string> { "露台", "游泳池" } };
            }
            else
            {
                h.PropCompany = "绿城物业";
                h.PropFee = 2.5f;
                h.IsDivisi = true;
            }
            if (type == HouseDataSubType.Shop)
            {
                h.ShopData = new ShopData { Type = "临街门面", ShopType = "独立", BaseService = new List<string> { "水", "停车位" },
                    AimOperastion = new List<string> { "餐饮", "超市" } };
            }
            if (type == HouseDataSubType.Office)
            {
                h.OfficeData = new OfficeData { Type = "纯写字楼", PropertyGrade = "甲级", BaseService = new List<string> { "电梯", "空调" } };
            }
            h.Images.Add(new HouseImage { LocalImage = photo, Title = "客厅", ImageType = HouseImageEnum.House });
            return h;
        }

        [Theory]
        [InlineData(HouseDataSubType.Villa, HouseDataType.Sell)]
        [InlineData(HouseDataSubType.Shop, HouseDataType.Rent)]
        [InlineData(HouseDataSubType.Office, HouseDataType.Rent)]
        public void BoundHouseSavesBackUnchanged(HouseDataSubType type, HouseDataType dataType)
        {
            // Save copies the photo into the image folder for the new id and rewrites LocalImage
            // on the passed object, as the next two asserts show. `house` therefore already
            // matches what a later Load should return.
            string folder = UseDataFolder();
            HouseData house = FullHouse(type, dataType, Png(folder));
            int id = HouseStore.Save(house);
            Assert.StartsWith(HouseStore.GetImageFolder(id), house.Images[0].LocalImage);
            Assert.True(File.Exists(house.Images[0].LocalImage));
            using (HouseEdit form = new HouseEdit())
            {
                form.DataType = dataType;
                form.HouseId = id;
                // The form is filled from the stored copy, and CurrentData is then replaced with
                // an empty HouseData. Everything saved on OK must therefore come from the
                // controls.
                form.BindHouseData(HouseStore.Load(id));
                form.Show();
                form.CurrentData = new HouseData();
                PressOK(form);
            }
            // Comparing the JSON of both objects checks every serialised property at once, so any
            // value the form drops or reformats fails here.
            Assert.Equal(JsonConvert.SerializeObject(house), JsonConvert.SerializeObject(HouseStore.Load(id)));
        }

        [Fact]
        public void ChosenFileThatIsNoImageIsNotAdded()
        {
            string folder = UseDataFolder();
            // A text file with a .jpg name; it must be rejected by content, not by extension.
            string text = Path.Combine(folder, "notes.jpg");
            File.WriteAllText(text, "not a picture");
            string png = Png(folder);
            using (HouseEdit form = new HouseEdit())
            {
                form.Show();
                OpenFileDialog dlg = F<OpenFileDialog>(form, "dlgSelectFile");
                // Writes the private fileNames field of FileDialog so BuilderImages receives these
                // two paths as the chosen files without a dialog opening.
                typeof(FileDialog).GetField("fileNames", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dlg, new[] { text, png });
                List<HouseImage> images = new List<HouseImage>();
                ScrollPanel panel = F<ScrollPanel>(form, "spHouseImage");
                typeof(HouseEdit).GetMethod("BuilderImages", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] {
                    10, images, new List<UI.Controls.ImageControl>(), F<Control>(form, "btnHousePhoto"), panel, true, HouseImageEnum.House });
                // Only the PNG is added, both to the list and as one ImageControl on the panel.
                // The rejected text file listed first does not stop the next file.
                Assert.Equal(png, Assert.Single(images).LocalImage);
                Assert.Single(panel.Controls.OfType<UI.Controls.ImageControl>());
            }
        }

        [Fact]
        public void FloorPlanCaptionReachesTheSofangPost()
        {
            string folder = UseDataFolder();
            // SitePost.NewHouse gives a house to edit. The floor-plan images go into the form's
            // public _houseTypeImageList.
            int id = HouseStore.Save(SitePost.NewHouse());
            using (HouseEdit form = new HouseEdit())
            {
                form.HouseId = id;
                form.BindHouseData(HouseStore.Load(id));
                form.Show();
                typeof(FileDialog).GetField("fileNames", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(F<OpenFileDialog>(form, "dlgSelectFile"), new[] { Png(folder) });
                ScrollPanel panel = F<ScrollPanel>(form, "spHouseTypImage");
                typeof(HouseEdit).GetMethod("BuilderImages", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] {
                    2, form._houseTypeImageList, new List<UI.Controls.ImageControl>(), F<Control>(form, "btnFXTview"), panel, false, HouseImageEnum.Main });
                // The caption is typed into the TextBox inside the newly added ImageControl, and
                // OK must carry it into the stored image.
                panel.Controls.OfType<UI.Controls.ImageControl>().Single().Controls.OfType<TextBox>().Single().Text = "三室两厅";
                PressOK(form);
            }
            // Posting the stored house must succeed, and the last a=savesale request recorded by
            // StandIn must carry the caption in field atc_desc_4.
            Assert.True(SitePost.Post(id, HouseStore.Load(id), 22, "sfagent", null).Single().Success);
            Assert.Equal("三室两厅", StandIn.Find("a=savesale").Last().Field("atc_desc_4"));
        }
    }
}
