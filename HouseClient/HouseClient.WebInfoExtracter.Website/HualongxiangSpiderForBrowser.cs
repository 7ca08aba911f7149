using System.Text;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>Detail pages of 化龙巷 (fang.hualongxiang.com), UTF-8: cells &lt;dd&gt; in dl.house_info, contact in div.contact, description div.describe; rent pages under /zf/.</summary>
    public class HualongxiangSpiderForBrowser : LabelSpiderForBrowser
    {
        protected override Encoding PageEncoding
        {
            get { return Encoding.GetEncoding("utf-8"); }
        }

        protected override void Read(CollectContext context)
        {
            GetData(context, this);
        }

        public static void GetData(CollectContext context, HouseData data)
        {
            ReadLabels(context, data, context.PageUrl.Contains("/zf/"), "house_info", "</dl>", "</dd>", "contact", "describe");
        }
    }
}
