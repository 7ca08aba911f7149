/*
 * Crawls a real-estate listing site for one search key, covering residences, offices and shops,
 * each with its own spider types. NextpageInit builds the Listpager's RootUrl and first list-page
 * URL. It can then narrow that URL to the Key.Wymc and Key.Comm anchors. GetInfoList and
 * GetNextPageUrl read the page the Listpager currently holds, and GetInfo fills one record from
 * its detail page. Residence city roots are scraped from a city-list page once and cached in the
 * two fields; office and shop roots come from WebsiteConfig. The gb2312 encoding set in the
 * constructor is used for keyword URL-encoding and the residence rental detail context.
 */
#region コ<references>
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Linq;
using System.Collections.Generic;
using HouseClient;
using Common;
using HouseCommon.Model;
using Openlab.Utils.Html;
#endregion

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>
    /// 搜房
    /// </summary>
    public class SoufunSpider : Spider
    {
        #region コ<field>

        /// <summary>
        /// Cached residence rental city root, read by the Rent and HireSefHouse branches. Empty
        /// means not yet looked up. After a failed lookup it holds the marker "error", so the city
        /// list is not downloaded again.
        /// </summary>
        string _RentCityUrl = string.Empty;
        /// <summary>
        /// Cached residence sale city root, shared by the Sell and AskingBuyHouse branches. It
        /// follows the same rule: empty until looked up, and "error" after a failed lookup.
        /// </summary>
        string _SellCityUrl = string.Empty;

        #endregion

        #region コ<constructor>

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="spiderKey">搜索关键字</param>
        public SoufunSpider(SpiderKey spiderKey)
            : base(spiderKey)
        {
            // Keywords are URL-encoded with this encoding in NextpageInit, and the residence
            // rental detail context is built with it in GetInfo.
            this._encode = Encoding.GetEncoding("gb2312");
        }

        #endregion

        #region コ<properties>

        /// <summary>
        /// 租房界面
        /// </summary>
        private string RentCityUrl
        {
            // Lazy getter. The first read downloads the rental city list and searches it for
            // Key.City. Later reads return the cached value, so the Rent and HireSefHouse paths
            // share one lookup.
            get
            {
                if (string.IsNullOrEmpty(_RentCityUrl))
                {
                    this._RentCityUrl = GetCityUrl(@"http://zu.cq.soufun.com/cities.aspx", this.Key.City);

                    //标记url失败，不再提交
                    if (string.IsNullOrEmpty(_RentCityUrl))
                    {
                        // Appending to an empty string gives exactly "error". This non-empty value
                        // makes the check above false on later reads, so the download is not
                        // repeated.
                        this._RentCityUrl += "error";
                    }
                }
                return _RentCityUrl;
            }
        }
        /// <summary>
        /// 二手房界面
        /// </summary>
        private string SellCityUrl
        {
            // Lazy getter for the sale city list. It works like RentCityUrl, and the Sell and
            // AskingBuyHouse branches share its single lookup.
            get
            {
                if (string.IsNullOrEmpty(_SellCityUrl))
                {
                    this._SellCityUrl = GetCityUrl(@"http://esf.cq.soufun.com/newsecond/esfcities.aspx", this.Key.City);

                   //标记url失败，不再提交
                    if (string.IsNullOrEmpty(_SellCityUrl))
                    {
                        // This is the same failure marker as for rentals, and it keeps later reads
                        // from downloading the sale city list again.
                        this._SellCityUrl += "error";
                    }
                }
                return _SellCityUrl;
            }
        }

        #endregion

        #region コ<spider methods>

        /// <summary>
        /// Downloads citylisturl with the spider's cookies and base.Encode. It then walks the
        /// page's anchors in document order and returns the raw href of the first anchor whose text
        /// contains city. The href is not made absolute here. An empty string comes back when no
        /// anchor matches, and the callers turn that into the "error" marker.
        /// </summary>
        string GetCityUrl(string citylisturl, string city)
        {
            string target = string.Empty;
            // The client lives only for this one download and is disposed when the using block
            // ends. The match found inside the block is kept in target.
            using (HttpClient httpClient = new HttpClient(this.Cookies, base.Encode))
            {
                string citylistPageHtml = httpClient.DownloadString(citylisturl);
                var doc = HtmlDocument.Create(citylistPageHtml);
                foreach (HtmlElement element in doc.GetElementsByTagName("a"))
                {
                    // The first match wins. A short city name also matches any earlier anchor
                    // whose text merely contains it, so anchor order on the city-list page decides
                    // the result.
                    if (CrawlHelper.ContainsString(element.Text, city))
                    {
                        target = element.GetAttributeString("href", "");
                        break;
                    }
                }
            }
            return target;
        }

        /// <summary>
        /// 抓取器网页初始化
        /// </summary>
        /// <param name="listpager"></param>
        protected override void NextpageInit(HouseClient.Listpager listpager)
        {
            // The base setup runs first. The switch below then sets RootUrl and, when a city root
            // is known, overwrites ListPageStartUrl. For any SubType or SpiderType not handled
            // here, the values left by the base call stay in place.
            base.NextpageInit(listpager);

            // Residence start URLs are built from the scraped city root plus a path suffix that
            // depends on the spider type. A keyword, if given, is folded into the final path
            // segment after the inner switch.
            switch (listpager.Key.SubType)
            {
                case HouseDataSubType.Residence:
                    {
                        switch (listpager.Key.SpiderType)
                        {
                            case SpiderType.Rent:
                                {
                                    //租房
                                    var cityUrl = this.RentCityUrl;
                                    // RootUrl keeps the city root exactly as scraped. It is used
                                    // later to make list entries and next-page links absolute,
                                    // while the start URL gets the suffix.
                                    listpager.RootUrl = cityUrl;
                                    if (!string.IsNullOrEmpty(cityUrl))
                                    {
                                        listpager.ListPageStartUrl = cityUrl;
                                        // The root is given one trailing slash so the suffix does
                                        // not glue onto its last segment. For example, both 'R'
                                        // and 'R/' become 'R/house/a21-n31/'.
                                        if (!listpager.ListPageStartUrl.EndsWith("/"))
                                        {
                                            listpager.ListPageStartUrl += "/";
                                        }
                                        // The two cities named here use their own rental list
                                        // path, 'renthouse/a21-n31/'. Every other city uses
                                        // 'house/a21-n31/'.
                                        if (this.Key.City == "乌鲁木齐" || this.Key.City == "克拉玛依")
                                        {
                                            //特殊城市格式
                                            listpager.ListPageStartUrl += "renthouse/a21-n31/";
                                        }
                                        else
                                        {
                                            listpager.ListPageStartUrl += "house/a21-n31/";
                                        }
                                    }
                                }
                                break;
                            case SpiderType.Sell:
                                {
                                    //二手房
                                    var cityUrl = this.SellCityUrl;
                                    listpager.RootUrl = cityUrl;
                                    if (!string.IsNullOrEmpty(cityUrl))
                                    {
                                        listpager.ListPageStartUrl = cityUrl;
                                        if (!listpager.ListPageStartUrl.EndsWith("/"))
                                        {
                                            listpager.ListPageStartUrl += "/";
                                        }
                                        // For sale lists, the same two cities use 'esfhouse-h02/'
                                        // and every other city uses 'house/a21/'.
                                        if (this.Key.City == "乌鲁木齐" || this.Key.City == "克拉玛依")
                                        {
                                            //特殊城市格式
                                            listpager.ListPageStartUrl += "esfhouse-h02/";
                                        }
                                        else
                                        {
                                            listpager.ListPageStartUrl += "house/a21/";
                                        }
                                    }
                                }
                                break;
                            case SpiderType.HireSefHouse:
                                //求租
                                {
                                    // This check comes before the city lookup. For these two
                                    // cities the exception is thrown without downloading the
                                    // rental city list.
                                    if (this.Key.City == "乌鲁木齐" || this.Key.City == "克拉玛依")
                                    {
                                        //乌鲁木齐、克拉玛依没有求租栏目
                                        throw new Exception(string.Format("Unsupport city:{0}", this.Key.City));
                                    }
                                    // Wanted-to-rent lists sit under the rental city root with the
                                    // 'qiuzu/' suffix. They share the cached lookup with the Rent
                                    // branch.
                                    var cityUrl = this.RentCityUrl;
                                    listpager.RootUrl = cityUrl;
                                    if (!string.IsNullOrEmpty(cityUrl))
                                    {
                                        listpager.ListPageStartUrl = cityUrl;
                                        if (!listpager.ListPageStartUrl.EndsWith("/"))
                                        {
                                            listpager.ListPageStartUrl += "/";
                                        }
                                        listpager.ListPageStartUrl += "qiuzu/";
                                    }
                                }
                                break;
                            case SpiderType.AskingBuyHouse:
                                //求购
                                {
                                    if (this.Key.City == "乌鲁木齐" || this.Key.City == "克拉玛依")
                                    {
                                        //乌鲁木齐、克拉玛依没有求购栏目
                                        throw new Exception(string.Format("Unsupport city:{0}", this.Key.City));
                                    }
                                    // Wanted-to-buy lists sit under the sale city root with the
                                    // 'qiugou/' suffix. They share the cached lookup with the Sell
                                    // branch.
                                    var cityUrl = this.SellCityUrl;
                                    listpager.RootUrl = cityUrl;
                                    if (!string.IsNullOrEmpty(cityUrl))
                                    {
                                        listpager.ListPageStartUrl = cityUrl;
                                        if (!listpager.ListPageStartUrl.EndsWith("/"))
                                        {
                                            listpager.ListPageStartUrl += "/";
                                        }
                                        listpager.ListPageStartUrl += "qiugou/";
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        //
                        if (!string.IsNullOrEmpty(listpager.ListPageStartUrl))
                        {
                            // With no keyword, the start URL is used as built.
                            if (string.IsNullOrEmpty(listpager.Key.Keyword))
                            {
                            }
                            else
                            {
                                // The keyword replaces the final slash as a '-kw' segment. Trace:
                                // 'R/house/a21-n31/' with keyword K becomes
                                // 'R/house/a21-n31-kwE/', where E is K URL-encoded in gb2312.
                                // 'R/qiuzu/' likewise becomes 'R/qiuzu-kwE/'.
                                if (listpager.ListPageStartUrl.EndsWith("/"))
                                {
                                    listpager.ListPageStartUrl = listpager.ListPageStartUrl.Remove(listpager.ListPageStartUrl.Length - 1);
                                }
                                listpager.ListPageStartUrl = string.Format("{0}-kw{1}/", listpager.ListPageStartUrl, HttpUtility.UrlEncode(listpager.Key.Keyword, this._encode));
                            }
                        }
                    }
                    break;
                case HouseDataSubType.OfficeBuilding:
                    {
                        // Office roots are read from configuration, not scraped. When none is
                        // found, RootUrl is empty and ListPageStartUrl keeps the value from the
                        // base call.
                        listpager.RootUrl = GetCurrentCityUrl(HouseDataSubType.OfficeBuilding);
                        if (!string.IsNullOrEmpty(listpager.RootUrl))
                        {
                            switch (listpager.Key.SpiderType)
                            {
                                case SpiderType.Rent:
                                    {
                                        if (string.IsNullOrEmpty(listpager.Key.Keyword))
                                        {
                                            // The path is resolved against RootUrl by
                                            // ToolSet.GetAbsoluteUrl. Rental lists live under /zu/
                                            // and sale lists under /shou/.
                                            listpager.ListPageStartUrl = ToolSet.GetAbsoluteUrl(@"/zu/house/a21/", listpager.RootUrl);
                                        }
                                        else
                                        {
                                            // With a keyword, the '-kw' segment is built straight
                                            // into the path, for example '/zu/house/a21-kwE/'
                                            // where E is the gb2312-encoded keyword.
                                            listpager.ListPageStartUrl = ToolSet.GetAbsoluteUrl(@"/zu/house/a21-kw" + HttpUtility.UrlEncode(listpager.Key.Keyword, this._encode) + @"/", listpager.RootUrl);
                                        }
                                    }
                                    break;
                                case SpiderType.Sell:
                                    {
                                        if (string.IsNullOrEmpty(listpager.Key.Keyword))
                                        {
                                            listpager.ListPageStartUrl = ToolSet.GetAbsoluteUrl(@"/shou/house/a21/", listpager.RootUrl);
                                        }
                                        else
                                        {
                                            listpager.ListPageStartUrl = ToolSet.GetAbsoluteUrl(@"/shou/house/a21-kw" + HttpUtility.UrlEncode(listpager.Key.Keyword, this._encode) + @"/", listpager.RootUrl);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    break;
                case HouseDataSubType.ShopHouse:
                    {
                        // Shop lists use the same /zu/ and /shou/ paths and keyword form as
                        // offices. Only the configured root differs.
                        listpager.RootUrl = GetCurrentCityUrl(HouseDataSubType.ShopHouse);
                        if (!string.IsNullOrEmpty(listpager.RootUrl))
                        {
                            switch (listpager.Key.SpiderType)
                            {
                                case SpiderType.Rent:
                                    {
                                        if (string.IsNullOrEmpty(listpager.Key.Keyword))
                                        {
                                            listpager.ListPageStartUrl = ToolSet.GetAbsoluteUrl(@"/zu/house/a21/", listpager.RootUrl);
                                        }
                                        else
                                        {
                                            listpager.ListPageStartUrl = ToolSet.GetAbsoluteUrl(@"/zu/house/a21-kw" + HttpUtility.UrlEncode(listpager.Key.Keyword, this._encode) + @"/", listpager.RootUrl);
                                        }
                                    }
                                    break;
                                case SpiderType.Sell:
                                    {
                                        if (string.IsNullOrEmpty(listpager.Key.Keyword))
                                        {
                                            listpager.ListPageStartUrl = ToolSet.GetAbsoluteUrl(@"/shou/house/a21/", listpager.RootUrl);
                                        }
                                        else
                                        {
                                            listpager.ListPageStartUrl = ToolSet.GetAbsoluteUrl(@"/shou/house/a21-kw" + HttpUtility.UrlEncode(listpager.Key.Keyword, this._encode) + @"/", listpager.RootUrl);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            //
            if (!string.IsNullOrEmpty(listpager.Key.Wymc))
            {
                //检索物业名称锚点
                string wymcUrl = string.Empty;
                // This runs for every subtype once the start URL is set.
                // ToolSet.TryGetGoalAnchorUrl gets the current start URL, the encoding and a
                // predicate that tests an anchor with CheckAreaGoalAnchor against Key.Wymc. On
                // success, the URL it returns becomes the new start URL.
                if (ToolSet.TryGetGoalAnchorUrl(listpager.ListPageStartUrl, this.Encode, (a) =>
                    {
                        return this.CheckAreaGoalAnchor(a, listpager.Key.Wymc);
                    }, out wymcUrl))
                {
                    listpager.ListPageStartUrl = wymcUrl;
                    //
                    if (!string.IsNullOrEmpty(listpager.Key.Comm))
                    {
                        //检索小区名称锚点
                        string commUrl = string.Empty;
                        // The Key.Comm search starts from the page found for Key.Wymc, so it only
                        // runs after that first narrowing succeeds. The crawl starts at the
                        // Key.Comm page only when both match.
                        if (ToolSet.TryGetGoalAnchorUrl(listpager.ListPageStartUrl, this.Encode, (a) =>
                            {
                                return this.CheckAreaGoalAnchor(a, listpager.Key.Comm);
                            }, out commUrl))
                        {
                            listpager.ListPageStartUrl = commUrl;
                        }
                        else
                        {
                            // A Key.Comm miss is logged, and the crawl starts from the Key.Wymc
                            // page instead of failing.
                            RemindLogManager.Error(string.Format(@"NextpageInit-soufun-{0}-{1} not find comm:{2} url:{3}", listpager.Key.SubType, listpager.Key.SpiderType, listpager.Key.Comm, listpager.ListPageStartUrl));
                        }
                    }
                }
                else
                {
                    // On a Key.Wymc miss the error is logged, the start URL stays unnarrowed, and
                    // Key.Comm is not tried even when it is set.
                    RemindLogManager.Error(string.Format(@"NextpageInit-soufun-{0}-{1} not find wymc:{2} url:{3}", listpager.Key.SubType, listpager.Key.SpiderType, listpager.Key.Wymc, listpager.ListPageStartUrl));
                }
            }
        }

        /// <summary>
        /// 检查区域（物业名称／小区）的锚点
        /// </summary>
        /// <param name="a"></param>
        /// <param name="goalText"></param>
        /// <returns></returns>
        bool CheckAreaGoalAnchor(HtmlElement a, string goalText)
        {
            // Decides whether an anchor names goalText. The anchor text is trimmed, only the part
            // before the first '(' is kept, and the result is compared with
            // CrawlHelper.EqualsString. For example, an anchor reading 'Name(12)' matches a goal
            // of 'Name'.
            bool ok = false;
            string text = a.Text;
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Trim();
            }
            //1(1)
            if (text.Contains(@"("))
            {
                // With an empty start marker, the capture runs from the beginning of text up to
                // the '(' and is written back into text.
                CrawlHelper.TrySubString1(text, @"", "(", ref text);
            }
            if (CrawlHelper.EqualsString(text, goalText))
            {
                ok = true;
            }
            return ok;
        }

        /// <summary>
        /// 尝试取得下一页Url
        /// </summary>
        /// <param name="listpager"></param>
        /// <returns></returns>
        protected override string GetNextPageUrl(HouseClient.Listpager listpager)
        {
            // Walks the current page's anchors in order and takes the first one whose text equals
            // 下一页 ('next page'). Its href is resolved against RootUrl. An empty string is returned
            // when no such link exists.
            string result = string.Empty;
            //屏蔽html块,防止无效下一页链接
            string nextClearText = listpager.CurrPageHtmlDoc.HTML.Replace(@"<div class=""feedback1029"">", @"</style><div>");
            var soupNext = HtmlDocument.Create(nextClearText);
            foreach (HtmlElement ele in soupNext.GetElementsByTagName("a"))
            {
                if (CrawlHelper.EqualsString(ele.Text , "下一页"))
                {
                    result = ToolSet.GetAbsoluteUrl(ele.GetAttributeString("href", ""), listpager.RootUrl);
                    break;
                }
            }
            return result;
        }

        #region コ<实现>

        /// <summary>
        /// Dispatches on SubType, then SpiderType, to the list parser for the current page. Every
        /// SubType/SpiderType pair without a parser, including the inner defaults that only break,
        /// falls through to the throw at the end.
        /// </summary>
        protected override List<HouseClient.RemindHouseInfo> GetInfoList(Listpager listpager)
        {
            switch (listpager.Key.SubType)
            {
                case HouseDataSubType.Residence:
                    // This must come before the residence parsers, because they read
                    // CurrPageHtmlDoc.HTML. Office and shop pages are parsed without this
                    // cleaning.
                    ClearDirtyHtml(listpager);
                    switch (listpager.Key.SpiderType)
                    {
                        case SpiderType.Rent:
                            return GetHouseRentResults(listpager);
                        case SpiderType.Sell:
                            return GetHouseSellResults(listpager);
                        case SpiderType.HireSefHouse:
                            return GetHouseToHireResults(listpager);
                        case SpiderType.AskingBuyHouse:
                            return GetHouseToBuyResults(listpager);
                        default:
                            break;
                    }
                    break;
                case HouseDataSubType.OfficeBuilding:
                    switch (listpager.Key.SpiderType)
                    {
                        case SpiderType.Rent:
                            return GetOfficeRentResults(listpager);
                        case SpiderType.Sell:
                            return GetOfficeSellResults(listpager);
                        default:
                            break;
                    }
                    break;
                case HouseDataSubType.ShopHouse:
                    switch (listpager.Key.SpiderType)
                    {
                        case SpiderType.Rent:
                            return GetShopRentResults(listpager);
                        case SpiderType.Sell:
                            return GetShopSellResults(listpager);
                    }
                    break;
                default:
                    break;
            }
            throw new Exception(string.Format(@"Unsupport type", listpager.Key.SpiderType));
        }

        /// <summary>
        /// Fills one list record from its detail page, using the same SubType/SpiderType dispatch
        /// as GetInfoList. Apart from residence rentals, the parsers read data.PageHtml and write
        /// into data itself. The residence sale and wanted-to-rent parsers return null when their
        /// required block is missing, so a caller can get null back.
        /// </summary>
        protected override RemindHouseInfo GetInfo(RemindHouseInfo data)
        {
            switch (data.ListpagerKey.SubType)
            {
                case HouseDataSubType.Residence:
                    switch (data.ListpagerKey.SpiderType)
                    {
                        case SpiderType.Rent:
                            {
                                // Residence rentals are handled by a separate browser class. It
                                // gets a context built from the record and the gb2312 encoding,
                                // fills a fresh HouseData, and Adapter receives both objects, with
                                // data by ref, so the results end up in the record that is
                                // returned.
                                CollectContext cxt = new CollectContext(data, this._encode);
                                HouseData newData = new HouseData();
                                SouFunHouseRentBrowser.GetData(cxt, newData);
                                RemindHouseInfo.Adapter(newData, ref data);
                                return data;
                            }
                        case SpiderType.Sell:
                            return GetHouseSellDetailResult(data, data.PageHtml);
                        case SpiderType.HireSefHouse:
                            return GetHouseToHireDetailResult(data, data.PageHtml);
                        case SpiderType.AskingBuyHouse:
                            return GetHouseToBuyDetailResult(data, data.PageHtml);
                        default:
                            break;
                    }
                    break;
                case HouseDataSubType.OfficeBuilding:
                    switch (data.ListpagerKey.SpiderType)
                    {
                        case SpiderType.Rent:
                            return GetOfficeRentDetailResult(data, data.PageHtml);
                        case SpiderType.Sell:
                            return GetOfficeSellDetailResult(data, data.PageHtml);
                        default:
                            break;
                    }
                    break;
                case HouseDataSubType.ShopHouse:
                    switch (data.ListpagerKey.SpiderType)
                    {
                        case SpiderType.Rent:
                            return GetShopRentDetailResult(data, data.PageHtml);
                        case SpiderType.Sell:
                            return GetShopSellDetailResult(data, data.PageHtml);
                    }
                    break;
                default:
                    break;
            }
            throw new Exception(string.Format(@"Unsupport type", data.ListpagerKey.SpiderType));
        }

        #endregion

        #endregion

        #region コ<tool methods>

        /// <summary>
        /// Looks up the configured sub-site for subType under the site key and returns its root for
        /// Key.City from SupportCityListDic. When no sub-site is configured for subType, an empty
        /// string is returned, which NextpageInit treats as no root.
        /// </summary>
        private string GetCurrentCityUrl(HouseDataSubType subType)
        {
            string result = string.Empty;
            WebsiteSub sub = null;
            if (WebsiteConfig.TryGetWebsiteSub("soufun", subType, out sub))
            {
                result = sub.SupportCityListDic[this.Key.City];
            }
            return result;
        }

        /// <summary>
        /// Removes one malformed style tag from the raw CurrPageHtml with CrawlHelper.ClearStrings
        /// and rebuilds CurrPageHtmlDoc from the result. Because it starts from CurrPageHtml, any
        /// earlier change made only to the parsed document is replaced.
        /// </summary>
        void ClearDirtyHtml(Listpager listpager)
        {
            var s = HouseClient.CrawlHelper.ClearStrings(listpager.CurrPageHtml, new string[] { @"<style=""margin: 0px 0px 0px 6px""></style=""margin:>" });
            listpager.CurrPageHtmlDoc = HtmlDocument.Create(s);
        }

        #endregion

        #region コ<实现细节>

        #region コ<Residence spider>

        /// <summary>
        /// 取得住宅租赁页面
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public List<RemindHouseInfo> GetHouseRentResults(Listpager listpager)
        {
            // The capacity is only a starting size; pages with more listings still add every
            // entry.
            List<RemindHouseInfo> results = new List<RemindHouseInfo>(175);

            // The page counts as empty only when both phrases, meaning 'sorry' and 'not found',
            // appear. An empty list is then returned and nothing is parsed.
            if (listpager.CurrPageHtmlDoc.HTML.Contains("抱歉") && listpager.CurrPageHtmlDoc.HTML.Contains("没有找到"))
            {
                //没有找到记录
                return results;
            }

            //屏蔽html块,防止无效下一页链接
            var objURLHTML = listpager.CurrPageHtmlDoc.HTML.Replace(@"<div class=""feedback1029"">", @"</style><div>");
            // Parsing the altered copy leaves CurrPageHtmlDoc as ClearDirtyHtml built it. The loop
            // below reads only this local document.
            var objTablefind = HtmlDocument.Create(objURLHTML);
            //搜搜国际物业不需要获取图片

            var imgInof = objTablefind.GetElementById(@"houseinfoimg");
            //获取每个房产条目链接
            foreach (HtmlElement ele in objTablefind.GetElementsByTagName("div"))
            {
                // Each div whose class equals 'house' is one listing. Its first anchor gives the
                // detail URL, made absolute against RootUrl, and the trimmed title. Its first dt
                // holds the refresh time.
                if (CrawlHelper.EqualsString(ele.GetAttributeString("class", string.Empty), "house"))
                {
                    HtmlElement a = null;
                    if (OpenlabHtmlHelper.TryGetTopHtmlElement(ele, "a", ref a))
                    {
                        RemindHouseInfo syncData = new RemindHouseInfo(listpager.Key);
                        syncData.PageURL = ToolSet.GetAbsoluteUrl(a.GetAttributeString("href", string.Empty), listpager.RootUrl);
                        syncData.Title = a.NodeText.Trim();
                        //
                        HtmlElement dt = null;
                        if (OpenlabHtmlHelper.TryGetTopHtmlElement(ele, "dt", ref dt))
                        {
                            string freshtime = string.Empty;
                            // For rental lists, the time text runs from the opening '<span>' to
                            // the next '<'. A listing is added only when
                            // PerDataExtracter.TryParseTime accepts that text, and that call
                            // receives syncData by ref. Listings with no dt, no span or an
                            // unparsable time are dropped.
                            if (CrawlHelper.TrySubString3(dt.HTML, @"<span>", @"<", ref freshtime))
                            {
                                //
                                if (PerDataExtracter.TryParseTime(freshtime, ref syncData))
                                {
                                    results.Add(syncData);
                                }
                            }
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// 取得住宅出售页面
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public List<RemindHouseInfo> GetHouseSellResults(Listpager listpager)
        {
            List<RemindHouseInfo> results = new List<RemindHouseInfo>(175);

            // The empty-page rule is the same as for rentals: both phrases must appear before an
            // empty list is returned.
            if (listpager.CurrPageHtmlDoc.HTML.Contains("抱歉") && listpager.CurrPageHtmlDoc.HTML.Contains("没有找到"))
            {
                //没有找到记录
                return results;
            }

            //屏蔽html块,防止无效下一页链接
            var objURLHTML = listpager.CurrPageHtmlDoc.HTML.Replace(@"<div class=""feedback1029"">", @"</style><div>");
            var objTablefind = HtmlDocument.Create(objURLHTML);
            //搜搜国际物业不需要获取图片

            var imgInof = objTablefind.GetElementById(@"houseinfoimg");
            //获取每个房产条目链接
            foreach (HtmlElement ele in objTablefind.GetElementsByTagName("div"))
            {
                // Sale listings use the same div class 'house' container, first anchor and first
                // dt as the rental list.
                if (CrawlHelper.EqualsString(ele.GetAttributeString("class", string.Empty), "house"))
                {
                    HtmlElement a = null;
                    if (OpenlabHtmlHelper.TryGetTopHtmlElement(ele, "a", ref a))
                    {
                        RemindHouseInfo syncData = new RemindHouseInfo(listpager.Key);
                        syncData.PageURL = ToolSet.GetAbsoluteUrl(a.GetAttributeString("href", string.Empty), listpager.RootUrl);
                        syncData.Title = a.NodeText.Trim();
                        //
                        HtmlElement dt = null;
                        if (OpenlabHtmlHelper.TryGetTopHtmlElement(ele, "dt", ref dt))
                        {
                            string freshtime = string.Empty;
                            // Unlike the rental list, the time text here is read after the closing
                            // '</span>', up to the next '<'.
                            if (CrawlHelper.TrySubString3(dt.HTML, @"</span>", @"<", ref freshtime))
                            {
                                //
                                if (PerDataExtracter.TryParseTime(freshtime, ref syncData))
                                {
                                    results.Add(syncData);
                                }
                            }
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// 取得住宅出售详细页面
        /// </summary>
        /// <param name="pageURL"></param>
        /// <returns></returns>
        private RemindHouseInfo GetHouseSellDetailResult(RemindHouseInfo data, string html)
        {
            /*1．价格
             * <dl class="price">
                    <dt>
                        <span style="float:left;"><strong>69</strong>万&nbsp;
                        <div id="hiddenPrice" style="display: block; position: absolute; width: auto; height: auto;">
                            <span style="font-weight:bold;color:#FF6500">
                                单价：6437元      <br />定价：1024万<br />建筑面积：159平米</span></div>
                        </span>
                        <span class="Translate g3 gf gbml">
                            <a onclick="MorTracking(&#39;t=list&amp;tp=list_zf_c8&#39;)" href="/map/zhonghuan.htm" class="g3" title="中环骏景二期房价走势">房价走势</a>
                        </span>
                    </dt>
                    <dd><img src="http://img015.soufun.com/0/04/104/168/1G31150014241117071.jpe " alt="中环骏景二期" width="60px" height="60px" /></dd>
                </dl>
             * */
            string priceHtml = string.Empty;
            // The price block is the one required section. Without it the page is treated as
            // abnormal, null is returned, and nothing else is parsed. Every other field below is
            // optional and keeps its earlier value when its markers are missing.
            if (!CrawlHelper.TrySubString1(html, @"class=""price""", @"</dl>", ref priceHtml))
            {
                //价格定位失败，异常网页
                return null;
            }
            string wymcxq = string.Empty;
            //楼盘名称：<strong>中环骏景二期</strong>( <a href="/xiaoqu/58125333/">中环骏景二期</a>) <a href="http://chongqing.7loupan.com/loupan/zhonghuan/" target="_blank" style="color:#FF0000">[搜搜楼盘信息]</a></dt>
            if (CrawlHelper.TrySubString1(html, @"楼盘名称：", @"</dt>", ref wymcxq))
            {
                //"<a href="/xiaoqu/58818376/">朝阳里</a> &nbsp;("
                if (CrawlHelper.TrySubString1(wymcxq, @"( ", @")", ref wymcxq))
                {
                    //"朝阳里</a> &nbsp;;"
                    wymcxq = wymcxq.Replace(@"</a>", @";");
                    //
                    wymcxq = CrawlHelper.ClearHTML(wymcxq);
                    var wymcxqArr = wymcxq.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
                    //楼盘名称
                    if (wymcxqArr.Length > 0)
                    {
                        data.Wymc = wymcxqArr[0];
                    }
                    //检索小区名称
                    if (wymcxqArr.Length > 1)
                    {
                        data.Common = wymcxqArr[1];
                    }
                }
            }
            //小区名称：<strong>中环骏景二期</strong></dt>
            if (CrawlHelper.TrySubString1(html, @"小区名称：", @"</strong>", ref wymcxq))
            {
                wymcxq = CrawlHelper.ClearHTML(wymcxq);
                data.AreaName = wymcxq;
            }

            string addr = string.Empty;
            //地址：<a target="_blank" href="/map/3/zhonghuan.htm">中环新线交叉口(四公里)附近 重庆九龙坡区</a>
            if (CrawlHelper.TrySubString1(html, @"址：", @"</dt>", ref addr))
            {
                addr = CrawlHelper.ClearHTML(addr);
                data.Address = addr;
            }
            PerDataExtracter.ParseAddress(ref data);
            //价钱
            string nextMoneyHtml = string.Empty;
            //<div id="hiddenPrice" style="display: block; position: absolute; width: auto; height: auto;"><span style="font-weight:bold;color:#FF6500">单价：14500元      <br />定价：580万<br />建筑面积：400平米</span></div>
            if (CrawlHelper.TrySubString1(priceHtml, @"价：", @"万", ref nextMoneyHtml))
            {
                //"6288</a></div>" 单价：61111元<br />定价：99万
                if (CrawlHelper.TrySubString1(nextMoneyHtml, @">", @"<", ref nextMoneyHtml))
                {
                    //"68"
                    float price = 0;
                    // float.TryParse uses the current culture's number format. On failure, Price
                    // keeps its earlier value.
                    if (float.TryParse(nextMoneyHtml, out price))
                    {
                        data.Price = price;
                    }
                }
            }
            //新房户型
            string xfhxHtml = string.Empty;
            //<dt>户型：3室2厅 2卫&nbsp;&nbsp;<strong id="lblMs"></strong></dt>
            HouseType houseType = null;
            // The layout is read from the class="house" block: from '型：' up to 'dd', then the text
            // between '>' and '<', for example '3室1厅1卫'. A new HouseType is parsed and assigned
            // only when all three cuts succeed.
            if (CrawlHelper.TrySubString1(html, @"class=""house""", @"</dl>", ref xfhxHtml))
            {
                if (CrawlHelper.TrySubString1(xfhxHtml, @"型：", @"dd", ref xfhxHtml))
                {
                    //"3室1厅1卫"
                    if (CrawlHelper.TrySubString1(xfhxHtml, @">", @"<", ref xfhxHtml))
                    {
                        //
                        houseType = new HouseType();
                        houseType.ParseSouFun(xfhxHtml);
                        data.HouseType = houseType;
                    }
                }
            }
            //建筑面积
            string buildarea = string.Empty;
            // <dt>面积：<strong>400</strong>平米</dt>
            if (CrawlHelper.TrySubString1(priceHtml, @"面积：", @"平", ref buildarea))
            {
                //"400</strong>"
                if (CrawlHelper.TrySubString1(buildarea, @">", @"<", ref buildarea))
                {
                    //"400"
                    float buildareaNum = 0;
                    if (float.TryParse(buildarea, out buildareaNum))
                    {
                        data.BuildArea = buildareaNum;
                    }
                }
            }
            //所在层
            string floorInfo = string.Empty;
            //楼层：--/17层
            if (CrawlHelper.TrySubString1(html, @"层：", @"</dd>", ref floorInfo))
            {
                PerDataExtracter.TryParseHouseFloor(floorInfo, ref data);
            }
            //联系人
            //class="card">联系人：<a rel="nofollow" class="black13" target="_blank" href="/user/...">...</a></dt>
            if (CrawlHelper.TrySubString1(html, @"""card""", @"dl>", ref html))
            {
                //联系人：<a rel="nofollow" class="black13" target="_blank" href="/user/...">...</a>
                string contacter = string.Empty;
                // The contact name is the text after '人：' up to the next tag, trimmed.
                if (CrawlHelper.TrySubString1(html, @"人：", @"<", ref contacter))
                {
                    data.Contacter = contacter.Trim();
                }
                string phone = string.Empty;
                // <input id="Hidden1" type="hidden" value="" /></dt>
                if (CrawlHelper.TrySubString1(html, @"Hidden1", @">", ref phone))
                {
                    CrawlHelper.TrySubString1(html, @"value=""", @"""", ref phone);
                    data.ContacterTelNO = phone;
                }
                // Fallback when no phone was read: the text between '>' and '<' inside the first
                // 'strong'…'strong' span of the card, as in the manager-phone line shown above.
                if (string.IsNullOrEmpty(phone))
                {
                    //客户经理电话：<strong></strong></span>
                    if (CrawlHelper.TrySubString1(html, @"strong", @"strong", ref phone))
                    {
                        if (CrawlHelper.TrySubString1(phone, @">", @"<", ref phone))
                        {
                            data.ContacterTelNO = phone;
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// 取得求购页面
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public List<RemindHouseInfo> GetHouseToBuyResults(Listpager listpager)
        {
            // Wanted-to-buy lists use the wanted-to-rent list layout, so that parser is reused as
            // is. The records it makes still carry this listpager's key.
            List<RemindHouseInfo> results = GetHouseToHireResults(listpager);
            return results;
        }

        /// <summary>
        /// 求购详细
        /// </summary>
        /// <param name="pageURL"></param>
        /// <returns></returns>
        private RemindHouseInfo GetHouseToBuyDetailResult(RemindHouseInfo data, string html)
        {
            /*1．地址
             * <dl class="info"><dt>求购区域：<strong><a href="http://beijing.qiugou.soufun.com/fangyuan-a030" 
                target="_blank">朝阳</a>-<a href="http://beijing.qiugou.soufun.com/fangyuan-a01260/" 
                target="_blank">安贞</a>-<a href="http://beijing.qiugou.soufun.com/fangyuan-a01278/" 
                target="_blank">和平里</a>-<a href="http://beijing.qiugou.soufun.com/fangyuan-a01279/" 
                target="_blank">朝阳门</a>-<a href="http://beijing.qiugou.soufun.com/fangyuan-a01269/" 
                target="_blank">建国门外</a>-<a href="http://beijing.qiugou.soufun.com/fangyuan-a01277/" 
                target="_blank">左家庄</a></strong>
                [ <a href="http://www.7loupan.com/loupan/index.php?keyword=%D6%D0%D0%C2%CB%E3%B0%FC[%B4%F3]" 
                target="_blank" style="color:#F00">搜搜楼盘信息</a> ]
                <a href='http://news.7loupan.com/newloupan/article-93-7.html' 
                target="_blank" style="color:#000">[楼盘促销]</a></dt>
                <dt>期望总价：<span>2300万(均价59775元/平)</span> <a 
                href="http://40-a.cn/cj/?dm=fromsoufun070816&amp;bd=beijing_msg_msg" target="_blank"><IMG 
                alt="" src="http://image38.in0356.com/2012/04/02/n.gif" border=0></a></dt>
                <dt>期望面积：38-385平米</dt><dt>期望户型：2-3室2厅1卫<font color="#0000ff">(满足尽量多条件)</font></dt>
                <dd><span>联系电话:<strong style="font-size:14px"></strong><font color="red"> </font></span></dd></dl>
             * */
            string wymcxqHtml = string.Empty;
            // The wanted area runs from '求购区域：' up to the first '['. After the tags are removed,
            // the linked district names remain, joined by the '-' between the anchors.
            if (CrawlHelper.TrySubString1(html, @"求购区域：", @"[", ref wymcxqHtml))
            {
                wymcxqHtml = CrawlHelper.ClearHTML(wymcxqHtml);
                data.Address = wymcxqHtml;
            }
            // This page carries no estate names of its own, so Wymc and Common are copied from the
            // search key.
            data.Wymc = data.ListpagerKey.Wymc;
            data.Common = data.ListpagerKey.Comm;
            //
            PerDataExtracter.ParseAddress(ref data);
            //
            string priceTotal = string.Empty;
            //
            if (CrawlHelper.TrySubString1(html, @"期望总价：", @"万", ref priceTotal))
            {
                // Trace with the sample: the capture '<span>2300' is cut after 'span', leaving
                // '>2300', then after '>', leaving '2300'. An empty end marker keeps the rest of
                // the string. Price is stored in 万.
                if (CrawlHelper.TrySubString1(priceTotal, @"span", @"", ref priceTotal))
                {
                    if (CrawlHelper.TrySubString1(priceTotal, @">", @"", ref priceTotal))
                    {
                        float price = 0;
                        if (float.TryParse(priceTotal, out price))
                        {
                            data.Price = price;
                        }
                    }
                }
            }
            //
            string buildArea = string.Empty;
            if (CrawlHelper.TrySubString1(html, @"期望面积：", @"平米", ref buildArea))
            {
                //
                int index = -1;
                // Scans from the end for the last non-digit and keeps only the digits after it.
                // For a range like "38-385" the result is the upper bound, 385. A decimal such as
                // "38.5" keeps only "5". If every character is a digit, index stays -1 and the
                // whole number is kept, for example "385" stays "385".
                for (int i = buildArea.Length - 1; i >= 0 ; i--)
                {
                    int parseIgnore = 0;
                    if (!int.TryParse(buildArea[i].ToString(), out parseIgnore))
                    {
                        index = i;
                        break;
                    }
                }
                // Substring keeps the characters after index. For '38-385' the length is 6 and
                // index is 2, so Substring(3, 3) gives '385'. When the last character is not a
                // digit, the length is 0, the parse below fails, and BuildArea is left unchanged.
                buildArea = buildArea.Substring(index + 1, buildArea.Length - 1 - index);
                //
                float area = 0;
                if (float.TryParse(buildArea, out area))
                {
                    data.BuildArea = area;
                }
            }
            //方式
            string expectHuxing = string.Empty;
            HouseType houseType = null;
            //<dt>期望户型：3室1厅1卫<font color="#0000ff">(满足尽量多条件)</font></dt>
            if (CrawlHelper.TrySubString1(html, @"期望户型：", @"</dd>", ref expectHuxing))
            {
                //"3室1厅1卫<font color="#0000ff">(满足尽量多条件)</font></dt>"
                if (CrawlHelper.TrySubString1(expectHuxing, @"", @"<", ref expectHuxing))
                {
                    //
                    houseType = new HouseType();
                    houseType.ParseSouFun(expectHuxing);
                    data.HouseType = houseType;
                }
            }
            //联系人
            string telNO = string.Empty;
            // The phone is the text between '联系电话:' and '</font>', with everything up to the first
            // '>' removed and the rest trimmed.
            if (CrawlHelper.TrySubString1(html, @"联系电话:", @"</font>", ref telNO))
            {
                if (CrawlHelper.TrySubString1(telNO, @">", @"", ref telNO))
                {
                    data.ContacterTelNO = telNO.Trim();
                }
            }
            //联系人
            string contacter = string.Empty;
            //<dd><span>联系电话:<strong style="font-size:14px"></strong><font color="red"> </dd></dl>
            if (CrawlHelper.TrySubString1(html, @"联系电话:", @"span", ref contacter))
            {
                //" 姓名:<strong style="font-size:14px"></strong><font color="red">"
                if (CrawlHelper.TrySubString1(contacter, @"</font>", @"<", ref contacter))
                {
                    data.Contacter = contacter.Trim();
                }
            }
            return data;
        }

        /// <summary>
        /// 取得求租列表
        /// </summary>
        /// <param name="listpager"></param>
        /// <returns></returns>
        public List<RemindHouseInfo> GetHouseToHireResults(Listpager listpager)
        {
            // The capacity is only a starting size and does not limit how many requests are
            // collected.
            List<RemindHouseInfo> results = new List<RemindHouseInfo>(252);

            // The empty-page rule is the same as for the other lists: both phrases must appear
            // before an empty list is returned.
            if (listpager.CurrPageHtmlDoc.HTML.Contains("抱歉") && listpager.CurrPageHtmlDoc.HTML.Contains("没有找到"))
            {
                //没有找到记录
                return results;
            }

            HtmlElement qizulist = null;
            // Finds the div whose class contains 'qiuzu', and each li inside it is one request.
            // Without that div, the empty list is returned.
            if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.TagNameContainsClass,
                "div", "qiuzu", ref qizulist))
            {
                //搜索目标组件
                var liItems = qizulist.GetElementsByTagName("li");
                foreach (var item in liItems)
                {
                    HtmlElement h4 = null;
                    //
                    if (OpenlabHtmlHelper.TryGetTopHtmlElement(item, "a", ref h4))
                    {
                        RemindHouseInfo syncData = new RemindHouseInfo(listpager.Key);
                        syncData.PageURL = ToolSet.GetAbsoluteUrl(h4.GetAttributeString("href", string.Empty),listpager.RootUrl);
                        syncData.Title = h4.NodeText;
                        //
                        string freshtimespan = string.Empty;
                        // The time sits after the 'li5' marker, and the following cut drops
                        // everything up to '>'. A li without the marker, or with an unparsable
                        // time, is skipped.
                        if (CrawlHelper.TrySubString3(item.HTML, @"li5", @"</", ref freshtimespan))
                        {
                            //"><span>2012-03-01</span</span><span style="width:39px;border:0px;padding:0px">129万</span>"
                            if (CrawlHelper.TrySubString3(freshtimespan, @">", @"", ref freshtimespan))
                            {
                                //"2012-03-01"
                                if (PerDataExtracter.TryParseTime(freshtimespan, ref syncData))
                                {
                                    //
                                    results.Add(syncData);
                                }
                            }
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// 求租详细
        /// </summary>
        /// <param name="pageURL"></param>
        /// <returns></returns>
        private RemindHouseInfo GetHouseToHireDetailResult(RemindHouseInfo data, string html)
        {
            /*1．地址*/
            string currHtml = string.Empty;
            // The info block is required, and null is returned without it. Only the area below is
            // read from this block; the other fields search the whole page.
            if (!CrawlHelper.TrySubString1(html, @"class=""info""", @"</dl>", ref currHtml))
            {
                //求租区域异常
                return null;
            }
            string wymcxqHtml = string.Empty;
            // This is the same extraction as on the wanted-to-buy page, but with the 求租区域： label.
            // Wymc and Common again come from the search key.
            if (CrawlHelper.TrySubString1(html, @"求租区域：", @"[", ref wymcxqHtml))
            {
                wymcxqHtml = CrawlHelper.ClearHTML(wymcxqHtml);
                data.Address = wymcxqHtml;
            }
            data.Wymc = data.ListpagerKey.Wymc;
            data.Common = data.ListpagerKey.Comm;
            //
            PerDataExtracter.ParseAddress(ref data);
            //价钱
            string nextMoneyHtml = string.Empty;
            //<span><strong>1500</strong>元/月</span>
            if (CrawlHelper.TrySubString1(html, @"期望租金：", @"元", ref nextMoneyHtml))
            {
                //<span><strong>1500</st
                if (CrawlHelper.TrySubString1(nextMoneyHtml, @"strong", @"strong", ref nextMoneyHtml))
                {
                    //"<strong>1500</st"
                    if (CrawlHelper.TrySubString1(nextMoneyHtml, @">", @"<", ref nextMoneyHtml))
                    {
                        //"'1500'"
                        float price = 0;
                        // The rent is stored as the plain number, in 元 per month according to the
                        // sample label. No conversion is made.
                        if (float.TryParse(nextMoneyHtml, out price))
                        {
                            data.Price = price;
                        }
                    }
                }
            }
            //建筑面积
            string buildarea = string.Empty;
            //<span>求租面积：<strong>38-385</strong>平米</span>
            if (CrawlHelper.TrySubString1(currHtml, @"积：", @"平米", ref buildarea))
            {
                //"38-385</strong>"
                buildarea = CrawlHelper.ClearHTML(buildarea);
                // This is the same trailing-digits scan as on the wanted-to-buy page, but it runs
                // after ClearHTML. '38-385</strong>' becomes '38-385', and the upper bound 385 is
                // kept.
                int index = -1;
                for (int i = buildarea.Length - 1; i >= 0 ; i--)
                {
                    int parseIgnore = 0;
                    if (!int.TryParse(buildarea[i].ToString(), out parseIgnore))
                    {
                        index = i;
                        break;
                    }
                }
                buildarea = buildarea.Substring(index + 1, buildarea.Length - 1 - index);
                //
                float buildareaNum = 0;
                if (float.TryParse(buildarea, out buildareaNum))
                {
                    data.BuildArea = buildareaNum;
                }
            }
            //联系人
            string telNO = string.Empty;
            // Phone and contact name are read with the same markers and cuts as in the
            // wanted-to-buy parser.
            if (CrawlHelper.TrySubString1(html, @"联系电话:", @"</font>", ref telNO))
            {
                if (CrawlHelper.TrySubString1(telNO, @">", @"", ref telNO))
                {
                    data.ContacterTelNO = telNO.Trim();
                }
            }

            //联系人
            string contacter = string.Empty;
            //<dd><span>联系电话:<strong style="font-size:14px"></strong><font color="red"> </dd></dl>
            if (CrawlHelper.TrySubString1(html, @"联系电话:", @"span", ref contacter))
            {
                //" 姓名:<strong style="font-size:14px"></strong><font color="red">"
                if (CrawlHelper.TrySubString1(contacter, @"</font>", @"<", ref contacter))
                {
                    data.Contacter = contacter.Trim();
                }
            }
            return data;
        }

        #endregion

        #region コ<Office spider>

        /// <summary>
        /// 写字楼出租
        /// </summary>
        /// <param name="listpager"></param>
        /// <returns></returns>
        public List<RemindHouseInfo> GetOfficeRentResults(Listpager listpager)
        {
            // The capacity is only a starting size.
            List<RemindHouseInfo> results = new List<RemindHouseInfo>(175);

            if (listpager.CurrPageHtmlDoc.HTML.Contains("抱歉") && listpager.CurrPageHtmlDoc.HTML.Contains("没有找到"))
            {
                //没有找到记录
                return results;
            }

            HtmlElement qizulist = null;
            // The listing container is the div whose class contains 'esflist', and each dt inside
            // is one listing. Its first anchor gives the URL and trimmed title, and its span gives
            // the date. Without the container, an empty list is returned.
            if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.TagNameContainsClass,
                "div", "esflist", ref qizulist))
            {
                //搜索目标组件
                var liItems = qizulist.GetElementsByTagName("dt");
                foreach (var item in liItems)
                {
                    HtmlElement h4 = null;
                    //
                    if (OpenlabHtmlHelper.TryGetTopHtmlElement(item, "a", ref h4))
                    {
                        RemindHouseInfo syncData = new RemindHouseInfo(listpager.Key);
                        syncData.PageURL = ToolSet.GetAbsoluteUrl(h4.GetAttributeString("href", string.Empty), listpager.RootUrl);
                        syncData.Title = h4.NodeText.Trim();
                        //
                        string freshtimespan = string.Empty;
                        //<dt><strong>1</strong><a href="http://zf.cq.esf.soufun.com/chushou/160524085_171664629.htm" rel="nofollow">重钢地产C3-1-2(共5间)</a><span>(2013.03.14)</span></dt>
                        if (CrawlHelper.TrySubString3(item.HTML, @"<span", @"<", ref freshtimespan))
                        {
                            //"(2013.03.14)</span"
                            if (CrawlHelper.TrySubString3(freshtimespan, @">", @"", ref freshtimespan))
                            {
                                //"(2013.03.14)"
                                if (PerDataExtracter.TryParseTime(freshtimespan, ref syncData))
                                {
                                    //
                                    results.Add(syncData);
                                }
                            }
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// 写字楼出租
        /// </summary>
        /// <param name="listpager"></param>
        /// <returns></returns>
        private RemindHouseInfo GetOfficeRentDetailResult(RemindHouseInfo data, string html)
        {
            string priceHtml = string.Empty;
            // The return value is not checked. The price and area searches below run on whatever
            // priceHtml holds and find nothing when it is empty.
            CrawlHelper.TrySubString1(html, @"class=""price""", @"</dl>", ref priceHtml);
            //<dt><span style="float:left"></span><span class="Translate g3 gbml">
            //<a href="/map/28/mybox.htm" target="_blank">租金走势</a></span>
            //<span class="red"><b>46</b> 元/平方米/天</span>
            //<span class="yh"> <b>(高于大坪、等于杨公桥)</b> <a class="bcao" href="/zf/huanbi/j117-bq220-t1-i1-h1-.htm">同类比较</a></span>
            string wymcxq = string.Empty;
            //租金：<span class="red"><b>46</b> 元/平方米/天</span>
            if (CrawlHelper.TrySubString1(priceHtml, @"金：", @"元", ref wymcxq))
            {
                //<span class="red"><b>46</b> 元/平方米/天</span>
                if (CrawlHelper.TrySubString1(wymcxq, @">", @"<", ref wymcxq))
                {
                    //"46"
                    float price = 0;
                    // The rent is stored as the number shown, in 元 per square metre per day
                    // according to the sample. No conversion is made, so its unit differs from
                    // sale prices.
                    if (float.TryParse(wymcxq, out price))
                    {
                        data.Price = price;
                    }
                }
            }
            //
            //<dt>面积：<strong>447</strong>平米</dt>
            string buildarea = string.Empty;
            // The area is taken from the capture between "面积：" and "平". Any tags around the
            // number are stripped before it is parsed.
            if (CrawlHelper.TrySubString1(priceHtml, @"面积：", @"平", ref buildarea))
            {
                //"<strong>447</strong>"
                buildarea = CrawlHelper.ClearHTML(buildarea);
                // A failed parse leaves BuildArea at its earlier value.
                float buildareaNum = 0;
                if (float.TryParse(buildarea, out buildareaNum))
                {
                    data.BuildArea = buildareaNum;
                }
            }
            //地址
            /* 
<div class="house">
     <dl><img class="house_photo" alt="" />
        <dt>写字楼名称：<a href="/53615892/open_sq.htm">凯德太阳城(写字楼/商务楼)</a>
        </dt>
        <dd>区　　域：<a href="/zf-bq03/" title="渝北">渝北</a>-<a href="/zf-bqj263/" title="金开大道">金开大道</a><a href="/map/645/kaide.htm" target="_blank">[地图]</a></dd>
        <dd>物业地址：<strong>杨家坪大坪新区凯德新城</strong></dd>
        <dd>物业名称：<a href="/53615892/open_sq.htm">凯德太阳城</a></dd>
        <dd>物业类型：<strong>写字楼</strong></dd>
        <dd>装修状况：<strong>简装修</strong></dd>
        <dd>楼层状况：<strong>50层</strong></dd>
     </dl>
            </div>
             * */
            string wymcbm = string.Empty;
            // The class="house" block is stored in wymcxq, replacing the price text held there.
            // AreaName is the text before the '(' after '写字楼名称：', with tags removed. For example,
            // '<a …>N(T)</a>' gives 'N'.
            if (CrawlHelper.TrySubString1(html, @"class=""house""", @"</dl>", ref wymcxq))
            {
                if (CrawlHelper.TrySubString1(wymcxq, @"写字楼名称：", @"</dt>", ref wymcbm))
                {
                    if (CrawlHelper.TrySubString1(wymcbm, @"", @"(", ref wymcbm))
                    {
                        data.AreaName = CrawlHelper.ClearHTML(wymcbm);
                    }
                }
            }
            string[] wymcxqArr = null;
            // This search runs on wymcxq, which holds the house block only if the search above
            // succeeded. The text inside the parentheses has '</a>' turned into '-', tags removed,
            // and is split on '-' with empty pieces kept. The first piece goes to Wymc and the
            // second to Common. For '<a …>N(T)</a>', Wymc becomes 'T' and Common is not set.
            if (CrawlHelper.TrySubString1(wymcxq, @"写字楼名称：", @"</dt>", ref wymcbm))
            {
                if (CrawlHelper.TrySubString1(wymcbm, @"(", @")", ref wymcbm))
                {
                    wymcbm = wymcbm.Replace(@"</a>", @"-");
                    wymcbm = CrawlHelper.ClearHTML(wymcbm);
                    wymcxqArr = wymcbm.Split(new char[] { '-' });
                    if (wymcxqArr.Length > 0)
                    {
                        data.Wymc = wymcxqArr[0];
                    }
                    if (wymcxqArr.Length > 1)
                    {
                        data.Common = wymcxqArr[1];
                    }
                }
            }
            //物业地址
            //<dd>物业地址：<strong>杨家坪大坪新区凯德新城</strong></dd>
            if (CrawlHelper.TrySubString1(wymcxq, @"址：", @"</dt>", ref wymcbm))
            {
                // The address is the first '址：' in wymcxq up to '</dt>', with tags removed.
                // ParseAddress then runs whether or not it was found.
                wymcbm = CrawlHelper.ClearHTML(wymcbm);
                data.Address = wymcbm;
            }
            PerDataExtracter.ParseAddress(ref data);
            //firstCard
            //联系人
            string contacter = string.Empty;
            // The card search only decides whether a contact is read. The name itself is the text
            // after the first '人：' in the whole page, up to the next '<'. Both steps write into
            // wymcxq.
            if (CrawlHelper.TrySubString1(html, @"""card""", @"dl>", ref wymcxq))
            {
                if (CrawlHelper.TrySubString1(html, @"人：", @"<", ref wymcxq))
                {
                    data.Contacter = wymcxq.Trim();
                }
            }
            string phone = string.Empty;
            // The phone is the quoted text after 'value="' inside the span between id="mobile" and
            // the next '/>'. It is assigned even if that inner cut fails.
            if (CrawlHelper.TrySubString1(html, @"id=""mobile""", @"/>", ref phone))
            {
                CrawlHelper.TrySubString1(phone, @"value=""", @"""", ref phone);
                data.ContacterTelNO = phone;
            }
            return data;
        }

        /// <summary>
        /// 写字楼出户
        /// </summary>
        /// <param name="listpager"></param>
        /// <returns></returns>
        public List<RemindHouseInfo> GetOfficeSellResults(Listpager listpager)
        {
            // Office sale lists share the esflist layout with office rentals. The records carry
            // this listpager's Sell key.
            List<RemindHouseInfo> results = GetOfficeRentResults(listpager);
            return results;
        }

        /// <summary>
        /// 写字楼出售详细
        /// </summary>
        /// <param name="listpager"></param>
        /// <returns></returns>
        private RemindHouseInfo GetOfficeSellDetailResult(RemindHouseInfo data, string html)
        {
            string priceHtml = string.Empty;
            // As in the rental parser, the result is unchecked, so a missing price block only
            // leaves Price and BuildArea unset.
            CrawlHelper.TrySubString1(html, @"class=""price""", @"</dl>", ref priceHtml);
            /*<dt><span style="float:left"><strong>2340</strong>万<span>
            <a href="javascript:" class="jfPrice"></span><span class="Translate g3 gbml">
            <a href="/map/7/hrwyou.htm" target="_blank">房价走势</a></span>
            <span class="red"><b>15.13</b>万/套</span>
            <span class="yh"> <b>(低于江北嘴CBD区和沙坪坝区)</b> <a class="bcao" href="/cs/huanbi/j21-bq220-.htm">同类比较</a></span></dt>*/
            string wymcxq = string.Empty;
            //价格：<span class="red"><b>15.13</b>万/套</span>
            if (CrawlHelper.TrySubString1(priceHtml, @"价：", @"万", ref wymcxq))
            {
                //<span class="red"><b>15.13</b>万/套</span></dt>
                if (CrawlHelper.TrySubString1(wymcxq, @">", @"<", ref wymcxq))
                {
                    //"<span class="red"><b>15.13</b>万/套</span></dt>"
                    float price = 0;
                    // The sale price is stored as shown, in 万, from the first '价：' up to '万'
                    // inside the price block.
                    if (float.TryParse(wymcxq, out price))
                    {
                        data.Price = price;
                    }
                }
            }
            //
            //<dt>面积：<strong>447</strong>平米</dt>
            string buildarea = string.Empty;
            if (CrawlHelper.TrySubString1(priceHtml, @"面积：", @"平", ref buildarea))
            {
                //"<strong>447</strong>"
                buildarea = CrawlHelper.ClearHTML(buildarea);
                float buildareaNum = 0;
                if (float.TryParse(buildarea, out buildareaNum))
                {
                    data.BuildArea = buildareaNum;
                }
            }
            //地址
            //<dt>物业效果：<span id="spn31_1" style="color:blue;cursor:hand;font-weight:bold" onclick="dianghuan(31)">散瓷</span>&nbsp; </dt>
            //<dt>物业简介：<span id="span_wydesc"></span></dt>
            //<dt>物业类型：<span id="_ctl0_ContentPlaceHolder1_lb_wylx">写字楼</span></dt>
            //<dt>物业名称：<a href="/53624244/open_jzxq.htm">建工御龙湾</a>
            string wymcbm = string.Empty;
            // This is the same block logic as in the office rental parser, but keyed on the
            // '物业名称：' label. AreaName is the text before the '(' with tags removed.
            if (CrawlHelper.TrySubString1(html, @"class=""house""", @"</dl>", ref wymcxq))
            {
                if (CrawlHelper.TrySubString1(wymcxq, @"物业名称：", @"</dt>", ref wymcbm))
                {
                    if (CrawlHelper.TrySubString1(wymcbm, @"", @"(", ref wymcbm))
                    {
                        data.AreaName = CrawlHelper.ClearHTML(wymcbm);
                    }
                }
            }
            string[] wymcxqArr = null;
            // The Wymc/Common split works as for office rentals. wymcxq holds the house block only
            // when the search above succeeded.
            if (CrawlHelper.TrySubString1(wymcxq, @"物业名称：", @"</dt>", ref wymcbm))
            {
                //"<a href="/53615892/open_sq.htm">凯德太阳城</a>(写字楼/商务楼)"
                if (CrawlHelper.TrySubString1(wymcbm, @"(", @")", ref wymcbm))
                {
                    wymcbm = wymcbm.Replace(@"</a>", @"-");
                    wymcbm = CrawlHelper.ClearHTML(wymcbm);
                    wymcxqArr = wymcbm.Split(new char[] { '-' });
                    if (wymcxqArr.Length > 0)
                    {
                        data.Wymc = wymcxqArr[0];
                    }
                    if (wymcxqArr.Length > 1)
                    {
                        data.Common = wymcxqArr[1];
                    }
                }
            }
            //物业地址
            //<dt>物业地址：<strong>新区凯德新城</strong></dt>
            if (CrawlHelper.TrySubString1(wymcxq, @"址：", @"</dt>", ref wymcbm))
            {
                // The address is read from wymcxq with the same '址：' to '</dt>' cut as for office
                // rentals.
                wymcbm = CrawlHelper.ClearHTML(wymcbm);
                data.Address = wymcbm;
            }
            PerDataExtracter.ParseAddress(ref data);
            //firstCard
            //联系人
            string contacter = string.Empty;
            // As for office rentals, the card check gates the read, and the name comes from the
            // first '人：' in the whole page.
            if (CrawlHelper.TrySubString1(html, @"""card""", @"dl>", ref wymcxq))
            {
                if (CrawlHelper.TrySubString1(html, @"人：", @"<", ref wymcxq))
                {
                    data.Contacter = wymcxq.Trim();
                }
            }
            string phone = string.Empty;
            // <input id="mobile" type="hidden" value="" />
            if (CrawlHelper.TrySubString1(html, @"id=""mobile""", @"/>", ref phone))
            {
                // The phone is the quoted value inside the id="mobile" input span, assigned even
                // when the inner cut fails.
                CrawlHelper.TrySubString1(phone, @"value=""", @"""", ref phone);
                data.ContacterTelNO = phone;
            }
            return data;
        }

        #endregion

        #region コ<Shop spider>

        /// <summary>
        /// 商铺出租
        /// </summary>
        /// <param name="listpager"></param>
        /// <returns></returns>
        public List<RemindHouseInfo> GetShopRentResults(Listpager listpager)
        {
            // The capacity is only a starting size.
            List<RemindHouseInfo> results = new List<RemindHouseInfo>(175);

            if (listpager.CurrPageHtmlDoc.HTML.Contains("抱歉") && listpager.CurrPageHtmlDoc.HTML.Contains("没有找到"))
            {
                //没有找到记录
                return results;
            }

            HtmlElement qizulist = null;
            // Shop rental lists use the same esflist container and dt entries as the office lists.
            // Only entries whose span date parses are kept.
            if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.TagNameContainsClass,
                "div", "esflist", ref qizulist))
            {
                //搜索目标组件
                var liItems = qizulist.GetElementsByTagName("dt");
                foreach (var item in liItems)
                {
                    HtmlElement h4 = null;
                    //
                    if (OpenlabHtmlHelper.TryGetTopHtmlElement(item, "a", ref h4))
                    {
                        RemindHouseInfo syncData = new RemindHouseInfo(listpager.Key);
                        syncData.PageURL = ToolSet.GetAbsoluteUrl(h4.GetAttributeString("href", string.Empty), listpager.RootUrl);
                        syncData.Title = h4.NodeText.Trim();
                        //
                        string freshtimespan = string.Empty;
                        //<dt><strong>1</strong><a href="http://zf.cq.esf.soufun.com/chushou/160524085_171664629.htm" rel="nofollow">重钢地产C3-1-2(共5间)</a><span>(2013.03.14)</span></dt>
                        if (CrawlHelper.TrySubString3(item.HTML, @"<span", @"<", ref freshtimespan))
                        {
                            //"(2013.03.14)</span"
                            if (CrawlHelper.TrySubString3(freshtimespan, @">", @"", ref freshtimespan))
                            {
                                //"(2013.03.14)"
                                if (PerDataExtracter.TryParseTime(freshtimespan, ref syncData))
                                {
                                    //
                                    results.Add(syncData);
                                }
                            }
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// 商铺出租
        /// </summary>
        /// <param name="listpager"></param>
        /// <returns></returns>
        private RemindHouseInfo GetShopRentDetailResult(RemindHouseInfo data, string html)
        {
            string priceHtml = string.Empty;
            // The unchecked price-block search works the same way as in the office parsers.
            CrawlHelper.TrySubString1(html, @"class=""price""", @"</dl>", ref priceHtml);
            //<dt><span style="float:left;"><strong>12</strong>元/月/m<SUP>2</SUP>&nbsp;
            //<div id="hiddenPrice" style="display: block; position: absolute; width: auto; height: auto;"><span style="font-weight:bold;color:#FF6500">总价：24000元/月<br />使用面积：2000m<SUP>2</SUP><br />建筑面积：2000m<SUP>
            //2</SUP></span></div>
            //</span> <span class="Translate g3 gf gbml"><a onclick="MorTracking(&#39;t=list&amp;tp=list_zf_c8&#39;)" href="/map/500646.htm" class="g3" title="鼎盛黄金圈房价走势">租金走势</a></span></dt>
            //<dd><img src="http://img05.soufunimg.com/shop/1207/1029/pic/20120712104928600215003G31370014191.jpe" alt="鼎盛黄金圈" width="60px" height="60px" /></dd>
            string wymcxq = string.Empty;
            //租金：<span class="red"><b>46</b> 元/平方米/天</span>
            if (CrawlHelper.TrySubString1(priceHtml, @"金：", @"元", ref wymcxq))
            {
                //<span class="red"><b>46</b> 元/平方米/天</span>
                if (CrawlHelper.TrySubString1(wymcxq, @">", @"<", ref wymcxq))
                {
                    //"46"
                    float price = 0;
                    // The rent is stored as the number between '>' and '<' after '金：', with no
                    // unit conversion.
                    if (float.TryParse(wymcxq, out price))
                    {
                        data.Price = price;
                    }
                }
            }
            //
            //<dt>面积：<strong>447</strong>平米</dt>
            string buildarea = string.Empty;
            if (CrawlHelper.TrySubString1(priceHtml, @"面积：", @"平", ref buildarea))
            {
                //"<strong>447</strong>"
                buildarea = CrawlHelper.ClearHTML(buildarea);
                float buildareaNum = 0;
                if (float.TryParse(buildarea, out buildareaNum))
                {
                    data.BuildArea = buildareaNum;
                }
            }
            //
            //<dd>商铺名称：<a href="/61154021/open_sq.htm">鼎盛黄金圈(住宅底商)</a></dd>
            //<dd>商铺地址：<strong>高新区高华大道25号</strong></dd>
            //<dd>物业类型：<strong>住宅底商</strong></dd>
            string wymcbm = string.Empty;
            // This is the same block logic as for offices, keyed on '商铺名称：'. AreaName is the text
            // before the '(' with tags removed.
            if (CrawlHelper.TrySubString1(html, @"class=""house""", @"</dl>", ref wymcxq))
            {
                if (CrawlHelper.TrySubString1(wymcxq, @"商铺名称：", @"</dt>", ref wymcbm))
                {
                    if (CrawlHelper.TrySubString1(wymcbm, @"", @"(", ref wymcbm))
                    {
                        data.AreaName = CrawlHelper.ClearHTML(wymcbm);
                    }
                }
            }
            string[] wymcxqArr = null;
            // The name inside the parentheses is split on '-' after '</a>' is replaced. The first
            // piece goes to Wymc and the second to Common.
            if (CrawlHelper.TrySubString1(wymcxq, @"商铺名称：", @"</dt>", ref wymcbm))
            {
                //"<a href="/53615892/open_sq.htm">凯德太阳城</a>(写字楼/商务楼)"
                if (CrawlHelper.TrySubString1(wymcbm, @"(", @")", ref wymcbm))
                {
                    wymcbm = wymcbm.Replace(@"</a>", @"-");
                    wymcbm = CrawlHelper.ClearHTML(wymcbm);
                    wymcxqArr = wymcbm.Split(new char[] { '-' });
                    if (wymcxqArr.Length > 0)
                    {
                        data.Wymc = wymcxqArr[0];
                    }
                    if (wymcxqArr.Length > 1)
                    {
                        data.Common = wymcxqArr[1];
                    }
                }
            }
            //物业地址
            //<dt>物业地址：<strong>新区凯德新城</strong></dt>
            if (CrawlHelper.TrySubString1(wymcxq, @"址：", @"</dt>", ref wymcbm))
            {
                // The address comes from the first '址：' in wymcxq, which in the sample is the
                // 商铺地址： line, up to '</dt>'.
                wymcbm = CrawlHelper.ClearHTML(wymcbm);
                data.Address = wymcbm;
            }
            PerDataExtracter.ParseAddress(ref data);
            //firstCard
            //联系人
            string contacter = string.Empty;
            // The contact name is read from the whole page after the card check, as in the office
            // parsers.
            if (CrawlHelper.TrySubString1(html, @"""card""", @"dl>", ref wymcxq))
            {
                if (CrawlHelper.TrySubString1(html, @"人：", @"<", ref wymcxq))
                {
                    data.Contacter = wymcxq.Trim();
                }
            }
            string phone = string.Empty;
            //<input id="mobile" type="hidden" value="" />
            if (CrawlHelper.TrySubString1(html, @"id=""mobile""", @"/>", ref phone))
            {
                // The phone is the quoted value inside the id="mobile" input span.
                CrawlHelper.TrySubString1(phone, @"value=""", @"""", ref phone);
                data.ContacterTelNO = phone;
            }
            return data;
        }

        /// <summary>
        /// 商铺出售
        /// </summary>
        /// <param name="listpager"></param>
        /// <returns></returns>
        public List<RemindHouseInfo> GetShopSellResults(Listpager listpager)
        {
            // Shop sale lists share the esflist layout with shop rentals. The records carry this
            // listpager's Sell key.
            List<RemindHouseInfo> results = GetShopRentResults(listpager);
            return results;
        }

        /// <summary>
        /// 商铺出售详细
        /// </summary>
        /// <param name="listpager"></param>
        /// <returns></returns>
        private RemindHouseInfo GetShopSellDetailResult(RemindHouseInfo data, string html)
        {
            string priceHtml = string.Empty;
            // The unchecked price-block search works the same way as in the other office and shop
            // detail parsers.
            CrawlHelper.TrySubString1(html, @"class=""price""", @"</dl>", ref priceHtml);
            //<dt><span style="float:left"><strong>213</strong>万&nbsp;<span class="Translate g3 gbml">
            //<a href="/map/67/13688498.htm" target="_blank">房价走势</a></span>
            //<span class="red"><b>7.5</b>万/套</span>
            //<span class="yh"> <b>(低于九龙坡区和沙坪坝区)</b> <a class="bcao" href="/cs/huanbi/j127-bq220-.htm">同类比较</a></span>
            //</dt>
            string wymcxq = string.Empty;
            if (CrawlHelper.TrySubString1(priceHtml, @"价：", @"万", ref wymcxq))
            {
                //"<span class="red"><b>7.5</b>万/套</span>"
                if (CrawlHelper.TrySubString1(wymcxq, @">", @"<", ref wymcxq))
                {
                    //"<span class="red"><b>7.5</b>万/套</span>"
                    float price = 0;
                    // The sale price is stored in 万 as shown, from the first '价：' up to '万' in the
                    // price block.
                    if (float.TryParse(wymcxq, out price))
                    {
                        data.Price = price;
                    }
                }
            }
            //
            //<dt>面积：<strong>447</strong>平米</dt>
            string buildarea = string.Empty;
            if (CrawlHelper.TrySubString1(priceHtml, @"面积：", @"平", ref buildarea))
            {
                //"<strong>447</strong>"
                buildarea = CrawlHelper.ClearHTML(buildarea);
                float buildareaNum = 0;
                if (float.TryParse(buildarea, out buildareaNum))
                {
                    data.BuildArea = buildareaNum;
                }
            }
            //
            //<dd>商铺名称：<a href="/61154021/open_sq.htm">鼎盛黄金圈(住宅底商)</a></dd>
            //<dd>商铺地址：<strong>高新区高华大道25号</strong></dd>
            //<dd>物业类型：<strong>住宅底商</strong></dd>
            string wymcbm = string.Empty;
            // This uses the same '商铺名称：' block logic as the shop rental parser.
            if (CrawlHelper.TrySubString1(html, @"class=""house""", @"</dl>", ref wymcxq))
            {
                if (CrawlHelper.TrySubString1(wymcxq, @"商铺名称：", @"</dt>", ref wymcbm))
                {
                    if (CrawlHelper.TrySubString1(wymcbm, @"", @"(", ref wymcbm))
                    {
                        data.AreaName = CrawlHelper.ClearHTML(wymcbm);
                    }
                }
            }
            string[] wymcxqArr = null;
            // The Wymc/Common split works as for shop rentals. wymcxq holds the house block only
            // if the search above succeeded.
            if (CrawlHelper.TrySubString1(wymcxq, @"商铺名称：", @"</dt>", ref wymcbm))
            {
                //"<a href="/53615892/open_sq.htm">凯德太阳城</a>(写字楼/商务楼)"
                if (CrawlHelper.TrySubString1(wymcbm, @"(", @")", ref wymcbm))
                {
                    wymcbm = wymcbm.Replace(@"</a>", @"-");
                    wymcbm = CrawlHelper.ClearHTML(wymcbm);
                    wymcxqArr = wymcbm.Split(new char[] { '-' });
                    if (wymcxqArr.Length > 0)
                    {
                        data.Wymc = wymcxqArr[0];
                    }
                    if (wymcxqArr.Length > 1)
                    {
                        data.Common = wymcxqArr[1];
                    }
                }
            }
            //物业地址
            //<dd>商铺地址：<strong>高新区高华大道25号</strong></dd>
            if (CrawlHelper.TrySubString1(wymcxq, @"址：", @"</dt>", ref wymcbm))
            {
                // The address comes from the first '址：' in wymcxq up to '</dt>', with tags
                // removed.
                wymcbm = CrawlHelper.ClearHTML(wymcbm);
                data.Address = wymcbm;
            }
            PerDataExtracter.ParseAddress(ref data);
            //firstCard
            //联系人
            string contacter = string.Empty;
            // The contact name is taken from the whole page after the card check.
            if (CrawlHelper.TrySubString1(html, @"""card""", @"dl>", ref wymcxq))
            {
                if (CrawlHelper.TrySubString1(html, @"人：", @"<", ref wymcxq))
                {
                    data.Contacter = wymcxq.Trim();
                }
            }
            string phone = string.Empty;
            //<input id="mobile" type="hidden" value="" />
            if (CrawlHelper.TrySubString1(html, @"id=""mobile""", @"/>", ref phone))
            {
                // The phone is the quoted value inside the id="mobile" input span, assigned even
                // when the inner cut fails.
                CrawlHelper.TrySubString1(phone, @"value=""", @"""", ref phone);
                data.ContacterTelNO = phone;
            }
            return data;
        }

        #endregion

        #endregion
    }
}
