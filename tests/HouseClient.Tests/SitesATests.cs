/*
 * Drives posting sites 1 to 6 end to end through SitePost.Post, then checks three things: the
 * returned HousePostStatus, the reference id PostDriver keeps per house and site, and the fields
 * and files StandIn recorded for each request. Every test first saves its houses with
 * HouseStore.Save, because the id returned there is the key PostDriver.GetRefId is later asked
 * with. Actions that may meet a captcha run inside SitePost.WithCaptcha, which answers the dialog
 * with the given codes and can collect its prompts. A refusal comes back with Success false and
 * the site's message in status.Url instead of a link.
 */
using System.Collections.Generic;
using System.Linq;
using HousePost.Model;
using Record = SiteStandIn.Record;
using Xunit;

namespace HouseClient.Tests
{
    /// <summary>Sites 1–6 (ChinaHouse, FuFangWang, FzFangke, LetFind, Nhaidu, YinSha) against their stand-in pages.</summary>
    public class SitesATests
    {
        /// <summary>
        /// Wraps one post in SitePost.WithCaptcha so the ui callback reaches the captcha dialog.
        /// prompts may be null when the test ignores them. codes are the answers in turn, and
        /// SitePost.Shown is passed wherever the test expects the code to be accepted.
        /// </summary>
        static List<HousePostStatus> PostWithCaptcha(int houseId, HouseData house, int siteId, string user, PostStatus action,
            List<string> prompts, params string[] codes)
        {
            // The whole list is returned, so callers apply Single() themselves.
            return SitePost.WithCaptcha(90, prompts, ui => SitePost.Post(houseId, house, siteId, user, null, action, ui), codes);
        }

        /// <summary>
        /// Posts with no captcha ui and a null city id. Single() also asserts that one house on one
        /// site yields exactly one status.
        /// </summary>
        static HousePostStatus Run(int houseId, HouseData house, int siteId, string user, PostStatus action = PostStatus.发布)
        {
            return SitePost.Post(houseId, house, siteId, user, null, action).Single();
        }

        /// <summary>
        /// status.Url is the failure message, so a refusal shows the site's text in the test
        /// output. The last check ties the stored reference to the id the site issued, for example
        /// "8801" for the first sale on site 1.
        /// </summary>
        static void AssertPosted(HousePostStatus status, int houseId, int siteId, string url, string id)
        {
            Assert.True(status.Success, status.Url);
            Assert.Equal(url, status.Url);
            Assert.Equal(id, PostDriver.GetRefId(houseId, siteId));
        }

        // Refresh, then delete: both succeed and the delete drops the record.
        static void AssertRefreshAndDelete(System.Func<PostStatus, HousePostStatus> run, int houseId, int siteId, string deleted)
        {
            // The order is required: the refresh needs the stored record, and the delete removes
            // it, after which GetRefId returns null.
            HousePostStatus refreshed = run(PostStatus.刷新), removed = run(PostStatus.删除);
            Assert.True(refreshed.Success && removed.Success, refreshed.Url + removed.Url);
            // The refresh text is the same on every site, while the delete text is passed in as
            // deleted.
            Assert.Equal(new[] { "刷新成功", deleted }, new[] { refreshed.Url, removed.Url });
            Assert.Null(PostDriver.GetRefId(houseId, siteId));
        }

        /// <summary>
        /// Reads nameValues two at a time: names at even indices, expected values at odd ones. On
        /// failure the message shows the name and the actual value, for example "price = 2400".
        /// </summary>
        static void AssertFields(Record r, params string[] nameValues)
        {
            for (int i = 0; i < nameValues.Length; i += 2)
                Assert.True(nameValues[i + 1] == r.Field(nameValues[i]), nameValues[i] + " = " + r.Field(nameValues[i]));
        }

        [Fact]
        public void ChinaHousePostsSaleAndRent()
        {
            // NewHouse() gives a sale and NewHouse(false) a rent, as the sale price 120 and rent
            // price 2500 asserted below show.
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);

            AssertPosted(Run(saleId, sale, 1, "fzagent"), saleId, 1, "http://fz.china-house.com/sale/8801.html", "8801");
            // Filtering on POST picks the login submission rather than any other recorded request
            // to the login address.
            Assert.Equal("fzagent", StandIn.Find("china-house.com/bbs/logging.php").Last(r => r.Method == "POST").Field("username"));
            Record sent = StandIn.Find("member.code.php?do=form&step=&cn=sale").Last();
            AssertFields(sent, "eeid", "301", "estate", "银海花园", "price", "120", "area", "100", "room", "3", "floor", "5", "floors", "18");
            // The first photo goes under imgurl and every later one under imgs[], in upload order.
            Assert.Equal(new[] { "imgurl:photo1.jpg", "imgs[]:photo2.jpg" }, sent.Files.Select(f => f.Name + ":" + f.FileName));

            AssertPosted(Run(rentId, rent, 1, "fzagent"), rentId, 1, "http://fz.china-house.com/rent/8802.html", "8802");
            AssertFields(StandIn.Find("member.code.php?do=form&step=&cn=rent").Last(), "price", "2500", "unit", "m", "area", "100", "lease", "2");
        }

        [Fact]
        public void FuFangWangPostsSaleAndRent()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);

            AssertPosted(Run(saleId, sale, 2, "ffwagent"), saleId, 2, "http://2s.ffw.com.cn/591/2/5566.html", "5566");
            Assert.Equal("ffwagent", StandIn.Find("ffw.com.cn/passport/login.php").Last(r => r.Method == "POST").Field("account"));
            // The expected values are the sale's title, estate, price, area, room and floors, plus
            // site-specific codes, compared exactly as logged.
            AssertFields(StandIn.Find("2s.ffw.com.cn/member.php?do=house&job=save&cat=2").Last(), "f1", "银海花园三房出售", "f66", "1201",
                "f10", "银海花园", "f12", "31", "f27", "120", "f21", "100", "f14", "3", "f18", "5", "f19", "18", "iup1", "7001|7001");
            // Each photo upload to the job=upp step sends its file under the field up1[].
            Assert.Equal("up1[]", StandIn.Find("job=upp&fid=1").Last().Files.Single().Name);

            AssertPosted(Run(rentId, rent, 2, "ffwagent"), rentId, 2, "http://2s.ffw.com.cn/591/1/5567.html", "5567");
            AssertFields(StandIn.Find("2s.ffw.com.cn/member.php?do=house&job=save&cat=1").Last(), "f27", "2500", "f30", "元/月", "f31", "1",
                "f33", "1", "f34", "0");
        }

        [Fact]
        public void FzFangkeGivesTwoHousesTwoIdsAndDeletesTheRightOne()
        {
            // The second sale differs only in Title, so the site must treat it as a separate
            // listing. Ids 3301, 3302 and 3303 are issued in posting order.
            HouseData sale = SitePost.NewHouse(), other = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            other.Title = "银海花园两房出售";
            int saleId = HouseStore.Save(sale), otherId = HouseStore.Save(other), rentId = HouseStore.Save(rent);

            AssertPosted(Run(saleId, sale, 3, "fkagent"), saleId, 3, "http://zs.fangke.cc/sale/zs-3301.html", "3301");
            Assert.Equal("fkagent", StandIn.Find("passport.fangke.cc/dologin.php").Last().Field("username"));
            Record sent = StandIn.Find("zs.fangke.cc/member/houseSale.php?action=save").Last();
            AssertFields(sent, "house_title", "银海花园三房出售", "borough_id", "2301", "borough_name", "银海花园", "house_price", "120",
                "house_totalarea", "100", "house_room", "3", "house_floor", "5", "house_topfloor", "18", "house_picture_url[]", "http://img.fangke.cc/house/p1.jpg");
            // Both uploads must carry their file under the field name uploadfile.
            Assert.Equal(2, StandIn.Find("zs.fangke.cc/upload.php").Count(r => r.Files.Single().Name == "uploadfile"));

            AssertPosted(Run(otherId, other, 3, "fkagent"), otherId, 3, "http://zs.fangke.cc/sale/zs-3302.html", "3302");
            AssertPosted(Run(rentId, rent, 3, "fkagent"), rentId, 3, "http://zs.fangke.cc/rent/zs-3303.html", "3303");
            AssertFields(StandIn.Find("zs.fangke.cc/member/houseRent.php?action=save").Last(), "house_price", "2500", "rent_type", "整租",
                "price_cond", "房东实收", "pay_type", "面议");

            // Deleting the first sale sends ids[] = 3301, its own id and not 3302. The later
            // refresh of the second sale proves that listing was left alone.
            Assert.Equal("下架成功", Run(saleId, sale, 3, "fkagent", PostStatus.删除).Url);
            Assert.Equal("3301", StandIn.Find("manageSale.php?action=notSell").Last().Field("ids[]"));
            Assert.Equal("刷新成功", Run(otherId, other, 3, "fkagent", PostStatus.刷新).Url);
        }

        [Fact]
        public void LetFindPostsRefreshesAndDeletesWithCaptcha()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);

            // Site 4 asks for a captcha on every action, including the refresh and delete at the
            // end of this test.
            HousePostStatus status = PostWithCaptcha(saleId, sale, 4, "lfagent", PostStatus.发布, null, SitePost.Shown).Single();
            AssertPosted(status, saleId, 4, "http://www.letfind.com.cn/house/591/5501.html", "5501");
            Assert.Equal("lfagent", StandIn.Find("user.letfind.com.cn/login.asp").Last(r => r.Method == "POST").Field("Account"));
            AssertFields(StandIn.Find("my.letfind.com.cn/house/save.asp?act=add&ty=3").Last(), "Title", "银海花园三房出售", "Build", "银海花园",
                "BuildID", "4401", "Price", "120", "BuildArea", "100", "Room", "3", "Floor", "5", "Floors", "18", "Image", "/UploadFiles/House/201001/p1.jpg");
            Record upload = StandIn.Find("upload.letfind.com.cn/extend/upload.asp").Last();
            // The upload presents itself with a Shockwave Flash User-Agent and sends its single
            // file as Filedata.
            Assert.Equal(new[] { "Shockwave Flash", "Filedata" }, new[] { upload.Headers["User-Agent"], upload.Files.Single().Name });

            status = PostWithCaptcha(rentId, rent, 4, "lfagent", PostStatus.发布, null, SitePost.Shown).Single();
            AssertPosted(status, rentId, 4, "http://www.letfind.com.cn/house/591/5502.html", "5502");
            AssertFields(StandIn.Find("my.letfind.com.cn/house/save.asp?act=add&ty=1").Last(), "Price", "2500", "RentType", "1", "PayType", "面议");

            AssertRefreshAndDelete(a => PostWithCaptcha(rentId, rent, 4, "lfagent", a, null, SitePost.Shown).Single(), rentId, 4, "删除成功");
        }

        [Fact]
        public void NhaiduAsksAgainOnAWrongCaptchaThenPosts()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            // DepositNum 1 is what the rent form must show as deposit "1".
            rent.RentData.Payment.DepositNum = 1;
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);

            var prompts = new List<string>();
            // The first code is rejected, so the dialog is shown twice: the login prompt, then the
            // site's wrong-code text. SitePost.Shown then logs in.
            HousePostStatus status = PostWithCaptcha(saleId, sale, 5, "nhagent", PostStatus.发布, prompts, "K7Q2", SitePost.Shown).Single();
            Assert.Equal(new[] { "请输入登录验证码", "验证码输入错误，请重新填写" }, prompts);
            Assert.True(status.Success, status.Url);
            Assert.Equal("http://house.nhaidu.com/?action-viewnews-itemid-6601", status.Url);
            Assert.Equal("6601", PostDriver.GetRefId(saleId, 5));
            Assert.Equal("nhagent", StandIn.Find("house.nhaidu.com/do.php?action=login").Last().Field("username"));
            Record sent = StandIn.Find("house.nhaidu.com/cp.php?ac=house&op=save&type=sale").Last();
            AssertFields(sent, "subject", "银海花园三房出售", "price", "120", "price_range", "100-130万", "area", "100", "area_range", "70-100㎡",
                "estate", "银海花园", "room", "3", "floor", "5", "floors", "18", "picid", "501");
            // The message is the description followed by one image tag per photo. Both tags point
            // at attachment 501, the picid the upload returned.
            Assert.Equal("<p>南北通透，交通方便</p><br /><img src='http://house.nhaidu.com/attachments/501.jpg' /><br /><img src='http://house.nhaidu.com/attachments/501.jpg' />",
                sent.Field("message"));
            Assert.Equal("localfile", StandIn.Find("house.nhaidu.com/batch.upload.php").Last().Files.Single().Name);

            status = PostWithCaptcha(rentId, rent, 5, "nhagent", PostStatus.发布, null, SitePost.Shown).Single();
            Assert.Equal("http://house.nhaidu.com/?action-viewnews-itemid-6602", status.Url);
            // Besides the raw price, the rent form needs the price range it falls in, its rent
            // type and lease terms.
            AssertFields(StandIn.Find("house.nhaidu.com/cp.php?ac=house&op=save&type=rent").Last(), "price", "2500", "price_range", "2000元以上",
                "renttype", "1", "minlease", "6", "deposit", "1", "catid", "急租");
        }

        [Fact]
        public void YinShaPostsRefreshesAndDeletes()
        {
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);

            // Before saving, the driver queries the phone number through the ajax filter in field
            // k, and the same number goes into the form's tel.
            AssertPosted(Run(saleId, sale, 6, "ysagent"), saleId, 6, "http://house2.yinsha.com/info/view/?eid=6001", "6001");
            Assert.Equal("ysagent", StandIn.Find("house2.yinsha.com/login/do").Last().Field("name"));
            Assert.Equal("13800000000", StandIn.Find("house2.yinsha.com/ajax/info/filter/").Last().Field("k"));
            AssertFields(StandIn.Find("house2.yinsha.com/user/housing/save?type=1").Last(), "title", "银海花园三房出售", "community", "银海花园",
                "price", "120", "area", "100", "room", "3", "floor", "5", "floors", "18", "tel", "13800000000", "is_agent", "1");

            AssertPosted(Run(rentId, rent, 6, "ysagent"), rentId, 6, "http://house2.yinsha.com/info/view/?eid=6002", "6002");
            AssertFields(StandIn.Find("house2.yinsha.com/user/housing/save?type=2").Last(), "price", "2500", "renttype", "整租", "lease", "一年");

            AssertRefreshAndDelete(a => Run(rentId, rent, 6, "ysagent", a), rentId, 6, "删除成功");
        }

        [Fact]
        public void RefusedListingReportsTheReasonAndRecordsNothing()
        {
            // Two refusals: a villa that the ysagent2 account may not post on site 6, and an
            // estate name that site 3 does not know.
            HouseData villa = SitePost.NewHouse();
            villa.SubType = HouseDataSubType.Villa;
            HouseData newEstate = SitePost.NewHouse();
            newEstate.AreaName = "银海新村";
            int villaId = HouseStore.Save(villa), estateId = HouseStore.Save(newEstate);

            HousePostStatus status = Run(villaId, villa, 6, "ysagent2");
            Assert.False(status.Success);
            Assert.Equal("您的会员级别不能发布别墅信息", status.Url);
            Assert.Null(PostDriver.GetRefId(villaId, 6));

            status = Run(estateId, newEstate, 3, "fkagent2");
            Assert.Equal("添加小区失败", status.Url);
            // An unknown estate makes the driver try to add it through saveBorough, with its name
            // and cityarea_id 13. That step's refusal stops the post before anything is stored.
            AssertFields(StandIn.Find("zs.fangke.cc/member/ajax.php?action=saveBorough").Last(), "borough_name", "银海新村", "cityarea_id", "13");
            Assert.Null(PostDriver.GetRefId(estateId, 3));
        }

        [Fact]
        public void RefusedRefreshKeepsTheListing()
        {
            HouseData house = SitePost.NewHouse();
            int houseId = HouseStore.Save(house);
            // EnsureTable must run before the raw insert. The insert seeds reference 999 for sites
            // 4 and 6, so each refresh has an existing id to send.
            PostDriver.EnsureTable();
            foreach (int site in new[] { 4, 6 })
                DbHelper.Insert("INSERT INTO [HousePostTable] ([HouseId],[SiteId],[RefId]) VALUES (@p0,@p1,@p2)", houseId, site, "999");

            Assert.Equal("信息不存在或已删除", Run(houseId, house, 6, "ysagent3", PostStatus.刷新).Url);
            Assert.Equal("刷新失败", PostWithCaptcha(houseId, house, 4, "lfagent2", PostStatus.刷新, null, SitePost.Shown).Single().Url);
            // A refused refresh must leave both stored references untouched.
            Assert.Equal(new[] { "999", "999" }, new[] { PostDriver.GetRefId(houseId, 4), PostDriver.GetRefId(houseId, 6) });
        }

        /// <summary>
        /// Indexed by site id, with index 0 null, so Users[site] reads directly for sites 1 to 6.
        /// </summary>
        static readonly string[] Users = { null, "fzagent", "ffwagent", "fkagent", "lfagent", "nhagent", "ysagent" };

        [Fact]
        public void WrongPasswordIsRefusedWithTheSitesText()
        {
            HouseData house = SitePost.NewHouse();
            int houseId = HouseStore.Save(house);
            // Also indexed by site id. Site 5 is expected to report StringResource.LoginErrorUser
            // rather than a site text, and the driver prefixes every entry with the login-failure
            // label.
            string[] refusals = { null, "密码错误，您还可以尝试 4 次", "用户名或密码输入错误，请重新登录！", "用户名或密码错误", "用户名或密码错误",
                StringResource.LoginErrorUser, "用户名或密码错误" };
            foreach (int site in new[] { 1, 2, 3, 4, 5, 6 })
            {
                // The final argument "WRONGpw" is the password handed to the login. Every site
                // runs inside WithCaptcha, so sites that ask for a code still reach the password
                // check.
                HousePostStatus status = SitePost.WithCaptcha(60, null,
                    ui => SitePost.Post(houseId, house, site, Users[site], null, PostStatus.发布, ui, "WRONGpw"), SitePost.Shown).Single();
                Assert.Equal("登录失败：" + refusals[site], status.Url);
            }
        }

        [Fact]
        public void PostWithoutTitleIsRefused()
        {
            HouseData house = SitePost.NewHouse();
            house.Title = "";
            int houseId = HouseStore.Save(house);
            // Indexed by site id. Site 1 is not in the loop, so its slot is null like index 0.
            string[] refusals = { null, null, "", "请填写房源标题和价格", "请填写标题和价格", "请填写标题和价格", "请填写信息主题和价格" };
            foreach (int site in new[] { 2, 3, 4, 5, 6 })
            {
                HousePostStatus status = PostWithCaptcha(houseId, house, site, Users[site], PostStatus.发布, null, SitePost.Shown).Single();
                Assert.False(status.Success, status.Url);
                Assert.Equal(refusals[site], status.Url);
                // A refused post must record no reference.
                Assert.Null(PostDriver.GetRefId(houseId, site));
            }
        }
    }
}
