/*
 * Each test saves houses with HouseStore, posts them with SitePost.Post to site ids 13 to 18, and
 * then checks two things: the HousePostStatus it gets back and the requests StandIn recorded for
 * that site's pages. A post counts as successful when status.Url holds the listing link and
 * PostDriver.GetRefId returns the site's id for that house and site. A refusal counts as correct
 * when status.Url carries the site's own text and no id is stored. Sites that ask for a code run
 * inside SitePost.WithCaptcha, which passes one ui control to every Post call made in it. Recorded
 * requests are read with Find(...).Last(), or by skipping a count taken before the run, so that
 * requests from earlier posts are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HousePost.Model;
using Xunit;

namespace HouseClient.Tests
{
    /// <summary>LFangPost, TibooPost, Yes115Post, SinaSylerioFreePost, LongCityPost (and Fc0916Post's refusals) through the driver.</summary>
    public class SitesCTests
    {
        /// <summary>
        /// Passes status.Url as the failure message, so a refused post shows the site's text
        /// instead of a bare false. The stored ref id must equal the number that also appears in
        /// the listing URL.
        /// </summary>
        static void AssertPosted(HousePostStatus status, string url, string id, int houseId, int siteId)
        {
            Assert.True(status.Success, status.Url);
            Assert.Equal(url, status.Url);
            Assert.Equal(id, PostDriver.GetRefId(houseId, siteId));
        }

        /// <summary>
        /// Returns the named fields in the order given, so one Assert.Equal can compare a whole
        /// expected row. A field the request did not send comes back as Record.Field returns it,
        /// and the LFang rent check expects null for esfPrice.
        /// </summary>
        static string[] Fields(SiteStandIn.Record r, params string[] names) => names.Select(r.Field).ToArray();

        [Fact]
        public void LFangPostsSaleAndRent()
        {
            // NewHouse() builds a sale and NewHouse(false) a rent. Both share the same estate and
            // size values, but the sale sends a price of 120 and the rent 2500.
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);
            // Site 13 takes no city id. The listing id 30001 is both the tail of the URL and the
            // stored ref id.
            AssertPosted(SitePost.Post(saleId, sale, 13, "lfagent", null).Single(), "http://esf.lfang.com/sale/30001.html", "30001", saleId, 13);

            Assert.Equal("lfagent", StandIn.Find("esf.manage.lfang.com/login.php").Last().Field("userName"));
            Assert.Equal("upImgFile", StandIn.Find("esf.manage.lfang.com/uploadImgAuto.php").Last().Files.Single().Name);
            // snImgListStr holds one entry per photo, separated by ';'. Each entry has four
            // '|'-separated parts, and both entries carry the same upload id 7001 and path.
            Assert.Equal(new[] { "银海花园三房出售", "120", "100", "银海花园小区", "3", "5", "18", "1|7001|客厅|/upimg/2013/7001.jpg;1|7001|卧室|/upimg/2013/7001.jpg" },
                Fields(StandIn.Find("esf.manage.lfang.com/interface.php").Last(), "esfHouseTitle", "esfPrice", "esfBuildArea", "esfCellName",
                    "esfRoom", "esfFloor", "esfTotalFloor", "snImgListStr"));

            // The rent listing still gets a /sale/ URL on this site, with the next id, 30002.
            AssertPosted(SitePost.Post(rentId, rent, 13, "lfagent", null).Single(), "http://esf.lfang.com/sale/30002.html", "30002", rentId, 13);
            // The rent is sent as esfHirePrice plus a share flag of 0, and esfPrice is expected to
            // be missing.
            Assert.Equal(new[] { "2500", "100", "0", null }, Fields(StandIn.Find("esf.manage.lfang.com/interface.php").Last(),
                "esfHirePrice", "esfHireArea", "esfShareHire", "esfPrice"));
        }

        [Fact]
        public void TibooPostsSaleAndRent()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);
            // Site 14 returns a view.php link whose id query parameter is the stored ref id.
            AssertPosted(SitePost.Post(saleId, sale, 14, "tbagent", null).Single(), "http://www.tiboo.cn/tiboo/view.php?id=8801", "8801", saleId, 14);

            Assert.Equal("tbagent", StandIn.Find("www.tiboo.cn/login.php").Last().Field("pwuser"));
            // The upload path carries uid=55, the same number that prefixes the photo paths in the
            // post below.
            Assert.Equal("Filedata", StandIn.Find("tiboo/userdo.php?f=swfupload&uid=55&photoid=0&aid=2").Last().Files.Single().Name);
            // A sale goes to t_id=1 with m_type 1. The photo field lists each path followed by two
            // empty slots, with every slot closed by a comma.
            Assert.Equal(new[] { "1", "银海花园三房出售", "银海花园", "77", "3", "100", "120", "5", "18", "photo/1305/55_1.jpg,,photo/1305/55_2.jpg,," },
                Fields(StandIn.Find("tiboo/post.php?action=add&t_id=1").Last(), "m_type", "m_title", "m_xiaoqu", "m_comm", "m_shi", "m_mianji",
                    "m_price", "m_louceng", "m_zonglouceng", "photo"));

            AssertPosted(SitePost.Post(rentId, rent, 14, "tbagent", null).Single(), "http://www.tiboo.cn/tiboo/view.php?id=8802", "8802", rentId, 14);
            // A rent goes to t_id=2 with m_type 2, and m_czfs is added alongside the rent price.
            Assert.Equal(new[] { "2", "1", "2500" }, Fields(StandIn.Find("tiboo/post.php?action=add&t_id=2").Last(), "m_type", "m_czfs", "m_price"));
        }

        [Fact]
        public void Yes115PostsRefreshesAndDeletes()
        {
            // A second sale with a different title lets the test delete one sale and then refresh
            // the other, which shows that the delete removed only its own item.
            HouseData sale = SitePost.NewHouse(), other = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            other.Title = "银海花园两房出售";
            int saleId = HouseStore.Save(sale), otherId = HouseStore.Save(other), rentId = HouseStore.Save(rent);
            // The city id "bh" becomes the subdomain of every URL on this site.
            AssertPosted(SitePost.Post(saleId, sale, 15, "bhagent", "bh").Single(), "http://bh.yes515.com/esf/esf_60001.html", "60001", saleId, 15);

            SiteStandIn.Record upload = StandIn.Find("bh.yes515.com/duoupimg.html").Last();
            Assert.Equal(("myfile", "Shockwave Flash"), (upload.Files.Single().Name, upload.Headers["User-Agent"]));
            // imgs lists the photos as index:path pairs, each followed by a comma, starting at
            // index 0.
            Assert.Equal(new[] { "银海花园三房出售", "45050101", "银海花园", "5", "18", "100", "120", "3", "0:/2013/0124/8a7e7004.jpg,1:/2013/0124/8a7e7004.jpg," },
                Fields(StandIn.Find("bh.yes515.com/member/brokermember/saveesf.html").Last(), "esf.title", "esf.areaId", "esf.xqName",
                    "esf.floor", "esf.totalFloor", "esf.area", "esf.price", "esf.room", "imgs"));

            AssertPosted(SitePost.Post(otherId, other, 15, "bhagent", "bh").Single(), "http://bh.yes515.com/esf/esf_60002.html", "60002", otherId, 15);
            // A rent goes to the zf pages and savezf.html, and receives the next id, 60003.
            AssertPosted(SitePost.Post(rentId, rent, 15, "bhagent", "bh").Single(), "http://bh.yes515.com/zf/zf_60003.html", "60003", rentId, 15);
            Assert.Equal(new[] { "2500", "1" }, Fields(StandIn.Find("bh.yes515.com/member/brokermember/savezf.html").Last(), "zf.price", "zf.rentType"));

            // A PostStatus.刷新 call returns no link. Its Url holds the site's message instead.
            Assert.Equal("刷新成功", SitePost.Post(rentId, rent, 15, "bhagent", "bh", PostStatus.刷新).Single().Url);
            HousePostStatus deleted = SitePost.Post(saleId, sale, 15, "bhagent", "bh", PostStatus.删除).Single();
            Assert.True(deleted.Success && deleted.Url == "删除成功", deleted.Url);
            // The delete searches the sale manage list by the house title and removes id 60001.
            // Single() also proves the search ran exactly once.
            Assert.Equal(sale.Title, StandIn.Find("mamagersale?rsType=1&sortType=esf&ifGrounding=&del=60001").Single().Field("searchContent"));
            // A successful delete clears the stored ref id, so a later post would start fresh.
            Assert.Null(PostDriver.GetRefId(saleId, 15));
            // The other sale stays in the list: its refresh finds it there.
            Assert.Equal("刷新成功", SitePost.Post(otherId, other, 15, "bhagent", "bh", PostStatus.刷新).Single().Url);
            // The rent's refresh was made against the managerent list with pt=60003.
            Assert.NotEmpty(StandIn.Find("managerent?rsType=2&sortType=esf&ifGrounding=&pt=60003"));
        }

        [Fact]
        public void SinaPostsAfterCaptchaAndItsDeleteAndRefreshEnd()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            // before counts the records that already exist, so Skip(before) looks only at requests
            // made by this test.
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent), before = StandIn.Records().Count;
            // All four calls share one ui. The list keeps their order: sale post, rent post,
            // PostStatus.删除, then PostStatus.刷新.
            List<HousePostStatus> results = SitePost.WithCaptcha(300, null, ui => new[]
            {
                SitePost.Post(saleId, sale, 16, "sinaagent2", null, PostStatus.发布, ui).Single(),
                SitePost.Post(rentId, rent, 16, "sinaagent2", null, PostStatus.发布, ui).Single(),
                SitePost.Post(saleId, sale, 16, "sinaagent2", null, PostStatus.删除, ui).Single(),
                SitePost.Post(saleId, sale, 16, "sinaagent2", null, PostStatus.刷新, ui).Single(),
            }.ToList(), SitePost.Shown);

            AssertPosted(results[0], "http://bh.eju.com/view/778899", "778899", saleId, 16);
            AssertPosted(results[1], "http://bh.eju.com/view/778900", "778900", rentId, 16);
            // The login sends, as authcode, the code StandIn issued last, meaning the one entered
            // through the dialog.
            Assert.Equal(StandIn.Start().Rules.LastCaptcha, StandIn.Find("j.esf.sina.com.cn/login/dologin").Last().Field("authcode"));
            // The sale and the rent save to the same URL, so they are told apart by order:
            // saves[0] is the sale and saves[1] the rent.
            List<SiteStandIn.Record> saves = StandIn.Records().Skip(before).Where(r => r.Url.Contains("j.esf.sina.com.cn/housereal/save?pro=1")).ToList();
            Assert.Equal(new[] { "1", "银海花园三房出售", "银海花园小区", "3301", "3", "100", "5", "18", "120" },
                Fields(saves[0], "tradetype", "title", "communityname", "communityid", "room", "buildarea", "floor", "totalfloor", "price"));
            Assert.Equal(new[] { "2", "1", "2500" }, Fields(saves[1], "tradetype", "renttype", "price"));
            SiteStandIn.Record photo = StandIn.Find("housereal/uploadimg?client_citycode=bh&pictype=sn").Last();
            Assert.Equal(("Filedata", "5566", "bh"), (photo.Files.Single().Name, photo.Field("uid"), photo.Field("fromtype")));
            // The first savepic after before carries the cover marker "0|sn", picture id 9001 and
            // md5 e1f2, each as a single form field.
            Assert.Equal(new[] { "0|sn", "9001", "e1f2" }, Fields(StandIn.Records().Skip(before).First(r => r.Url.Contains("housereal/savepic")), "pixcover", "pixdata_sn[picid][]", "pixdata_sn[picmd5][]"));
            // The site's delete always fails and its refresh never ends the item: the driver still finishes both.
            Assert.Equal(new[] { "请确认网络连接是否正确，并且检查服务是否打开", "网站没有返回结果" }, results.Skip(2).Select(r => r.Url));
            // Because the delete failed, the sale's ref id 778899 is still stored.
            Assert.Equal("778899", PostDriver.GetRefId(saleId, 16));
        }

        [Fact]
        public void LongCityPostsAfterWrongAndRightCaptchas()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);
            // "bad" is entered as the first code. The asserts below show that it reaches
            // verifycheck but never dologin, and that both posts still succeed.
            HousePostStatus[] results = SitePost.WithCaptcha(300, null, ui => new[]
            {
                SitePost.Post(saleId, sale, 18, "lcagent", null, PostStatus.发布, ui).Single(),
                SitePost.Post(rentId, rent, 18, "lcagent", null, PostStatus.发布, ui).Single(),
            }, "bad", SitePost.Shown);

            AssertPosted(results[0], "http://fdc.longcity.net/sale/5501.html", "5501", saleId, 18);
            AssertPosted(results[1], "http://fdc.longcity.net/rent/5502.html", "5502", rentId, 18);
            // The wrong code is refused by the site's check and never posted.
            Assert.NotEmpty(StandIn.Find("fdc.longcity.net/verifycheck/?bad"));
            // Every dologin request, including any retry, carries the account name.
            Assert.All(StandIn.Find("fdc.longcity.net/dologin"), r => Assert.Equal("lcagent", r.Field("username")));
            SiteStandIn.Record sent = StandIn.Find("fdc.longcity.net/account/broker/fyadd/esf/save/").Last();
            // This site takes the room layout as one text field, fy_hx, and the finish as text in
            // fy_zx, rather than as counts or codes.
            Assert.Equal(new[] { "银海花园三房出售", "银海花园", "北海大道8号", "三室二厅", "100", "5", "18", "高档装修", "120" },
                Fields(sent, "fy_title", "fy_xq", "fy_dz", "fy_hx", "fy_mj", "fy_lc", "fy_zlc", "fy_zx", "fy_jg"));
            // fy_pic is repeated once per photo, and both copies carry the same uploaded path.
            Assert.Equal(2, sent.Form.Count(f => f.Name == "fy_pic" && f.Value == "/upfile/2013/lc01.jpg"));
            Assert.Equal("file", StandIn.Find("fdc.longcity.net/account/broker/upfile/?type=esf").Last().Files.Single().Name);
            SiteStandIn.Record rentSent = StandIn.Find("fdc.longcity.net/account/broker/fyadd/zf/save/").Last();
            // The rent save sends the captcha again in verify, and it must equal the last code
            // StandIn issued.
            Assert.Equal(("2500", StandIn.Start().Rules.LastCaptcha), (rentSent.Field("fy_jg"), rentSent.Field("verify")));
        }

        [Fact]
        public void RefusedPostGivesSiteMessage()
        {
            // There are three refusal triggers: a shop subtype, a rent, and an empty title.
            HouseData shop = SitePost.NewHouse(), rent = SitePost.NewHouse(false), untitled = SitePost.NewHouse();
            shop.SubType = HouseDataSubType.Shop;
            untitled.Title = "";
            // Only the shop is saved. Every case posts under that same houseId with its own
            // HouseData, so the final check covers every site for that one id.
            int houseId = HouseStore.Save(shop);
            // Sites 13 and 15 appear twice, once with the shop and once untitled, so each refusal
            // reason is checked separately. Site 17 is tried only with the rent.
            var cases = new (int site, string user, HouseData house, string city, string message)[]
            {
                (13, "lfagent", shop, null, "您的账号没有发布商铺的权限"),
                (13, "lfagent", untitled, null, "请填写房源标题"),
                (14, "tbagent", shop, null, "您的会员级别不能发布商铺信息"),
                (15, "bhagent", shop, "bh", "您的商铺房源发布数量已满，请升级会员"),
                (15, "bhagent", untitled, "bh", "添加失败"),
                (16, "sinaagent", shop, null, "抱歉！您目前所在城市尚未开通，二手房相关功能暂时不能使用!"),
                (17, "fcagent", rent, null, "请登录[0916fc.com] 请完善您的个人信息"),
                (18, "lcagent", untitled, null, "请填写房源标题和价格"),
            };
            // All the cases run under one WithCaptcha, so sites that need a code share the dialog.
            List<HousePostStatus> results = SitePost.WithCaptcha(300, null, ui =>
                cases.Select(c => SitePost.Post(houseId, c.house, c.site, c.user, c.city, PostStatus.发布, ui).Single()).ToList(), SitePost.Shown);

            // The site's refusal text is returned in Url unchanged, with no prefix.
            Assert.Equal(cases.Select(c => c.message), results.Select(r => r.Url));
            Assert.All(results, r => Assert.False(r.Success));
            Assert.All(cases, c => Assert.Null(PostDriver.GetRefId(houseId, c.site)));
        }

        [Fact]
        public void WrongPasswordIsRefusedWithTheSitesText()
        {
            HouseData house = SitePost.NewHouse();
            int houseId = HouseStore.Save(house);
            var cases = new (int site, string user, string city, string message)[]
            {
                (13, "lfagent", null, "用户名或密码错误"),
                (14, "tbagent", null, "用户名或密码错误，您还可以尝试4次"),
                (15, "bhagent", "bh", "用户名或密码错误"),
                (16, "sinaagent", null, "用户名或密码错误"),
                (17, "fcagent", null, "用户名或密码错误"),
                (18, "lcagent", null, "用户名或密码错误"),
            };
            // The extra "WRONGpw" argument is used as the account password for every post.
            List<HousePostStatus> results = SitePost.WithCaptcha(120, null, ui =>
                cases.Select(c => SitePost.Post(houseId, house, c.site, c.user, c.city, PostStatus.发布, ui, "WRONGpw").Single()).ToList(), SitePost.Shown);

            // A failed login is reported as "登录失败：" followed by the site's text. The colon is
            // full-width.
            Assert.Equal(cases.Select(c => "登录失败：" + c.message), results.Select(r => r.Url));
            Assert.All(cases, c => Assert.Null(PostDriver.GetRefId(houseId, c.site)));
        }
    }
}
