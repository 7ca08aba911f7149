/*
 * Works out the page count and renders a pager line of links that carry target page numbers for
 * the page to send back.
 */
using System;
using System.Text;

namespace HouseClient.WebInfoExtracter.UI.HouseList
{
    /// <summary>The page shown (1 = first); RecordCount is set by DataAccess.GetHouseInfoList.</summary>
    public class PagerArgs
    {
        public int PageIndex { get; set; } = 1;
        public int PageSize = 20;
        public int RecordCount;

        public int PageCount
        {
            // Ceiling division with a floor of one: 45 records at 20 per page give (45+19)/20 = 3
            // pages, and 0 records still give 1.
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        /// <summary>共n条, first/previous, up to ten page numbers around the shown one, next/last.</summary>
        public string ToHtml()
        {
            int count = PageCount, index = Math.Min(Math.Max(1, PageIndex), count);
            var sb = new StringBuilder("共" + RecordCount + "条 第" + index + "/" + count + "页 ");
            Func<int, string, string> link = delegate(int page, string text) { return "<a name=\"Pager\" pageindex=\"" + page + "\">" + text + "</a> "; };
            if (index > 1)
            {
                sb.Append(link(1, "首页")).Append(link(index - 1, "上一页"));
            }
            // Keeps a ten-page window around the current page: with 30 pages, page 15 shows 11 to
            // 20 and page 28 shows 21 to 30; with 5 pages, all five show.
            int first = Math.Max(1, Math.Min(index - 4, count - 9));
            for (int p = first; p <= Math.Min(count, first + 9); p++)
                sb.Append(p == index ? "<strong>" + p + "</strong> " : link(p, p.ToString()));
            if (index < count)
            {
                sb.Append(link(index + 1, "下一页")).Append(link(count, "尾页"));
            }
            return sb.ToString();
        }
    }
}
