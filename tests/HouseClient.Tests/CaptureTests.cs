/*
 * Checks how listings are read, both from saved pages and from browse windows. Saved pages are
 * loaded from disk by Page and handed straight to each site's reader. The window tests call
 * StandIn.Start, open HouseViewForm, PersonalHouseListForm or SelectHouseList, then Pump the
 * Windows Forms message loop until the browser shows the wanted page, after which MainForm.Capture
 * reads it. Show flattens a HouseData into one pipe-separated line, so a whole listing is compared
 * as a single string. The shared HOUSECLIENT_DATA collection keeps xUnit from running these tests
 * alongside CrawlTests over the same data folder and DataAccess store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HouseClient.WebInfoExtracter;
using HouseClient.WebInfoExtracter.UI;
using HouseClient.WebInfoExtracter.Website;
using HouseCommon.Plugin;
using Xunit;

namespace HouseClient.Tests
{
    // Collecting listings: the page extractors on the stand-in pages (stubs/sites), and capture from the browse windows.
    [Collection("HOUSECLIENT_DATA")]
    public class CaptureTests
    {
        /// <summary>
        /// Runs once, before any test of the class builds a form with a browser, so the engine
        /// variable and the data folder are in place first.
        /// </summary>
        static CaptureTests()
        {
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            if (Environment.GetEnvironmentVariable("HOUSECLIENT_DATA") == null)
                Environment.SetEnvironmentVariable("HOUSECLIENT_DATA", Path.Combine(Path.GetTempPath(), "hc-tests-" + Guid.NewGuid().ToString("N")));
        }

        private static string Page(string url, Encoding enc, [CallerFilePath] string source = "")
        {
            var u = new Uri(url);
            string path = u.AbsolutePath + (u.Query.Length > 1 ? "@" + u.Query.Substring(1) : "");
            return File.ReadAllText(Path.Combine(Path.GetDirectoryName(source), "..", "..", "stubs", "sites", u.Host + path), enc);
        }

        // type|kind|title|price|area|rooms-halls|floor/floors|estate|address|contact|phone|pictures
        private static string Show(HouseData d)
        {
            // The field order follows the key above. A null Title becomes an empty field, because
            // string.Join writes null as empty. CustomerData and HouseType must be non-null.
            return string.Join("|", d.DataType == HouseDataType.Rent ? "租" : "售", d.SubTypeName, d.Title?.Trim(), d.Price, d.BuildArea,
                d.HouseType.RoomCount + "-" + d.HouseType.OfficeCount, d.HouseFloor, d.AreaName, d.Address,
                d.CustomerData.Customer, d.CustomerData.CustomerTel, d.AllImages.Count);
        }

        /// <summary>
        /// Runs the message loop up to 1500 times with a 10 ms sleep each, about 15 s, so that
        /// navigation and page events are handled on this thread. The final Assert fails the test
        /// if done never became true.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 1500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        [Theory]
        [InlineData("ganji", "cz.ganji.com/fang5/11.htm", "True: 售|普通住宅|湖塘花园三室两厅 南北通透|95|118|3-2|5/6|湖塘花园|花园街18号|王先生|13912345678|2")]
        [InlineData("ganji", "cz.ganji.com/fang8/13.htm", "False: 租|写字楼|万达广场甲级写字楼出租|12000|200|0-0|0/0|万达广场|通江中路88号|赵先生|13700001112|0")]
        [InlineData("tc58", "cz.58.com/zufang/11.shtml", "True: 租|普通住宅|新北万达广场两室一厅|1500|75|2-1|5/18|万达广场|通江中路88号|王先生|0519-86681234|2")]
        [InlineData("tc58", "cz.58.com/hezu/12.shtml", "True: 租|普通住宅|红梅新村主卧出租|800|18|3-2|3/6|红梅新村|红梅路12号|孙女士|0519-86681234|2")]
        [InlineData("tc58", "cz.58.com/ershoufang/13.shtml", "True: 售|普通住宅|武进湖塘三室两厅|95|118|3-2|5/6|湖塘花园|花园街18号|李先生|0519-86681234|1")]
        [InlineData("tc58", "cz.58.com/changfang/15.shtml", "False: 售|普通住宅||0|0|0-0|0/0|||||0")]
        [InlineData("sinaleju", "cz.esf.sina.com.cn/zufang/detail/11", "租|普通住宅|钟楼文化宫两室出租|1800|75|2-1|3/6|文化宫小区|延陵西路8号|孙先生|13612345678|2")]
        [InlineData("sinaleju", "cz.esf.sina.com.cn/detail/14", "售|普通住宅|新北万达三室出售|180|130|3-2|12/18|万达广场|通江中路88号|吴先生|13512345679|1")]
        [InlineData("cqqq", "esf.cq.qq.com/view.php?type=zu&id=11", "租|普通住宅|渝北新牌坊两室出租|2200|80|2-2|12/32|龙湖花园|新牌坊三路8号|钱先生|13883001234|2")]
        [InlineData("house365", "cz.house365.com/rent/11.html", "租|普通住宅|钟楼文化宫两室出租|1500|75|2-1|3/6|文化宫小区|延陵西路8号|吴先生|13912340001|2")]
        [InlineData("house365", "cz.house365.com/sell/13.html", "售|普通住宅|武进湖塘三室两厅|95|118|3-2|5/6|湖塘花园||郑女士|13912340002|2")]
        [InlineData("soufun", "zu.cz.soufun.com/chuzu/3_11.htm", "租|普通住宅|文化宫小区两室精装出租|1800|75|2-1|3/6|文化宫小区|延陵西路8号|李先生|13812340001|2")]
        [InlineData("soufun", "esf.cz.soufun.com/chushou/3_12.htm", "售|普通住宅|湖塘花园三室两厅满五唯一|95|118|3-2|5/6|湖塘花园||王先生|13812340002|1")]
        [InlineData("soufun", "shop.cz.soufun.com/chuzu/3_15.htm", "租|商铺|湖塘商业街临街旺铺出租|5000|60|0-0|1/3|湖塘商业街||周先生|13700001114|2")]
        public void Extractor_ReadsItsPage_AndRefusesWhatItDoesNotHandle(string site, string url, string expected)
        {
            StandIn.Start();
            url = "http://" + url;
            // The ganji, tc58 and cqqq pages are read as UTF-8 and all others as gb2312, matching
            // how the saved files are encoded.
            Encoding enc = site == "cqqq" || site == "ganji" || site == "tc58" ? Encoding.UTF8 : Encoding.GetEncoding("gb2312");
            string html = Page(url, enc), got;
            if (site == "ganji" || site == "tc58")
            {
                // SetData tells whether the page is one its templates handle.
                var g = new GanjiSpiderForBrowser { CurrentUrl = url };
                var t = new TC58SpiderForBrowser { CurrentUrl = url };
                // Both readers are built but only the one for site is used. The "True: " or
                // "False: " prefix in the expected text is SetData's result. A refused page still
                // shows whatever fields were left, which are empty or zero in the changfang case.
                got = site == "ganji" ? g.SetData(html) + ": " + Show(g) : t.SetData(html) + ": " + Show(t);
            }
            else if (site == "soufun")
            {
                var d = new SouFunSpiderForBrowser { CurrentUrl = url };
                // "/chuzu/" in the path means rent and anything else means sell. The host prefix
                // then picks the office reader, the shop reader or the general one.
                HouseDataType type = url.Contains("/chuzu/") ? HouseDataType.Rent : HouseDataType.Sell;
                if (url.Contains("//office.")) SouFunHouseBrowser.SetOfficData(type, d, html);
                else if (url.Contains("//shop.")) SouFunHouseBrowser.SetShopData(type, d, html);
                else SouFunHouseBrowser.SetData(type, d, html);
                got = Show(d);
            }
            else
            {
                // These sites' readers take a CollectContext with no browser. The page URL, raw
                // HTML and parsed HtmlDocument are given up front.
                var context = new CollectContext((WebBrowser)null, enc) { PageUrl = url, Html = html, HtmlDocument = Openlab.Utils.Html.HtmlDocument.Create(html) };
                var d = new HouseData();
                (site == "sinaleju" ? SinalejuSpiderForBrowser.GetData : site == "cqqq" ? CqqqSpiderForBrowser.GetData
                    : (Action<CollectContext, HouseData>)House365SpiderForBrowser.GetData)(context, d);
                // Besides the fields Show prints, these readers must also fill Content.
                Assert.False(string.IsNullOrEmpty(d.Content));
                got = Show(d);
            }
            Assert.Equal(expected, got);
        }

        // The page shown in HouseViewForm, read by the site's extractor over the browser engine; pictures saved locally.
        [Theory]
        [InlineData("soufun", WebSiteType.Rent, "zu.cz.soufun.com/chuzu/1.htm", "租|普通住宅|湖塘花园新村整租|2000|89|3-2|5/6|花园新村|花园街8号|钱先生|13512345678|0")]
        [InlineData("soufun", WebSiteType.Sell, "shop.cz.soufun.com/chushou/3_16.htm", "售|商铺|湖塘商业街商铺出售|120|80|0-0|1/3|湖塘商业街|花园街1号|吴先生|13700001115|1")]
        [InlineData("sinaleju", WebSiteType.Rent, "cz.esf.sina.com.cn/zufang/detail/13", "租|普通住宅|红梅新村两室整租|1600|70|2-1|4/6|红梅新村|红梅路12号|周女士|13512345678|2")]
        public void Capture_ReadsTheShownListingWithItsSitesExtractor(string site, WebSiteType type, string url, string expected)
        {
            StandIn.Start();
            // The newest open HouseViewForm is taken as the one just shown, so windows left open
            // by earlier tests do not interfere.
            HouseViewForm.Show(site, type, "http://" + url, "", "房源", 0);
            HouseViewForm form = Application.OpenForms.OfType<HouseViewForm>().Last();
            HouseData d = Capture(form, "http://" + url);
            form.Dispose();
            Assert.Equal(expected, Show(d));
            // Every picture must have been saved to a file that exists at LocalImage.
            Assert.All(d.AllImages, i => Assert.True(File.Exists(i.LocalImage)));
        }

        // A rent listing the site's crawler stored, opened from the personal listings screen and captured there.
        [Theory]
        [InlineData("ganji", "http://cz.ganji.com/fang1/1.htm", "租|普通住宅|武进湖塘两室一厅|1800|65|2-1|5/6|花园新村||李女士|13912345678|0")]
        [InlineData("baixing", "http://changzhou.baixing.com/zhengzu/a1.html", "租|普通住宅|湖塘花园新村三室出租|2500|89|3-2|0/0|花园街||百姓网用户|13912345678|1")]
        [InlineData("tc58", "http://cz.58.com/zufang/1.shtml", "租|普通住宅|新北万达两室|1500|65|2-1|0/0|万达广场|通江路8号|王先生|0519-86681234|0")]
        [InlineData("fccs", "http://cz.fccs.com/rent/1.html", "租|普通住宅|武进湖塘三室两厅|2200|90|3-2|5/18|花园新村|花园街8号|赵先生|13700001111|0")]
        public void CollectedListing_OpenedFromPersonalListings_CapturesWithItsValuesAndType(string site, string url, string expected)
        {
            StandIn.Start();
            // Starts from an empty store and a config limited to one site, house sub type and
            // rent. CrawlAtStart then crawls through MainForm, so the listing is in the personal
            // list before that list is opened.
            DataAccess.ReCreateDB();
            ExtracterConfig.City = "常州";
            ExtracterConfig.Websites = new List<string> { site };
            ExtracterConfig.SubTypes = new List<HouseDataSubType> { HouseDataSubType.House };
            ExtracterConfig.SpiderTypes = new List<SpiderType> { SpiderType.Rent };
            CrawlTests.CrawlAtStart(site);

            using (var list = new PersonalHouseListForm())
            {
                list.Show();
                // The list is HTML inside the WebBrowser in MainPanel, and the listing's title is
                // a span with name "Title" and an href equal to the URL. Document can be null
                // until loading starts, hence the ?., and the lookup runs again on every call
                // because the page may change.
                Func<HtmlElement> title = () => ((WebBrowser)list.MainPanel.Controls[0]).Document?.GetElementsByTagName("span").Cast<HtmlElement>()
                    .FirstOrDefault(e => e.GetAttribute("name") == "Title" && e.GetAttribute("href") == url);
                Pump(() => title() != null);
                // The click opens a HouseViewForm. Disposing the list form when the using block
                // ends leaves that view open.
                title().InvokeMember("click");
            }
            HouseViewForm view = Application.OpenForms.OfType<HouseViewForm>().Last();
            HouseData d = Capture(view, url);
            view.Dispose();
            Assert.Equal(expected, Show(d));
            Assert.All(d.AllImages, i => Assert.True(File.Exists(i.LocalImage)));
            // A phone given as a picture must either have no URL or point to a local file that
            // exists.
            Assert.True(string.IsNullOrEmpty(d.CustomerData.CustomerTelImgUrl) || File.Exists(d.CustomerData.CustomerTelImgUrl));
        }

        // Waits for the window to show url and captures it.
        private static HouseData Capture(HouseViewForm form, string url)
        {
            // Waits until the browser's Url equals url exactly and the body exists, so a page that
            // lands on a different URL times out here. Capture can give null, as the last test
            // expects.
            Pump(() => form.Browser.Url != null && form.Browser.Url.ToString() == url && form.Browser.Document.Body != null);
            return MainForm.Capture(form);
        }

        [Fact]
        public void Collecting_ListsTheCitysSites_OpensAListingFromTheList_AndCapturesOnlyListings()
        {
            StandIn.Start();
            // The offered sites depend on the user's city, so the city is set for the dialog and
            // put back once the list window is open.
            string city = HouseGlobal.CurrentUser.City;
            HouseGlobal.CurrentUser.City = "常州";
            WebSiteUrl list;
            using (var select = new SelectHouseList { SubType = HouseDataSubType.Office })
            {
                select.Show();
                // Sites are RadioButtons inside scrollPanel, found by a recursive search. For the
                // office sub type in this city the test expects exactly these four, in this order.
                var sites = select.Controls.Find("scrollPanel", true)[0].Controls.Cast<RadioButton>().Select(r => r.Text);
                Assert.Equal(new[] { "百姓网", "赶集网", "58同城", "搜房网" }, sites);
                // The office rent list of a site: its own list page, which links the site's office listings.
                select.SetRent();
                select.Controls.Find("scrollPanel", true)[0].Controls.Cast<RadioButton>().Single(r => r.Text == "搜房网").PerformClick();
                // After the click, CurrentItem is the chosen site's office rent list.
                list = select.CurrentItem;
            }
            HouseListForm listForm = MainForm.OpenSiteList(list);
            HouseGlobal.CurrentUser.City = city;
            Assert.Equal("http://office.cz.soufun.com/zu/house/", listForm.CurUrl);
            // Waits until the list page has at least one link, then clicks the first, which opens
            // the listing in a HouseViewForm.
            Pump(() => listForm.Browser.Document != null && listForm.Browser.Document.GetElementsByTagName("a").Count > 0);
            listForm.Browser.Document.GetElementsByTagName("a")[0].InvokeMember("click");

            HouseViewForm view = Application.OpenForms.OfType<HouseViewForm>().Last();
            HouseData d = Capture(view, "http://office.cz.soufun.com/chuzu/3_13.htm");
            Assert.Equal("租|写字楼|万达广场甲级写字楼整层出租|12000|200|0-0|12/28|万达广场||赵先生|13700001112|1", Show(d));
            // The key returned by HouseStore.Save is what Load takes, and the reloaded listing
            // keeps its title.
            Assert.Equal("万达广场甲级写字楼整层出租", HouseStore.Load(HouseStore.Save(d)).Title);

            // A window that has left the listing has nothing to capture.
            view.Browser.Navigate(listForm.CurUrl);
            // Once the view is back on the list page, Capture gives null.
            Assert.Null(Capture(view, listForm.CurUrl));
            view.Dispose();
            listForm.Dispose();
        }
    }
}
