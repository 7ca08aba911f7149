/*
 * Posts to sites 7 to 12 through the same driver. Here the Post helper saves the house itself and
 * returns its id through an out parameter. Posted reads the issued id from status.Id instead of a
 * fixed number, formats it into the expected listing URL, and returns it so later assertions can
 * follow it into refresh, delete or photo requests. Fields checks a whole list of name/value pairs
 * in one assertion, with an optional prefix for nested form names. Rent() supplies a
 * quarterly-paid rent, whose payment numbers reappear in several sites' forms.
 */
using System.Collections.Generic;
using System.Linq;
using HousePost.Model;
using Record = SiteStandIn.Record;
using Xunit;

namespace HouseClient.Tests
{
    /// <summary>Posting sites 7-12 (Beihai365, BeihaiDc rent, Guifun, Zupeng, Fccs, Lou19) through the driver.</summary>
    public class SitesBTests
    {
        /// <summary>
        /// Saving comes first so the store id exists before posting. cityId goes straight through
        /// (only site 11 needs one here), and no captcha ui is given.
        /// </summary>
        private static HousePostStatus Post(HouseData house, int siteId, string user, string cityId, out int houseId)
        {
            houseId = HouseStore.Save(house);
            return SitePost.Post(houseId, house, siteId, user, cityId).Single();
        }

        // The post succeeded with the listing URL ({0} = the id the site issued), and its id was recorded.
        private static string Posted(HousePostStatus status, int houseId, int siteId, string url)
        {
            Assert.True(status.Success, status.Url);
            // Checked before formatting, so an empty id fails here rather than yielding a URL with
            // a blank slot.
            Assert.NotEmpty(status.Id);
            // For example, with a template ending in "tid={0}" and an id of 42, the expected URL
            // ends in "tid=42".
            Assert.Equal(string.Format(url, status.Id), status.Url);
            Assert.Equal(status.Id, PostDriver.GetRefId(houseId, siteId));
            return status.Id;
        }

        // Asserts the logged fields: name, value, name, value... (names after prefix).
        private static void Fields(Record r, string prefix, params string[] pairs)
        {
            // Builds a copy of pairs in which every odd position is replaced by the logged value
            // of prefix plus the preceding name. The copy equals pairs only if every value
            // matches. A field that reads as null matches an expected null, as with Negotiable on
            // site 10.
            Assert.Equal(pairs, pairs.Select((p, i) => i % 2 == 0 ? p : r.Field(prefix + pairs[i - 1])));
        }

        private static string[] FileNames(Record r)
        {
            // Upload field names in the order the record lists its files.
            return r.Files.Select(f => f.Name).ToArray();
        }

        // A rent flat paid quarterly with one month's deposit.
        private static HouseData Rent()
        {
            HouseData rent = SitePost.NewHouse(false);
            // PayNum 3 and DepositNum 1 show up later as 付3押1 on site 10, payMonth 3 and
            // depositMonth 1 on site 11, and fukuan 3 and yajin 1 on site 12.
            rent.RentData.Payment.PayNum = 3;
            rent.RentData.Payment.DepositNum = 1;
            return rent;
        }

        [Fact]
        public void Beihai365PostsSaleAndRentThreadsOnTheirBoards()
        {
            int houseId;
            HousePostStatus status = Post(SitePost.NewHouse(), 7, "bh365agent", null, out houseId);
            Posted(status, houseId, 7, "http://www.beihai365.com/read.php?tid={0}");
            Assert.Equal("bh365agent", StandIn.Find("beihai365.com/login.php").Last(r => r.Method == "POST").Field("pwuser"));
            // The sale board's compose page (fid=77) must be visited before the form goes to
            // post.php.
            Assert.NotEmpty(StandIn.Find("beihai365.com/post1.php?fid=77"));
            Record sent = StandIn.Find("beihai365.com/post.php").Last();
            Fields(sent, "", "_hexie", "hx7731", "atc_title", "出售：银海花园三房出售", "p_type", "112", "p_sub_type", "113");
            // atc_content is one assembled text, so each line is checked as a substring rather
            // than as a separate field.
            foreach (string line in new[] { "小区名称：银海花园", "所在区域：银海区  北部湾", "出售价格：120", "建筑面积：100", "当前在5层,总18层", "联系人：张三" })
                Assert.Contains(line, sent.Field("atc_content"));
            // Photos are attached to the thread itself as attachment_1 and attachment_2, in order.
            Assert.Equal(new[] { "attachment_1", "attachment_2" }, FileNames(sent));

            // Rent goes to its own board; a three-room flat is type 5.
            Assert.True(Post(SitePost.NewHouse(false), 7, "bh365agent", null, out houseId).Success);
            Assert.NotEmpty(StandIn.Find("beihai365.com/post1.php?fid=9"));
            sent = StandIn.Find("beihai365.com/post.php").Last();
            Fields(sent, "", "atc_title", "出租：银海花园三房出租", "p_type", "5");
            Assert.Contains("出租价格：2500", sent.Field("atc_content"));
        }

        [Fact]
        public void BeihaiDcPostsRentWithItsRentForm()
        {
            int houseId;
            HousePostStatus status = Post(SitePost.NewHouse(false), 8, "bhdcrent", null, out houseId);
            Posted(status, houseId, 8, "http://www.beihaidc.com/house/{0}.html");
            // Filtering on POST skips any other recorded request to the same add address.
            Record sent = StandIn.Find("beihaidc.com/manage.php?action=add&catid=41").Last(r => r.Method == "POST");
            // The prefix "info" turns "[xqmc]" into the field info[xqmc], and likewise for the
            // rest.
            Fields(sent, "info", "[xqmc]", "银海花园", "[areaid]", "2", "[address]", "北海大道8号", "[chaoxiang]", "5", "[mianji]", "100",
                "[zujin]", "2500", "[fang]", "三房", "[ting]", "二厅", "[wei]", "一卫", "[louceng]", "5", "[zonglouceng]", "18",
                "[zhuangxiu]", "3", "[niandai]", "2008");
            // Each photo carries a description indexed like its file field, and the first one is
            // 客厅.
            Assert.Equal("客厅", sent.Field("fy_pic_description[1]"));
            Assert.Equal(new[] { "fy_pic[1]", "fy_pic[2]" }, FileNames(sent));
        }

        // Two houses get two ids; deleting one leaves the other listed, and the deleted one is then unknown.
        [Fact]
        public void GuifunPostsSaleAndRentAndDeletesOnlyTheOneAsked()
        {
            int houseId, rentId;
            HouseData sale = SitePost.NewHouse(), rent = Rent();
            HousePostStatus status = Post(sale, 9, "gfagent", null, out houseId);
            string id = Posted(status, houseId, 9, "http://www.guifun.com/sechouse/view?id={0}");
            Assert.Equal("gfagent", StandIn.Find("guifun.com/user/login").Last(r => r.Method == "POST").Field("data[user][username]"));
            Record upload = StandIn.Find("guifun.com/index.php/sechouse/swfupload").Last();
            // The upload has to carry the session's uid and pspidname alongside the Filedata file.
            Fields(upload, "", "uid", "7788", "pspidname", "ps_5531");
            Assert.Equal(new[] { "Filedata" }, FileNames(upload));
            Record sent = StandIn.Find("guifun.com/sechouse/sale/save").Last();
            Fields(sent, "data", "[title]", "银海花园三房出售", "[area]", "2", "[xqname]", "银海花园", "[shi]", "3", "[ting]", "2",
                "[floor]", "5", "[floors]", "18", "[price]", "120", "[mianji]", "100", "[zhuangxiu]", "3", "[chaoxiang]", "南北",
                "[niandai]", "2008", "[tel]", "13800000000", "[ptype]", "1");
            // Features: fine fitment and three rooms; an 18-floor building is not 多层.
            Assert.Equal(new[] { "2", "3" }, sent.Form.Where(f => f.Name == "data[tese][]").Select(f => f.Value));
            // Each of the two photos adds an aid[] entry, and both hold 501, the id the upload
            // returned.
            Assert.Equal(2, sent.Form.Count(f => f.Name == "aid[]" && f.Value == "501"));

            string rentRef = Posted(Post(rent, 9, "gfagent", null, out rentId), rentId, 9, "http://www.guifun.com/sechouse/view?id={0}");
            // The sale and the rent must receive distinct ids from the site.
            Assert.NotEqual(id, rentRef);
            Fields(StandIn.Find("guifun.com/sechouse/zhu/save").Last(), "data", "[price]", "2500", "[mianji]", "90", "[fukuan]", "6");

            // The refresh sends the stored id as boxvalue and the delete sends it as box[]. Only
            // after the delete is the reference gone.
            Assert.True(SitePost.Post(houseId, sale, 9, "gfagent", null, PostStatus.刷新).Single().Success);
            Assert.Equal(id, StandIn.Find("guifun.com/sechouse/editorTime/").Last().Field("boxvalue"));
            Assert.True(SitePost.Post(houseId, sale, 9, "gfagent", null, PostStatus.删除).Single().Success);
            Assert.Equal(id, StandIn.Find("guifun.com/sechouse/removeall/").Last().Field("box[]"));
            Assert.Null(PostDriver.GetRefId(houseId, 9));
            // The rent still refreshes, which shows the delete touched only the sale.
            Assert.True(SitePost.Post(rentId, rent, 9, "gfagent", null, PostStatus.刷新).Single().Success);
            // Putting the deleted id back makes the next refresh send it, and the site answers
            // that the listing no longer exists.
            DbHelper.Insert("INSERT INTO [HousePostTable] ([HouseId],[SiteId],[RefId]) VALUES (@p0,@p1,@p2)", houseId, 9, id);
            Assert.Equal("房源不存在或已删除", SitePost.Post(houseId, sale, 9, "gfagent", null, PostStatus.刷新).Single().Url);
        }

        [Fact]
        public void PostWithoutTitleIsRefused()
        {
            int houseId;
            HouseData house = SitePost.NewHouse();
            house.Title = "";
            // Site 9 returns its own refusal text in Url, and nothing is recorded.
            Assert.Equal("请填写标题和价格", Post(house, 9, "gfagent", null, out houseId).Url);
            Assert.Null(PostDriver.GetRefId(houseId, 9));
        }

        [Fact]
        public void ZupengPostsSaleAndRentOnTheNewForms()
        {
            int houseId;
            HousePostStatus status = Post(SitePost.NewHouse(), 10, "zpagent", null, out houseId);
            Posted(status, houseId, 10, "http://my.zp365.com/newesf/SaleView.aspx?saleid={0}");
            Record login = StandIn.Find("zp365.com/public/loginZPGY.aspx").Last(r => r.Method == "POST");
            // The login form's names sit under the ctl00$ContentPage$ prefix, and the image
            // button's click coordinates are sent as well.
            Fields(login, "ctl00$ContentPage$", "txtUserName", "zpagent", "ImageButtonOwner1.x", "67");
            // After the main login the driver must also sign in to the forum, first through the
            // uc1 api call and then through the logging URL that carries the username.
            Assert.NotEmpty(StandIn.Find("bbs.zp365.com/api/uc1.aspx?code=zp9f3"));
            Assert.NotEmpty(StandIn.Find("bbs.zp365.com/member.php?mod=logging&action=login&loginsubmit=yes&infloat=yes&username=zpagent&password=pw"));
            List<Record> uploads = StandIn.Find("zp365.com/newesf/servers/up_pic.ashx");
            Assert.Equal(2, uploads.Count);
            Assert.Equal("Shockwave Flash", uploads[0].Headers["User-Agent"]);
            // Each photo goes to its own upload call, which states the target folder, the user id
            // and the original file name.
            Fields(uploads[0], "", "updir", "/newesf/sale/ShiNeiTu/", "UID", "5566", "Filename", "photo1.jpg");
            Record sent = StandIn.Find("zp365.com/newesf/SellHouse.aspx").Last(r => r.Method == "POST");
            // UnitPrice matches the price times 10000 divided by the area: 120 × 10000 ÷ 100 =
            // 12000.00.
            Fields(sent, "ctl00$ContentPage$", "CommName", "银海花园", "HidArea", "5,51", "Address", "北海大道8号", "Room", "3",
                "Parlor", "2", "BuildArea", "100", "Price", "120", "Negotiable", null, "UnitPrice", "12000.00", "Floor", "5",
                "TotalFloor", "18", "Toward", "南北", "Fitment", "精装", "TaxType", "收后", "BuildYear", "2008", "Title", "银海花园三房出售",
                "Hidden_ImgUrl", "http://img.zp365.com/newesf/sale/ShiNeiTu/201305/a1.jpg", "bt_issue.x", "109");
            Assert.Equal("1", sent.Field("protocol"));

            // The rent uses its own upload handler and form, and again sends two photos.
            status = Post(Rent(), 10, "zpagent", null, out houseId);
            Posted(status, houseId, 10, "http://my.zp365.com/newesf/RentView.aspx?rentid={0}");
            Assert.Equal(2, StandIn.Find("zp365.com/newesf/servers/rentup_pic.ashx").Count);
            sent = StandIn.Find("zp365.com/newesf/RentHouse.aspx").Last(r => r.Method == "POST");
            // Rent() pays 3 months with 1 month's deposit, which this form writes as 付3押1.
            Fields(sent, "ctl00$ContentPage$", "Rent", "2500", "PayType", "付3押1");

            // A villa first posts the form back with its house type, then posts the filled form.
            HouseData villa = SitePost.NewHouse();
            villa.SubType = HouseDataSubType.Villa;
            Assert.True(Post(villa, 10, "zpagent", null, out houseId).Success);
            List<Record> posts = StandIn.Find("zp365.com/newesf/SellHouse.aspx").FindAll(r => r.Method == "POST");
            // The second-to-last POST is the postback raised by the HouseType field. The last POST
            // is the filled form that produced the success.
            Assert.Equal("ctl00$ContentPage$HouseType", posts[posts.Count - 2].Field("__EVENTTARGET"));
        }

        // Two 30 s pauses per listing (the site class's own).
        [Fact]
        public void FccsPostsSaleAndRentThroughThePhotoStep()
        {
            int houseId;
            // Site 11 needs the city id "wz" to reach that city's pages.
            HousePostStatus status = Post(SitePost.NewHouse(), 11, "wzagent", "wz", out houseId);
            string id = Posted(status, houseId, 11, "http://wz.fccs.com/sale/{0}.htm");
            Fields(StandIn.Find("wz.fccs.com/userv2/UserLoginAction.do").Last(), "", "username", "wzagent", "randNumber", "1");
            Record sent = StandIn.Find("wz.fccs.com/userAgency/saleSave.do").Last();
            Fields(sent, "", "floorId", "3301", "areaID", "12", "floor-input", "银海花园", "houseTypeID", "1", "houseUse", "住宅",
                "buildArea", "100", "room", "3", "hall", "2", "floorStart", "5", "floorAll", "18", "decoration", "3",
                "decorationDegree", "精装", "buildYear", "2008", "toward", "5", "title", "银海花园三房出售", "price", "120", "uploads", "1");
            List<Record> uploads = StandIn.Find("wz.fccs.com/upload/uploadNew.do?folder=second");
            Assert.Equal(2, uploads.Count);
            // Each upload names the watermark text in its URL and gives the uploader movie as its
            // Referer.
            Assert.Contains("watermarkWords=wzfccs", uploads[0].Url);
            Assert.Equal("http://wz.fccs.com/ftl/templates/userAgency/YUploadImgAgency.swf", uploads[0].Headers["Referer"]);
            // The photo step runs after the save and uses the sale id the save returned.
            Assert.Contains("saleID=" + id + "&photoUrl=http://img.fccs.com/second/201305/a778.jpg&housePicSortId=3&group=g17",
                StandIn.Find("wz.fccs.com/house/NewSalePicAction.do").Last().Url);
            Assert.Equal(id, StandIn.Find("wz.fccs.com/userAgency/salePicSave.do").Last().Field("saleID"));

            status = Post(Rent(), 11, "wzagent", "wz", out houseId);
            id = Posted(status, houseId, 11, "http://wz.fccs.com/lease/{0}.htm");
            // leaseTerm, payMonth and depositMonth come from the rent's payment terms, with the
            // quarterly pay and one-month deposit from Rent().
            Fields(StandIn.Find("wz.fccs.com/userAgency/leaseSave.do").Last(), "", "leaseType", "1", "buildYear", "2008",
                "leaseTerm", "6", "payMonth", "3", "depositMonth", "1", "price", "2500");
            Assert.Equal(id, StandIn.Find("wz.fccs.com/userAgency/leasePicSave.do").Last().Field("leaseID"));
        }

        // The first code typed is wrong: the dialog asks again with the site's text; 换一张 there shows a new code, which is typed.
        [Fact]
        public void Lou19LogsInWithTheCaptchaAndPostsSaleAndRent()
        {
            // The user's city is switched for this site and restored after the posts.
            string city = HouseGlobal.CurrentUser.City;
            HouseGlobal.CurrentUser.City = "杭州";
            HouseData sale = SitePost.NewHouse(), rent = Rent();
            sale.Wymc = rent.Wymc = "西湖区";
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);
            var prompts = new List<string>();
            // Taking the count first means only this test's captcha fetches are compared, whatever
            // earlier tests left in the records.
            int captures = StandIn.Find("www.19lou.com/util/capture?").Count;
            // Both posts run in one callback with one code list, so the rent reuses the session
            // the sale's login opened and needs no code of its own.
            List<HousePostStatus> results = SitePost.WithCaptcha(60, prompts, ui =>
                SitePost.Post(saleId, sale, 12, "lou19agent", null, PostStatus.发布, ui)
                    .Concat(SitePost.Post(rentId, rent, 12, "lou19agent", null, PostStatus.发布, ui)).ToList(), "abcd", SitePost.Another, SitePost.Shown);
            HouseGlobal.CurrentUser.City = city;

            // The login asked for the captcha again after a wrong code; the rent post used its session and asked none.
            Assert.Equal(new[] { "请输入登录验证码", SitePost.Another, "验证码输入错误" }, prompts);
            Assert.Equal(captures + 2, StandIn.Find("www.19lou.com/util/capture?").Count);
            List<Record> logins = StandIn.Find("www.19lou.com/login").FindAll(r => r.Method == "POST");
            // The second-to-last login carried the wrong code, and the last one carried
            // LastCaptcha, the code most recently issued.
            Assert.Equal("abcd", logins[logins.Count - 2].Field("captcha"));
            Fields(logins.Last(), "", "userName", "lou19agent", "captcha", StandIn.Start().Rules.LastCaptcha, "cityInfo", "");
            Posted(results[0], saleId, 12, "http://www.19lou.com/forum-1638-thread-{0}-1-1.html");
            List<Record> published = StandIn.Find("www.19lou.com/thread/category/structure/publish").FindAll(r => r.Method == "POST");
            // The publish request is sent as an XMLHttpRequest, which the header shows.
            Assert.Equal("XMLHttpRequest", published[0].Headers["x-requested-with"]);
            // A plain flat is typed by its floor count: 18 floors is 高层住宅.
            Fields(published[0], "", "subject", "银海花园三房出售", "fangxing", "高层住宅", "quyu", "西湖区", "shi", "3", "ting", "2",
                "xiaoqu", "银海花园", "mianji", "100", "louceng", "5/18", "chaoxiang", "南北", "price", "120", "niandai", "2008",
                "zhuangxiu", "3", "shouji", "13800000000", "aid", "9001");
            Assert.Equal(2, StandIn.Find("www.19lou.com/upload/attach?fid=1638&type=img").Count);
            // Both photos were uploaded, and the publish form lists one fileName per photo.
            Assert.Equal(2, published[0].Form.Count(f => f.Name == "fileName"));

            Posted(results[1], rentId, 12, "http://www.19lou.com/forum-1637-thread-{0}-1-1.html");
            // The rent goes to forum 1637 rather than the sale's 1638, with the rent's price and
            // payment terms.
            Fields(published[1], "", "fid", "1637", "zulin", "1", "price", "2500", "fukuan", "3", "yajin", "1");
        }

        // Each site's own refusal of a wrong password (BeihaiDc's answer is not "1": the class's own text).
        [Theory]
        [InlineData(7, "bh365agent", null, "密码错误，您还可以尝试4次")]
        [InlineData(8, "bhdcrent", null, "登录失败，用户名或密码错误")]
        [InlineData(9, "gfagent", null, "用户名或密码错误")]
        [InlineData(10, "zpagent", null, "用户名或密码错误！")]
        [InlineData(11, "wzagent", "wz", "用户名或密码不正确")]
        [InlineData(12, "lou19agent", null, "用户名或密码错误")]
        public void WrongPasswordIsRefusedWithTheSitesText(int siteId, string user, string cityId, string text)
        {
            HouseData house = SitePost.NewHouse();
            int houseId = HouseStore.Save(house);
            // "WRONGpw" replaces the password, and the captcha wrapper lets sites that ask for a
            // code reach the password check.
            HousePostStatus status = SitePost.WithCaptcha(60, null, ui =>
                SitePost.Post(houseId, house, siteId, user, cityId, PostStatus.发布, ui, "WRONGpw").Single(), SitePost.Shown);
            Assert.Equal("登录失败：" + text, status.Url);
            Assert.Null(PostDriver.GetRefId(houseId, siteId));
        }

        // An account the site has not activated.
        [Fact]
        public void RejectedLoginReportsTheSitesReason()
        {
            int houseId;
            // The jhagent account on site 11 is refused at login, so the site's reason is reported
            // and nothing is stored.
            HousePostStatus status = Post(SitePost.NewHouse(), 11, "jhagent", "wz", out houseId);
            Assert.Equal("登录失败：您的帐号还没有被激活", status.Url);
            Assert.Null(PostDriver.GetRefId(houseId, 11));
        }

        [Fact]
        public void RefusedListingReportsTheSitesMessage()
        {
            int houseId;
            HouseData shop = SitePost.NewHouse();
            // A shop goes to a board that site 7 limits to moderators (fid=145), and site 9
            // refuses it after opening its shop page.
            shop.SubType = HouseDataSubType.Shop;
            Assert.Equal("对不起，本版块只允许版主发帖", Post(shop, 7, "bh365shop", null, out houseId).Url);
            Assert.NotEmpty(StandIn.Find("beihai365.com/post1.php?fid=145"));
            Assert.Equal("您的账号还没有开通商铺发布权限", Post(shop, 9, "gfshop", null, out houseId).Url);
            Assert.NotEmpty(StandIn.Find("guifun.com/user/sp"));
            // houseId was overwritten by the second Post, so this check is about the house refused
            // on site 9.
            Assert.Null(PostDriver.GetRefId(houseId, 9));
        }
    }
}
