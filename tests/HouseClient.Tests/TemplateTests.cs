/*
 * These tests cover three things: placeholder filling in FormTemplateHelper.FormatContent, the
 * title template window opened from HouseEdit, and the header and footer saved through
 * ContentTemplate appearing in posted content. Form controls are reached through private fields
 * read by reflection. The template button's click returns only after its window closes, so the
 * test's work runs from a timer tick inside that window's message loop, and that work must close
 * the window itself. The header and footer are shared settings, so the test that sets them always
 * turns both off again afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Windows.Forms;
using HouseClient.FormTemplate;
using HouseClientHelper.Ui;
using Xunit;

namespace HouseClient.Tests
{
    /// <summary>
    /// Naming this xunit collection keeps these tests from running in parallel with other classes
    /// in the same collection.
    /// </summary>
    [Collection("HOUSECLIENT_DATA")]
    public class TemplateTests
    {
        static TemplateTests()
        {
            // This runs once, before the first test. When HOUSECLIENT_DATA is unset, it is pointed
            // at a new GUID-named folder under the temp path; a value that is already set is left
            // alone.
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            if (Environment.GetEnvironmentVariable("HOUSECLIENT_DATA") == null)
                Environment.SetEnvironmentVariable("HOUSECLIENT_DATA", Path.Combine(Path.GetTempPath(), "hc-tests-" + Guid.NewGuid().ToString("N")));
        }

        private static T F<T>(object form, string name)
        {
            // Reads a private instance field by name. A misspelled name makes GetField return
            // null, and the call then throws. A field of another type fails the cast.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void FormatContent_PutsTheHouseValuesInThePlaceholders()
        {
            HouseData house = SitePost.NewHouse();
            house.AreaName = "银海<花园>";
            // Values are HTML-encoded, so < and > become entities, while the template's own tags
            // stay as they are. An unknown placeholder such as {NoSuch} is left in the text
            // literally. For example, RoomCount 3, OfficeCount 2, floor 5 of 18 and price 120 give
            // "3室2厅 5/18层 120万".
            Assert.Equal("<b>银海&lt;花园&gt;</b> 3室2厅 5/18层 120万 {NoSuch}",
                FormTemplateHelper.FormatContent(house, "<b>{AreaName}</b> {HouseType.RoomCount}室{HouseType.OfficeCount}厅 {HouseFloor.ProFloor}/{HouseFloor.FloorNum}层 {Price}万 {NoSuch}"));
        }

        // Presses the title template button; once the templates are listed, work gets the window and its page.
        private static void WithTitleTemplates(HouseEdit edit, Action<TemplateForm, HtmlDocument> work)
        {
            Exception error = null;
            // Every 50 ms the timer checks whether the window is open and its page already shows
            // at least one td.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    TemplateForm form = Application.OpenForms.OfType<TemplateForm>().FirstOrDefault();
                    HtmlDocument doc = form == null ? null : form.Controls.OfType<WebBrowser>().Single().Document;
                    if (doc == null || doc.GetElementsByTagName("td").Count == 0)
                        return;
                    // The timer is stopped before work runs, so work runs only once, even if it
                    // pumps messages itself.
                    timer.Stop();
                    try
                    {
                        work(form, doc);
                    }
                    catch (Exception ex)
                    {
                        // An exception thrown inside a tick would not reach the test, so it is
                        // stored here. Closing the form lets PerformClick return, and the
                        // Assert.Null below then fails with it.
                        error = ex;
                        form.Close();
                    }
                };
                timer.Start();
                F<Button>(edit, "But_TitleHelper").PerformClick();
            }
            Assert.Null(error);
        }

        private static string[] Cells(HtmlDocument doc)
        {
            // InnerHtml keeps entities encoded, which is why the picked text is HTML-decoded
            // before it is compared with the text box.
            return doc.GetElementsByTagName("td").Cast<HtmlElement>().Select(td => td.InnerHtml).ToArray();
        }

        [Fact]
        public void PickedTitleTemplate_ReachesHouseEdit_AfterPagingOn()
        {
            string[] page1 = null, page2 = null;
            string picked = null;
            using (HouseEdit edit = new HouseEdit())
            {
                edit.DataType = HouseDataType.Sell;
                edit.Show();
                F<TextBox>(edit, "txtcommName").Text = "银海花园";
                F<TextBox>(edit, "txtprice").Text = "120";
                WithTitleTemplates(edit, (form, doc) =>
                {
                    page1 = Cells(doc);
                    form.Controls.OfType<Button>().Single(b => b.Name == "But_GetMore").PerformClick();
                    // The cell is taken after paging, so the pick comes from the second page. This
                    // relies on the page's td elements being replaced before PerformClick returns.
                    HtmlElement cell = doc.GetElementsByTagName("td")[0];
                    page2 = Cells(doc);
                    picked = cell.InnerHtml;
                    // The mouse events are raised in the same order a pointer would raise them,
                    // before the click picks the cell.
                    cell.RaiseEvent("onmouseenter");
                    cell.RaiseEvent("onmouseleave");
                    cell.InvokeMember("click");
                });

                Assert.Equal(10, page1.Length);
                Assert.NotEmpty(page2);
                // The second page shows none of the first page's ten templates.
                Assert.Empty(page1.Intersect(page2));
                Assert.Contains("银海花园", picked);
                Assert.Equal(HttpUtility.HtmlDecode(picked), F<TextBox>(edit, "txtProName").Text);
            }
        }

        [Fact]
        public void ShopHouse_IsOfferedTheShopTitleTemplates()
        {
            string[] cells = null;
            using (HouseEdit edit = new HouseEdit())
            {
                edit.DataType = HouseDataType.Sell;
                edit.Show();
                // SelectedIndex is set from the enum value, so the combo's item order must match
                // HouseDataSubType.
                F<ComboBox>(edit, "cbHouseType").SelectedIndex = (int)HouseDataSubType.Shop;
                F<TextBox>(edit, "txtcommName").Text = "银海花园";
                WithTitleTemplates(edit, (form, doc) =>
                {
                    cells = Cells(doc);
                    form.Close();
                });
            }
            // A shop gets two templates, and the second starts with the estate name followed by
            // 临街商铺.
            Assert.Equal(2, cells.Length);
            Assert.StartsWith("银海花园 临街商铺", cells[1]);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PostedContent_CarriesTheEnabledHeaderAndFooter(bool footerEnabled)
        {
            try
            {
                // The header is always enabled. Only the footer follows the theory's flag.
                SaveHeaderOrFooter(true, true, "<p>诚信地产 为您服务</p>");
                SaveHeaderOrFooter(false, footerEnabled, "<p>欢迎来电</p>");
                HouseData house = SitePost.NewHouse();
                int houseId = HouseStore.Save(house);
                Assert.True(SitePost.Post(houseId, house, 8, "bhagent", null).Single().Success);

                string sent = StandIn.Find("beihaidc.com/manage.php?action=save").Last().Field("info[content]");
                // The header is placed in front of the house content, and the footer after it only
                // when enabled. The house's own Content stays unchanged.
                Assert.Equal("<p>诚信地产 为您服务</p><p>南北通透，交通方便</p>" + (footerEnabled ? "<p>欢迎来电</p>" : ""), sent);
                Assert.Equal("<p>南北通透，交通方便</p>", house.Content);
            }
            finally
            {
                // The finally block turns both header and footer off again even when an assert
                // fails, so later posts send plain content.
                PostEnableSiteManage.Instance.UpdateTopContent(false, null);
                PostEnableSiteManage.Instance.UpdateBottomContent(false, null);
            }
        }

        // Sets the header (or footer) through ContentTemplate as the user does.
        private static void SaveHeaderOrFooter(bool top, bool enabled, string html)
        {
            // IsTopContent selects whether the header or the footer is edited. Pressing OK stores
            // the HTML and the enabled flag.
            using (ContentTemplate form = new ContentTemplate { IsTopContent = top })
            {
                form.Show();
                F<Control>(form, "htmlEditor1").Text = html;
                F<CheckBox>(form, "cbEnabled").Checked = enabled;
                F<Button>(form, "btnOk").PerformClick();
            }
        }
    }
}
