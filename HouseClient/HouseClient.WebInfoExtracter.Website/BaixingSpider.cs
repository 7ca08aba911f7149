/*
 * Crawls house and shop listings from one classifieds site. NextpageInit builds each list pager's
 * root URL and start URL from the city, the rent-or-sell choice and an optional keyword.
 * GetInfoList turns the current list page into RemindHouseInfo records, and GetInfo later fills
 * each record from its stored detail-page HTML. Both entry points dispatch on SubType and
 * SpiderType and throw for any pairing they do not handle. The sell parsers delegate to the rent
 * parsers, so house rent and sell share one list and detail path, and so do shop rent and sell.
 */
using HouseCommon;
using Openlab.Utils;
using Openlab.Utils.Html;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Web;
using wex_Common;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>
    /// 百姓网 房源信息抓取器
    /// </summary>
    public class BaixingSpider:Spider
    {
        /// <summary>
        /// Sets the inherited _yzmKey to ParseImageToPhone.BaixingCds for every listing type; the
        /// shop branch of NextpageInit assigns the same value again.
        /// </summary>
        public BaixingSpider(SpiderKey spiderKey)
            : base(spiderKey)
        {
            _yzmKey = ParseImageToPhone.BaixingCds;
        }

        /// <summary>
        /// Computes RootUrl and ListPageStartUrl for one list pager; SubTypes other than House and
        /// Shop get only the base setup.
        /// </summary>
        protected override void NextpageInit(Listpager listpager)
        {
            // The assignments below run after the base setup, so they win over anything it sets on
            // the same properties.
            base.NextpageInit(listpager);
            if (listpager.Key.SubType == HouseDataSubType.House)
            {
                // The city comes from the spider's own Key, not from listpager.Key, and _encode is
                // used to resolve it.
                string CityUrl = BaixingSpiderCommon.GetCityUrl(Key.City, _encode);
                // The category label passed is the whole-unit-rent label for RentSpider and the
                // second-hand-sale label otherwise; the result is then made absolute against the
                // city URL.
                string typeUrl = wex_Common.ToolSet.GetCityLink(CityUrl, 
                    listpager.Key.SpiderType == SpiderType.RentSpider ? "整套出租" : "二手房出售", 
                    _encode.BodyName);
                listpager.RootUrl = ToolSet.GetAbsoluteUrl(typeUrl, CityUrl);

                // The personal-listing link is looked up under the category root with a fixed
                // UTF-8 encoding rather than _encode.
                string personlUrl = ToolSet.GetAbsoluteUrl(ToolSet.GetCityLink(listpager.RootUrl, "个人", "UTF-8"),
                    listpager.RootUrl);
                // If no personal link resolves, ListPageStartUrl is left as the base setup had it.
                if (!string.IsNullOrEmpty(personlUrl))
                {
                    if (string.IsNullOrEmpty(listpager.Key.Keyword))
                    {
                        listpager.ListPageStartUrl = personlUrl;
                    }
                    else
                    {
                        // The keyword is URL-encoded into a query parameter; for example the
                        // keyword "a b" gives "<personal url>?query=a+b".
                        listpager.ListPageStartUrl = string.Format("{0}?query={1}", personlUrl, HttpUtility.UrlEncode(listpager.Key.Keyword));
                    }
                }
            }
            else if (listpager.Key.SubType == HouseDataSubType.Shop)
            {
                _yzmKey = ParseImageToPhone.BaixingCds;
                string CityUrl = BaixingSpiderCommon.GetCityUrl(Key.City, _encode);
                // Shop categories use fixed relative paths resolved against the city URL, rather
                // than a link lookup; rent maps to "/jingyingzhuanrang/" and sell to
                // "/shangpuchushou/".
                string typeUrl = ToolSet.GetAbsoluteUrl(
                    listpager.Key.SpiderType == SpiderType.RentSpider ?
                        "/jingyingzhuanrang/" :
                        "/shangpuchushou/",
                    CityUrl);
                listpager.RootUrl = ToolSet.GetAbsoluteUrl(typeUrl, CityUrl);

                // Only shop rentals are narrowed to the personal-listing link; shop sales start
                // from the category root itself.
                string personlUrl = string.Empty;
                if (listpager.Key.SpiderType == SpiderType.RentSpider)
                {
                    personlUrl = ToolSet.GetAbsoluteUrl(ToolSet.GetCityLink(listpager.RootUrl, "个人", "UTF-8"),
                    listpager.RootUrl);
                }
                else
                {
                    personlUrl = listpager.RootUrl;
                }
                if (!string.IsNullOrEmpty(personlUrl))
                {
                    if (string.IsNullOrEmpty(listpager.Key.Keyword))
                    {
                        listpager.ListPageStartUrl = personlUrl;
                    }
                    else
                    {
                        if (listpager.Key.SpiderType == SpiderType.RentSpider)
                        {
                            listpager.ListPageStartUrl = string.Format("{0}?query={1}", personlUrl, HttpUtility.UrlEncode(listpager.Key.Keyword));
                        }
                        else
                        {
                            listpager.ListPageStartUrl = string.Format("{0}?query={1}", personlUrl, HttpUtility.UrlEncode(listpager.Key.Keyword));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the list parser from SubType and SpiderType; House and Shop each support only
        /// RentSpider and SellSpider.
        /// </summary>
        protected override List<RemindHouseInfo> GetInfoList(Listpager listpager)
        {
            if (listpager.Key.SubType == HouseDataSubType.House)
            {
                switch (listpager.Key.SpiderType)
                {
                    case SpiderType.RentSpider:
                        return GetHouseRentResults(listpager);
                    case SpiderType.SellSpider:
                        return GetHouseSellResults(listpager);
                }
            }
            else if (listpager.Key.SubType == HouseDataSubType.Shop)
            {
                switch (listpager.Key.SpiderType)
                {
                    case SpiderType.RentSpider:
                        return GetShopRentResults(listpager);
                    case SpiderType.SellSpider:
                        return GetShopSellResults(listpager);
                }
            }
            // Reached for an unknown SubType as well as an unknown SpiderType, but the message
            // names only the SpiderType.
            throw new Exception(string.Format("Unsupport type: {0}", listpager.Key.SpiderType));
        }

        /// <summary>
        /// Works from the key stored on the record and its saved PageHtml, so it needs no list
        /// pager and can run after the list page is gone.
        /// </summary>
        protected override RemindHouseInfo GetInfo(RemindHouseInfo data)
        {
            if (data.ListpagerKey.SubType == HouseDataSubType.House)
            {
                switch (data.ListpagerKey.SpiderType)
                {
                    case SpiderType.RentSpider:
                        return GetHouseRentDetail(data, data.PageHtml);
                    case SpiderType.SellSpider:
                        return GetHouseSellDetail(data, data.PageHtml);
                }
            }
            else if (data.ListpagerKey.SubType == HouseDataSubType.Shop)
            {
                switch (data.ListpagerKey.SpiderType)
                {
                    case SpiderType.RentSpider:
                        return GetShopRentDetail(data, data.PageHtml);
                    case SpiderType.SellSpider:
                        return GetShopSellDetail(data, data.PageHtml);
                }
            }
            throw new Exception(string.Format("Unsupport type: {0}", data.ListpagerKey.SpiderType));
        }
        #region 房屋出租
        /// <summary>
        /// House list pages come in two layouts, numbered 1 and 2 by GetDataTempNO from the raw
        /// page HTML; any other number throws, which fails the whole page.
        /// </summary>
        public List<RemindHouseInfo> GetHouseRentResults(Listpager listpager)
        {
            int dataTemp = BaixingSpiderCommon.GetDataTempNO(listpager.CurrPageHtmlDoc.HTML);
            switch (dataTemp)
            {
                case 1:
                    return GetHouseRentResults1(listpager);
                case 2:
                    return GetHouseRentResults2(listpager);
            }
            throw new Exception("not find baixing data temp .. ");
        }

        /// <summary>
        /// Layout 1 walks every li under the element with id "normal-list". An item becomes a
        /// record only if it has a "list-content-title" paragraph with a top-level link and a
        /// datetime attribute that TryParseTime accepts; any other item is dropped.
        /// </summary>
        public List<RemindHouseInfo> GetHouseRentResults1(Listpager listpager)
        {
            List<RemindHouseInfo> recordes = new List<RemindHouseInfo>();
            HtmlElement ul = listpager.CurrPageHtmlDoc.GetElementById("normal-list");
            foreach (HtmlElement li in ul.GetElementsByTagName("li"))
            {
                HtmlElement cont = null;
                if(OpenlabHtmlHelper.TryGetHtmlElement(li, TryGetHEByTagEnum.Class, "p", "list-content-title", ref cont))
                {
                    HtmlElement a = null;
                    if(OpenlabHtmlHelper.TryGetTopHtmlElement(cont, "a", ref a))
                    {
                        RemindHouseInfo info = new RemindHouseInfo(listpager.Key);
                        // A missing href becomes an empty string before it is trimmed and resolved
                        // against RootUrl.
                        info.PageURL = ToolSet.GetAbsoluteUrl(a.GetAttributeString("href", "").Trim(),
                            listpager.RootUrl);
                        info.Title = a.Text;
                        string time = string.Empty;
                        // The time is cut from the raw li HTML, between the first `datetime="` and
                        // the next double quote.
                        if (CrawlHelper.TrySubString1(li.HTML, "datetime=\"", "\"", ref time))
                        {
                            if(PerDataExtracter.TryParseTime(time, ref info))
                            {
                                recordes.Add(info);
                            }
                        }
                    }
                }
            }
            return recordes;
        }

        /// <summary>
        /// Layout 2 takes every link with class "topicLink" under the element with id
        /// "listingHead". No time is read, so every matching link becomes a record with no time
        /// filter.
        /// </summary>
        public List<RemindHouseInfo> GetHouseRentResults2(Listpager listpager)
        {
            List<RemindHouseInfo> recordes = new List<RemindHouseInfo>();
            HtmlElement vipTable = listpager.CurrPageHtmlDoc.GetElementById("listingHead");
            foreach (HtmlElement a in vipTable.GetElementsByTagName("a"))
            {
                if (CrawlHelper.EqualsString(a.GetAttributeString("class", string.Empty), "topicLink"))
                {
                    RemindHouseInfo info = new RemindHouseInfo(listpager.Key);
                    info.PageURL = ToolSet.GetAbsoluteUrl(a.GetAttributeString("href", "").Trim(),
                        listpager.RootUrl);
                    info.Title = a.Text;
                    recordes.Add(info);
                }
            }
            return recordes;
        }

        /// <summary>
        /// Fills the passed record in place and returns it, or returns null when the page has no
        /// "meta-table" section. Rows are cut from that section by their label up to the next
        /// "&lt;/tr&gt;", and each row is optional; a missing row leaves its field untouched.
        /// </summary>
        public RemindHouseInfo GetHouseRentDetail(RemindHouseInfo data, string html)
        {
            string info = string.Empty;
            if (!CrawlHelper.TrySubString1(html, "meta-table", "</table>", ref info))
            {
                return null;
            }
            string price = string.Empty;
            // Both the rent label and the price label are tried on the same variable; when both
            // rows exist, the price-label row is parsed last.
            if(CrawlHelper.TrySubString1(info, "租金：", "</tr>", ref price))
            {
                PerDataExtracter.TryParsePrice(price, ref data);
            }
            if (CrawlHelper.TrySubString1(info, "价格：", "</tr>", ref price))
            {
                PerDataExtracter.TryParsePrice(price, ref data);
            }
            string area = string.Empty;
            if(CrawlHelper.TrySubString1(info, "面积：", "</tr>", ref area))
            {
                PerDataExtracter.TryParseBuildArea(area, ref data);
            }
            string hx = string.Empty;
            if(CrawlHelper.TrySubString1(info, "房型：", "</tr>", ref hx))
            {
                PerDataExtracter.TryParseHouseType1(hx, ref data);
            }
            string y = string.Empty;
            string m = string.Empty;
            string x = string.Empty;
            string region = string.Empty;
            // The region row is stripped of HTML and of the "[", "地图" and "]" markers, then split
            // on '-' with empty parts dropped. One part goes to x; two parts go to y and x; three
            // parts go to y, m and x. More than three parts leave all three empty. For example,
            // "A--B" splits to [A, B], giving y = A and x = B.
            if(CrawlHelper.TrySubString1(info, "区域：", "</tr>", ref region))
            {
                region = CrawlHelper.ClearHtmlAndStrings(region, "[", "地图", "]");
                var arr = region.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                if (arr.Length == 1)
                {
                    x = arr[0];
                }
                else if (arr.Length == 2)
                {
                    y = arr[0];
                    x = arr[1];
                }
                else if (arr.Length == 3)
                {
                    y = arr[0];
                    m = arr[1];
                    x = arr[2];
                }
            }
            // Called even when the region row is absent, in which case y, m and x are all empty
            // strings.
            PerDataExtracter.ParseAddress(y, m, string.Empty, x, ref data);

            string contacter = string.Empty;
            if(CrawlHelper.TrySubString1(info, "联系人：", "</tr>", ref contacter))
            {
                // Whitespace is trimmed before the tags are removed, so whitespace inside the tags
                // can remain.
                data.Contacter = CrawlHelper.ClearHTML(contacter.Trim());
            }

            string viewContatcter = string.Empty;
            // The phone number is built from the "viewad-action" block, up to its first "</p>".
            // The visible prefix is the strong text up to its first '*', and the rest is the
            // data-contact attribute in single or double quotes. For example,
            // "<strong>138****</strong>" with data-contact='12345678' gives "13812345678". The
            // number is set only when both parts are found.
            if (CrawlHelper.TrySubString1(html, "viewad-action", "</p>", ref viewContatcter))
            {
                string tel1 = string.Empty, tel2 = string.Empty;
                if (CrawlHelper.TrySubString1(viewContatcter, "<strong", "</strong>", ref tel1))
                {
                    // tel1 is both the source and the target here, so it is replaced by the text
                    // between its first ">" and its first "*".
                    if (CrawlHelper.TrySubString1(tel1, ">", "*", ref tel1))
                    {
                        if (CrawlHelper.TrySubString1(viewContatcter, "data-contact='", "'", ref tel2))
                        {
                            data.ContacterTelNO = tel1 + tel2;
                        }
                        else if (CrawlHelper.TrySubString1(viewContatcter, "data-contact=\"", "\"", ref tel2))
                        {
                            data.ContacterTelNO = tel1 + tel2;
                        }
                    }
                }
            }
            return data;
        }
        #endregion

        #region 房屋出售
        /// <summary>
        /// House sale pages go through the same layout detection and parsers as rentals.
        /// </summary>
        public List<RemindHouseInfo> GetHouseSellResults(Listpager listpager)
        {
            return GetHouseRentResults(listpager);
        }

        public RemindHouseInfo GetHouseSellDetail(RemindHouseInfo data, string html)
        {
            return GetHouseRentDetail(data, html);
        }
        #endregion

        #region 商铺出租
        /// <summary>
        /// Shop list pages have no layout check and are always read as the "normal-list" layout,
        /// with the same title, link and time filtering as house layout 1.
        /// </summary>
        public List<RemindHouseInfo> GetShopRentResults(Listpager listpager)
        {
            List<RemindHouseInfo> recordes = new List<RemindHouseInfo>();

            HtmlElement ul = listpager.CurrPageHtmlDoc.GetElementById("normal-list");
            foreach (HtmlElement li in ul.GetElementsByTagName("li"))
            {
                HtmlElement cont = null;
                if (OpenlabHtmlHelper.TryGetHtmlElement(li, TryGetHEByTagEnum.Class, "p", "list-content-title", ref cont))
                {
                    HtmlElement a = null;
                    if (OpenlabHtmlHelper.TryGetTopHtmlElement(cont, "a", ref a))
                    {
                        RemindHouseInfo info = new RemindHouseInfo(listpager.Key);
                        info.PageURL = ToolSet.GetAbsoluteUrl(a.GetAttributeString("href", "").Trim(), listpager.RootUrl);
                        info.Title = a.Text;
                        string time = string.Empty;
                        if (CrawlHelper.TrySubString1(li.HTML, "datetime=\"", "\"", ref time))
                        {
                            if (PerDataExtracter.TryParseTime(time, ref info))
                            {
                                recordes.Add(info);
                            }
                        }
                    }
                }
            }
            return recordes;
        }

        /// <summary>
        /// This is the same extraction as GetHouseRentDetail except that the room-layout row is not
        /// read, so HouseType is never set for shops.
        /// </summary>
        public RemindHouseInfo GetShopRentDetail(RemindHouseInfo data, string html)
        {
            string info = string.Empty;
            if (!CrawlHelper.TrySubString1(html, "meta-table", "</table>", ref info))
            {
                return null;
            }
            string price = string.Empty;
            if (CrawlHelper.TrySubString1(info, "租金：", "</tr>", ref price))
            {
                PerDataExtracter.TryParsePrice(price, ref data);
            }
            if (CrawlHelper.TrySubString1(info, "价格：", "</tr>", ref price))
            {
                PerDataExtracter.TryParsePrice(price, ref data);
            }
            string area = string.Empty;
            if (CrawlHelper.TrySubString1(info, "面积：", "</tr>", ref area))
            {
                PerDataExtracter.TryParseBuildArea(area, ref data);
            }

            string y = string.Empty;
            string m = string.Empty;
            string x = string.Empty;
            string region = string.Empty;
            if (CrawlHelper.TrySubString1(info, "区域：", "</tr>", ref region))
            {
                region = CrawlHelper.ClearHtmlAndStrings(region, "[", "地图", "]");
                var arr = region.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                if (arr.Length == 1)
                {
                    x = arr[0];
                }
                else if (arr.Length == 2)
                {
                    y = arr[0];
                    x = arr[1];
                }
                else if (arr.Length == 3)
                {
                    y = arr[0];
                    m = arr[1];
                    x = arr[2];
                }
            }
            PerDataExtracter.ParseAddress(y, m, string.Empty, x, ref data);

            string contacter = string.Empty;
            if (CrawlHelper.TrySubString1(info, "联系人：", "</tr>", ref contacter))
            {
                data.Contacter = CrawlHelper.ClearHTML(contacter.Trim());
            }

            string viewContatcter = string.Empty;
            if (CrawlHelper.TrySubString1(html, "viewad-action", "</p>", ref viewContatcter))
            {
                string tel1 = string.Empty, tel2 = string.Empty;
                if (CrawlHelper.TrySubString1(viewContatcter, "<strong", "</strong>", ref tel1))
                {
                    if (CrawlHelper.TrySubString1(tel1, ">", "*", ref tel1))
                    {
                        if (CrawlHelper.TrySubString1(viewContatcter, "data-contact='", "'", ref tel2))
                        {
                            data.ContacterTelNO = tel1 + tel2;
                        }
                        else if (CrawlHelper.TrySubString1(viewContatcter, "data-contact=\"", "\"", ref tel2))
                        {
                            data.ContacterTelNO = tel1 + tel2;
                        }
                    }
                }
            }
            return data;
        }
        #endregion

        #region 商铺出售
        /// <summary>
        /// Shop sale list pages are parsed exactly like shop rentals.
        /// </summary>
        public List<RemindHouseInfo> GetShopSellResults(Listpager listpager)
        {
            List<RemindHouseInfo> recordes = GetShopRentResults(listpager);
            return recordes;
        }

        public RemindHouseInfo GetShopSellDetail(RemindHouseInfo data, string html)
        {
            return GetShopRentDetail(data, html);
        }
        #endregion
    }
}
