using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HousePost.Model;
using Record = SiteStandIn.Record;
using Xunit;

namespace HouseClient.Tests
{
    /// <summary>Posting sites 7-12 through the driver against their stand-in pages.</summary>
    public class SitesBTests
    {
        private static HousePostStatus Post(HouseData house, int siteId, string user, string cityId, out int houseId)
        {
            houseId = HouseStore.Save(house);
            return SitePost.Post(houseId, house, siteId, user, cityId).Single();
        }

        private static void Posted(HousePostStatus status, int houseId, int siteId, string url, string id)
        {
            Assert.True(status.Success, status.Url);
            Assert.Equal(url, status.Url);
            Assert.Equal(id, PostDriver.GetRefId(houseId, siteId));
        }

        private static string[] FileNames(Record r)
        {
            return r.Files.Select(f => f.Name).ToArray();
        }

        [Fact]
        public void Beihai365PostsSaleAndRentThreadsOnTheirBoards()
        {
            int houseId;
            HousePostStatus status = Post(SitePost.NewHouse(), 7, "bh365agent", null, out houseId);
            Posted(status, houseId, 7, "http://www.beihai365.com/read.php?tid=2332", "2332");
            Assert.Equal("bh365agent", StandIn.Find("beihai365.com/login.php").Last(r => r.Method == "POST").Field("pwuser"));
            Assert.NotEmpty(StandIn.Find("beihai365.com/post1.php?fid=77"));
            Record sent = StandIn.Find("beihai365.com/post.php").Last();
            Assert.Equal("hx7731", sent.Field("_hexie"));
            Assert.Equal("出售：银海花园三房出售", sent.Field("atc_title"));
            Assert.Equal("112", sent.Field("p_type"));
            Assert.Equal("113", sent.Field("p_sub_type"));
            string content = sent.Field("atc_content");
            foreach (string line in new[] { "小区名称：银海花园", "所在区域：银海区  北部湾", "出售价格：120", "建筑面积：100", "当前在5层,总18层", "联系人：张三" })
                Assert.Contains(line, content);
            Assert.Equal(new[] { "attachment_1", "attachment_2" }, FileNames(sent));

            // Rent goes to its own board; a three-room flat is type 5.
            status = Post(SitePost.NewHouse(false), 7, "bh365agent", null, out houseId);
            Assert.True(status.Success, status.Url);
            Assert.NotEmpty(StandIn.Find("beihai365.com/post1.php?fid=9"));
            sent = StandIn.Find("beihai365.com/post.php").Last();
            Assert.Equal("出租：银海花园三房出租", sent.Field("atc_title"));
            Assert.Equal("5", sent.Field("p_type"));
            Assert.Contains("出租价格：2500", sent.Field("atc_content"));
        }

        [Fact]
        public void BeihaiDcPostsRentWithItsRentForm()
        {
            int houseId;
            HousePostStatus status = Post(SitePost.NewHouse(false), 8, "bhdcrent", null, out houseId);
            Posted(status, houseId, 8, "http://www.beihaidc.com/house/12346.html", "12346");
            Record sent = StandIn.Find("beihaidc.com/manage.php?action=add&catid=41").Last(r => r.Method == "POST");
            var expected = new Dictionary<string, string>
            {
                { "info[xqmc]", "银海花园" }, { "info[areaid]", "2" }, { "info[address]", "北海大道8号" }, { "info[chaoxiang]", "5" },
                { "info[mianji]", "100" }, { "info[zujin]", "2500" }, { "info[fang]", "三房" }, { "info[ting]", "二厅" },
                { "info[wei]", "一卫" }, { "info[louceng]", "5" }, { "info[zonglouceng]", "18" }, { "info[zhuangxiu]", "3" },
                { "info[niandai]", "2008" }, { "fy_pic_description[1]", "客厅" },
            };
            foreach (var kv in expected)
                Assert.Equal(kv.Value, sent.Field(kv.Key));
            Assert.Equal(new[] { "fy_pic[1]", "fy_pic[2]" }, FileNames(sent));
        }

        [Fact]
        public void GuifunPostsRefreshesAndDeletesSaleAndPostsRent()
        {
            int houseId;
            HouseData sale = SitePost.NewHouse();
            HousePostStatus status = Post(sale, 9, "gfagent", null, out houseId);
            Posted(status, houseId, 9, "http://www.guifun.com/sechouse/view?id=8801", "8801");
            Assert.Equal("gfagent", StandIn.Find("guifun.com/user/login").Last(r => r.Method == "POST").Field("data[user][username]"));
            List<Record> uploads = StandIn.Find("guifun.com/index.php/sechouse/swfupload");
            Assert.Equal(new[] { "7788", "ps_5531" }, new[] { uploads.Last().Field("uid"), uploads.Last().Field("pspidname") });
            Assert.Equal(new[] { "Filedata" }, FileNames(uploads.Last()));
            Record sent = StandIn.Find("guifun.com/sechouse/sale/save").Last();
            var expected = new Dictionary<string, string>
            {
                { "data[title]", "银海花园三房出售" }, { "data[area]", "2" }, { "data[xqname]", "银海花园" }, { "data[shi]", "3" },
                { "data[ting]", "2" }, { "data[floor]", "5" }, { "data[floors]", "18" }, { "data[price]", "120" },
                { "data[mianji]", "100" }, { "data[zhuangxiu]", "3" }, { "data[chaoxiang]", "南北" }, { "data[niandai]", "2008" },
                { "data[tel]", "13800000000" }, { "data[ptype]", "1" },
            };
            foreach (var kv in expected)
                Assert.Equal(kv.Value, sent.Field(kv.Key));
            Assert.Equal(new[] { "2", "3" }, sent.Form.Where(f => f.Name == "data[tese][]").Select(f => f.Value));
            Assert.Equal(2, sent.Form.Count(f => f.Name == "aid[]" && f.Value == "501"));

            Assert.True(SitePost.Post(houseId, sale, 9, "gfagent", null, PostStatus.刷新).Single().Success);
            Assert.Equal("8801", StandIn.Find("guifun.com/sechouse/editorTime/").Last().Field("boxvalue"));
            Assert.True(SitePost.Post(houseId, sale, 9, "gfagent", null, PostStatus.删除).Single().Success);
            Assert.Equal("8801", StandIn.Find("guifun.com/sechouse/removeall/").Last().Field("box[]"));
            Assert.Null(PostDriver.GetRefId(houseId, 9));

            HouseData rent = SitePost.NewHouse(false);
            rent.RentData.Payment.PayNum = 3;
            rent.RentData.Payment.DepositNum = 1;
            Assert.True(Post(rent, 9, "gfagent", null, out houseId).Success);
            sent = StandIn.Find("guifun.com/sechouse/zhu/save").Last();
            Assert.Equal(new[] { "2500", "90", "3" }, new[] { sent.Field("data[price]"), sent.Field("data[mianji]"), sent.Field("data[fukuan]") });
        }

        [Fact]
        public void ZupengPostsSaleAndRentOnTheNewForms()
        {
            int houseId;
            HousePostStatus status = Post(SitePost.NewHouse(), 10, "zpagent", null, out houseId);
            Posted(status, houseId, 10, "http://my.zp365.com/newesf/SaleView.aspx?saleid=30001", "30001");
            Assert.Equal("zpagent", StandIn.Find("zp365.com/public/loginZPGY.aspx").Last(r => r.Method == "POST").Field("ctl00$ContentPage$txtUserName"));
            Assert.NotEmpty(StandIn.Find("bbs.zp365.com/api/uc1.aspx?code=zp9f3"));
            Assert.NotEmpty(StandIn.Find("bbs.zp365.com/member.php?mod=logging&action=login&loginsubmit=yes&infloat=yes&username=zpagent&password=pw"));
            List<Record> uploads = StandIn.Find("zp365.com/newesf/servers/up_pic.ashx");
            Assert.Equal(2, uploads.Count);
            Assert.Equal("Shockwave Flash", uploads[0].Headers["User-Agent"]);
            Assert.Equal(new[] { "/newesf/sale/ShiNeiTu/", "5566", "photo1.jpg" }, new[] { uploads[0].Field("updir"), uploads[0].Field("UID"), uploads[0].Field("Filename") });
            Record sent = StandIn.Find("zp365.com/newesf/SellHouse.aspx").Last(r => r.Method == "POST");
            var expected = new Dictionary<string, string>
            {
                { "CommName", "银海花园" }, { "HidArea", "5,51" }, { "Address", "北海大道8号" }, { "Room", "3" }, { "Parlor", "2" },
                { "BuildArea", "100" }, { "Price", "120" }, { "UnitPrice", "12000.00" }, { "Floor", "5" }, { "TotalFloor", "18" },
                { "Toward", "南北" }, { "Fitment", "精装" }, { "TaxType", "收后" }, { "BuildYear", "2008" }, { "Title", "银海花园三房出售" },
                { "Hidden_ImgUrl", "http://img.zp365.com/newesf/sale/ShiNeiTu/201305/a1.jpg" }, { "bt_issue.x", "109" },
            };
            foreach (var kv in expected)
                Assert.Equal(kv.Value, sent.Field("ctl00$ContentPage$" + kv.Key));
            Assert.Null(sent.Field("ctl00$ContentPage$Negotiable"));
            Assert.Equal("1", sent.Field("protocol"));

            HouseData rent = SitePost.NewHouse(false);
            rent.RentData.Payment.PayNum = 3;
            rent.RentData.Payment.DepositNum = 1;
            status = Post(rent, 10, "zpagent", null, out houseId);
            Posted(status, houseId, 10, "http://my.zp365.com/newesf/RentView.aspx?rentid=40001", "40001");
            Assert.Equal(2, StandIn.Find("zp365.com/newesf/servers/rentup_pic.ashx").Count);
            sent = StandIn.Find("zp365.com/newesf/RentHouse.aspx").Last(r => r.Method == "POST");
            Assert.Equal(new[] { "2500", "付3押1" }, new[] { sent.Field("ctl00$ContentPage$Rent"), sent.Field("ctl00$ContentPage$PayType") });
        }

        // Two 30 s pauses per listing (the site class's own).
        [Fact]
        public void FccsPostsSaleAndRentThroughThePhotoStep()
        {
            int houseId;
            HousePostStatus status = Post(SitePost.NewHouse(), 11, "wzagent", "wz", out houseId);
            Posted(status, houseId, 11, "http://wz.fccs.com/sale/778899.htm", "778899");
            Assert.Equal("1", StandIn.Find("wz.fccs.com/userv2/UserLoginAction.do").Last().Field("randNumber"));
            Record sent = StandIn.Find("wz.fccs.com/userAgency/saleSave.do").Last();
            var expected = new Dictionary<string, string>
            {
                { "floorId", "3301" }, { "areaID", "12" }, { "floor-input", "银海花园" }, { "houseTypeID", "1" }, { "houseUse", "住宅" },
                { "buildArea", "100" }, { "room", "3" }, { "hall", "2" }, { "floorStart", "5" }, { "floorAll", "18" },
                { "decoration", "3" }, { "decorationDegree", "精装" }, { "buildYear", "2008" }, { "toward", "5" },
                { "title", "银海花园三房出售" }, { "price", "120" }, { "uploads", "1" },
            };
            foreach (var kv in expected)
                Assert.Equal(kv.Value, sent.Field(kv.Key));
            List<Record> uploads = StandIn.Find("wz.fccs.com/upload/uploadNew.do?folder=second");
            Assert.Equal(2, uploads.Count);
            Assert.Contains("watermarkWords=wzfccs", uploads[0].Url);
            Assert.Equal("http://wz.fccs.com/ftl/templates/userAgency/YUploadImgAgency.swf", uploads[0].Headers["Referer"]);
            Assert.Contains("saleID=778899&photoUrl=http://img.fccs.com/second/201305/a778.jpg&housePicSortId=3&group=g17",
                StandIn.Find("wz.fccs.com/house/NewSalePicAction.do").Last().Url);
            Assert.Equal("778899", StandIn.Find("wz.fccs.com/userAgency/salePicSave.do").Last().Field("saleID"));

            HouseData rent = SitePost.NewHouse(false);
            rent.RentData.Payment.PayNum = 3;
            rent.RentData.Payment.DepositNum = 1;
            status = Post(rent, 11, "wzagent", "wz", out houseId);
            Posted(status, houseId, 11, "http://wz.fccs.com/lease/556677.htm", "556677");
            sent = StandIn.Find("wz.fccs.com/userAgency/leaseSave.do").Last();
            Assert.Equal(new[] { "1", "2008", "6", "3", "1", "2500" },
                new[] { "leaseType", "buildYear", "leaseTerm", "payMonth", "depositMonth", "price" }.Select(sent.Field));
        }

        [Fact]
        public void Lou19LogsInWithTheCaptchaAndPostsSaleAndRent()
        {
            HouseGlobal.CurrentUser.City = "杭州";
            HouseData sale = SitePost.NewHouse(), rent = SitePost.NewHouse(false);
            sale.Wymc = rent.Wymc = "西湖区";
            rent.RentData.Payment.PayNum = 3;
            rent.RentData.Payment.DepositNum = 1;
            int saleId = HouseStore.Save(sale), rentId = HouseStore.Save(rent);
            var results = new List<HousePostStatus>();
            int answered = 0;
            Thread ui = new Thread(() =>
            {
                Form host = new Form { ShowInTaskbar = false };
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (InputImageCodeForm dialog in Application.OpenForms.OfType<InputImageCodeForm>().Where(d => d.txtCode.Text.Length == 0).ToList())
                    {
                        answered++;
                        dialog.txtCode.Text = "x9k2";
                        dialog.btnOk.PerformClick();
                    }
                };
                host.Shown += (s, e) =>
                {
                    timer.Start();
                    new Thread(() =>
                    {
                        results.AddRange(SitePost.Post(saleId, sale, 12, "lou19agent", null, PostStatus.发布, host));
                        results.AddRange(SitePost.Post(rentId, rent, 12, "lou19agent", null, PostStatus.发布, host));
                        host.BeginInvoke((MethodInvoker)host.Close);
                    }).Start();
                };
                Application.Run(host);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(60000));

            Assert.Equal(2, answered);
            Assert.Equal(2, StandIn.Find("www.19lou.com/util/capture?").Count);
            Record login = StandIn.Find("www.19lou.com/login").Last(r => r.Method == "POST");
            Assert.Equal(new[] { "lou19agent", "x9k2", "" }, new[] { login.Field("userName"), login.Field("captcha"), login.Field("cityInfo") });
            Posted(results[0], saleId, 12, "http://www.19lou.com/forum-1638-thread-10086-1-1.html", "10086");
            List<Record> published = StandIn.Find("www.19lou.com/thread/category/structure/publish").FindAll(r => r.Method == "POST");
            Assert.Equal("XMLHttpRequest", published[0].Headers["x-requested-with"]);
            var expected = new Dictionary<string, string>
            {
                { "subject", "银海花园三房出售" }, { "fangxing", "高层住宅" }, { "quyu", "西湖区" }, { "shi", "3" }, { "ting", "2" },
                { "xiaoqu", "银海花园" }, { "mianji", "100" }, { "louceng", "5/18" }, { "chaoxiang", "南北" }, { "price", "120" },
                { "niandai", "2008" }, { "zhuangxiu", "3" }, { "shouji", "13800000000" }, { "aid", "9001" },
            };
            foreach (var kv in expected)
                Assert.Equal(kv.Value, published[0].Field(kv.Key));
            Assert.Equal(2, StandIn.Find("www.19lou.com/upload/attach?fid=1638&type=img").Count);
            Assert.Equal(2, published[0].Form.Count(f => f.Name == "fileName"));

            Assert.True(results[1].Success, results[1].Url);
            Assert.Equal(new[] { "1637", "1", "2500", "3", "1" }, new[] { "fid", "zulin", "price", "fukuan", "yajin" }.Select(published[1].Field));
        }

        [Fact]
        public void RefusalsReportTheSitesMessages()
        {
            int houseId;
            HousePostStatus status = Post(SitePost.NewHouse(), 11, "jhagent", "jh", out houseId);
            Assert.Equal("登录失败：您的帐号还没有被激活", status.Url);

            HouseData shop = SitePost.NewHouse();
            shop.SubType = HouseDataSubType.Shop;
            Assert.Equal("对不起，本版块只允许版主发帖", Post(shop, 7, "bh365shop", null, out houseId).Url);
            Assert.Equal("您的账号还没有开通商铺发布权限", Post(shop, 9, "gfshop", null, out houseId).Url);
            Assert.Null(PostDriver.GetRefId(houseId, 9));
        }
    }
}
