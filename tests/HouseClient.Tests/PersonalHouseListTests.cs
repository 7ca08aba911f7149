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
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            if (Environment.GetEnvironmentVariable("HOUSECLIENT_DATA") == null)
                Environment.SetEnvironmentVariable("HOUSECLIENT_DATA", Path.Combine(Path.GetTempPath(), "hc-tests-" + Guid.NewGuid().ToString("N")));
        }

        // Three rent listings with details and phones; gives their ids.
        private static int[] Store()
        {
            DataAccess.ReCreateDB();
            UnreadHouse.ReInit();
            var ids = new List<int>();
            foreach (string title in new[] { "花园新村三室", "红梅新村两室", "湖塘一室" })
            {
                var d = new RemindHouseInfo(new SpiderKey { WebsiteKey = "fccs", SpiderType = SpiderType.Rent })
                    { PageURL = "http://cz.fccs.com/rent/" + title, Title = title, PublishTime = DateTime.Now, Contacter = "张先生" };
                DataAccess.AddNew(d);
                d.ContacterTelNO = "1390000000" + ids.Count;
                DataAccess.UpdateDetail(d);
                ids.Add(d.HouseId);
            }
            return ids.ToArray();
        }

        private static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 1000 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        private static HtmlDocument Open(PersonalHouseListForm form)
        {
            form.Show();
            var wb = (WebBrowser)form.MainPanel.Controls[0];
            Pump(() => wb.Document != null && wb.Document.GetElementById("but_Search") != null);
            return wb.Document;
        }

        private static int[] Rows(HtmlDocument doc)
        {
            return doc.GetElementsByTagName("table").Cast<HtmlElement>().Where(t => t.Id != null && t.Id.StartsWith("Table_DataItem_"))
                .Select(t => int.Parse(t.Id.Substring(15))).OrderBy(i => i).ToArray();
        }

        private static HtmlElement Link(HtmlDocument doc, int id, string name)
        {
            return doc.GetElementById("Table_DataItem_" + id).GetElementsByTagName("a").Cast<HtmlElement>().First(a => a.GetAttribute("name") == name);
        }

        private static List<int> Stored(bool? read = null)
        {
            var args = new SearchArgs();
            args.HouseArgs.IsRead = read;
            return DataAccess.GetHouseInfoList(args).Select(d => d.HouseId).ToList();
        }

        [Fact]
        public void Page_ListsTheStore_AndARowsMarkReadAndDeleteChangeIt()
        {
            int[] ids = Store();
            using (var form = new PersonalHouseListForm())
            {
                HtmlDocument doc = Open(form);
                Assert.Equal(ids, Rows(doc));

                Link(doc, ids[0], "SetHasReadItem").InvokeMember("click");
                Assert.Equal(new[] { ids[0] }, Stored(true));

                // The delete asks first: the test answers OK.
                var answer = new System.Windows.Forms.Timer { Interval = 50 };
                answer.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                    if (box != null) box.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                };
                answer.Start();
                Link(doc, ids[1], "DeleteItme").InvokeMember("click");
                answer.Dispose();
                Assert.Equal(new[] { ids[0], ids[2] }, Stored().OrderBy(i => i));
                Assert.Equal(new[] { ids[2] }, Rows(doc));
            }
        }

        [Fact]
        public void Search_NarrowsTheList()
        {
            int[] ids = Store();
            using (var form = new PersonalHouseListForm())
            {
                HtmlDocument doc = Open(form);
                doc.GetElementById("txt_Keyword").SetAttribute("value", "新村");
                doc.GetElementById("but_Search").InvokeMember("click");
                Pump(() => Rows(doc).Length == 2);
                Assert.Equal(new[] { ids[0], ids[1] }, Rows(doc));
            }
        }

        [Fact]
        public void BlacklistedPhone_TakesItsListingOffThePageAndOutOfTheStore()
        {
            int[] ids = Store();
            using (var form = new PersonalHouseListForm())
            {
                HtmlDocument doc = Open(form);
                doc.GetElementById("AddBlackList_" + ids[2]).InvokeMember("click");
                try
                {
                    Assert.Equal(new[] { ids[0], ids[1] }, Rows(doc));
                    Assert.Equal(new[] { ids[0], ids[1] }, Stored().OrderBy(i => i));
                    Assert.Contains("13900000002", BlackList.GetAll());
                }
                finally
                {
                    BlackList.Remove("13900000002");
                }
            }
        }
    }
}
