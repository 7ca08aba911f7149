using System.Text;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>Detail pages of 房产超市 (www.fccs.com city sites), gb2312: cells &lt;li&gt; in div.house-info, contact in div.contact, description div.house-desc; rent pages under /rent/.</summary>
    public class FccsSpiderForBrowser : LabelSpiderForBrowser
    {
        protected override Encoding PageEncoding
        {
            get { return Encoding.GetEncoding("gb2312"); }
        }

        protected override void Read(CollectContext context)
        {
            GetData(context, this);
        }

        public static void GetData(CollectContext context, HouseData data)
        {
            ReadLabels(context, data, context.PageUrl.Contains("/rent/"), "house-info", "</ul>", "</li>", "contact", "house-desc");
        }
    }
}
