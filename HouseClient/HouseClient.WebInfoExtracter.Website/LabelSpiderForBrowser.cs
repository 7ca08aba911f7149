using System.Text;
using System.Windows.Forms;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>
    /// Detail pages laid out as "label：value" cells, read with the labels of the sibling sites (租金/售价, 面积, 户型,
    /// 楼层, 区域 "district-area", 小区, 地址, 联系人, 电话). Subclasses name their page's markers.
    /// </summary>
    public abstract class LabelSpiderForBrowser : HouseData
    {
        protected abstract Encoding PageEncoding { get; }

        protected abstract void Read(CollectContext context);

        public override void GetSellData(WebBrowser browser)
        {
            GetData(browser);
        }

        public override void GetRentData(WebBrowser browser)
        {
            GetData(browser);
        }

        public void GetData(WebBrowser browser)
        {
            Read(new CollectContext(browser, PageEncoding));
        }

        /// <param name="infoStart">start of the block holding the cells; cells end at cellEnd</param>
        /// <param name="contactStart">start of the block with 联系人/电话 (up to the next cellEnd after each label)</param>
        /// <param name="descriptionStart">start of the description block (up to "&lt;/div&gt;"), read in browser mode</param>
        protected static void ReadLabels(CollectContext context, HouseData data, bool rent, string infoStart, string infoEnd,
            string cellEnd, string contactStart, string descriptionStart)
        {
            data.DataType = rent ? HouseDataType.Rent : HouseDataType.Sell;
            string s = string.Empty;
            if (CrawlHelper.TrySubString1(context.Html, "<h1", "</h1>", ref s) && CrawlHelper.TrySubString1(s, ">", "", ref s))
            {
                data.Title = CrawlHelper.ClearHTML(s);
            }

            string info = string.Empty;
            CrawlHelper.TrySubString1(context.Html, infoStart, infoEnd, ref info);
            if (Cell(info, rent ? "租金：" : "售价：", cellEnd, ref s))
            {
                PerDataExtracter.TryParsePrice(s, ref data);
            }
            if (Cell(info, "面积：", cellEnd, ref s))
            {
                PerDataExtracter.TryParseBuildArea(s, ref data);
            }
            if (Cell(info, "户型：", cellEnd, ref s))
            {
                PerDataExtracter.TryParseHouseType1(s, ref data);
            }
            if (Cell(info, "楼层：", cellEnd, ref s))
            {
                PerDataExtracter.TryParseHouseFloor(s, ref data);
            }
            if (Cell(info, "区域：", cellEnd, ref s))
            {
                string[] parts = s.Split('-');
                data.Wymc = parts[0].Trim();
                if (parts.Length > 1)
                {
                    data.CommName = parts[1].Trim();
                }
            }
            if (Cell(info, "小区：", cellEnd, ref s))
            {
                data.AreaName = s;
            }
            if (Cell(info, "地址：", cellEnd, ref s))
            {
                data.Address = s;
            }

            string contact = string.Empty;
            CrawlHelper.TrySubString1(context.Html, contactStart, "", ref contact);
            if (Cell(contact, "联系人：", cellEnd, ref s))
            {
                data.CustomerData.Customer = s;
            }
            if (Cell(contact, "电话：", cellEnd, ref s))
            {
                data.CustomerData.CustomerTel = CrawlHelper.ClearStrings(s, " ");
            }

            if (context.IsBrowser && CrawlHelper.TrySubString1(context.Html, descriptionStart, "</div>", ref s)
                && CrawlHelper.TrySubString1(s, ">", "", ref s))
            {
                data.Content = s.Trim();
            }
        }

        private static bool Cell(string block, string label, string end, ref string value)
        {
            string s = string.Empty;
            if (!CrawlHelper.TrySubString1(block, label, end, ref s))
            {
                return false;
            }
            value = CrawlHelper.ClearHTML(s);
            return value.Length > 0;
        }
    }
}
