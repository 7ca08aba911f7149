/*
 * Unit tests for HouseData's text parsers and for the value types HouseType, HouseFloor and
 * HousePayment, using label texts in the form listing pages show them. Each theory row gives an
 * input, the fields it should parse to and, where there is one, the string it should be written
 * back as.
 */
using Xunit;

namespace HouseClient.Tests
{
    public class ModelTests
    {
        [Theory]
        [InlineData("租 金：2,500元/月(押一付三)", "租 金", "2,500元/月(押一付三)", 2500f)]
        [InlineData("主卧，15㎡，限女", "", "主卧，15㎡，限女", 15f)]
        [InlineData("售价：面议", "售价", "面议", 0f)]
        public void ReadsLabelTexts(string text, string title, string info, float number)
        {
            // GetTitle gives the text before the full-width colon and GetInfo the text after it;
            // with no colon, the title is "" and the info is the whole text. GetPrice and
            // GetAreaSize both take the first number: "2,500元" gives 2500 with the comma ignored,
            // "15㎡" gives 15, and "面议" has none and gives 0.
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
            // A year with no digits, such as "暂无资料", gives 0.
            Assert.Equal(2005, data.GetHouseYear("建筑年代：2005年"));
            Assert.Equal(0, data.GetHouseYear("建筑年代：暂无资料"));
        }

        [Theory]
        [InlineData("3室2厅1卫", 3, 2, 1, "3室2厅1卫")]
        [InlineData("四室一厅 - 125㎡", 4, 1, 0, "4室1厅")]
        [InlineData("十二室两厅", 12, 2, 0, "12室2厅")]
        public void ParsesLayoutText(string text, int rooms, int halls, int toilets, string layout)
        {
            // Counts may be Arabic or Chinese numerals (四, 一, 十二, 两), and trailing text such as "-
            // 125㎡" is ignored. ToString always writes rooms and halls, and writes the toilet
            // count only when it is not zero.
            HouseType type = new HouseType(text);
            Assert.Equal(new[] { rooms, halls, toilets }, new[] { type.RoomCount, type.OfficeCount, type.ToiletCount });
            Assert.Equal(layout, type.ToString());
        }

        [Fact]
        public void ParseSouFunReplacesEveryCount()
        {
            // 厨 and 阳 set the kitchen and balcony counts. ParseSouFun resets every count missing
            // from the new text to 0 rather than keeping the old one.
            HouseType type = new HouseType("3室2厅1卫1厨2阳");
            Assert.Equal(new[] { 1, 2 }, new[] { type.CookroomCount, type.BalconyCount });
            type.ParseSouFun("2室");
            Assert.Equal("2室0厅", type.ToString());
            Assert.Equal(new[] { 0, 0 }, new[] { type.CookroomCount, type.BalconyCount });
        }

        [Theory]
        [InlineData("5/18", 5, 18)]
        [InlineData("第5层(共18层)", 5, 18)]
        [InlineData("--/17层", 0, 17)]
        [InlineData("5", 5, 0)]
        [InlineData("主卧　15㎡　朝南", 0, 0)]
        public void ParsesFloorText(string text, int floor, int floors)
        {
            HouseData data = new HouseData();
            // Accepted forms are "a/b", "第a层(共b层)", "--/b" (unknown floor, 0) and a lone number as
            // the floor. Text with no floor pattern gives 0/0 even though it contains 15. Create1
            // parses the same way and prints "floor/floors".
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
            // Parse reads the Chinese form and the compact "(付3押1)"; 半年 means 6 and 年 means 12 pay
            // months, and 不押 means deposit 0. To58String writes the Chinese form and
            // ToGanjiVipString writes 付N押M. Text it cannot parse, "面议", is returned verbatim by
            // both.
            HousePayment payment = HousePayment.Parse(text);
            Assert.Equal(new[] { pay, deposit }, new[] { payment.PayNum, payment.DepositNum });
            Assert.Equal(tc58, payment.To58String());
            Assert.Equal(ganji, payment.ToGanjiVipString());
        }

        [Theory]
        [InlineData("精装修", "精装", "精")]
        [InlineData("毛坯", "毛坯", "毛")]
        [InlineData("其它", "其它", "其它")]
        [InlineData(null, "", "")]
        public void ShortensFitment(string fitment, string shortText, string ganji)
        {
            // 精装修 shortens to 精装 and 精, while 毛坯 stays whole and becomes 毛. Unknown text is kept
            // as it is, and null gives empty strings.
            HouseData data = new HouseData { FitmentType = fitment };
            Assert.Equal(shortText, data.ShortFitmentType);
            Assert.Equal(ganji, data.ShortGanjiFitmentType);
        }

        [Fact]
        public void SortsCollectedPicturesAndSkipsRepeats()
        {
            HouseData data = new HouseData();
            // A repeated URL, an image without a URL and null are all skipped. Images are routed
            // by ImageType, with the default type going to Images, and AllImages holds all three.
            data.AddPictureByHouseImage(new HouseImage { Image = "http://p/1.jpg" });
            data.AddPictureByHouseImage(new HouseImage { Image = "http://p/1.jpg" });
            data.AddPictureByHouseImage(new HouseImage { Image = "http://p/2.jpg", ImageType = HouseImageEnum.HouseType });
            data.AddPictureByHouseImage(new HouseImage { Image = "http://p/3.jpg", ImageType = HouseImageEnum.XiaoQu });
            data.AddPictureByHouseImage(new HouseImage());
            data.AddPictureByHouseImage(null);
            Assert.Equal(new[] { 1, 1, 1, 3 }, new[] { data.Images.Count, data.HouseTypeImages.Count, data.AreaImages.Count, data.AllImages.Count });
        }
    }
}
