using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HousePost.Model;
using Xunit;

namespace HouseClient.Tests
{
    public class PostingTests
    {
        static PostingTests()
        {
            if (Environment.GetEnvironmentVariable("HOUSECLIENT_DATA") == null)
                Environment.SetEnvironmentVariable("HOUSECLIENT_DATA", Path.Combine(Path.GetTempPath(), "hc-tests-" + Guid.NewGuid().ToString("N")));
        }

        private static HouseData NewHouse()
        {
            HouseData house = new HouseData { DataType = HouseDataType.Sell, Title = "海景房出售", AreaName = "银海花园", Wymc = "银海区",
                Address = "北海大道8号", BuildArea = 100, Price = 120, Content = "南北通透" };
            return house;
        }

        // Posts through the driver as MainForm does; gives each site's result.
        private static List<HousePostStatus> Post(int houseId, HouseData house, int siteId, string user, string cityId, Control ui = null)
        {
            StandIn.Start();
            SiteUser account = PostEnableSiteManage.Instance.GetSiteUser(siteId);
            account.UserName = user;
            account.Password = "pw";
            account.CityId = cityId;
            HouseGlobal.CurrentUser.MobileNO = "13800000000";
            HouseGlobal.CurrentUser.DisplayName = "张三";
            List<HousePostStatus> results = new List<HousePostStatus>();
            PostDriver driver = new PostDriver(ui);
            driver.ItemFinished += (site, status) => results.Add(status);
            driver.Run(houseId, house, new List<PostWebSite> { PostWebSiteManager.Instance.GetPostWebSite(siteId) }, PostStatus.发布);
            return results;
        }

        [Fact]
        public void PostedHouseIsRecordedAndListedInHistory()
        {
            HouseData house = NewHouse();
            int houseId = HouseStore.Save(house);
            HousePostStatus status = Post(houseId, house, 8, "bhagent", null).Single();

            Assert.True(status.Success, status.Url);
            Assert.Equal("http://www.beihaidc.com/house/12345.html", status.Url);
            var sent = StandIn.Find("beihaidc.com/manage.php?action=save").Last();
            Assert.Equal("银海花园", sent.Field("info[xqmc]"));
            Assert.Equal("13800000000", sent.Field("info[telephone]"));
            Assert.Equal("张三", sent.Field("info[linkman]"));
            Assert.Equal("12345", PostDriver.GetRefId(houseId, 8));

            using (ShowHistory history = new ShowHistory())
            {
                history.HouseId = houseId;
                DataGridViewRow row = history.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Single();
                Assert.Equal("beihaidc.com", row.Cells[1].Value);
                Assert.Equal("bhagent", row.Cells[2].Value);
                Assert.Equal(status.Url, row.Tag);
            }
        }

        [Fact]
        public void RejectedLoginGivesSiteMessageAndRecordsNothing()
        {
            HouseData house = NewHouse();
            int houseId = HouseStore.Save(house);
            HousePostStatus status = Post(houseId, house, 15, "nobody", "reject").Single();

            Assert.False(status.Success);
            Assert.Equal("登录失败：用户名或密码错误", status.Url);
            Assert.Equal("nobody", StandIn.Find("reject.yes515.com/login.html").Last(r => r.Method == "POST").Field("userName"));
            Assert.Null(PostDriver.GetRefId(houseId, 15));
        }

        [Fact]
        public void CaptchaIsAnsweredThroughTheDialog()
        {
            HouseData house = NewHouse();
            List<HousePostStatus> results = null;
            bool answered = false;
            Thread ui = new Thread(() =>
            {
                Form host = new Form { ShowInTaskbar = false };
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    InputImageCodeForm dialog = Application.OpenForms.OfType<InputImageCodeForm>().FirstOrDefault();
                    if (dialog != null && !answered)
                    {
                        answered = true;
                        dialog.txtCode.Text = "7g4k";
                        dialog.btnOk.PerformClick();
                    }
                };
                host.Shown += (s, e) =>
                {
                    timer.Start();
                    new Thread(() =>
                    {
                        results = Post(9001, house, 17, "fcagent", null, host);
                        host.BeginInvoke((MethodInvoker)host.Close);
                    }).Start();
                };
                Application.Run(host);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(60000));

            Assert.True(answered);
            Assert.NotEmpty(StandIn.Find("0916fc.com/zujian/code.aspx"));
            Assert.Equal("7g4k", StandIn.Find("0916fc.com/user/login.aspx").Last(r => r.Method == "POST").Field("TextBox3"));
            // Logged in: the item ran and ended with the site class's own message.
            Assert.Equal("此功能还未完成", results.Single().Url);
        }

        [Fact]
        public void ContextUrlResolvesLikeABrowser()
        {
            const string page = "http://a.com/member/list.php?x=1";
            Assert.Equal("http://b.com/x", HousePostBase.GetContextUrl(page, "http://b.com/x"));
            Assert.Equal(page, HousePostBase.GetContextUrl(page, ""));
            Assert.Equal("/p.php", HousePostBase.GetContextUrl(null, "/p.php"));
            Assert.Equal("http://a.com/p.php?q=小区", HousePostBase.GetContextUrl(page, "/p.php?q=小区"));
            Assert.Equal("http://a.com/member/save.php", HousePostBase.GetContextUrl(page, "save.php"));
            Assert.Equal("http://a.com/up.php", HousePostBase.GetContextUrl(page, "../up.php"));
            Assert.Equal("http://a.com/member/list.php?y=2", HousePostBase.GetContextUrl(page, "?y=2"));
            Assert.Equal(page + "&del=5", HousePostBase.GetContextUrl(page, "&del=5"));
            Assert.Equal("http://a.com/", HousePostBase.GetContextUrl("http://a.com", "./"));
        }
    }
}
