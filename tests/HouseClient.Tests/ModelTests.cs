using Xunit;

namespace HouseClient.Tests
{
    public class ModelTests
    {
        [Theory]
        [InlineData("总价：120万元(单价13483元/平方米)", "总价", "120万元(单价13483元/平方米)", 120f)]
        [InlineData("租 金：2,500元/月(押一付三)", "租 金", "2,500元/月(押一付三)", 2500f)]
        [InlineData("建筑面积：89.5平方米", "建筑面积", "89.5平方米", 89.5f)]
        [InlineData("主卧，15㎡，限女", "", "主卧，15㎡，限女", 15f)]
        [InlineData("售价：面议", "售价", "面议", 0f)]
        public void ReadsLabelTexts(string text, string title, string info, float number)
        {
            HouseData data = new HouseData();
            Assert.Equal(title, HouseData.GetTitle(text));
            Assert.Equal(info, HouseData.GetInfo(text));
            Assert.Equal(number, data.GetPrice(info));
            Assert.Equal(number, data.GetAreaSize(info));
        }

        [Fact]
        public void ReadsBuildYear()
        {
            HouseData data = new HouseData();
            Assert.Equal(2005, data.GetHouseYear("建筑年代：2005年"));
            Assert.Equal(0, data.GetHouseYear("建筑年代：暂无资料"));
        }

        [Theory]
        [InlineData("3室2厅1卫", 3, 2, 1, "3室2厅1卫")]
        [InlineData("四室一厅 - 125㎡", 4, 1, 0, "4室1厅")]
        [InlineData("3房2厅1卫1厨2阳台", 3, 2, 1, "3室2厅1卫")]
        [InlineData("十二室两厅", 12, 2, 0, "12室2厅")]
        public void ParsesLayoutText(string text, int rooms, int halls, int toilets, string layout)
        {
            HouseType type = new HouseType(text);
            Assert.Equal(new[] { rooms, halls, toilets }, new[] { type.RoomCount, type.OfficeCount, type.ToiletCount });
            Assert.Equal(layout, type.ToString());
        }

        [Fact]
        public void ParseSouFunReplacesEveryCount()
        {
            HouseType type = new HouseType("3室2厅1卫1厨2阳");
            Assert.Equal(new[] { 1, 2 }, new[] { type.CookroomCount, type.BalconyCount });
            type.ParseSouFun("2室");
            Assert.Equal("2室0厅", type.ToString());
            Assert.Equal(new[] { 0, 0 }, new[] { type.CookroomCount, type.BalconyCount });
        }

        [Theory]
        [InlineData("5/18", 5, 18)]
        [InlineData("第5层(共18层)", 5, 18)]
        [InlineData("第3层（共6层）", 3, 6)]
        [InlineData("--/17层", 0, 17)]
        [InlineData("中层(共18层)", 0, 18)]
        [InlineData("普通住宅　精装修　朝向南　-1/6层", -1, 6)]
        [InlineData("5", 5, 0)]
        [InlineData("主卧　15㎡　朝南", 0, 0)]
        public void ParsesFloorText(string text, int floor, int floors)
        {
            HouseData data = new HouseData();
            data.GetFloor(text);
            Assert.Equal(new[] { floor, floors }, new[] { data.HouseFloor.ProFloor, data.HouseFloor.FloorNum });
            Assert.Equal(floor + "/" + floors, HouseFloor.Create1(text).ToString());
        }

        [Theory]
        [InlineData("押一付三", 3, 1, "押一付三", "付3押1")]
        [InlineData("(付3押1)", 3, 1, "押一付三", "付3押1")]
        [InlineData("押二付半年", 6, 2, "押二付半年", "付6押2")]
        [InlineData("年付不押", 12, 0, "年付不押", "付12押0")]
        [InlineData("面议", 0, 0, "面议", "面议")]
        public void ParsesAndWritesPayment(string text, int pay, int deposit, string tc58, string ganji)
        {
            HousePayment payment = HousePayment.Parse(text);
            Assert.Equal(new[] { pay, deposit }, new[] { payment.PayNum, payment.DepositNum });
            Assert.Equal(tc58, payment.To58String());
            Assert.Equal(ganji, payment.ToGanjiVipString());
        }

        [Theory]
        [InlineData("精装修", "精装", "精")]
        [InlineData("豪华精装", "豪装", "豪")]
        [InlineData("毛坯", "毛坯", "毛")]
        [InlineData("其它", "其它", "其它")]
        [InlineData(null, "", "")]
        public void ShortensFitment(string fitment, string shortText, string ganji)
        {
            HouseData data = new HouseData { FitmentType = fitment };
            Assert.Equal(shortText, data.ShortFitmentType);
            Assert.Equal(ganji, data.ShortGanjiFitmentType);
        }

        [Fact]
        public void DerivesTextsFromStoredFields()
        {
            HouseData data = new HouseData { SubType = HouseDataSubType.Garage, HouseOri = "南北通透", Content = "<p>近&nbsp;地铁</p><div>精装<br/>拎包入住</div>" };
            data.RentData.HouseHave.AddRange(new[] { "空调", "热水器" });
            data.RentData.RentType = RentType.Joint;
            Assert.Equal("车位", data.SubTypeName);
            Assert.Equal("南北", data.ShortHouseOri);
            Assert.Equal("南", new HouseData { HouseOri = "朝南" }.ShortHouseOri);
            Assert.Equal("近 地铁\r\n精装\r\n拎包入住", data.ContentText);
            Assert.Equal("空调,热水器", data.RentData.HouseHaveString);
            Assert.Equal("合租", data.RentData.RentTypeString);
            Assert.Equal("整租", new RentData().RentTypeString);
            data.SubType = HouseDataSubType.其他;
            Assert.Equal("其他", data.SubTypeName);
            data.SubType = HouseDataSubType.Apartment;
            Assert.Equal("别墅", data.SubTypeName);
        }

        [Fact]
        public void SortsCollectedPicturesAndSkipsRepeats()
        {
            HouseData data = new HouseData();
            data.AddPictureByHouseImage(new HouseImage { Image = "http://p/1.jpg" });
            data.AddPictureByHouseImage(new HouseImage { Image = "http://p/1.jpg" });
            data.AddPictureByHouseImage(new HouseImage { Image = "http://p/2.jpg", ImageType = HouseImageEnum.HouseType });
            data.AddPictureByHouseImage(new HouseImage { Image = "http://p/3.jpg", ImageType = HouseImageEnum.XiaoQu });
            data.AddPictureByHouseImage(new HouseImage());
            data.AddPictureByHouseImage(null);
            Assert.Equal(new[] { 1, 1, 1, 3 }, new[] { data.Images.Count, data.HouseTypeImages.Count, data.AreaImages.Count, data.AllImages.Count });
        }

        [Fact]
        public void AliasesShareTheirValue()
        {
            Assert.Equal(HouseDataSubType.HouseForRent, HouseDataSubType.NormalHouse);
            Assert.Equal(0, (int)HouseDataSubType.House);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, new[] { (int)HouseDataSubType.Villa, (int)HouseDataSubType.Store, (int)HouseDataSubType.OfficeRent,
                (int)HouseDataSubType.厂房, (int)HouseDataSubType.Warehouse, (int)HouseDataSubType.Land, (int)HouseDataSubType.Garage });
            Assert.True(HouseDataSubType.其他 > HouseDataSubType.Garage && HouseDataSubType.House_Room != HouseDataSubType.House);
            Assert.Equal(0, (int)HouseDataType.SellData);
            Assert.Equal(HouseDataType.Rent, HouseDataType.RentData);
            Assert.Equal(RentType.All, RentType.JustRent);
            Assert.Equal(RentType.WholeRent, RentType.JustRent);
            Assert.Equal(HouseImageEnum.Main, HouseImageEnum.HouseType);
            Assert.Equal(SpiderType.Rent, SpiderType.租赁采集);
            Assert.Equal(WebSiteType.Rent, WebSiteType.EstateForRent);
        }
    }
}
