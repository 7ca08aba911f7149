using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Windows.Forms;
using HousePost.Model;
using Newtonsoft.Json.Linq;
using Record = SiteStandIn.Record;
using Xunit;

namespace HouseClient.Tests
{
    /// <summary>Sites 19–23 (Baixing API, Mysupa, Wangjing, Sofang, Fangtoo) against their stand-in pages.</summary>
    public class SitesDTests
    {
        // One post, delete or refresh through the driver; gives its single result.
        static HousePostStatus Run(int houseId, HouseData house, int siteId, string user, string cityId,
            PostStatus action = PostStatus.发布, Control ui = null, string password = "pw")
        {
            return SitePost.Post(houseId, house, siteId, user, cityId, action, ui, password).Single();
        }

        // The post succeeded with the site's URL of the id it gave (url: {0} for the id); gives the id.
        static string AssertPosted(HousePostStatus status, int houseId, int siteId, string url)
        {
            string id = PostDriver.GetRefId(houseId, siteId);
            Assert.True(status.Success, status.Url);
            Assert.Equal(string.Format(url, id), status.Url);
            return id;
        }

        static void AssertFields(Record r, params string[] nameValues)
        {
            for (int i = 0; i < nameValues.Length; i += 2)
                Assert.True(nameValues[i + 1] == r.Field(nameValues[i]), nameValues[i] + " = " + r.Field(nameValues[i]));
        }

        [Fact]
        public void BaixingApiPostsSaleAndRentAdsWithUploadedImages()
        {
            HouseData house = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            house.Title = "百姓网银海花园三房";
            int id = HouseStore.Save(house), rentId = HouseStore.Save(rent);
            string adId = AssertPosted(Run(id, house, 19, "bxagent", "beihai"), id, 19, "http://beihai.baixing.com/ershoufang/a{0}.html");

            Assert.Equal("bxagent", (string)JObject.Parse(StandIn.Find("/v1/?api=User.getToken").Last().Body)["identity"]);
            Record insert = StandIn.Find("/v1/?api=Ad.insert").Last();
            JObject ad = JObject.Parse(insert.Body);
            Assert.Equal(new[] { house.Title, "南北通透，交通方便", "13800000000", "m2012", "100", "120", "5/18", "银海花园", "北海大道8号", "4", "ershoufang", "beihai" },
                new[] { "title", "content", "contact", "地区", "面积", "价格", "楼层", "小区名", "具体地点", "装修情况", "categoryId", "cityId" }.Select(k => (string)ad[k]));
            Assert.Equal(new[] { "/8c1e5b07.jpg", "/8c1e5b07.jpg" }, ad["images"].Select(t => (string)t));
            using (MD5 md5 = MD5.Create())
                Assert.Equal(string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes("Ad.insert" + insert.Body + "YOUR_APP_SECRET")).Select(b => b.ToString("x2"))),
                    insert.Headers["Bapi-Hash"]);
            List<Record> uploads = StandIn.Find("img.baixing.net/upload");
            Assert.Equal(2, uploads.Count(r => r.Field("token") == "up9d2e" && r.Files.Single().Name == "file"));

            // A rent ad gets its own id and a link of its category, and sends the price under its category's name.
            Assert.NotEqual(adId, AssertPosted(Run(rentId, rent, 19, "bxagent", "beihai"), rentId, 19, "http://beihai.baixing.com/zhengzu/a{0}.html"));
            Assert.Equal("2500", (string)JObject.Parse(StandIn.Find("/v1/?api=Ad.insert").Last().Body)["租金"]);
        }

        [Fact]
        public void MysupaPostsSaleAndRentWithEstateAndImagesAndDeletes()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            rent.AreaName = "海景新城";
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);
            string journal = AssertPosted(Run(saleId, sale, 20, "mysupa3", "beihai", password: "p&w#1"), saleId, 20, "http://beihai.item.mysupa.com/property/{0}.html");

            // The forum login sends the account's user name and password escaped in its query.
            Assert.Contains("&password=p%26w%231&questionid=0&quickforward=false&username=mysupa3&", StandIn.Find("bbs.mysupa.com/member.php").Last().Url);
            string lookup = StandIn.Find("ajaxComm.getAutoCompleteList.dwr").Last().Body;
            Assert.Contains("c0-param1=string:" + HttpUtility.UrlEncode("银海花园"), lookup);
            Record sent = StandIn.Find("savePropJournal.do?salesType=S").Last();
            AssertFields(sent, "propJournal.propRelation.estateId", "5501", "areaId", "12", "subAreaId", "1203", "propJournal.propertyName", "银海花园",
                "propJournal.salePrice", "120", "propJournal.buildArea", "100", "propJournal.room", "3", "propJournal.hall", "2",
                "propJournal.title", sale.Title, "propJournal.propJourExt.age", "2008", "propJournal.orientation", "5", "propJournal.decoration", "3");
            Assert.Equal(new[] { "1", "2" }, sent.Form.Where(f => f.Name == "propJournal.tags").Select(f => f.Value));
            Assert.Equal(2, StandIn.Find("ajaxImageUploadFile.do?type=5&numPic=").Count(r => r.Url.EndsWith("journalId=" + journal) && r.Files.Single().Name == "pic"));
            AssertFields(StandIn.Find("saveImageUpload.do?subType=2&journalId=" + journal).Last(),
                "coverImage", "http://pic.mysupa.com/upload/201103/9001.jpg", "textValue", "9001:客厅,9002:卧室");

            Assert.NotEqual(journal, AssertPosted(Run(rentId, rent, 20, "mysupa3", "beihai", password: "p&w#1"), rentId, 20, "http://beihai.item.mysupa.com/property/{0}.html"));
            AssertFields(StandIn.Find("savePropJournal.do?salesType=R").Last(), "propJournal.rentPrice", "2500", "propJournal.propRelation.estateId", "5502");

            Assert.True(Run(saleId, sale, 20, "mysupa3", "beihai", PostStatus.删除, password: "p&w#1").Success);
            Assert.Single(StandIn.Find("deletePropJournal.do?salesType=S&status=0&journalId=" + journal));
            Assert.Null(PostDriver.GetRefId(saleId, 20));
        }

        [Fact]
        public void WangjingPostsSaleAndRentWithForumSessionCookies()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);
            string saleRef = AssertPosted(Run(saleId, sale, 21, "wjagent", null), saleId, 21, "http://esf.wangjing.cn/sale/view.php?sale_id={0}");

            AssertFields(StandIn.Find("bbs.wangjing.cn/member.php?mod=logging&action=login&loginsubmit=yes&loginhash=f3a9c1").Last(), "username", "wjagent");
            Assert.Contains("wj_auth=", StandIn.Find("esf.wangjing.cn/person/edit.php?type=sale").Last().Headers["Cookie"]);
            Record sent = StandIn.Find("edit.php?type=sale&action=save").Last();
            AssertFields(sent, "estate", "银海花园", "address", "北海大道8号", "price", "120", "area", "100", "year", "2008", "fitment", "3",
                "room", "3", "hall", "2", "toward", "5", "floor", "5", "floors", "18", "linkman", "张三", "tel", "13800000000", "content", "南北通透，交通方便");
            Assert.Equal(new[] { "picupload[]", "picupload[]" }, sent.Files.Select(f => f.Name));

            Assert.NotEqual(saleRef, AssertPosted(Run(rentId, rent, 21, "wjagent", null), rentId, 21, "http://esf.wangjing.cn/lease/view.php?lease_id={0}"));
            sent = StandIn.Find("edit.php?type=lease&action=save").Last();
            AssertFields(sent, "price", "2500", "share", null);
        }

        // The sale list of sofang.com as the account sees it.
        static string SofangSaleList(string user)
        {
            var site = new HousePostData(Encoding.UTF8, new HttpClient());
            var login = new HousePostWebPage();
            login.AddField(new TextField("pwuser", user));
            login.AddField(new TextField("pwpwd", "pw"));
            string html = null;
            site.PostForm("http://www.sofang.com/login.php?action=login", null, login, null, ref html);
            return site.DownloadString("http://cz.sofang.com/index.php?m=house&q=manage&a=sale");
        }

        [Fact]
        public void SofangPostsTwoSalesAndARentOnTheCitySubdomainAndDeletesOne()
        {
            HouseData sale = SitePost.NewHouse(), sale2 = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            sale2.Title = "海景新城两房出售";
            int saleId = HouseStore.Save(sale), sale2Id = HouseStore.Save(sale2), rentId = HouseStore.Save(rent);
            string first = AssertPosted(Run(saleId, sale, 22, "sfagent2", null), saleId, 22, "http://cz.sofang.com/house/sale-{0}.htm");

            AssertFields(StandIn.Find("www.sofang.com/login.php?action=login").Last(), "pwuser", "sfagent2", "pwpwd", "pw");
            Record sent = StandIn.Find("cz.sofang.com/index.php?m=house&q=manage&a=savesale").Last();
            AssertFields(sent, "info[title]", sale.Title, "info[community]", "银海花园", "info[district]", "301", "info[plate]", "3012",
                "info[price]", "120", "info[area]", "100", "info[year]", "2008", "info[bedroom]", "3", "info[hall]", "2", "info[floor]", "5",
                "info[totalfloor]", "18", "info[decoration]", "3", "info[item]", "on", "info[mobile]", "13800000000", "atc_desc_2", "客厅");
            Assert.Equal(new[] { "attachment_2", "attachment_3" }, sent.Files.Select(f => f.Name));

            string second = AssertPosted(Run(sale2Id, sale2, 22, "sfagent2", null), sale2Id, 22, "http://cz.sofang.com/house/sale-{0}.htm");
            Assert.NotEqual(first, second);
            AssertPosted(Run(rentId, rent, 22, "sfagent2", null), rentId, 22, "http://cz.sofang.com/house/hire-{0}.htm");
            AssertFields(StandIn.Find("a=savehire").Last(), "info[price]", "2500", "info[area]", "100", "info[renttype]", "1");

            Assert.True(Run(saleId, sale, 22, "sfagent2", null, PostStatus.删除).Success);
            Assert.Contains("cz.sofang.com/index.php?m=house&q=manage&link=sale&a=delete&houses=" + first + "&", StandIn.Find("a=delete").Last().Url);
            Assert.EndsWith("&verify=v7e2c9", StandIn.Find("a=delete").Last().Url);
            Assert.Null(PostDriver.GetRefId(saleId, 22));
            string list = SofangSaleList("sfagent2");
            Assert.Contains("sale-" + second + ".htm\">" + sale2.Title, list);
            Assert.DoesNotContain("sale-" + first + ".htm", list);
        }

        [Fact]
        public void APostWithoutATitleIsRefused()
        {
            HouseData house = SitePost.NewHouse();
            house.Title = "";
            int id = HouseStore.Save(house);
            HousePostStatus status = Run(id, house, 22, "sfagent", null);

            Assert.False(status.Success);
            Assert.Equal("请填写标题和价格", status.Url);
            Assert.Null(PostDriver.GetRefId(id, 22));
        }

        [Fact]
        public void FangtooLogsInWithCaptchaPostsSaleAndRentAndDeletes()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            rent.AreaName = "海景新城";
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);
            int uploads = StandIn.Find("imgs.fangtuwang.com/file/imageupload.htm").Count, logons = StandIn.Find("user.fangtoo.com/Account/LogOn").Count;
            var prompts = new List<string>();
            HousePostStatus[] results = SitePost.WithCaptcha(120, prompts, ui => new[]
            {
                Run(saleId, sale, 23, "ftagent", null, PostStatus.发布, ui),
                Run(rentId, rent, 23, "ftagent", null, PostStatus.发布, ui),
                Run(saleId, sale, 23, "ftagent", null, PostStatus.删除, ui),
            }, "0000", SitePost.Shown);

            Assert.True(results.All(r => r.Success), string.Join(" | ", results.Select(r => r.Url)));
            // A wrong code gets the site's refusal and the dialog asks again; the delete and the second post use that session.
            Assert.Equal(new[] { "请输入登录验证码", "[\"验证码错误" }, prompts);
            string saleRef = StandIn.Find("user.fangtoo.com/user/tradehouse/Del.htm?cityDomain=beihai").Last().Field("ids");
            Assert.Equal("http://beihai.fangtoo.com/es/" + saleRef + "/", results[0].Url);
            string rentRef = PostDriver.GetRefId(rentId, 23);
            Assert.Equal("http://beihai.fangtoo.com/cz/" + rentRef, results[1].Url);
            Assert.NotEqual(saleRef, rentRef);
            Assert.Equal(2, StandIn.Find("user.fangtoo.com/Account/LogOn").Skip(logons).Count(r => r.Field("UserName") == "ftagent"));
            AssertFields(StandIn.Find("user.fangtoo.com/user/trade_1/save").Last(), "BuildingId", "7701", "Building.BuildingName", "银海花园",
                "Title", sale.Title, "Price", "120", "BuildArea", "100", "BuildYear", "2008", "Room", "3", "Hall", "2", "Floor", "5",
                "TotalFloor", "18", "Decoration", "3", "Toward", "5", "InnerResIds", "581,581", "Pics", "/upload/201103/581.jpg", "innerPicCount", "2");
            Assert.Equal(2, StandIn.Find("imgs.fangtuwang.com/file/imageupload.htm").Skip(uploads).Count(r =>
                r.Field("category") == "th" && r.Headers["User-Agent"] == "Shockwave Flash" && r.Files.Single().Name == "upFile"));
            // The rent estate is not on the site: it is created first.
            AssertFields(StandIn.Find("user.fangtoo.com/user/house/CreateBuilding/").Last(), "BuildingName", "海景新城", "RegionCode", "450503");
            Assert.NotEqual("0", StandIn.Find("user.fangtoo.com/user/lease_1/save").Last().Field("BuildingId"));
            AssertFields(StandIn.Find("user.fangtoo.com/user/lease_1/save").Last(), "Price", "2500", "RentType", "1");
            AssertFields(StandIn.Find("user.fangtoo.com/user/tradehouse/Del.htm?cityDomain=beihai").Last(), "TargetCustId", "60231");
            Assert.Null(PostDriver.GetRefId(saleId, 23));

            // A listing the site no longer holds is not deleted, and its record stays.
            DbHelper.Insert("INSERT INTO [HousePostTable] ([HouseId],[SiteId],[RefId]) VALUES (@p0,@p1,@p2)", saleId, 23, saleRef);
            Assert.Equal("删除失败", Run(saleId, sale, 23, "ftagent", null, PostStatus.删除).Url);
            Assert.Equal(saleRef, PostDriver.GetRefId(saleId, 23));
        }

        [Theory]
        [InlineData(19, "bxagent", "登录失败，用户名或密码错误")]
        [InlineData(20, "mysupa1", "用户名或密码不正确")]
        [InlineData(21, "wjagent", "登录失败，您还可以尝试 4 次")]
        [InlineData(22, "sfagent", "用户名或密码错误")]
        [InlineData(23, "ftagent", "[\"用户名或密码错误")]
        public void WrongPasswordIsRefusedWithTheSitesText(int siteId, string user, string text)
        {
            HouseData house = SitePost.NewHouse();
            int id = HouseStore.Save(house);
            HousePostStatus status = SitePost.WithCaptcha(60, null,
                ui => SitePost.Post(id, house, siteId, user, "beihai", PostStatus.发布, ui, "WRONGpw").Single(), SitePost.Shown);

            Assert.False(status.Success);
            Assert.Equal("登录失败：" + text, status.Url);
            Assert.Null(PostDriver.GetRefId(id, siteId));
        }

        [Fact]
        public void LoginFailsWhenTheAccountCityIsNotOnTheSite()
        {
            HouseData house = SitePost.NewHouse();
            int id = HouseStore.Save(house);
            HousePostStatus status = Run(id, house, 19, "bxnowhere", "nowhere");

            Assert.False(status.Success);
            Assert.Equal("登录失败：城市查找失败", status.Url);
            Assert.Null(PostDriver.GetRefId(id, 19));
        }

        [Fact]
        public void DeleteOfANonResidentialListingIsRefused()
        {
            HouseData shop = SitePost.NewHouse(), shop2 = SitePost.NewHouse();
            shop.SubType = shop2.SubType = HouseDataSubType.Shop;
            int sofangId = HouseStore.Save(shop), fangtooId = HouseStore.Save(shop2);
            int deletes = StandIn.Find("a=delete").Count + StandIn.Find("/Del.htm").Count;
            HousePostStatus[] results = SitePost.WithCaptcha(120, null, ui => new[]
            {
                Run(sofangId, shop, 22, "sfshop", null, PostStatus.发布, ui),
                Run(sofangId, shop, 22, "sfshop", null, PostStatus.删除, ui),
                Run(fangtooId, shop2, 23, "ftshop", null, PostStatus.发布, ui),
                Run(fangtooId, shop2, 23, "ftshop", null, PostStatus.删除, ui),
            }, SitePost.Shown);

            Assert.True(results[0].Success && results[2].Success, results[0].Url + results[2].Url);
            Assert.Contains("no support subtype", results[1].Url);
            Assert.Contains("no support subtype", results[3].Url);
            Assert.False(results[1].Success || results[3].Success);
            Assert.Equal(deletes, StandIn.Find("a=delete").Count + StandIn.Find("/Del.htm").Count);
            Assert.NotNull(PostDriver.GetRefId(sofangId, 22));
            Assert.NotNull(PostDriver.GetRefId(fangtooId, 23));
        }
    }
}
