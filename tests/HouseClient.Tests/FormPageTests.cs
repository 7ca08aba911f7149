/*
 * Exercises the HTML form and DOM classes from Openlab.Utils.Html through HousePostWebPage and
 * HtmlDocument. One test builds a page from an inline HTML string and checks which fields are
 * posted by default. It then sets the select, radio and checkbox fields by their visible text,
 * edits fields by name, and checks the posted string again. The other test checks the DOM: raw
 * outer HTML and attributes, tag lookup in any case, decoded text, and child navigation on an
 * XML-like reply.
 */
using System.Collections.Generic;
using System.Linq;
using Openlab.Utils.Html;
using Xunit;

namespace HouseClient.Tests
{
    public class FormPageTests
    {
        /// <summary>
        /// The page holds two forms, and page.Form is the first (upper-case FORM), since field
        /// 'second' is never posted. The action keeps its &amp;amp; as written, while field values
        /// and textarea text come back decoded. The button input 'b' and the unchecked radios and
        /// checkboxes show which inputs the post leaves out.
        /// </summary>
        private const string Page = "<html><body><p>x</p><FORM action='/save.asp?a=1&amp;b=2'><table>"
            + "<tr><td>类型：</td><td><select name='type'><option value=''>请选择</option><option value='1'>普通 住宅</option>"
            + "<option value='2'>别墅</option><option>其它</option></select></td></tr>"
            + "<tr><td>装修：</td><td><input type='radio' name='fit' value='1' checked>毛坯 <input type='radio' name='fit' value='2'>精装修 "
            + "<input type='radio' name='fit' value='3'>豪华装修</td></tr>"
            + "<tr><td>配套：</td><td><label><input type='checkbox' name='fac[]' value='tv'>电视</label>"
            + "<label><input type='checkbox' name='fac[]' value='ac'>空调</label><label><input type='checkbox' name='fac[]' value='bed'>床</label></td></tr>"
            + "<tr><td><input name='title' value='a &amp; b'><input type='hidden' name='h' value='1'><input type='button' name='b' value='x'>"
            + "<textarea name='desc'>一 &lt; 二</textarea><input type='submit' name='Submit' value='提交'></td></tr>"
            + "</table></form><form><input name='second'></form></body></html>";

        private static string Posted(HousePostWebPage page)
        {
            // Fields are joined in form order as name=value with no URL encoding, so decoded
            // values such as "a & b" appear verbatim in the expected strings.
            return string.Join("&", page.GetPostFields().Select(f => f.FieldName + "=" + f.FieldValue));
        }

        [Fact]
        public void FillsFormFromPageAndSubmitsCheckedFields()
        {
            HousePostWebPage page = HousePostWebPage.Create(Page);
            Assert.Equal("/save.asp?a=1&amp;b=2", page.Form.GetAttributeString("action", ""));
            // By default the select gives its first option's empty value and the radio gives its
            // checked one (fit=1). No checkbox is ticked, so fac[] is absent, and the button is
            // dropped while the submit button is kept.
            Assert.Equal("type=&fit=1&title=a & b&h=1&desc=一 < 二&Submit=提交", Posted(page));

            List<HtmlElement> rows = page.Form.GetElementsByTagName("tr");
            HtmlElement sel = rows[0].GetElementsByTagName("select")[0];
            // The text "住宅" matches the option "普通 住宅", which contains it, so the value is "1".
            // The third argument is only used when no text matches.
            page.SetSelectByText(sel, "住宅", 2);
            Assert.Equal("1", page.GetFieldByName("type").FieldValue);
            // The option "其它" has no value attribute, so its text becomes the field value.
            page.SetSelectByText(sel, "其它", 0);
            Assert.Equal("其它", page.GetFieldByName("type").FieldValue);
            // No option contains "商铺". With -1 the previous value stays; with 2, the option at
            // index 2 (value "2") is chosen. Without an index, or with the out-of-range 9, the
            // value is left unchanged.
            page.SetSelectByText(sel, "商铺", -1);
            Assert.Equal("其它", page.GetFieldByName("type").FieldValue);
            page.SetSelectByText(sel, "商铺", 2);
            Assert.Equal("2", page.GetFieldByName("type").FieldValue);
            page.SetSelectByText(sel, "商铺");
            page.SetSelectByText(sel, "商铺", 9);
            Assert.Equal("2", page.GetFieldByName("type").FieldValue);

            List<HtmlElement> radios = rows[1].GetElementsByTagName("input");
            // Any one radio of the group is passed, and the text after each radio of that name is
            // matched. "装修" occurs after both the second and third radio, and the third is chosen.
            // "简装" matches none, so index 0 picks the first radio.
            page.SelectRadioByNextText(radios[0], "精装修", 0);
            Assert.Equal("2", page.GetFieldByName("fit").FieldValue);
            page.SelectRadioByNextText(radios[0], "装修", 0);
            Assert.Equal("3", page.GetFieldByName("fit").FieldValue);
            page.SelectRadioByNextText(radios[0], "简装", 0);
            Assert.Equal("1", page.GetFieldByName("fit").FieldValue);

            HtmlElement box = rows[2].GetElementsByTagName("input")[0];
            // With false, ticks are added: the first call ticks ac and ignores the unmatched "冰箱",
            // and the second adds tv. The result is listed in document order, not tick order.
            page.SelectedCheckboxByNextText(box, new List<string> { "空调", "冰箱" }, false);
            page.SelectedCheckboxByNextText(box, new List<string> { "电视" }, false);
            Assert.Equal(new[] { "tv", "ac" }, page.GetFieldsByName("fac[]").Where(f => f.Checked).Select(f => f.FieldValue));
            // With true, only bed is left ticked; tv and ac are both cleared, even though "空调" is
            // in the list.
            page.SelectedCheckboxByNextText(box, new List<string> { "床", "空调" }, true);
            Assert.Equal(new[] { "bed" }, page.GetFieldsByName("fac[]").Where(f => f.Checked).Select(f => f.FieldValue));

            // SetValue replaces an existing field in place, but appends a field for an unknown
            // name, which is why extra=9 comes last. Remove drops Submit from the post.
            page.SetValue("title", "新");
            page.SetValue("extra", "9");
            page.Remove("Submit");
            Assert.Equal("type=2&fit=1&fac[]=bed&title=新&h=1&desc=一 < 二&extra=9", Posted(page));
        }

        [Fact]
        public void DomGivesOuterHtmlFindsTagsInAnyCaseAndKeepsAttributesRaw()
        {
            // HTML returns the element's source text unchanged in case and entities, and attribute
            // lookup by "href" finds HREF. Text decodes &nbsp; to U+00A0 and also decodes &lt;
            // inside script, joining all descendant text with no separator.
            HtmlDocument doc = HtmlDocument.Create("<DIV id='d' class='c'><A HREF='x?a=1&amp;b=2'>甲&nbsp;乙</A><script>var s='&lt;';</script></DIV>");
            HtmlElement a = doc.GetElementsByTagName("a")[0];
            Assert.StartsWith("<A HREF='x?a=1&amp;b=2'>", a.HTML);
            Assert.Equal("x?a=1&amp;b=2", a.GetAttributeString("href", ""));
            // Lookup by "a" or "A", from the document or from a subtree, returns the same element
            // instance.
            Assert.Same(a, doc.GetElementById("d").GetElementsByTagName("A")[0]);
            Assert.Equal("甲\u00a0乙var s='<';", doc.GetElementById("d").Text);

            // The whitespace between tags is not returned as a child: FirstChild is name, Next is
            // address, and LastChild is id. NodeText gives each element's own text.
            HtmlDocument reply = HtmlDocument.Create("<items>\n<item>\n <name>小区</name>\n <address>路1号</address>\n <id>7</id>\n</item>\n</items>");
            HtmlElement item = reply.GetElementsByTagName("ITEM")[0];
            Assert.Equal("小区", item.FirstChild.NodeText);
            Assert.Equal("路1号", item.FirstChild.Next.NodeText);
            Assert.Equal("7", item.LastChild.NodeText);
        }
    }
}
