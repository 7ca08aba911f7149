using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using HouseClient.WebInfoExtracter;
using HouseClient.WebInfoExtracter.UI.HouseList;
using Xunit;

namespace HouseClient.Tests
{
    [Collection("HOUSECLIENT_DATA")]
    public class CrawlTests
    {
        static CrawlTests()
        {
            if (Environment.GetEnvironmentVariable("HOUSECLIENT_DATA") == null)
                Environment.SetEnvironmentVariable("HOUSECLIENT_DATA", Path.Combine(Path.GetTempPath(), "hc-tests-" + Guid.NewGuid().ToString("N")));
        }

        // Runs the site's crawler through SpiderManager into an empty store; gives the stored listings, newest first.
        private static List<RemindHouseInfo> Crawl(string site, List<RemindHouseInfo> detailed = null, List<RemindHouseInfo> blocked = null)
        {
            StandIn.Start();
            DataAccess.ReCreateDB();
            ExtracterConfig.City = "常州";
            ExtracterConfig.Websites = new List<string> { site };
            ExtracterConfig.SubTypes = new List<HouseDataSubType> { HouseDataSubType.House };
            ExtracterConfig.SpiderTypes = new List<SpiderType> { SpiderType.Rent };
            Action<RemindHouseInfo> onDetail = d => detailed?.Add(d), onBlocked = d => blocked?.Add(d);
            SpiderManager.GetDetailedHouseInfoHandler += onDetail;
            SpiderManager.GetDetailedInBlackListHandler += onBlocked;
            try
            {
                SpiderManager.Instance.RunOnce();
            }
            finally
            {
                SpiderManager.GetDetailedHouseInfoHandler -= onDetail;
                SpiderManager.GetDetailedInBlackListHandler -= onBlocked;
            }
            var args = new SearchArgs();
            args.HouseArgs.WebsiteKey = site;
            return DataAccess.GetHouseInfoList(args);
        }

        [Theory]
        [InlineData("baixing", 2, "http://changzhou.baixing.com/zhengzu/a1.html", "湖塘花园新村三室出租", 2500, 89, "张先生", "13912345678", "a0.html|a2.html")]
        [InlineData("ganji", 2, "http://cz.ganji.com/fang1/1.htm", "武进湖塘两室一厅", 1800, 65, "李女士", "13912345678", "9.htm")]
        [InlineData("tc58", 2, "http://cz.58.com/zufang/1.shtml", "新北万达两室", 1500, 65, "王先生", "0519-86681234", "9.shtml")]
        [InlineData("fccs", 2, "http://cz.fccs.com/rent/1.html", "武进湖塘三室两厅", 2200, 90, "赵先生", "13700001111", "0.html")]
        [InlineData("soufun", 2, "http://zu.cz.soufun.com/chuzu/1.htm", "湖塘花园新村整租", 2000, 89, "钱先生", "13512345678", "9.htm")]
        [InlineData("yes515", 2, "http://cz.yes515.com/zf/1.html", "花园新村三室", 2500, 89, "张三", "13912340000", "9.html")]
        [InlineData("hualongxiang", 1, "http://fang.hualongxiang.com/zf/1.html", "天宁两室出租", 1600, 70, "孙先生", "13600001111", "0.html")]
        [InlineData("czfcw", 2, "http://rent.czfcw.com/rent/1.html", "钟楼一室一厅", 1200, 45, "周女士", "13512340000", "0.html")]
        public void Crawler_StoresThePersonalListingsOfItsListPages(string site, int count, string url, string title, float price,
            float area, string contacter, string phone, string skipped)
        {
            var detailed = new List<RemindHouseInfo>();
            List<RemindHouseInfo> stored = Crawl(site, detailed);

            Assert.Equal(count, stored.Count);
            RemindHouseInfo r = stored.Single(d => d.PageURL == url);
            Assert.Equal(new object[] { title, price, area, contacter, phone, false, site },
                new object[] { r.Title, r.Price, r.BuildArea, r.Contacter, r.ContacterTelNO, r.IsSimple, r.SpiderWebsite.WebsiteKey });
            Assert.InRange(r.PublishTime, DateTime.Now.AddHours(-3), DateTime.Now);
            Assert.Contains(detailed, d => d.HouseId == r.HouseId);
            foreach (string page in skipped.Split('|'))
                Assert.DoesNotContain(stored, d => d.PageURL.EndsWith("/" + page));

            // A second run finds nothing new.
            int again = 0;
            Action<RemindHouseInfo> onNew = d => again++;
            SpiderManager.GetNewHouseDataHandler += onNew;
            SpiderManager.Instance.RunOnce();
            SpiderManager.GetNewHouseDataHandler -= onNew;
            Assert.Equal(0, again);
        }

        [Fact]
        public void BlacklistedPhone_IsReportedAndNotStored()
        {
            BlackList.Add("139 1234-0000");
            try
            {
                var blocked = new List<RemindHouseInfo>();
                List<RemindHouseInfo> stored = Crawl("yes515", blocked: blocked);
                Assert.Equal("http://cz.yes515.com/zf/1.html", blocked.Single().PageURL);
                Assert.DoesNotContain(stored, d => d.PageURL == blocked[0].PageURL);
                Assert.Single(stored);
            }
            finally
            {
                BlackList.Remove("13912340000");
            }
        }

        private class RecordingContext : SynchronizationContext
        {
            public int Posts;

            public override void Post(SendOrPostCallback d, object state)
            {
                Posts++;
                d(state);
            }
        }

        [Fact]
        public void PhoneImage_IsReadWithItsSiteGlyphsAndAnsweredOnTheQueuingThread()
        {
            StandIn.Start();
            var info = new RemindHouseInfo(null) { ContacterTelNOImgUrl = "http://cz.ganji.com/tel/1.png" };
            var done = new ManualResetEvent(false);
            var ui = new RecordingContext();
            SynchronizationContext old = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(ui);
            try
            {
                ParseImageToPhoneManager.Add(new ParseImageToPhone(ParseImageToPhone.GetCds("ganji"), info, d => done.Set()));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
            }
            Assert.True(done.WaitOne(20000));
            Assert.Equal("13912345678", info.ContacterTelNO);
            Assert.Equal(1, ui.Posts);

            // Another site's glyphs do not fit the image: nothing is read.
            using (var web = new System.Net.WebClient())
            using (Image image = Image.FromStream(new MemoryStream(web.DownloadData(info.ContacterTelNOImgUrl))))
                Assert.Equal("", ParseImageToPhone.Read(ParseImageToPhone.TC58Cds, image));
        }

        [Fact]
        public void TryParseTime_ReadsTheRelativeAndAbsoluteTimesOfTheLists()
        {
            DateTime now = DateTime.Now, before = now.AddDays(-2);
            Func<string, DateTime?> parse = s =>
            {
                var r = new RemindHouseInfo(null);
                return PerDataExtracter.TryParseTime(s, ref r) ? r.PublishTime : (DateTime?)null;
            };
            var relative = new Dictionary<string, TimeSpan>
            {
                { "刚刚", TimeSpan.Zero }, { "30分钟前", TimeSpan.FromMinutes(30) }, { " 2小时 ", TimeSpan.FromHours(2) },
                { "3天前", TimeSpan.FromDays(3) }, { "半小时前", TimeSpan.FromMinutes(30) }
            };
            foreach (var t in relative)
                Assert.InRange((now - parse(t.Key).Value - t.Value).TotalSeconds, -5, 5);
            Assert.Equal(now.Date.AddDays(-1).AddHours(8).AddMinutes(26), parse("昨天 08:26"));
            Assert.Equal(before.Date.AddHours(8).AddMinutes(26), parse(before.ToString("yyyy-MM-dd") + " 08:26"));
            Assert.Equal(before.Date, parse("(" + before.ToString("yyyy.MM.dd") + ")"));
            Assert.Equal(before.Date, parse(before.ToString("yyyy年M月d日")));
            Assert.Equal(before.Date, parse(before.ToString("MM-dd")));
            // Older than PerDataExtracter.MaxAgeDays, in the future, impossible dates and other texts are rejected.
            foreach (string s in new[] { "2013-03-14", "8天前", now.AddDays(1).ToString("yyyy-MM-dd"), "2014-02-30", "25:10", "面议", "", null })
                Assert.Null(parse(s));
        }

        [Fact]
        public void Store_KnowsRefreshedListings_KeepsDeletedOnesOut_AndPagesKeywordSearches()
        {
            DataAccess.ReCreateDB();
            DateTime now = DateTime.Now;
            var key = new SpiderKey { WebsiteKey = "fccs", SpiderType = SpiderType.Sell };
            Func<string, string, DateTime, RemindHouseInfo> add = (url, title, time) =>
            {
                var d = new RemindHouseInfo(key) { PageURL = url, Title = title, PublishTime = time };
                return DataAccess.AddNew(d) ? d : null;
            };
            RemindHouseInfo first = add("http://x/1", "花园新村", now.AddDays(-3));
            Assert.Equal(NewTypeEnum.New, first.NewType);
            // "3天前" read 20 hours later is the same listing; a jump back to the top is a refresh.
            Assert.Null(add("http://x/1", "花园新村", now.AddDays(-3).AddHours(20)));
            RemindHouseInfo refreshed = add("http://x/1", "花园新村", now.AddMinutes(-1));
            Assert.Equal(new object[] { first.HouseId, NewTypeEnum.Refresh }, new object[] { refreshed.HouseId, refreshed.NewType });
            add("http://x/2", "花园小区", now.AddHours(-2));
            add("http://x/3", "红梅新村", now.AddHours(-1));
            DataAccess.DeletePageInfoByHouseId(add("http://x/4", "花园别墅", now));
            Assert.Null(add("http://x/4", "花园别墅", now));

            var args = new SearchArgs();
            args.ReSetSpiderType(SpiderType.Sell);
            args.HouseArgs.Keyword = "花园";
            args.PagerArgs.PageSize = 1;
            args.PagerArgs.PageIndex = 2;
            Assert.Equal("http://x/2", DataAccess.GetHouseInfoList(args).Single().PageURL);
            Assert.Equal(2, args.PagerArgs.RecordCount);
        }
    }
}