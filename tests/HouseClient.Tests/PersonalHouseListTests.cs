/*
 * Opens PersonalHouseListForm, whose main panel hosts a WebBrowser page, and drives that page
 * through DOM clicks, checking both the rendered rows and what DataAccess returns. Each test first
 * rebuilds the database with three known rent listings. It then pumps the message loop until the
 * page shows its search button, and acts. The static constructor sets the environment before any
 * test runs. The class shares the HOUSECLIENT_DATA collection, so it never runs at the same time
 * as HouseEditTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HouseClient.WebInfoExtracter;
using HouseClient.WebInfoExtracter.UI;
using HouseClient.WebInfoExtracter.UI.HouseList;
using Xunit;

namespace HouseClient.Tests
{
    // The personal listings screen over the browser engine stand-in, on listings put in the store.
    [Collection("HOUSECLIENT_DATA")]
    public class PersonalHouseListTests
    {
        static PersonalHouseListTests()
        {
            // Set once, before the first form creates its browser control.
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            // A data folder is only chosen when none is set, so a folder already set in this
            // process is kept.
            if (Environment.GetEnvironmentVariable("HOUSECLIENT_DATA") == null)
                Environment.SetEnvironmentVariable("HOUSECLIENT_DATA", Path.Combine(Path.GetTempPath(), "hc-tests-" + Guid.NewGuid().ToString("N")));
        }

        // Three rent listings with details, phones and prices 2500, 1700, 900; gives their ids.
        private static int[] Store()
        {
            // Rebuilding the database and resetting UnreadHouse give every test the same starting
            // store; the ids come from AddNew.
            DataAccess.ReCreateDB();
            UnreadHouse.ReInit();
            var ids = new List<int>();
            foreach (string title in new[] { "花园新村三室", "红梅新村两室", "湖塘一室" })
            {
                var d = new RemindHouseInfo(new SpiderKey { WebsiteKey = "fccs", SpiderType = SpiderType.Rent })
                    { PageURL = "http://cz.fccs.com/rent/" + title, Title = title, PublishTime = DateTime.Now, Contacter = "张先生", Price = 2500 - 800 * ids.Count };
                DataAccess.AddNew(d);
                // The phone is set after AddNew and saved through UpdateDetail, giving 13900000000
                // to 13900000002. The last of these is the one the blacklist test uses.
                d.ContacterTelNO = "1390000000" + ids.Count;
                DataAccess.UpdateDetail(d);
                ids.Add(d.HouseId);
            }
            return ids.ToArray();
        }

        private static void Pump(Func<bool> done)
        {
            // Up to 1000 rounds of 10 ms, about ten seconds. DoEvents lets the browser load and
            // run its script on this thread, and the final assert fails if time ran out.
            for (int i = 0; i < 1000 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        // The page as shown now (a dialog or a reload may have replaced it).
        private static HtmlDocument Page(PersonalHouseListForm form)
        {
            // The browser is taken to be the first control of MainPanel. A document counts as
            // loaded only once but_Search exists, and null keeps Pump waiting.
            HtmlDocument doc = ((WebBrowser)form.MainPanel.Controls[0]).Document;
            return doc != null && doc.GetElementById("but_Search") != null ? doc : null;
        }

        private static PersonalHouseListForm Open()
        {
            var form = new PersonalHouseListForm();
            form.Show();
            Pump(() => Page(form) != null);
            return form;
        }

        private static int[] Rows(HtmlDocument doc)
        {
            // Listing ids are read from table ids "Table_DataItem_<id>", where 15 is the prefix
            // length. They are sorted so comparisons ignore display order.
            return doc.GetElementsByTagName("table").Cast<HtmlElement>().Where(t => t.Id != null && t.Id.StartsWith("Table_DataItem_"))
                .Select(t => int.Parse(t.Id.Substring(15))).OrderBy(i => i).ToArray();
        }

        private static HtmlElement Link(HtmlDocument doc, int id, string name)
        {
            // First throws if the row has no link with that name.
            return doc.GetElementById("Table_DataItem_" + id).GetElementsByTagName("a").Cast<HtmlElement>().First(a => a.GetAttribute("name") == name);
        }

        private static List<int> Stored(bool? read = null)
        {
            // With IsRead null, every stored listing is returned regardless of read state, as the
            // calls without an argument show.
            var args = new SearchArgs();
            args.HouseArgs.IsRead = read;
            return DataAccess.GetHouseInfoList(args).Select(d => d.HouseId).ToList();
        }

        [Fact]
        public void Page_ListsTheStore_AndARowsMarkReadAndDeleteChangeIt()
        {
            int[] ids = Store();
            using (PersonalHouseListForm form = Open())
            {
                Assert.Equal(ids, Rows(Page(form)));

                // Only the clicked listing is stored as read.
                Link(Page(form), ids[0], "SetHasReadItem").InvokeMember("click");
                Assert.Equal(new[] { ids[0] }, Stored(true));

                // The delete asks first: the test answers OK.
                var answer = new System.Windows.Forms.Timer { Interval = 50 };
                // The timer ticks on the UI thread while the confirmation box is pumping messages,
                // finds the box by its type name and clicks its first button.
                answer.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                    if (box != null) box.Controls.OfType<Button>().First().PerformClick();
                };
                answer.Start();
                Link(Page(form), ids[1], "DeleteItme").InvokeMember("click");
                answer.Dispose();
                Assert.Equal(new[] { ids[0], ids[2] }, Stored().OrderBy(i => i));
                // The page is fetched again because the delete replaces it; only the third listing
                // is left showing.
                Assert.Equal(new[] { ids[2] }, Rows(Page(form)));
            }
        }

        [Fact]
        public void Search_NarrowsTheList()
        {
            int[] ids = Store();
            using (PersonalHouseListForm form = Open())
            {
                // The keyword is set through the value attribute; only the first two titles
                // contain "新村".
                Page(form).GetElementById("txt_Keyword").SetAttribute("value", "新村");
                Page(form).GetElementById("but_Search").InvokeMember("click");
                Assert.Equal(new[] { ids[0], ids[1] }, Rows(Page(form)));
            }
        }

        [Fact]
        public void Filters_NarrowTheListFromItsFirstPage()
        {
            int[] ids = Store();
            var args = new SearchArgs();
            // PageIndex starts at 2, yet the query below still returns the matching listing, so
            // the filter results are counted from the first page.
            args.PagerArgs.PageIndex = 2;
            // Index 4 is the band shown in bold as 1500-2000元, which only the 1700 listing falls
            // in.
            args.HouseArgs.SetIndex("HouseOfRentPriceArgs", 4);
            Assert.Contains("<strong>1500-2000元</strong>", args.HouseArgs.ToHtml());
            Assert.Equal(new[] { ids[1] }, DataAccess.GetHouseInfoList(args).Select(d => d.HouseId));
            // A custom range of 800-2000 takes in 1700 and 900, and ToHtml puts the start value
            // into the HouseOfRentPriceArgs_S input.
            args.HouseArgs.SetCustomValue("HouseOfRentPriceArgs", 800, 2000);
            Assert.Equal(new[] { ids[1], ids[2] }, DataAccess.GetHouseInfoList(args).Select(d => d.HouseId).OrderBy(i => i));
            Assert.Contains("id=\"HouseOfRentPriceArgs_S\" value=\"800\"", args.HouseArgs.ToHtml());
        }

        [Fact]
        public void BlacklistedPhone_TakesItsListingOffThePageAndOutOfTheStore()
        {
            int[] ids = Store();
            using (PersonalHouseListForm form = Open())
            {
                // Blacklists the third listing's phone, 13900000002.
                Page(form).GetElementById("AddBlackList_" + ids[2]).InvokeMember("click");
                try
                {
                    Assert.Equal(new[] { ids[0], ids[1] }, Rows(Page(form)));
                    Assert.Equal(new[] { ids[0], ids[1] }, Stored().OrderBy(i => i));
                    Assert.Contains("13900000002", BlackList.GetAll());
                }
                finally
                {
                    // The number is removed again so that the third listing made by the next Store
                    // call, which has the same phone, is not affected.
                    BlackList.Remove("13900000002");
                }
            }
        }
    }
}
