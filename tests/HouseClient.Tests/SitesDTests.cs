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
        // Runs the given posts under a window that answers every captcha dialog with code.
        static HousePostStatus Run(int houseId, HouseData house, int siteId, string user, string cityId,
            PostStatus action = PostStatus.发布, Control ui = null)
        {
            return SitePost.Post(houseId, house, siteId, user, cityId, action, ui).Single();
        }

        static void AssertPosted(HousePostStatus status, int houseId, int siteId, string url, string id)
        {
            Assert.True(status.Success, status.Url);
            Assert.Equal(url, status.Url);
            Assert.Equal(id, PostDriver.GetRefId(houseId, siteId));
        }

        static void AssertFields(Record r, params string[] nameValues)
        {
            for (int i = 0; i < nameValues.Length; i += 2)
                Assert.True(nameValues[i + 1] == r.Field(nameValues[i]), nameValues[i] + " = " + r.Field(nameValues[i]));
        }

        [Fact]
        public void BaixingApiPostsAnAdWithUploadedImages()
        {
            HouseData house = SitePost.NewHouse();
            house.Title = "百姓网银海花园三房";
            int id = HouseStore.Save(house);
            AssertPosted(Run(id, house, 19, "bxagent", "beihai"), id, 19, "http://beihai.baixing.com/ershoufang/a302518847.html", "302518847");

            Assert.Equal("bxagent", (string)JObject.Parse(StandIn.Find("/v1/?api=User.getToken").Last().Body)["identity"]);
            Record insert = StandIn.Find("/v1/?api=Ad.insert").Last();
            JObject ad = JObject.Parse(insert.Body);
            Assert.Equal(new[] { house.Title, "南北通透，交通方便", "13800000000", "m2012", "100", "120", "5/18", "银海花园", "北海大道8号", "4", "ershoufang", "beihai" },
                new[] { "title", "content", "contact", "地区", "面积", "价格", "楼层", "小区名", "具体地点", "装修情况", "categoryId", "cityId" }.Select(k => (string)ad[k]));
            Assert.Equal(new[] { "/8c1e5b07.jpg", "/8c1e5b07.jpg" }, ad["images"].Select(t => (string)t));
            Assert.Equal("bx7f3a9c21", insert.Headers["Bapi-User-Token"]);
            using (MD5 md5 = MD5.Create())
                Assert.Equal(string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes("Ad.insert" + insert.Body + "YOUR_APP_SECRET")).Select(b => b.ToString("x2"))),
                    insert.Headers["Bapi-Hash"]);
            List<Record> uploads = StandIn.Find("img.baixing.net/upload");
            Assert.Equal(2, uploads.Count(r => r.Field("token") == "up9d2e" && r.Files.Single().Name == "file"));
        }

        [Fact]
        public void MysupaPostsSaleAndRentWithEstateAndImagesAndDeletes()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);
            AssertPosted(Run(saleId, sale, 20, "mysupa1", "beihai"), saleId, 20, "http://beihai.item.mysupa.com/property/88001.html", "88001");

            Assert.Contains("&username=mysupa1&", StandIn.Find("bbs.mysupa.com/member.php").Last().Url);
            string lookup = StandIn.Find("ajaxComm.getAutoCompleteList.dwr").Last().Body;
            Assert.Contains("httpSessionId=8C1F0A2B3D4E5F60718293A4B5C6D7E8", lookup);
            Assert.Contains("c0-param1=string:" + HttpUtility.UrlEncode("银海花园"), lookup);
            Record sent = StandIn.Find("savePropJournal.do?salesType=S").Last();
            AssertFields(sent, "propJournal.propRelation.estateId", "5501", "areaId", "12", "subAreaId", "1203", "propJournal.propertyName", "银海花园",
                "propJournal.salePrice", "120", "propJournal.buildArea", "100", "propJournal.room", "3", "propJournal.hall", "2",
                "propJournal.title", sale.Title, "propJournal.propJourExt.age", "2008", "propJournal.orientation", "5", "propJournal.decoration", "3");
            Assert.Equal(new[] { "1", "2" }, sent.Form.Where(f => f.Name == "propJournal.tags").Select(f => f.Value));
            Assert.Equal(2, StandIn.Find("ajaxImageUploadFile.do?type=5&numPic=").Count(r => r.Url.EndsWith("journalId=88001") && r.Files.Single().Name == "pic"));
            AssertFields(StandIn.Find("saveImageUpload.do?subType=2&journalId=88001").Last(),
                "coverImage", "http://pic.mysupa.com/upload/201103/9001.jpg", "textValue", "9001:客厅,9002:卧室");

            AssertPosted(Run(rentId, rent, 20, "mysupa1", "beihai"), rentId, 20, "http://beihai.item.mysupa.com/property/88002.html", "88002");
            AssertFields(StandIn.Find("savePropJournal.do?salesType=R").Last(), "propJournal.rentPrice", "2500");

            Assert.True(Run(saleId, sale, 20, "mysupa1", "beihai", PostStatus.删除).Success);
            Assert.Single(StandIn.Find("deletePropJournal.do?salesType=S&status=0&journalId=88001"));
            Assert.Null(PostDriver.GetRefId(saleId, 20));
        }

        [Fact]
        public void WangjingPostsSaleAndRentWithForumSessionCookies()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);
            AssertPosted(Run(saleId, sale, 21, "wjagent", null), saleId, 21, "http://esf.wangjing.cn/sale/view.php?sale_id=777", "777");

            AssertFields(StandIn.Find("bbs.wangjing.cn/member.php?mod=logging&action=login&loginsubmit=yes&loginhash=f3a9c1").Last(), "username", "wjagent");
            Assert.Contains("wj_auth=9f8e7d", StandIn.Find("esf.wangjing.cn/person/edit.php?type=sale").First().Headers["Cookie"]);
            Record sent = StandIn.Find("edit.php?type=sale&action=save").Last();
            AssertFields(sent, "estate", "银海花园", "address", "北海大道8号", "price", "120", "area", "100", "year", "2008", "fitment", "3",
                "room", "3", "hall", "2", "toward", "5", "floor", "5", "floors", "18", "linkman", "张三", "tel", "13800000000", "content", "南北通透，交通方便");
            Assert.Equal(new[] { "picupload[]", "picupload[]" }, sent.Files.Select(f => f.Name));

            AssertPosted(Run(rentId, rent, 21, "wjagent", null), rentId, 21, "http://esf.wangjing.cn/lease/view.php?lease_id=778", "778");
            sent = StandIn.Find("edit.php?type=lease&action=save").Last();
            AssertFields(sent, "price", "2500", "share", null);
        }

        [Fact]
        public void SofangPostsSaleAndRentOnTheCitySubdomainAndDeletes()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);
            AssertPosted(Run(saleId, sale, 22, "sfagent", null), saleId, 22, "http://cz.sofang.com/house/sale-5678.htm", "5678");

            AssertFields(StandIn.Find("www.sofang.com/login.php?action=login").Last(), "pwuser", "sfagent", "pwpwd", "pw");
            Record sent = StandIn.Find("cz.sofang.com/index.php?m=house&q=manage&a=savesale").Last();
            AssertFields(sent, "info[title]", sale.Title, "info[community]", "银海花园", "info[district]", "301", "info[plate]", "3012",
                "info[price]", "120", "info[area]", "100", "info[year]", "2008", "info[bedroom]", "3", "info[hall]", "2", "info[floor]", "5",
                "info[totalfloor]", "18", "info[decoration]", "3", "info[item]", "on", "info[mobile]", "13800000000", "atc_desc_2", "客厅");
            Assert.Equal(new[] { "attachment_2", "attachment_3" }, sent.Files.Select(f => f.Name));

            AssertPosted(Run(rentId, rent, 22, "sfagent", null), rentId, 22, "http://cz.sofang.com/house/hire-5679.htm", "5679");
            AssertFields(StandIn.Find("a=savehire").Last(), "info[price]", "2500", "info[area]", "100", "info[renttype]", "1");

            Assert.True(Run(saleId, sale, 22, "sfagent", null, PostStatus.删除).Success);
            Assert.Contains("cz.sofang.com/index.php?m=house&q=manage&link=sale&a=delete&houses=5678&", StandIn.Find("a=delete").Last().Url);
            Assert.EndsWith("&verify=v7e2c9", StandIn.Find("a=delete").Last().Url);
            Assert.Null(PostDriver.GetRefId(saleId, 22));
        }

        [Fact]
        public void FangtooLogsInWithCaptchaPostsSaleAndRentAndDeletes()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            rent.AreaName = "海景新城";
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);
            int uploads = StandIn.Find("imgs.fangtuwang.com/file/imageupload.htm").Count;
            HousePostStatus[] results = SitePost.WithCaptcha(120, null, ui => new[]
            {
                Run(saleId, sale, 23, "ftagent", null, PostStatus.发布, ui),
                Run(rentId, rent, 23, "ftagent", null, PostStatus.发布, ui),
                Run(saleId, sale, 23, "ftagent", null, PostStatus.删除, ui),
            }, "k8m2");

            Assert.True(results.All(r => r.Success), string.Join(" | ", results.Select(r => r.Url)));
            Assert.Equal("http://beihai.fangtoo.com/es/300123/", results[0].Url);
            Assert.Equal(new[] { "http://beihai.fangtoo.com/cz/400456", "400456" }, new[] { results[1].Url, PostDriver.GetRefId(rentId, 23) });
            Assert.Equal(3, StandIn.Find("user.fangtoo.com/Account/LogOn").Count(r => r.Field("UserName") == "ftagent" && r.Field("ValidateCode") == "k8m2"));
            AssertFields(StandIn.Find("user.fangtoo.com/user/trade_1/save").Last(), "BuildingId", "7701", "Building.BuildingName", "银海花园",
                "Title", sale.Title, "Price", "120", "BuildArea", "100", "BuildYear", "2008", "Room", "3", "Hall", "2", "Floor", "5",
                "TotalFloor", "18", "Decoration", "3", "Toward", "5", "InnerResIds", "581,581", "Pics", "/upload/201103/581.jpg", "innerPicCount", "2");
            Assert.Equal(2, StandIn.Find("imgs.fangtuwang.com/file/imageupload.htm").Skip(uploads).Count(r =>
                r.Field("category") == "th" && r.Headers["User-Agent"] == "Shockwave Flash" && r.Files.Single().Name == "upFile"));
            // The rent estate is not on the site: it is created first.
            AssertFields(StandIn.Find("user.fangtoo.com/user/house/CreateBuilding/").Last(), "BuildingName", "海景新城", "RegionCode", "450503");
            AssertFields(StandIn.Find("user.fangtoo.com/user/lease_1/save").Last(), "BuildingId", "7702", "Price", "2500", "RentType", "1");
            AssertFields(StandIn.Find("user.fangtoo.com/user/tradehouse/Del.htm?cityDomain=beihai").Last(), "ids", "300123", "TargetCustId", "60231");
            Assert.Null(PostDriver.GetRefId(saleId, 23));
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
            }, "k8m2");

            Assert.True(results[0].Success && results[2].Success, results[0].Url + results[2].Url);
            Assert.Contains("no support subtype", results[1].Url);
            Assert.Contains("no support subtype", results[3].Url);
            Assert.False(results[1].Success || results[3].Success);
            Assert.Equal(deletes, StandIn.Find("a=delete").Count + StandIn.Find("/Del.htm").Count);
            Assert.Equal(new[] { "5678", "300123" }, new[] { PostDriver.GetRefId(sofangId, 22), PostDriver.GetRefId(fangtooId, 23) });
        }
    }
}
