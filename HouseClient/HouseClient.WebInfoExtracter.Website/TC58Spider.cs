/*
 * Crawls one classified-listings site for residential (住宅), office (写字楼) and shop (商铺) listings of
 * type 出租, 出售, 求出租 and 求购, as a Spider subclass. NextpageInit builds each Listpager's start URL
 * and RootUrl from the city, sub-type and spider type, adds any keyword as a query string, and can
 * narrow the start page through the Wymc and Comm anchor links. GetNextPageUrl then uses that
 * RootUrl, GetInfoList turns a list page into RemindHouseInfo rows, and GetInfo fills one of those
 * rows from its detail page HTML. List parsers keep only rows marked "个人" whose update time
 * parses. Detail parsers cut fields out of the raw HTML between fixed text markers, and several
 * type pairs share one parser.
 */
using System;
using System.Collections.Generic;
using System.Web;
using HouseClient;
using HouseClient.Cache;
using HouseCommon.Utility;
using Openlab.Utils.Html;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>
    /// 58同城网站，爬网站功能包类
    /// </summary>
    public class TC58Spider : Spider
    {
        #region Public Constructors

        /// <summary>
        /// Passes the key to the base Spider and then sets the inherited _yzmKey, so every instance
        /// starts with ParseImageToPhone.TC58Cds before any page is handled.
        /// </summary>
        public TC58Spider(SpiderKey spiderKey) : base(spiderKey)
        {
            // This is the only site-specific state set at construction; everything else is derived
            // per Listpager in NextpageInit.
            _yzmKey = ParseImageToPhone.TC58Cds;
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// Fills in ListPageStartUrl and RootUrl for one Listpager, in three steps: a per-sub-type
        /// URL layout, an optional keyword query, and an optional narrowing through Wymc and then
        /// Comm anchors found on the fetched start page. Sub-types not named in the switch keep
        /// whatever the base call set.
        /// </summary>
        protected override void NextpageInit(Listpager listpager)
        {
            // The base call runs first, so the assignments below overwrite what it stored for the
            // sub-types handled here.
            base.NextpageInit(listpager);
            //特定配置初始化
            switch (listpager.Key.SubType)
            {
                // Residential URLs come from anchor lookups on a city list page, not from
                // TC58SpiderCommon.GetCityUrl as the office and shop cases do.
                case HouseDataSubType.住宅:
                    string cityListUrl = "http://www.58.com/index.htm";
                    // Looks up base.Key.City on the city list page, decoded as UTF-8. When nothing
                    // is found, cityUrl is empty and ListPageStartUrl keeps its value from the
                    // base call.
                    string cityUrl = ToolSet.GetCityLink(cityListUrl, base.Key.City, "UTF-8");
                    if (!string.IsNullOrEmpty(cityUrl))
                    {
                        listpager.ListPageStartUrl = cityUrl;
                        // The trailing slash lets the suffixes below append as path segments: a
                        // city link ending in "abc" becomes "abc/", and 出租 then yields
                        // "abc/zufang/0/".
                        if (!listpager.ListPageStartUrl.EndsWith("/"))
                            listpager.ListPageStartUrl += "/";
                    }

                    // Suffixes are added only when a start URL exists, whether it came from the
                    // lookup above or from the base call.
                    if (!string.IsNullOrEmpty(listpager.ListPageStartUrl))
                    {
                        switch (listpager.Key.SpiderType)
                        {
                            case SpiderType.出租:
                                // RootUrl is the link whose text matches the category label on the
                                // city page, while the list start URL is built from a fixed path.
                                listpager.RootUrl = ToolSet.GetCityLink(cityUrl, "整套出租", "UTF-8");
                                listpager.ListPageStartUrl += "zufang/0/";
                                break;
                            case SpiderType.出售:
                                listpager.RootUrl = ToolSet.GetCityLink(cityUrl, "二手房买卖", "UTF-8");
                                // 出售 and 求购 share the root label "二手房买卖" and the "ershoufang/0/"
                                // path, and differ only in the "h1" or "h2" suffix.
                                listpager.ListPageStartUrl += "ershoufang/0/h1";
                                break;
                            case SpiderType.求出租:
                                listpager.RootUrl = ToolSet.GetCityLink(cityUrl, "房屋求租", "UTF-8");
                                listpager.ListPageStartUrl += "qiuzu/0/";
                                break;
                            case SpiderType.求购:
                                listpager.RootUrl = ToolSet.GetCityLink(cityUrl, "二手房买卖", "UTF-8");
                                listpager.ListPageStartUrl += "ershoufang/0/h2/";
                                break;
                            // 合作 leaves both URLs as they are.
                            case SpiderType.合作:
                                break;
                        }
                    }
                    // Runs for every residential spider type, 合作 included, and also when the
                    // lookups above found nothing, so RootUrl always passes through
                    // ToolSet.GetAbsoluteUrl with cityUrl as the base.
                    listpager.RootUrl = ToolSet.GetAbsoluteUrl(listpager.RootUrl, cityUrl);
                    break;
                // All four office spider types share the root "zhaozu/" and differ only in the
                // list path: plain "0/" for 出租, then "d3/", "d2/" and "d4/".
                case HouseDataSubType.写字楼:
                    // The start URL is replaced outright by the city URL, so an empty result skips
                    // the inner switch and leaves RootUrl untouched.
                    listpager.ListPageStartUrl = TC58SpiderCommon.GetCityUrl(base.Key.City);
                    if (!string.IsNullOrEmpty(listpager.ListPageStartUrl))
                    {
                        // val keeps the bare city URL, because each case reassigns
                        // ListPageStartUrl and must not build on its own result.
                        string val = listpager.ListPageStartUrl;
                        switch (listpager.Key.SpiderType)
                        {
                            case SpiderType.出租:
                                listpager.RootUrl = val + "zhaozu/";
                                listpager.ListPageStartUrl = val + "zhaozu/0/";
                                break;
                            case SpiderType.出售:
                                listpager.RootUrl = val + "zhaozu/";
                                listpager.ListPageStartUrl = val + "zhaozu/0/d3/";
                                break;
                            case SpiderType.求出租:
                                listpager.RootUrl = val + "zhaozu/";
                                listpager.ListPageStartUrl = val + "zhaozu/0/d2/";
                                break;
                            case SpiderType.求购:
                                listpager.RootUrl = val + "zhaozu/";
                                listpager.ListPageStartUrl = val + "zhaozu/0/d4/";
                                break;
                            case SpiderType.合作:
                                break;
                        }
                    }
                    break;
                // Shop roots differ by type except for 出售 and 出租, which share "shangpu/". For 求购,
                // the root and the list path use the same "shangpuqg" segment.
                case HouseDataSubType.商铺:
                    listpager.ListPageStartUrl = TC58SpiderCommon.GetCityUrl(base.Key.City);
                    if (!string.IsNullOrEmpty(listpager.ListPageStartUrl))
                    {
                        // Same pattern as the office case: the city URL is captured once and each
                        // spider type appends its own segments.
                        string val = listpager.ListPageStartUrl;
                        switch (listpager.Key.SpiderType)
                        {
                            case SpiderType.出租:
                                listpager.RootUrl = val + "shangpu/";
                                listpager.ListPageStartUrl = val + "shangpucz/0/";
                                break;
                            case SpiderType.出售:
                                listpager.RootUrl = val + "shangpu/";
                                listpager.ListPageStartUrl = val + "shangpucs/0/";
                                break;
                            case SpiderType.求出租:
                                listpager.RootUrl = val + "shangpu/";
                                listpager.ListPageStartUrl = val + "shangpuqz/0/";
                                break;
                            case SpiderType.求购:
                                listpager.RootUrl = val + "shangpuqg/";
                                listpager.ListPageStartUrl = val + "shangpuqg/0/";
                                break;
                            case SpiderType.合作:
                                break;
                        }
                    }
                    break;
            }

            // The keyword applies to every sub-type, but only when a start URL was produced. It is
            // URL-encoded, so "a b" is sent as "key=a+b" after "final=1".
            if (!string.IsNullOrEmpty(listpager.ListPageStartUrl))
            {
                if (string.IsNullOrEmpty(listpager.Key.Keyword))
                {
                }
                else
                {
                    listpager.ListPageStartUrl = string.Format("{0}?final=1&key={1}", listpager.ListPageStartUrl,
                                                               HttpUtility.UrlEncode(listpager.Key.Keyword));
                }
            }

            //获取初始页具体化网站的链接根Url
            if (!string.IsNullOrEmpty(listpager.Key.Wymc))
            {
                // Wymc narrowing: the current start page is read in base.Encode, and an anchor
                // whose text matches Wymc replaces the start URL.
                string url = string.Empty;
                if (ToolSet.TryGetGoalAnchorUrl(listpager.ListPageStartUrl, base.Encode,
                                                listpager.Key.Wymc, out url))
                {
                    // From here ListPageStartUrl is the Wymc page, so the Comm lookup below
                    // searches that page and not the original one. Comm is therefore only tried
                    // after Wymc succeeds.
                    listpager.ListPageStartUrl = url;
                    //如果小区不为空，则添加小区查询内容
                    if (!string.IsNullOrEmpty(listpager.Key.Comm))
                    {
                        string urlComm = string.Empty;
                        if (ToolSet.TryGetGoalAnchorUrl(listpager.ListPageStartUrl, base.Encode,
                                                        listpager.Key.Comm, out urlComm))
                        {
                            // A matched Comm anchor replaces the Wymc page as the starting point
                            // for this Listpager.
                            listpager.ListPageStartUrl = urlComm;
                        }
                        else
                        {
                            // A failed Comm lookup is only logged. The Listpager keeps the Wymc
                            // page as its start URL and crawling goes on from there.
                            RemindLogManager.Error(string.Format("NextpageInit-58-{0}-{1} not find comm:{2} url:{3}",
                                                                 listpager.Key.SubType, listpager.Key.SpiderType,
                                                                 listpager.Key.Comm,
                                                                 listpager.ListPageStartUrl));
                        }
                    }
                }
                else
                {
                    // A failed Wymc lookup is logged with the unchanged start URL. Comm is then
                    // never tried and the crawl begins from the broader page.
                    RemindLogManager.Error(string.Format("NextpageInit-58-{0}-{1} not find wymc:{2} url:{3}",
                                                         listpager.Key.SubType, listpager.Key.SpiderType,
                                                         listpager.Key.Wymc,
                                                         listpager.ListPageStartUrl));
                }
            }
        }

        /// <summary>
        /// Reads the next-page link from the current page document and resolves it with the RootUrl
        /// that NextpageInit stored on the same Listpager.
        /// </summary>
        protected override string GetNextPageUrl(Listpager listpager)
        {
            string kvalue = TC58SpiderCommon.GetNextPageUrl(listpager.CurrPageHtmlDoc, listpager.RootUrl);
            return kvalue;
        }

        /// <summary>
        /// Chooses a list parser from the Listpager key's SubType and SpiderType. Every supported
        /// pair returns directly from its case, so only the other pairs reach the throw at the end.
        /// </summary>
        protected override List<RemindHouseInfo> GetInfoList(Listpager listpager)
        {
            switch (listpager.Key.SubType)
            {
                case HouseDataSubType.住宅:
                    switch (listpager.Key.SpiderType)
                    {
                        case SpiderType.出租:
                            // Residential rent and to-hire list pages use different tables, while
                            // 出售 and 求购 share one parser.
                            return GetHouseRentResults(listpager);
                        case SpiderType.出售:
                            return GetHouseSellResults(listpager);
                        case SpiderType.求出租:
                            return GetHouseToHireResults(listpager);
                        case SpiderType.求购:
                            return GetHouseToBuyResults(listpager);
                    }
                    break;
                case HouseDataSubType.写字楼:
                    switch (listpager.Key.SpiderType)
                    {
                        case SpiderType.出租:
                            // All office spider types route to GetOfficeRentResults through their
                            // wrapper methods.
                            return GetOfficeRentResults(listpager);
                        case SpiderType.出售:
                            return GetOfficeSellResults(listpager);
                        case SpiderType.求出租:
                            return GetOfficeToHireResults(listpager);
                        case SpiderType.求购:
                            return GetOfficeToBuyResults(listpager);
                    }
                    break;
                case HouseDataSubType.商铺:
                    switch (listpager.Key.SpiderType)
                    {
                        case SpiderType.出租:
                            // All shop spider types route to GetShopRentResults through their
                            // wrapper methods.
                            return GetShopRentResults(listpager);
                        case SpiderType.出售:
                            return GetShopSellResults(listpager);
                        case SpiderType.求出租:
                            return GetShopToHireResults(listpager);
                        case SpiderType.求购:
                            return GetShopToBuyResults(listpager);
                        case SpiderType.合作:
                            break;
                    }
                    break;
            }

            // Any 合作 key, any sub-type outside the three above, and any unlisted spider type end
            // here with an exception instead of an empty list.
            throw new Exception(string.Format("Unsupport type", listpager.Key.SpiderType));
        }


        /// <summary>
        /// Picks a detail parser from the key stored on the list row. Most parsers write into the
        /// given RemindHouseInfo and return that same object. The residential rent, to-buy and
        /// to-hire parsers can return null, and unsupported pairs also leave detail null.
        /// </summary>
        protected override RemindHouseInfo GetInfo(RemindHouseInfo data)
        {
            RemindHouseInfo detail = null;
            switch (data.ListpagerKey.SubType)
            {
                case HouseDataSubType.住宅:
                    switch (data.ListpagerKey.SpiderType)
                    {
                        case SpiderType.出租:
                            // The detail parsers read only data.PageHtml, so that HTML must
                            // already be set on the row when GetInfo is called.
                            detail = GetHouseRentDetailResult(data, data.PageHtml);
                            break;
                        case SpiderType.出售:
                            detail = GetHouseSellDetailResult(data, data.PageHtml);
                            break;
                        case SpiderType.求出租:
                            detail = GetHouseToHireDetailResult(data, data.PageHtml);
                            break;
                        case SpiderType.求购:
                            detail = GetHouseToBuyDetailResult(data, data.PageHtml);
                            break;
                        case SpiderType.合作:
                            break;
                    }
                    break;
                case HouseDataSubType.写字楼:
                    switch (data.ListpagerKey.SpiderType)
                    {
                        case SpiderType.出租:
                            detail = GetOfficeRentDetailResult(data, data.PageHtml);
                            break;
                        case SpiderType.出售:
                            detail = GetOfficeSellDetailResult(data, data.PageHtml);
                            break;
                        case SpiderType.求出租:
                            detail = GetOfficeToHireDetailResult(data, data.PageHtml);
                            break;
                        case SpiderType.求购:
                            detail = GetOfficeToBuyDetailResult(data, data.PageHtml);
                            break;
                        case SpiderType.合作:
                            break;
                    }
                    break;
                case HouseDataSubType.商铺:
                    switch (data.ListpagerKey.SpiderType)
                    {
                        case SpiderType.出租:
                            detail = GetShopRentDetailResult(data, data.PageHtml);
                            break;
                        case SpiderType.出售:
                            detail = GetShopSellDetailResult(data, data.PageHtml);
                            break;
                        case SpiderType.求出租:
                            detail = GetShopToHireDetailResult(data, data.PageHtml);
                            break;
                        case SpiderType.求购:
                            detail = GetShopToBuyDetailResult(data, data.PageHtml);
                            break;
                        case SpiderType.合作:
                            break;
                    }
                    break;
            }
            // A non-null result with neither a phone text nor a phone image URL gets the fixed
            // text "需要手机验证才可查看" in ContacterTelNO, so callers never see both contact fields empty.
            if (detail != null && string.IsNullOrEmpty(detail.ContacterTelNO) && string.IsNullOrEmpty(detail.ContacterTelNOImgUrl))
            {
                detail.ContacterTelNO = "需要手机验证才可查看";
            }
            return detail;
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Parses a residential rent list page: rows come from the table whose class ends with
        /// "tbimg", and each kept row becomes a new RemindHouseInfo built from the Listpager key.
        /// </summary>
        public List<RemindHouseInfo> GetHouseRentResults(Listpager listpager)
        {
            // The capacity of 175 only presizes the list and does not limit how many rows are
            // returned.
            List<RemindHouseInfo> housePerDatas = new List<RemindHouseInfo>(175);
            // A page detected as a no-result search page yields an empty list, and the table is
            // not examined at all.
            if (TC58SpiderCommon.HasNoSearchResultByKeywork(listpager.CurrPageHtmlDoc))
            {
                return housePerDatas;
            }

            HtmlElement tbimgNode = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.class_ENDWITH,
                                                    "table", "tbimg",
                                                    ref tbimgNode))
            {
                foreach (HtmlElement tbimgNodeChild in tbimgNode.GetElementsByTagName("tr"))
                {
                    // Rows whose HTML lacks "个人" are skipped, and that includes any header row.
                    if (CrawlHelper.ContainsString(tbimgNodeChild.HTML, "个人") == false)
                        continue;

                    HtmlElement aNodeDetailUrl = null;
                    // The detail link is the anchor whose class ends with "t". A row without one
                    // adds nothing.
                    if (OpenlabHtmlHelper.TryGetHtmlElement(tbimgNodeChild, TryGetHEByTagEnum.class_ENDWITH,
                                                            "a", "t",
                                                            ref aNodeDetailUrl))
                    {
                        string wzUrl = aNodeDetailUrl.GetAttributeString("href", string.Empty);
                        string pageTitle = aNodeDetailUrl.NodeText;
                        List<HtmlElement> tdNodes = tbimgNodeChild.GetElementsByTagName("td");
                        if (tdNodes.Count > 0)
                        {
                            RemindHouseInfo detail = new RemindHouseInfo(listpager.Key);

                            detail.PageURL = wzUrl.Trim();
                            detail.Title = pageTitle.Trim();

                            // The last td cell is taken as the update-time cell, and its text
                            // between the ">" and "<" markers is parsed as the time.
                            HtmlElement tcChildNode = tdNodes[tdNodes.Count - 1];
                            string pageUpdateTime = string.Empty;
                            CrawlHelper.TrySubString1(tcChildNode.HTML, ">", "<", ref pageUpdateTime);
                            // TryParseTime writes into detail by reference. Only rows whose time
                            // parses are added, so a row with an unreadable time is dropped
                            // entirely.
                            if (PerDataExtracter.TryParseTime(pageUpdateTime, ref detail))
                            {
                                housePerDatas.Add(detail);
                            }
                        }
                    }
                }
            }
            return housePerDatas;
        }

        /// <summary>
        /// Chooses between two page layouts by the template number TC58SpiderCommon reports for the
        /// HTML. Any number other than 1 or 2 returns null.
        /// </summary>
        private RemindHouseInfo GetHouseRentDetailResult(RemindHouseInfo data, string html)
        {
            RemindHouseInfo detail = null;
            int templateNO = TC58SpiderCommon.GetHouseForRentTemplateNO(html);
            switch (templateNO)
            {
                case 1:
                    detail = TC58HouseSpiderForRentTemplate1.GetRentDetailResult(data, html);
                    break;
                case 2:
                    detail =TC58HouseSpiderForRentTemplate2.GetRentDetailResult(data, html);
                    break;
            }
            return detail;
        }

        /// <summary>
        /// Parses residential sell and to-buy list pages, which use the same "tbimg" table and "个人"
        /// filter as the rent parser but read the time from the td whose class ends with "t".
        /// </summary>
        public List<RemindHouseInfo> GetHouseSellResults(Listpager listpager)
        {
            List<RemindHouseInfo> housePerDatas = new List<RemindHouseInfo>(175);
            if (TC58SpiderCommon.HasNoSearchResultByKeywork(listpager.CurrPageHtmlDoc))
            {
                return housePerDatas;
            }
            HtmlElement tbimgNode = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.class_ENDWITH,
                                                    "table", "tbimg",
                                                    ref tbimgNode))
            {
                foreach (HtmlElement tbimgNodeChild in tbimgNode.GetElementsByTagName("tr"))
                {
                    if (CrawlHelper.ContainsString(tbimgNodeChild.HTML, "个人") == false)
                        continue;
                    HtmlElement aNodeDetailUrl = null;
                    if (OpenlabHtmlHelper.TryGetHtmlElement(tbimgNodeChild, TryGetHEByTagEnum.class_ENDWITH,
                                                            "a", "t",
                                                            ref aNodeDetailUrl))
                    {
                        string wzUrl = aNodeDetailUrl.GetAttributeString("href", string.Empty);
                        string pageTitle = aNodeDetailUrl.NodeText;
                        HtmlElement tdTGNode = null;
                        if (OpenlabHtmlHelper.TryGetHtmlElement(tbimgNodeChild, TryGetHEByTagEnum.class_ENDWITH,
                                                                "td", "t",
                                                                ref tdTGNode))
                        {
                            RemindHouseInfo detail = new RemindHouseInfo(listpager.Key);

                            detail.PageURL = wzUrl.Trim();
                            detail.Title = pageTitle.Trim();
                            // A null or empty cell text becomes "", which splits to an empty
                            // array. The Length check below then drops the row instead of indexing
                            // it.
                            string[] pageUpdateTimes = (string.IsNullOrEmpty(tdTGNode.Text) ? "" : tdTGNode.Text).Split(
                                new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                            // The last '/'-separated piece is used as the time, with empty pieces
                            // removed first: "x//y/" splits to ["x", "y"] and "y" is parsed.
                            if (pageUpdateTimes.Length > 0 && PerDataExtracter.TryParseTime(pageUpdateTimes[pageUpdateTimes.Length - 1], ref detail))
                            {
                                housePerDatas.Add(detail);
                            }
                        }
                    }
                }
            }

            return housePerDatas;
        }

        /// <summary>
        /// Residential sell pages use a single layout, handled by the first sell template.
        /// </summary>
        private RemindHouseInfo GetHouseSellDetailResult(RemindHouseInfo data, string html)
        {
            RemindHouseInfo detail = TC58HouseSpiderForSellTemplate1.GetDetailResult(data, html);
            return detail;
        }

        /// <summary>
        /// To-buy list pages have the same structure as sell pages and are parsed by the same code.
        /// </summary>
        public List<RemindHouseInfo> GetHouseToBuyResults(Listpager listpager)
        {
            return GetHouseSellResults(listpager);
        }

        /// <summary>
        /// Fills a residential to-buy row. Most fields are searched inside the block from
        /// class="suUl" up to the next "&lt;/ul&gt;". When that block is missing, null is returned
        /// and the row gets no placeholder in GetInfo.
        /// </summary>
        private RemindHouseInfo GetHouseToBuyDetailResult(RemindHouseInfo data, string html)
        {
            #region 有图片的模板

            string NodeSearch = string.Empty;
            if (CrawlHelper.TrySubString1(html, "class=\"suUl\"", "</ul>", ref NodeSearch) == false)
                return null;

            string NodePrice = string.Empty;
            // The price text lies between "价格" and "万". The "：" separator and any HTML are
            // stripped before TryParsePrice, which writes into data.
            if (CrawlHelper.TrySubString1(NodeSearch, "价格", "万", ref NodePrice))
            {
                NodePrice = CrawlHelper.ClearHtmlAndStrings(NodePrice, new string[] { "：" });
                PerDataExtracter.TryParsePrice(NodePrice, ref data);
            }

            string NodeHouseType = string.Empty;
            if (CrawlHelper.TrySubString1(NodeSearch, "型：", "</li>", ref NodeHouseType))
            {
                NodeHouseType = CrawlHelper.ClearHTML(NodeHouseType);
                // The whole cleaned text of the house-type item becomes a new HouseType, replacing
                // any earlier value.
                data.HouseType = new HouseType(NodeHouseType);
            }

            string NodeArea = string.Empty;
            if (CrawlHelper.TrySubString1(NodeSearch, "面积：", "㎡", ref NodeArea))
            {
                // Takes the last number found before "㎡" in the area item as BuildArea.
                data.BuildArea = CrawlHelper.SubLastFloatFromString(NodeArea);
            }
            //网站
            string NodeCommAndWebsite = string.Empty;
            // Estate and community names come from the page header, outside the suUl block, so
            // they are searched in the full HTML.
            if (CrawlHelper.TrySubString1(html, "\"header\"", "</header>", ref NodeCommAndWebsite))
            {
                if (CrawlHelper.TrySubString1(NodeCommAndWebsite, ">", "", ref NodeCommAndWebsite))
                {
                    // Each "<cite>" becomes a "-" separator before tags and "二手房" are removed, and
                    // the last two pieces are used: "A-B-C" gives Wymc "B" and Common "C". Fewer
                    // than two pieces leaves both fields unchanged.
                    NodeCommAndWebsite = NodeCommAndWebsite.Replace("<cite>", "-");
                    NodeCommAndWebsite = CrawlHelper.ClearHtmlAndStrings(NodeCommAndWebsite, new string[] { "二手房" });
                    string[] commAndWebsites = NodeCommAndWebsite.Split('-');
                    if (commAndWebsites.Length >= 2)
                    {
                        data.Wymc = commAndWebsites[commAndWebsites.Length - 2];
                        data.Common = commAndWebsites[commAndWebsites.Length - 1];
                    }
                }
            }
            string NodeAddress = string.Empty;
            if (CrawlHelper.TrySubString1(NodeSearch, "地址：", "</li>", ref NodeAddress))
            {
                NodeAddress = CrawlHelper.ClearHTML(NodeAddress);
                data.Address = NodeAddress;
            }
            // ParseAddress runs after Address has had its chance to be set from the "地址：" item.
            PerDataExtracter.ParseAddress(ref data);

            string contacter = string.Empty;
            // The contact name is read from a quoted "username:'…'" literal in the page script.
            if (CrawlHelper.TrySubString1(html, "username:'", "'", ref contacter))
            {
                data.Contacter = contacter.Trim();
            }
            string telNo = string.Empty;
            // A plain phone literal is preferred. Only when it is absent is the src of the image
            // inside the "t_phone" element stored as ContacterTelNOImgUrl.
            if (CrawlHelper.TrySubString1(html, "phone:'", "'", ref telNo))
            {
                data.ContacterTelNO = telNo;
            }
            else
            {
                if (CrawlHelper.TrySubString1(html, "\"t_phone\"", "span", ref telNo))
                {
                    // telNo is both the input and the output of this call, so the span fragment is
                    // replaced by the extracted src value when it is found.
                    if (CrawlHelper.TrySubString1(telNo, "src='", "'", ref telNo))
                    {
                        data.ContacterTelNOImgUrl = telNo;
                    }
                }
            }

            #endregion 有图片的模板

            return data;
        }

        /// <summary>
        /// Parses residential to-hire list pages. These use the table whose class ends with
        /// "tblist" instead of "tbimg"; otherwise the steps match GetHouseRentResults.
        /// </summary>
        public List<RemindHouseInfo> GetHouseToHireResults(Listpager listpager)
        {
            List<RemindHouseInfo> housePerDatas = new List<RemindHouseInfo>(175);
            if (TC58SpiderCommon.HasNoSearchResultByKeywork(listpager.CurrPageHtmlDoc))
            {
                return housePerDatas;
            }
            HtmlElement tbimgNode = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.class_ENDWITH,
                                                    "table", "tblist",
                                                    ref tbimgNode))
            {
                foreach (HtmlElement tbimgNodeChild in tbimgNode.GetElementsByTagName("tr"))
                {
                    if (CrawlHelper.ContainsString(tbimgNodeChild.HTML, "个人") == false)
                        continue;

                    HtmlElement aNodeDetailUrl = null;
                    if (OpenlabHtmlHelper.TryGetHtmlElement(tbimgNodeChild, TryGetHEByTagEnum.class_ENDWITH,
                                                            "a", "t",
                                                            ref aNodeDetailUrl))
                    {
                        string wzUrl = aNodeDetailUrl.GetAttributeString("href", string.Empty);
                        string pageTitle = aNodeDetailUrl.NodeText;
                        List<HtmlElement> tdNodes = tbimgNodeChild.GetElementsByTagName("td");
                        if (tdNodes.Count > 0)
                        {
                            RemindHouseInfo detail = new RemindHouseInfo(listpager.Key);
                            detail.PageURL = wzUrl.Trim();
                            detail.Title = pageTitle.Trim();

                            HtmlElement tcChildNode = tdNodes[tdNodes.Count - 1];
                            string pageUpdateTime = string.Empty;
                            CrawlHelper.TrySubString1(tcChildNode.HTML, ">", "<", ref pageUpdateTime);
                            if (PerDataExtracter.TryParseTime(pageUpdateTime, ref detail))
                            {
                                housePerDatas.Add(detail);
                            }
                        }
                    }
                }
            }
            return housePerDatas;
        }

        /// <summary>
        /// Fills a residential to-hire row from the block starting at class="info". Without that
        /// block it returns null.
        /// </summary>
        private RemindHouseInfo GetHouseToHireDetailResult(RemindHouseInfo data, string html)
        {
            string NodeSearch = string.Empty;
            if (CrawlHelper.TrySubString1(html, "class=\"info\"", "</ul>", ref NodeSearch) == false)
                return null;
            string NodeCommAndWebsite = string.Empty;
            // The "域：" item holds linked names. Each "</a>" becomes "-" before tags are cleared,
            // so "X</a>Y</a>" becomes "X-Y-", which sets Wymc "X" and Common "Y".
            if (CrawlHelper.TrySubString1(NodeSearch, "域：", "</li>", ref NodeCommAndWebsite))
            {
                NodeCommAndWebsite = NodeCommAndWebsite.Replace("</a>", "-");
                NodeCommAndWebsite = CrawlHelper.ClearHTML(NodeCommAndWebsite);
                string[] commAndWebsites = NodeCommAndWebsite.Split(new char[] { '-' });

                if (commAndWebsites.Length > 0)
                    data.Wymc = commAndWebsites[0];
                if (commAndWebsites.Length > 1)
                    data.Common = commAndWebsites[1];
            }

            // No Address is read in this parser, so ParseAddress works with whatever data already
            // carries from the list stage.
            PerDataExtracter.ParseAddress(ref data);

            string nodePrice = string.Empty;
            // Price text lies between "金：" and "元" and is parsed by TryParsePrice into data.
            if (CrawlHelper.TrySubString1(NodeSearch, "金：", "元", ref nodePrice))
            {
                nodePrice = CrawlHelper.ClearHTML(nodePrice);
                PerDataExtracter.TryParsePrice(nodePrice, ref data);
            }
            string NodeHouseType = string.Empty;
            if (CrawlHelper.TrySubString1(NodeSearch, "室：", "</li>", ref NodeHouseType))
            {
                // Rewrites text around "居" into a room count: in "两居室", "居" is at index 1, so the
                // character at index 0 gives "两室". When "居" is absent or comes first, the text is
                // passed on unchanged.
                int index = NodeHouseType.IndexOf("居");
                if (index > 0)
                {
                    NodeHouseType = NodeHouseType.Substring(index - 1, 1) + "室";
                }
                // Parses into the existing data.HouseType, so that object must already be non-null
                // on the row passed in.
                data.HouseType.ParseSouFun(NodeHouseType);
            }
            string contacter = string.Empty;
            if (CrawlHelper.TrySubString1(html, "username:'", "'", ref contacter))
            {
                data.Contacter = contacter.Trim();
            }
            string telNo = string.Empty;
            if (CrawlHelper.TrySubString1(html, "phone:'", "'", ref telNo))
            {
                data.ContacterTelNO = telNo;
            }
            else
            {
                if (CrawlHelper.TrySubString1(html, "\"t_phone\"", "span", ref telNo))
                {
                    if (CrawlHelper.TrySubString1(telNo, "src='", "'", ref telNo))
                    {
                        data.ContacterTelNOImgUrl = telNo;
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Parses office list pages, shared by all four office spider types. The time is the text
        /// after "更新时间：" in the td whose class ends with "t", and rows without that label are
        /// dropped.
        /// </summary>
        public List<RemindHouseInfo> GetOfficeRentResults(Listpager listpager)
        {
            List<RemindHouseInfo> housePerDatas = new List<RemindHouseInfo>(175);
            if (TC58SpiderCommon.HasNoSearchResultByKeywork(listpager.CurrPageHtmlDoc))
            {
                return housePerDatas;
            }
            HtmlElement tbimgNode = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.class_ENDWITH,
                                                    "table", "tbimg",
                                                    ref tbimgNode))
            {
                foreach (HtmlElement tbimgNodeChild in tbimgNode.GetElementsByTagName("tr"))
                {
                    if (CrawlHelper.ContainsString(tbimgNodeChild.HTML, "个人") == false)
                        continue;

                    HtmlElement aNodeDetailUrl = null;
                    if (OpenlabHtmlHelper.TryGetHtmlElement(tbimgNodeChild, TryGetHEByTagEnum.class_ENDWITH,
                                                            "a", "t",
                                                            ref aNodeDetailUrl))
                    {
                        string wzUrl = aNodeDetailUrl.GetAttributeString("href", string.Empty);
                        string pageTitle = aNodeDetailUrl.NodeText;
                        HtmlElement tdNode = null;
                        if (OpenlabHtmlHelper.TryGetHtmlElement(tbimgNodeChild, TryGetHEByTagEnum.class_ENDWITH,
                                                                "td", "t",
                                                                ref tdNode))
                        {
                            RemindHouseInfo detail = new RemindHouseInfo(listpager.Key);
                            detail.PageURL = wzUrl.Trim();
                            detail.Title = pageTitle.Trim();
                            string pageUpdateTimes = string.Empty;
                            if (CrawlHelper.TrySubString1(tdNode.Text, "更新时间：", "", ref pageUpdateTimes))
                            {
                                if (PerDataExtracter.TryParseTime(pageUpdateTimes, ref detail))
                                {
                                    housePerDatas.Add(detail);
                                }
                            }
                        }
                    }
                }
            }
            return housePerDatas;
        }

        /// <summary>
        /// Fills an office row by searching the whole page, since there is no enclosing block. It
        /// therefore never returns null.
        /// </summary>
        private RemindHouseInfo GetOfficeRentDetailResult(RemindHouseInfo data, string html)
        {
            string NodeSearch = html;

            string NodeCommAndWebsite = string.Empty;
            // Same "</a>"-to-"-" splitting as the to-hire parser: the first piece becomes Wymc and
            // the second becomes Common.
            if (CrawlHelper.TrySubString1(NodeSearch, "区域：", "</li>", ref NodeCommAndWebsite))
            {
                NodeCommAndWebsite = NodeCommAndWebsite.Replace("</a>", "-");
                NodeCommAndWebsite = CrawlHelper.ClearHTML(NodeCommAndWebsite);
                string[] commAndWebsites = NodeCommAndWebsite.Split(new char[] { '-' });

                if (commAndWebsites.Length > 0)
                    data.Wymc = commAndWebsites[0];
                if (commAndWebsites.Length > 1)
                    data.Common = commAndWebsites[1];
            }
            string NodeAddress = string.Empty;
            if (CrawlHelper.TrySubString1(NodeSearch, "地段：", "</li>", ref NodeAddress))
            {
                NodeAddress = CrawlHelper.ClearHTML(NodeAddress);
                data.Address = NodeAddress;
            }
            string NodeAreaName = string.Empty;
            // The "楼盘：" item fills AreaName. This is separate from Address, which comes from
            // "地段：".
            if (CrawlHelper.TrySubString1(NodeSearch, "楼盘：", "</li>", ref NodeAreaName))
            {
                NodeAreaName = CrawlHelper.ClearHTML(NodeAreaName);
                data.AreaName = NodeAreaName;
            }
            PerDataExtracter.ParseAddress(ref data);
            string NodePrice = string.Empty;
            // For a range such as "3-5", the price is recaptured up to the first "-", so the lower
            // bound "3" is used. A value that float.TryParse cannot read leaves Price unchanged.
            CrawlHelper.TrySubString1(NodeSearch, "价格：", "</em>", ref NodePrice);
            if (NodePrice.Contains("-"))
            {
                CrawlHelper.TrySubString1(NodeSearch, "价格：", "-", ref NodePrice);
            }
            NodePrice = CrawlHelper.ClearHTML(NodePrice);
            float price = 0;
            if (float.TryParse(NodePrice, out price))
            {
                data.Price = price;
            }
            string NodeArea = string.Empty;
            // Area uses the same range rule, cut at "㎡" or at the first "-", and leaves BuildArea
            // unchanged when parsing fails.
            CrawlHelper.TrySubString1(NodeSearch, "面积：", "㎡", ref NodeArea);
            if (NodeArea.Contains("-"))
            {
                CrawlHelper.TrySubString1(NodeSearch, "面积：", "-", ref NodeArea);
            }
            NodeArea = CrawlHelper.ClearHTML(NodeArea);
            float area = 0;
            if (float.TryParse(NodeArea, out area))
            {
                data.BuildArea = area;
            }
            string contacter = string.Empty;
            if (CrawlHelper.TrySubString1(html, "username:'", "'", ref contacter))
            {
                data.Contacter = contacter.Trim();
            }
            string telNo = string.Empty;
            if (CrawlHelper.TrySubString1(html, "phone:'", "'", ref telNo))
            {
                data.ContacterTelNO = telNo;
            }
            else
            {
                if (CrawlHelper.TrySubString1(html, "\"t_phone\"", "span", ref telNo))
                {
                    if (CrawlHelper.TrySubString1(telNo, "src='", "'", ref telNo))
                    {
                        data.ContacterTelNOImgUrl = telNo;
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Office sell, to-buy and to-hire list pages are all parsed by the office rent list
        /// parser.
        /// </summary>
        public List<RemindHouseInfo> GetOfficeSellResults(Listpager listpager)
        {
            return GetOfficeRentResults(listpager);
        }

        /// <summary>
        /// Office sell detail pages reuse the rent detail parser, so price and area come from the
        /// same "价格：" and "面积：" markers.
        /// </summary>
        private RemindHouseInfo GetOfficeSellDetailResult(RemindHouseInfo data, string html)
        {
            return GetOfficeRentDetailResult(data, html);
        }

        public List<RemindHouseInfo> GetOfficeToBuyResults(Listpager listpager)
        {
            return GetOfficeRentResults(listpager);
        }

        /// <summary>
        /// Goes through GetOfficeSellDetailResult, which in turn reaches GetOfficeRentDetailResult.
        /// </summary>
        private RemindHouseInfo GetOfficeToBuyDetailResult(RemindHouseInfo data, string html)
        {
            return GetOfficeSellDetailResult(data, html);
        }

        public List<RemindHouseInfo> GetOfficeToHireResults(Listpager listpager)
        {
            return GetOfficeRentResults(listpager);
        }

        /// <summary>
        /// Office to-hire detail pages reuse the rent detail parser directly.
        /// </summary>
        private RemindHouseInfo GetOfficeToHireDetailResult(RemindHouseInfo data, string html)
        {
            return GetOfficeRentDetailResult(data, html);
        }

        /// <summary>
        /// Parses shop list pages for every shop spider type: same "tbimg" table, "个人" filter and
        /// last '/'-piece time rule as GetHouseSellResults.
        /// </summary>
        public List<RemindHouseInfo> GetShopRentResults(Listpager listpager)
        {
            List<RemindHouseInfo> housePerDatas = new List<RemindHouseInfo>(175);
            if (TC58SpiderCommon.HasNoSearchResultByKeywork(listpager.CurrPageHtmlDoc))
            {
                return housePerDatas;
            }
            HtmlElement tbimgNode = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.class_ENDWITH,
                                                    "table", "tbimg",
                                                    ref tbimgNode))
            {
                foreach (HtmlElement tbimgNodeChild in tbimgNode.GetElementsByTagName("tr"))
                {
                    if (CrawlHelper.ContainsString(tbimgNodeChild.HTML, "个人") == false)
                        continue;

                    HtmlElement aNodeDetailUrl = null;
                    if (OpenlabHtmlHelper.TryGetHtmlElement(tbimgNodeChild, TryGetHEByTagEnum.class_ENDWITH,
                                                            "a", "t",
                                                            ref aNodeDetailUrl))
                    {
                        string wzUrl = aNodeDetailUrl.GetAttributeString("href", string.Empty);
                        string pageTitle = aNodeDetailUrl.NodeText;
                        HtmlElement tdTGNode = null;
                        if (OpenlabHtmlHelper.TryGetHtmlElement(tbimgNodeChild, TryGetHEByTagEnum.class_ENDWITH,
                                                                "td", "t",
                                                                ref tdTGNode))
                        {
                            RemindHouseInfo detail = new RemindHouseInfo(listpager.Key);
                            detail.PageURL = wzUrl.Trim();
                            detail.Title = pageTitle.Trim();
                            // An empty cell text splits to no pieces, and the row is skipped
                            // before any indexing.
                            string[] pageUpdateTimes = (string.IsNullOrEmpty(tdTGNode.Text) ? "" : tdTGNode.Text).Split(
                                new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                            if (pageUpdateTimes.Length > 0 && PerDataExtracter.TryParseTime(pageUpdateTimes[pageUpdateTimes.Length - 1], ref detail))
                            {
                                housePerDatas.Add(detail);
                            }
                        }
                    }
                }
            }
            return housePerDatas;
        }

        /// <summary>
        /// Fills a shop rent row from the whole page. "址：" serves as the address label and "临近："
        /// fills AreaName.
        /// </summary>
        private RemindHouseInfo GetShopRentDetailResult(RemindHouseInfo data, string html)
        {
            string NodeSearch = html;

            string NodeCommAndWebsite = string.Empty;
            if (CrawlHelper.TrySubString1(NodeSearch, "域：", "</li>", ref NodeCommAndWebsite))
            {
                NodeCommAndWebsite = NodeCommAndWebsite.Replace("</a>", "-");
                NodeCommAndWebsite = CrawlHelper.ClearHTML(NodeCommAndWebsite);
                string[] commAndWebsites = NodeCommAndWebsite.Split(new char[] { '-' });

                if (commAndWebsites.Length > 0)
                    data.Wymc = commAndWebsites[0];
                if (commAndWebsites.Length > 1)
                    data.Common = commAndWebsites[1];
            }
            string NodeAddress = string.Empty;
            if (CrawlHelper.TrySubString1(NodeSearch, "址：", "</li>", ref NodeAddress))
            {
                NodeAddress = CrawlHelper.ClearHTML(NodeAddress);
                data.Address = NodeAddress;
            }
            string NodeAreaName = string.Empty;
            if (CrawlHelper.TrySubString1(NodeSearch, "临近：", "</li>", ref NodeAreaName))
            {
                NodeAreaName = CrawlHelper.ClearHTML(NodeAreaName);
                data.AreaName = NodeAreaName;
            }
            PerDataExtracter.ParseAddress(ref data);
            string NodePrice = string.Empty;
            // Rent is read between "租金：" and "元". A range keeps only the part before the first
            // "-", so "2000-3000" gives 2000.
            CrawlHelper.TrySubString1(NodeSearch, "租金：", "元", ref NodePrice);
            if (NodePrice.Contains("-"))
            {
                CrawlHelper.TrySubString1(NodeSearch, "租金：", "-", ref NodePrice);
            }
            NodePrice = CrawlHelper.ClearHTML(NodePrice);
            float price = 0;
            if (float.TryParse(NodePrice, out price))
            {
                data.Price = price;
            }
            string NodeArea = string.Empty;
            // Area follows the same "㎡" or first "-" cut, and a value that fails float.TryParse
            // leaves BuildArea unchanged.
            CrawlHelper.TrySubString1(NodeSearch, "面积：", "㎡", ref NodeArea);
            if (NodeArea.Contains("-"))
            {
                CrawlHelper.TrySubString1(NodeSearch, "面积：", "-", ref NodeArea);
            }
            NodeArea = CrawlHelper.ClearHTML(NodeArea);
            float area = 0;
            if (float.TryParse(NodeArea, out area))
            {
                data.BuildArea = area;
            }
            string contacter = string.Empty;
            if (CrawlHelper.TrySubString1(html, "username:'", "'", ref contacter))
            {
                data.Contacter = contacter.Trim();
            }
            string telNo = string.Empty;
            if (CrawlHelper.TrySubString1(html, "phone:'", "'", ref telNo))
            {
                data.ContacterTelNO = telNo;
            }
            else
            {
                if (CrawlHelper.TrySubString1(html, "\"t_phone\"", "span", ref telNo))
                {
                    if (CrawlHelper.TrySubString1(telNo, "src='", "'", ref telNo))
                    {
                        data.ContacterTelNOImgUrl = telNo;
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Shop sell list pages are parsed by the shop rent list parser.
        /// </summary>
        public List<RemindHouseInfo> GetShopSellResults(Listpager listpager)
        {
            return GetShopRentResults(listpager);
        }

        /// <summary>
        /// Same field extraction as GetShopRentDetailResult, except that the price is the sale
        /// figure between "售价：" and "万".
        /// </summary>
        private RemindHouseInfo GetShopSellDetailResult(RemindHouseInfo data, string html)
        {
            string NodeSearch = html;

            string NodeCommAndWebsite = string.Empty;
            if (CrawlHelper.TrySubString1(NodeSearch, "域：", "</li>", ref NodeCommAndWebsite))
            {
                NodeCommAndWebsite = NodeCommAndWebsite.Replace("</a>", "-");
                NodeCommAndWebsite = CrawlHelper.ClearHTML(NodeCommAndWebsite);
                string[] commAndWebsites = NodeCommAndWebsite.Split(new char[] { '-' });

                if (commAndWebsites.Length > 0)
                    data.Wymc = commAndWebsites[0];
                if (commAndWebsites.Length > 1)
                    data.Common = commAndWebsites[1];
            }
            string NodeAddress = string.Empty;
            if (CrawlHelper.TrySubString1(NodeSearch, "址：", "</li>", ref NodeAddress))
            {
                NodeAddress = CrawlHelper.ClearHTML(NodeAddress);
                data.Address = NodeAddress;
            }
            string NodeAreaName = string.Empty;
            if (CrawlHelper.TrySubString1(NodeSearch, "临近：", "</li>", ref NodeAreaName))
            {
                NodeAreaName = CrawlHelper.ClearHTML(NodeAreaName);
                data.AreaName = NodeAreaName;
            }
            PerDataExtracter.ParseAddress(ref data);
            string NodePrice = string.Empty;
            // A range such as "80-100" is cut to "80", and text that fails float.TryParse leaves
            // Price unchanged.
            CrawlHelper.TrySubString1(NodeSearch, "售价：", "万", ref NodePrice);
            if (NodePrice.Contains("-"))
            {
                CrawlHelper.TrySubString1(NodeSearch, "售价：", "-", ref NodePrice);
            }
            NodePrice = CrawlHelper.ClearHTML(NodePrice);
            float price = 0;
            if (float.TryParse(NodePrice, out price))
            {
                data.Price = price;
            }
            string NodeArea = string.Empty;
            CrawlHelper.TrySubString1(NodeSearch, "面积：", "㎡", ref NodeArea);
            if (NodeArea.Contains("-"))
            {
                CrawlHelper.TrySubString1(NodeSearch, "面积：", "-", ref NodeArea);
            }
            NodeArea = CrawlHelper.ClearHTML(NodeArea);
            float area = 0;
            if (float.TryParse(NodeArea, out area))
            {
                data.BuildArea = area;
            }
            string contacter = string.Empty;
            if (CrawlHelper.TrySubString1(html, "username:'", "'", ref contacter))
            {
                data.Contacter = contacter.Trim();
            }
            string telNo = string.Empty;
            if (CrawlHelper.TrySubString1(html, "phone:'", "'", ref telNo))
            {
                data.ContacterTelNO = telNo;
            }
            else
            {
                if (CrawlHelper.TrySubString1(html, "\"t_phone\"", "span", ref telNo))
                {
                    if (CrawlHelper.TrySubString1(telNo, "src='", "'", ref telNo))
                    {
                        data.ContacterTelNOImgUrl = telNo;
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Shop to-buy list pages are parsed by the shop rent list parser.
        /// </summary>
        public List<RemindHouseInfo> GetShopToBuyResults(Listpager listpager)
        {
            return GetShopRentResults(listpager);
        }

        /// <summary>
        /// To-buy shop details use the sale-price parser, reading "售价：" up to "万".
        /// </summary>
        private RemindHouseInfo GetShopToBuyDetailResult(RemindHouseInfo data, string html)
        {
            return GetShopSellDetailResult(data, html);
        }

        /// <summary>
        /// Shop to-hire list pages are parsed by the shop rent list parser.
        /// </summary>
        public List<RemindHouseInfo> GetShopToHireResults(Listpager listpager)
        {
            return GetShopRentResults(listpager);
        }

        /// <summary>
        /// To-hire shop details use the rent parser, reading "租金：" up to "元".
        /// </summary>
        private RemindHouseInfo GetShopToHireDetailResult(RemindHouseInfo data, string html)
        {
            return GetShopRentDetailResult(data, html);
        }

        #endregion Public Methods
    }
}
