using System.Text;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>Detail pages of 常州房产网 (rent./second.czfcw.com), gb2312: cells &lt;td&gt; in table.HouseInfo, contact in table.Contact, description div.HouseDesc; rent pages on rent.czfcw.com.</summary>
    public class CzfcwSpiderForBrowser : LabelSpiderForBrowser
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
            ReadLabels(context, data, context.PageUrl.Contains("//rent."), "HouseInfo", "</table>", "</td>", "Contact", "HouseDesc");
        }
    }
}
