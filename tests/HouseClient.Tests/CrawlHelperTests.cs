/*
 * Unit checks for the crawler's string-cutting, matching, JSON and URL helpers, covering normal
 * input as well as empty marks, null text and failure results.
 */
using System.Collections;
using Xunit;

namespace HouseClient.Tests
{
    public class CrawlHelperTests
    {
        [Fact]
        public void CutsHandleMissingAndEmptyMarks()
        {
            string r = null;
            // Cuts between the first start mark and the next end mark after it.
            Assert.True(CrawlHelper.TrySubString("alert('x');", "alert('", "'", ref r));
            Assert.Equal("x", r);
            // An empty start mark cuts from the beginning of the text, and an empty end mark cuts
            // to its end.
            Assert.True(CrawlHelper.TrySubString1("a(b)c(d)", "", "(", ref r));
            Assert.Equal("a", r);
            Assert.True(CrawlHelper.TrySubString1("更新时间：3天前", "更新时间：", "", ref r));
            Assert.Equal("3天前", r);
            // TrySubString3 starts at the last start mark, giving "b" rather than "a".
            Assert.True(CrawlHelper.TrySubString3("<p>a</p><p>b</p>", "<p>", "<", ref r));
            Assert.Equal("b", r);
            // TrySubString4 cuts to the last end mark, so the parentheses inside the quoted value
            // stay in the result.
            Assert.True(CrawlHelper.TrySubString4("cb({\"a\":\"(x)\"})", "cb(", ")", ref r));
            Assert.Equal("{\"a\":\"(x)\"}", r);
        }

        [Fact]
        public void FailedRefCutKeepsValueAndFailedOutCutGivesEmpty()
        {
            string r = "old";
            // On failure, including null text, the ref forms leave the caller's value as it was.
            // The out forms below set string.Empty instead.
            Assert.False(CrawlHelper.TrySubString("abc", "x", "c", ref r));
            Assert.False(CrawlHelper.TrySubString1("abc", "a", "x", ref r));
            Assert.False(CrawlHelper.TrySubString3(null, "a", "", ref r));
            Assert.Equal("old", r);
            Assert.False("abc".TrySubString("x", "c", out r));
            Assert.Equal(string.Empty, r);
            Assert.False(CrawlHelper.TrySubString1(null, "", "", out r));
            Assert.Equal(string.Empty, r);
        }

        [Fact]
        public void ContainsAndEqualsIgnoreCaseAndNull()
        {
            // ContainsString ignores case. With an array it is true when any element occurs in the
            // text. Null text gives false.
            Assert.True(CrawlHelper.ContainsString("Table_DataItem_12", "table_dataitem"));
            Assert.False(CrawlHelper.ContainsString(null, "a"));
            Assert.True(CrawlHelper.ContainsString("仓库出租", new[] { "厂房", "仓库" }));
            // EqualsString ignores surrounding spaces, and null gives false.
            Assert.True(" 下一页 ".EqualsString("下一页"));
            Assert.False(CrawlHelper.EqualsString(null, "a"));
        }

        [Fact]
        public void JsonDecodeGivesHashtablesArrayListsAndNullForBadText()
        {
            // JSON objects decode to Hashtable and arrays to ArrayList. Text that is not JSON
            // gives null instead of throwing.
            var h = (Hashtable)JSON.JsonDecode("{\"result\":[{\"id\":12,\"ok\":true}],\"t\":\"2013-01-02\"}");
            var row = (Hashtable)((ArrayList)h["result"])[0];
            Assert.Equal("12", row["id"].ToString());
            Assert.Equal("true", row["ok"].ToString().ToLower());
            Assert.Equal("2013-01-02", h["t"]);
            Assert.IsType<ArrayList>(Openlab.Utils.JSON.JsonDecode("[1,[2]]"));
            Assert.Null(JSON.JsonDecode("<html>"));
        }

        [Fact]
        public void AbsoluteUrlResolvesAgainstBase()
        {
            // A path starting with '/' replaces the base's whole path, while a bare name replaces
            // only the last segment. An empty link gives an empty string.
            Assert.Equal("http://gz.58.com/fang/", ToolSet.GetAbsoluteUrl("/fang/", "http://gz.58.com/a/b.htm"));
            Assert.Equal("http://gz.58.com/a/c", ToolSet.GetAbsoluteUrl("c", "http://gz.58.com/a/b.htm"));
            Assert.Equal(string.Empty, ToolSet.GetAbsoluteUrl("", "http://gz.58.com/"));
        }
    }
}
