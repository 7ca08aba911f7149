/*
 * Runs the crawler end to end and checks what it stores. Crawl resets the DataAccess store and
 * UnreadHouse, narrows ExtracterConfig to one site, sub type and kind, and hooks SpiderManager's
 * static handlers. It then calls CrawlAtStart, which opens MainForm and pumps messages until
 * StandIn has recorded a request to the site and SpiderManager.Instance.Current is null. Further
 * tests cover the blacklist, reading phone numbers from pictures, the time texts found on list
 * pages, and how the store treats repeats, refreshes, deletions and keyword paging. The shared
 * collection keeps these tests from running in parallel with CaptureTests, which uses the same
 * static config and store.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HouseClient.WebInfoExtracter;
using HouseClient.WebInfoExtracter.UI.HouseList;
using Xunit;

namespace HouseClient.Tests
{
    [Collection("HOUSECLIENT_DATA")]
    public class CrawlTests
    {
        /// <summary>
        /// Whichever class runs first chooses the data folder, and the other classes reuse it.
        /// </summary>
        static CrawlTests()
        {
            if (Environment.GetEnvironmentVariable("HOUSECLIENT_DATA") == null)
                Environment.SetEnvironmentVariable("HOUSECLIENT_DATA", Path.Combine(Path.GetTempPath(), "hc-tests-" + Guid.NewGuid().ToString("N")));
        }

        // Collects one kind of one site as the program does at start (the main window starts SpiderManager in the
        // background) into an empty store, with the unread count kept as the personal listings screen keeps it; gives
        // the stored listings of that kind, newest first.
        private static List<RemindHouseInfo> Crawl(string site, HouseDataSubType subType, SpiderType kind,
            List<RemindHouseInfo> detailed = null, List<RemindHouseInfo> blocked = null)
        {
            StandIn.Start();
            DataAccess.ReCreateDB();
            UnreadHouse.ReInit();
            ExtracterConfig.City = "常州";
            ExtracterConfig.Websites = new List<string> { site };
            ExtracterConfig.SubTypes = new List<HouseDataSubType> { subType };
            ExtracterConfig.SpiderTypes = new List<SpiderType> { kind };
            // Screens left by other tests stay subscribed; only this run's hooks count.
            SpiderManager.GetNewHouseDataHandler = d => UnreadHouse.Plus(d.ListpagerKey.SpiderType);
            // detailed and blocked are optional, and when either is null the ?. drops those
            // reports.
            SpiderManager.GetDetailedHouseInfoHandler = d => detailed?.Add(d);
            SpiderManager.GetDetailedInBlackListHandler = d => blocked?.Add(d);
            CrawlAtStart(site);
            var args = new SearchArgs();
            args.ReSetSpiderType(kind);
            args.HouseArgs.WebsiteKey = site;
            // The search is narrowed to the crawled kind and site, and gives the listings newest
            // first.
            return DataAccess.GetHouseInfoList(args);
        }

        // Opens the main window, which starts SpiderManager when collecting is on, and waits until the crawler has
        // asked the site's pages and finished its round.
        internal static void CrawlAtStart(string site)
        {
            // The tc58 key's pages live under 58.com, so the host check uses that domain; for
            // other sites the key itself is part of the host.
            string domain = site == "tc58" ? "58.com" : site;
            // Counting the records already present lets the loop consider only requests made
            // during this run.
            int before = StandIn.Records().Count;
            ExtracterConfig.EnableRemindPersonalHouse = true;
            try
            {
                using (new MainForm())
                {
                    // Stops once a request to the site's host appears after the earlier records
                    // and no job is current, or after 3000 rounds of 10 ms, about 30 s. Requiring
                    // a request first keeps the loop from ending before the crawler has begun.
                    for (int i = 0; i < 3000 && !(StandIn.Records().Skip(before).Any(r => new Uri(r.Url).Host.Contains(domain))
                        && SpiderManager.Instance.Current == null); i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    // Fails if the crawler was still on a job when time ran out.
                    Assert.Null(SpiderManager.Instance.Current);
                }
            }
            finally
            {
                // Runs even when the assertion fails, so no crawler keeps running and the option
                // is off for later tests.
                SpiderManager.Instance.Stop();
                ExtracterConfig.EnableRemindPersonalHouse = false;
            }
        }

        [Theory]
        [InlineData("baixing", HouseDataSubType.House, SpiderType.Rent, 2, "http://changzhou.baixing.com/zhengzu/a1.html", "湖塘花园新村三室出租", 2500, 89, "张先生", "13912345678", "a0.html|a2.html")]
        [InlineData("baixing", HouseDataSubType.Shop, SpiderType.Sell, 2, "http://changzhou.baixing.com/shangpu/a41.html", "万达广场底商出售", 150, 80, "郑先生", "13512121212", "a40.html")]
        [InlineData("ganji", HouseDataSubType.House, SpiderType.Rent, 2, "http://cz.ganji.com/fang1/1.htm", "武进湖塘两室一厅", 1800, 65, "李女士", "13912345678", "9.htm")]
        [InlineData("ganji", HouseDataSubType.House, SpiderType.Sell, 2, "http://cz.ganji.com/fang5/21.htm", "新北万达三室两厅", 180, 130, "赵先生", "13912345678", "29.htm")]
        [InlineData("tc58", HouseDataSubType.House, SpiderType.Rent, 2, "http://cz.58.com/zufang/1.shtml", "新北万达两室", 1500, 65, "王先生", "0519-86681234", "9.shtml")]
        [InlineData("tc58", HouseDataSubType.House, SpiderType.Sell, 2, "http://cz.58.com/ershoufang/21.shtml", "新北万达三室两厅", 180, 130, "孙先生", "0519-86681234", "29.shtml")]
        [InlineData("fccs", HouseDataSubType.House, SpiderType.Rent, 2, "http://cz.fccs.com/rent/1.html", "武进湖塘三室两厅", 2200, 90, "赵先生", "13700001111", "0.html")]
        [InlineData("fccs", HouseDataSubType.House, SpiderType.Sell, 2, "http://cz.fccs.com/second/21.html", "武进湖塘三室两厅", 96, 120, "孙先生", "13700003333", "20.html")]
        [InlineData("soufun", HouseDataSubType.House, SpiderType.Rent, 2, "http://zu.cz.soufun.com/chuzu/1.htm", "湖塘花园新村整租", 2000, 89, "钱先生", "13512345678", "9.htm")]
        [InlineData("soufun", HouseDataSubType.House, SpiderType.Sell, 2, "http://esf.cz.soufun.com/chushou/3_21.htm", "新北万达三室两厅", 180, 130, "孙先生", "13812340021", "3_29.htm")]
        [InlineData("yes515", HouseDataSubType.House, SpiderType.Rent, 2, "http://cz.yes515.com/zf/1.html", "花园新村三室", 2500, 89, "张三", "13912340000", "9.html")]
        [InlineData("yes515", HouseDataSubType.House, SpiderType.Sell, 2, "http://cz.yes515.com/esf/1.html", "湖塘花园三室出售", 96, 118, "王五", "13912341111", "9.html")]
        [InlineData("hualongxiang", HouseDataSubType.House, SpiderType.Rent, 1, "http://fang.hualongxiang.com/zf/1.html", "天宁两室出租", 1600, 70, "孙先生", "13600001111", "0.html")]
        [InlineData("hualongxiang", HouseDataSubType.House, SpiderType.Sell, 2, "http://fang.hualongxiang.com/esf/21.html", "红梅新村三室出售", 110, 105, "孙女士", "13600003333", "20.html")]
        [InlineData("czfcw", HouseDataSubType.House, SpiderType.Rent, 2, "http://rent.czfcw.com/rent/1.html", "钟楼一室一厅", 1200, 45, "周女士", "13512340000", "0.html")]
        [InlineData("czfcw", HouseDataSubType.House, SpiderType.Sell, 2, "http://second.czfcw.com/sale/21.html", "新北万达三室出售", 175, 128, "吴先生", "13512343333", "20.html")]
        public void Crawler_StoresThePersonalListingsOfItsListPages(string site, HouseDataSubType subType, SpiderType kind, int count,
            string url, string title, float price, float area, string contacter, string phone, string skipped)
        {
            var detailed = new List<RemindHouseInfo>();
            List<RemindHouseInfo> stored = Crawl(site, subType, kind, detailed);

            Assert.Equal(count, stored.Count);
            RemindHouseInfo r = stored.Single(d => d.PageURL == url);
            // Eight fields are compared at once as object arrays. IsSimple false means the
            // listing's details were read.
            Assert.Equal(new object[] { title, price, area, contacter, phone, false, site, subType },
                new object[] { r.Title, r.Price, r.BuildArea, r.Contacter, r.ContacterTelNO, r.IsSimple, r.SpiderWebsite.WebsiteKey, r.ListpagerKey.SubType });
            // PublishTime must lie within the last three hours.
            Assert.InRange(r.PublishTime, DateTime.Now.AddHours(-3), DateTime.Now);
            // The stored listing must also have been passed to GetDetailedHouseInfoHandler.
            Assert.Contains(detailed, d => d.HouseId == r.HouseId);
            // skipped holds '|'-separated page names that must not be stored, each matched as the
            // end of PageURL after a slash.
            foreach (string page in skipped.Split('|'))
                Assert.DoesNotContain(stored, d => d.PageURL.EndsWith("/" + page));
            // A listing dropped after its details were read no longer counts as unread.
            Assert.Equal(count, UnreadHouse.GetCount(kind));

            // A second run finds nothing new.
            int again = 0;
            // Only the second run's new listings are counted. The store from the first run is not
            // reset, so already stored listings are not new.
            SpiderManager.GetNewHouseDataHandler = d => again++;
            CrawlAtStart(site);
            Assert.Equal(0, again);
        }

        [Fact]
        public void BlacklistedPhone_IsReportedAndNotStored()
        {
            // The entry is in place before the crawl, so the listing with this phone is expected
            // to reach GetDetailedInBlackListHandler.
            BlackList.Add("139 1234-0000");
            try
            {
                var blocked = new List<RemindHouseInfo>();
                List<RemindHouseInfo> stored = Crawl("yes515", HouseDataSubType.House, SpiderType.Rent, blocked: blocked);
                // Exactly one listing is reported and it is absent from the store. One other
                // listing stays, and the unread count of 1 shows the blocked one was not counted.
                Assert.Equal("http://cz.yes515.com/zf/1.html", blocked.Single().PageURL);
                Assert.DoesNotContain(stored, d => d.PageURL == blocked[0].PageURL);
                Assert.Single(stored);
                Assert.Equal(1, UnreadHouse.GetCount(SpiderType.Rent));
            }
            finally
            {
                BlackList.Remove("13912340000");
            }
        }

        /// <summary>
        /// Counts Post calls and runs each callback at once on the calling thread, which shows
        /// where the reader sends its answer.
        /// </summary>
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
            // The recording context is current only while Add is called, so the job must take it
            // at queue time. The old context is restored right after.
            SynchronizationContext.SetSynchronizationContext(ui);
            try
            {
                ParseImageToPhoneManager.Add(new ParseImageToPhone(ParseImageToPhone.GetCds("ganji"), info, d => done.Set()));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
            }
            // Waits up to 20 s for the callback. The number read from the picture must then be on
            // info, and exactly one Post must have gone through the recorded context.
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
            // Builds a fresh RemindHouseInfo for each text, giving its PublishTime when
            // TryParseTime succeeds and null otherwise.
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
            // The absolute forms are built from a date two days back so they stay within the
            // allowed age, and a form without a time gives midnight.
            Assert.Equal(before.Date.AddHours(8).AddMinutes(26), parse(before.ToString("yyyy-MM-dd") + " 08:26"));
            Assert.Equal(before.Date, parse("(" + before.ToString("yyyy.MM.dd") + ")"));
            Assert.Equal(before.Date, parse(before.ToString("yyyy年M月d日")));
            // A month-day text with no year must give that same day.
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
            // add gives the stored item, or null when AddNew refuses it.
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
            // The refresh keeps the first listing's HouseId and is marked Refresh instead of New.
            Assert.Equal(new object[] { first.HouseId, NewTypeEnum.Refresh }, new object[] { refreshed.HouseId, refreshed.NewType });
            add("http://x/2", "花园小区", now.AddHours(-2));
            add("http://x/3", "红梅新村", now.AddHours(-1));
            // The listing is stored, then deleted through the item add returned. Adding it again
            // is refused, so a deleted listing stays out.
            DataAccess.DeletePageInfoByHouseId(add("http://x/4", "花园别墅", now));
            Assert.Null(add("http://x/4", "花园别墅", now));

            var args = new SearchArgs();
            args.ReSetSpiderType(SpiderType.Sell);
            args.HouseArgs.Keyword = "花园";
            args.PagerArgs.PageSize = 1;
            args.PagerArgs.PageIndex = 2;
            // Three stored titles contain the keyword: x/1, refreshed a minute ago, and x/2, two
            // hours old, plus x/4, which was deleted. So RecordCount is 2, and page 2 with one row
            // per page holds x/2.
            Assert.Equal("http://x/2", DataAccess.GetHouseInfoList(args).Single().PageURL);
            Assert.Equal(2, args.PagerArgs.RecordCount);
        }
    }
}
