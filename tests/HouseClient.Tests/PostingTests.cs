using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using HousePost.Model;
using Xunit;

namespace HouseClient.Tests
{
    public class PostingTests
    {
        [Fact]
        public void PostedHouseIsRecordedAndListedInHistory()
        {
            HouseData house = SitePost.NewHouse();
            int houseId = HouseStore.Save(house);
            HousePostStatus status = SitePost.Post(houseId, house, 8, "bhagent", null).Single();

            Assert.True(status.Success, status.Url);
            Assert.Equal("http://www.beihaidc.com/house/" + status.Id + ".html", status.Url);
            var sent = StandIn.Find("beihaidc.com/manage.php?action=save").Last();
            Assert.Equal("银海花园", sent.Field("info[xqmc]"));
            Assert.Equal("13800000000", sent.Field("info[telephone]"));
            Assert.Equal("张三", sent.Field("info[linkman]"));
            Assert.Equal(new[] { "fy_pic[1]", "fy_pic[2]" }, sent.Files.Select(f => f.Name));
            Assert.Equal(status.Id, PostDriver.GetRefId(houseId, 8));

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
        public void CaptchaIsAnsweredThroughTheDialog()
        {
            HouseData house = SitePost.NewHouse();
            var prompts = new List<string>();
            List<HousePostStatus> results = SitePost.WithCaptcha(60, prompts,
                ui => SitePost.Post(9001, house, 17, "fcagent2", null, PostStatus.发布, ui), SitePost.Shown);

            Assert.NotEmpty(prompts);
            Assert.NotEmpty(StandIn.Find("0916fc.com/zujian/code.aspx"));
            Assert.Equal(StandIn.Start().Rules.LastCaptcha, StandIn.Find("0916fc.com/user/login.aspx").Last(r => r.Method == "POST").Field("TextBox3"));
            // Logged in: the item ran and ended with the site class's own message.
            Assert.Equal("此功能还未完成", results.Single().Url);
        }

        // Two untitled houses without photos posted to a site in one run: before the second the driver asks the site class's
        // CheckLogin, which finds its page in the first post's session, so the site sees one login (a captcha site asks one
        // code) and answers both alike: with its refusal or (refusal null) a listing. So the posts take no ids and add no
        // uploads that the site tests count. 19lou and fangtoo show the kept session in their own tests; china-house (takes
        // an untitled post; its test expects its first ids) and longcity (its test expects only its own logins) are left out.
        [Theory]
        [InlineData(3, null, "请填写房源标题和价格")]
        [InlineData(4, null, "请填写标题和价格")]
        [InlineData(5, null, "请填写标题和价格")]
        [InlineData(6, null, "请填写信息主题和价格")]
        [InlineData(7, null, null)]
        [InlineData(8, null, null)]
        [InlineData(9, null, "请填写标题和价格")]
        [InlineData(10, null, "alert('请填写房源标题和价格！');")]
        [InlineData(11, "wz", "")]
        [InlineData(14, null, "请填写标题和价格")]
        [InlineData(15, "bh", "添加失败")]
        [InlineData(16, null, "请填写房源标题和价格")]
        [InlineData(17, null, "此功能还未完成")]
        [InlineData(20, "beihai", "")]
        [InlineData(21, null, null)]
        [InlineData(22, null, "请填写标题和价格")]
        public void SecondPostOfARunKeepsTheSitesSession(int siteId, string cityId, string refusal)
        {
            HouseData house = SitePost.NewHouse();
            house.Title = "";
            house.Images.Clear();
            int first = HouseStore.Save(house), second = HouseStore.Save(house), before = StandIn.Records().Count;
            List<HousePostStatus> results = SitePost.WithCaptcha(300, null, ui =>
                SitePost.Post(first, house, siteId, "agentsession", cityId, PostStatus.发布, ui)
                    .Concat(SitePost.Post(second, house, siteId, "agentsession", cityId, PostStatus.发布, ui)).ToList(), SitePost.Shown);

            Assert.Equal(2, results.Count);
            Assert.All(results, r => Assert.True(refusal == null ? r.Success : r.Url == refusal, r.Url));
            // One login: each of the site's login requests (beihaidc's goes to two pages) was sent once.
            List<string> logins = StandIn.Records().Skip(before).Where(r => r.Method == "POST" && r.Form != null
                && r.Form.Any(f => f.Value == "agentsession") && r.Form.Any(f => f.Value == "pw")).Select(r => r.Url).ToList();
            Assert.NotEmpty(logins);
            Assert.Equal(logins.Distinct(), logins);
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
