/*
 * Crawls one classified-listings site for housing, shop and office posts, turning list pages into
 * RemindHouseInfo records and then filling each record from its own detail page. NextpageInit
 * builds the first list URL from the city, the listing kind and optional keyword, district and
 * business-area filters, and stores RootUrl, which later resolves relative links and drives
 * GetNextPageUrl. GetInfoList and GetInfo route on the key's SubType and SpiderType to list and
 * detail parsers, and many of these simply forward to a shared one. Parsing works by cutting text
 * between fixed label markers and handing it to PerDataExtracter.
 */
using System;
using System.Collections.Generic;

using Openlab.Utils;
using Openlab.Utils.Html;

using HouseClient.DBHelper.Entity;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>
    /// Spider subclass whose knowledge of the site's markup lives entirely in the class names,
    /// label strings and URL segments below, so markup changes are handled by editing those
    /// literals.
    /// </summary>
    public class GanjiSpider : Spider
    {
        /// <summary>
        /// Stores ParseImageToPhone.GanjiCds in the inherited _yzmKey field and registers
        /// RedirectUrlProc as the inherited RedirectUrlHandler, so both are in place before any
        /// crawling runs.
        /// </summary>
        public GanjiSpider(SpiderKey spiderKey)
            : base(spiderKey)
        {
            // Assigned as it stands; the base class decides how _yzmKey is used.
            this._yzmKey = ParseImageToPhone.GanjiCds;
            // Hands the method group to the base class, which calls it with a URL and uses the
            // returned string.
            this.RedirectUrlHandler = this.RedirectUrlProc;
        }
        /// <summary>
        /// Makes sure a URL ends in "a1/": "fang1" becomes "fang1/a1/", "fang1/" becomes
        /// "fang1/a1/", and "fang1/a1/" comes back unchanged, so applying it twice gives the same
        /// result.
        /// </summary>
        protected string RedirectUrlProc(string curUrl)
        {
            // The check ignores case, so a URL already ending in "A1/" is also returned as is and
            // never gets a second suffix.
            if (curUrl.EndsWith("a1/", StringComparison.InvariantCultureIgnoreCase))
            {
                return curUrl;
            }

            // Picks the suffix by the last character so the result never has a doubled slash
            // before "a1/".
            if (curUrl.EndsWith("/"))
            {
                curUrl += "a1/";
            }
            else
            {
                curUrl += "/a1/";
            }

            return curUrl;
        }
        /// <summary>
        /// Builds the list start URL in four steps: city prefix, listing-kind segment, optional
        /// keyword, then optional district and business-area drill-down through anchors found on
        /// the fetched pages.
        /// </summary>
        protected override void NextpageInit(Listpager listpager)
        {
            // Base initialization runs first, so everything assigned to the listpager below is
            // written after it.
            base.NextpageInit(listpager);

            // The city prefix comes from GanjiSpiderCommon.GetCityUrl; each segment below is
            // appended straight after it with no separator, so that prefix is expected to end with
            // a slash.
            string listPageStartUrl = string.Empty;
            //根据城市填写不同的起始url   
            listPageStartUrl = GanjiSpiderCommon.GetCityUrl(base.Key.City);

            //根据不同的房源类型填写初始url 
            //规则参考 http://gz.ganji.com/fang1/b1l3/
            switch (listpager.Key.SubType)
            {
                // House listings use fang1, fang5, fang2 and fang4 for the four spider types; rent
                // also carries the "m1" filter, e.g. prefix + "fang1/a1m1".
                case HouseDataSubType.House:
                    {
                        // There is no default branch, so a SpiderType not listed leaves the URL as
                        // the bare city prefix.
                        switch (listpager.Key.SpiderType)
                        {
                            case SpiderType.Rent:
                                {
                                    listPageStartUrl += "fang1/a1m1";
                                    break;
                                }
                            case SpiderType.Sell:
                                {
                                    listPageStartUrl += "fang5/a1";
                                    break;
                                }
                            case SpiderType.ToHire:
                                {
                                    listPageStartUrl += "fang2/a1";
                                    break;
                                }
                            case SpiderType.ToBuy:
                                {
                                    listPageStartUrl += "fang4/a1";
                                    break;
                                }
                        }
                    }
                    break;
                // Shops reuse the rent and sell sections for the two wanted-ad types and add "s2":
                // ToHire is "fang6/a1s2", ToBuy is "fang7/a1s2".
                case HouseDataSubType.Shop:
                    {
                        switch (listpager.Key.SpiderType)
                        {
                            case SpiderType.Rent:
                                {
                                    listPageStartUrl += "fang6/a1";
                                    break;
                                }
                            case SpiderType.Sell:
                                {
                                    listPageStartUrl += "fang7/a1";
                                    break;
                                }
                            case SpiderType.ToHire:
                                {
                                    listPageStartUrl += "fang6/a1s2";
                                    break;
                                }
                            case SpiderType.ToBuy:
                                {
                                    listPageStartUrl += "fang7/a1s2";
                                    break;
                                }
                        }
                    }
                    break;
                // Offices follow the same pattern as shops: fang8 for rent and ToHire, fang9 for
                // sell and ToBuy, with "s2" on the wanted-ad types.
                case HouseDataSubType.Office:
                    {
                        switch (listpager.Key.SpiderType)
                        {
                            case SpiderType.Rent:
                                {
                                    listPageStartUrl += "fang8/a1";
                                    break;
                                }
                            case SpiderType.Sell:
                                {
                                    listPageStartUrl += "fang9/a1";
                                    break;
                                }
                            case SpiderType.ToHire:
                                {
                                    listPageStartUrl += "fang8/a1s2";
                                    break;
                                }
                            case SpiderType.ToBuy:
                                {
                                    listPageStartUrl += "fang9/a1s2";
                                    break;
                                }
                        }
                    }
                    break;
            }

            // RootUrl is stored before the keyword is appended, so relative links and next-page
            // URLs are resolved against the unfiltered section URL.
            if (!string.IsNullOrEmpty(listPageStartUrl))
            {
                listpager.RootUrl = listPageStartUrl;

                //关键字
                if (!string.IsNullOrEmpty(listpager.Key.Keyword))
                {
                    // Encodes the keyword with the _encode member and appends it as a path
                    // segment, e.g. "…/fang5/a1" with keyword K becomes "…/fang5/a1/_K/" where K
                    // is URL-encoded.
                    listPageStartUrl = string.Format("{0}/_{1}/",
                        listPageStartUrl, System.Web.HttpUtility.UrlEncode(listpager.Key.Keyword, _encode));
                }
            }

            //行政区域
            if (!string.IsNullOrEmpty(listpager.Key.Wymc))
            {
                // Receives the href of the matching district link; when nothing matches, the
                // current start URL stays as it was.
                string goalAnchorUrl = string.Empty;
                // Passes the current start URL, base.Encode and a predicate to
                // ToolSet.TryGetGoalAnchorUrl; the predicate accepts an anchor whose trimmed text
                // equals Wymc and whose rel is "nofollow".
                if (ToolSet.TryGetGoalAnchorUrl(listPageStartUrl, base.Encode,
                    (Openlab.Utils.Html.HtmlElement a) =>
                    {
                        return CheckAreaGoalAnchor(a, listpager.Key.Wymc);
                    }, out goalAnchorUrl))
                {
                    // From here on, the district page becomes the page searched for the business
                    // area.
                    listPageStartUrl = goalAnchorUrl;

                    //商圈
                    if (!string.IsNullOrEmpty(listpager.Key.Comm))
                    {
                        // The business-area filter is tried only after the district was found,
                        // because its link is looked up on the district page.
                        string goalAnchorUrl2 = string.Empty;
                        if (ToolSet.TryGetGoalAnchorUrl(listPageStartUrl, base.Encode,
                            (Openlab.Utils.Html.HtmlElement a) =>
                            {
                                return CheckAreaGoalAnchor(a, listpager.Key.Comm);
                            }, out goalAnchorUrl2))
                        {
                            // Replaces the district URL with the narrower business-area URL.
                            listPageStartUrl = goalAnchorUrl2;
                        }
                        else
                        {
                            // A missing business area is logged with the kind, type, name and
                            // district URL, and the crawl keeps the district URL.
                            RemindLogManager.Error(string.Format("NextpageInit-ganji-{0}-{1} not find comm:{2} url:{3}",
                               listpager.Key.SubType, listpager.Key.SpiderType, listpager.Key.Comm, listPageStartUrl
                               ));
                        }
                    }
                }
                else
                {
                    // A missing district is logged and the business-area filter is skipped, so the
                    // crawl starts from the section URL, including any keyword.
                    RemindLogManager.Error(string.Format("NextpageInit-ganji-{0}-{1} not find wymc:{2} url:{3}",
                        listpager.Key.SubType, listpager.Key.SpiderType, listpager.Key.Wymc, listPageStartUrl
                       ));
                }
            }

            // Always assigned, even when no filter matched, so ListPageStartUrl holds the deepest
            // URL reached.
            listpager.ListPageStartUrl = listPageStartUrl;
        }

        /// <summary>
        /// Predicate for the district and business-area search: an anchor matches only if its
        /// trimmed text equals goalText and its rel attribute equals "nofollow".
        /// </summary>
        private bool CheckAreaGoalAnchor(HtmlElement a, string goalText)
        {
            bool r = false;
            // Trim is called only on non-empty text, so an anchor whose Text is null passes null
            // on to the comparison instead of throwing here.
            string linkText = string.IsNullOrEmpty(a.Text) ? a.Text : a.Text.Trim();
            // Requiring rel="nofollow" narrows the match to the filter links, so other anchors
            // with the same text on the page are skipped.
            if (CrawlHelper.EqualsString(linkText, goalText)
                && CrawlHelper.EqualsString(a.GetAttributeString("rel", string.Empty), "nofollow"))
            {
                r = true;
            }

            return r;
        }

        /// <summary>
        /// Delegates paging to GanjiSpiderCommon, giving it the parsed current page and the RootUrl
        /// set in NextpageInit.
        /// </summary>
        protected override string GetNextPageUrl(Listpager listpager)
        {
            string r = GanjiSpiderCommon.GetNextPageUrl(listpager.CurrPageHtmlDoc, listpager.RootUrl);

            return r;
        }

        //获取每页页面的房源列表
        protected override List<RemindHouseInfo> GetInfoList(Listpager listpager)
        {
            // Dispatch table for list parsing. House rent, ToHire and ToBuy share
            // GetHouseRentResults, which detects the layout. Shop rent and ToHire share
            // GetShopRentResults, shop sell and ToBuy share GetShopSellResults, and offices pair
            // up the same way.
            switch (listpager.Key.SubType)
            {
                case HouseDataSubType.House:
                    {
                        switch (listpager.Key.SpiderType)
                        {
                            case SpiderType.Rent:
                                {
                                    return GetHouseRentResults(listpager);
                                }
                            case SpiderType.Sell:
                                {
                                    return GetHouseSellResults(listpager);
                                }
                            case SpiderType.ToHire:
                                {
                                    return GetHouseToHireResults(listpager);
                                }
                            case SpiderType.ToBuy:
                                {
                                    return GetHouseToBuyResults(listpager);
                                }
                        }
                    }
                    // Reached only when the inner switch found no SpiderType case; control leaves
                    // the outer switch and ends at the throw below.
                    break;
                case HouseDataSubType.Shop:
                    {
                        switch (listpager.Key.SpiderType)
                        {
                            case SpiderType.Rent:
                                {
                                    return GetShopRentResults(listpager);
                                }
                            case SpiderType.Sell:
                                {
                                    return GetShopSellResults(listpager);
                                }
                            case SpiderType.ToHire:
                                {
                                    return GetShopToHireResults(listpager);
                                }
                            case SpiderType.ToBuy:
                                {
                                    return GetShopToBuyResults(listpager);
                                }
                        }
                    }
                    break;
                case HouseDataSubType.Office:
                    {
                        switch (listpager.Key.SpiderType)
                        {
                            case SpiderType.Rent:
                                {
                                    return GetOfficRentResults(listpager);
                                }
                            case SpiderType.Sell:
                                {
                                    return GetOfficSellResults(listpager);
                                }
                            case SpiderType.ToHire:
                                {
                                    return GetOfficToHireResults(listpager);
                                }
                            case SpiderType.ToBuy:
                                {
                                    return GetOfficToBuyResults(listpager);
                                }
                        }
                    }
                    break;
            }

            // Any SubType or SpiderType pair not listed above ends here with an exception instead
            // of an empty list.
            throw new Exception(string.Format("Unsupport type", listpager.Key.SpiderType));
        }

        //解析出每条房源详细信息
        protected override RemindHouseInfo GetInfo(RemindHouseInfo data)
        {
            // Dispatch table for detail parsing, using the key copied onto the record at list
            // time. House and shop each split into an offer parser (rent, sell) and a wanted
            // parser (ToHire, ToBuy). All four office types end in GetOfficRentDetail.
            switch (data.ListpagerKey.SubType)
            {
                case HouseDataSubType.House:
                    {
                        switch (data.ListpagerKey.SpiderType)
                        {
                            case SpiderType.Rent:
                                {
                                    return GetHouseRentDetail(data, data.PageHtml);
                                }
                            case SpiderType.Sell:
                                {
                                    return GetHouseSellDetail(data, data.PageHtml);
                                }
                            case SpiderType.ToHire:
                                {
                                    return GetHouseToHireDetail(data, data.PageHtml);
                                }
                            case SpiderType.ToBuy:
                                {
                                    return GetHouseToBuyDetail(data, data.PageHtml);
                                }
                        }
                    }
                    break;
                case HouseDataSubType.Shop:
                    {
                        switch (data.ListpagerKey.SpiderType)
                        {
                            case SpiderType.Rent:
                                {
                                    return GetShopRentDetail(data, data.PageHtml);
                                }
                            case SpiderType.Sell:
                                {
                                    return GetShopSellDetail(data, data.PageHtml);
                                }
                            case SpiderType.ToHire:
                                {
                                    return GetShopToHireDetail(data, data.PageHtml);
                                }
                            case SpiderType.ToBuy:
                                {
                                    return GetShopToBuyDetail(data, data.PageHtml);
                                }
                        }
                    }
                    break;
                case HouseDataSubType.Office:
                    {
                        switch (data.ListpagerKey.SpiderType)
                        {
                            case SpiderType.Rent:
                                {
                                    return GetOfficRentDetail(data, data.PageHtml);
                                }
                            case SpiderType.Sell:
                                {
                                    return GetOfficSellDetail(data, data.PageHtml);
                                }
                            case SpiderType.ToHire:
                                {
                                    return GetOfficToHireDetail(data, data.PageHtml);
                                }
                            case SpiderType.ToBuy:
                                {
                                    return GetOfficToBuyDetail(data, data.PageHtml);
                                }
                        }
                    }
                    break;
            }

            // Unlisted SubType or SpiderType pairs throw, as in GetInfoList.
            throw new Exception(string.Format("Unsupport type", data.ListpagerKey.SpiderType));
        }


        /// <summary>
        /// 获取房屋出租列表
        /// </summary>
        /// <returns>房源集合</returns>
        public List<RemindHouseInfo> GetHouseRentResults(Listpager listpager)
        {
            // The 175 is only an initial capacity; it sets no limit on how many records are
            // returned.
            List<RemindHouseInfo> r = new List<RemindHouseInfo>(175);

            //判断页面类型
            if (CrawlHelper.ContainsString(listpager.CurrPageHtmlDoc.HTML, "listBox list-img-style"))
            {
                // Pages whose HTML contains "listBox list-img-style" use the picture layout (dl
                // class "list-img"); any other page is parsed as the plain layout (dl class
                // "list-noimg").
                r = GetHouseRentResults1(listpager);
            }
            else
            {
                // GetHouseRentResults2 takes the page when the picture-layout marker is missing,
                // so a page in an unknown layout yields an empty list rather than an error.
                r = GetHouseRentResults2(listpager);
            }

            return r;
        }

        #region 房屋出租（完成）
        /// <summary>
        /// 获取房屋出租列表
        /// </summary>
        /// <returns>房源集合</returns>
        public List<RemindHouseInfo> GetHouseRentResults1(Listpager listpager)
        {
            // Picture-layout parser: each dl with class exactly "list-img" that is not an ad gives
            // one record with its title link and update time.
            List<RemindHouseInfo> r = new List<RemindHouseInfo>(175);

            // Every dl on the page is scanned; the class check below filters out ones that are not
            // listings.
            foreach (HtmlElement he in listpager.CurrPageHtmlDoc.GetElementsByTagName("dl"))
            {
                // Exact match on the class, so a dl whose class is "list-img" plus any other class
                // name is skipped here.
                if (!CrawlHelper.EqualsString(he.GetAttributeString("class", string.Empty), "list-img"))//class="list-img"
                    continue;

                // Ad entries use the same dl markup, so they are dropped before any record is
                // created.
                if (GanjiSpiderCommon.IsAd(he))//2014年8月26日 08:26:51 
                {
                    continue;
                }

                HtmlElement curHE = null;

                // Without the "list-info-title" anchor the entry is skipped, because it has
                // neither a URL nor a title.
                if (OpenlabHtmlHelper.TryGetHtmlElement(he, TryGetHEByTagEnum.AttributeClassOnly, "a", "list-info-title", ref curHE))
                {
                    RemindHouseInfo info = new RemindHouseInfo(listpager.Key);
                    // Relative hrefs are resolved against RootUrl, the unfiltered section URL
                    // stored by NextpageInit.
                    info.PageURL = ToolSet.GetAbsoluteUrl(curHE.GetAttributeString("href", string.Empty), listpager.RootUrl);
                    info.Title = curHE.Text.Trim();

                    HtmlElement curHE1 = null;

                    // The time is read from the "list-word pt-4" paragraph; entries without it are
                    // dropped.
                    if (OpenlabHtmlHelper.TryGetHtmlElement(he, TryGetHEByTagEnum.AttributeClassOnly, "p", "list-word pt-4", ref curHE1))
                    {
                        string time = string.Empty;
                        // Keeps the text after "/" as cut by TrySubString3, so "A / B" passes "B"
                        // or " B" to the time parser.
                        if (CrawlHelper.TrySubString3(curHE1.Text, "/", "", ref time))
                        {
                            // A record is added only when its time parses, so a listing with a
                            // good URL but an unreadable time never reaches GetInfo.
                            if (PerDataExtracter.TryParseTime(time, ref info))
                            {
                                r.Add(info);
                            }
                        }
                    }
                }
            }

            return r;
        }

        /// <summary>
        /// 获取房屋出租列表
        /// </summary>
        /// <returns>房源集合</returns>
        public List<RemindHouseInfo> GetHouseRentResults2(Listpager listpager)
        {
            // Plain-layout parser: dl elements whose class contains "list-noimg", a "list-title"
            // anchor and a "coltime" dd.
            List<RemindHouseInfo> r = new List<RemindHouseInfo>(175);

            foreach (HtmlElement he in listpager.CurrPageHtmlDoc.GetElementsByTagName("dl"))
            {
                // Uses contains instead of equals, so a dl that carries "list-noimg" alongside
                // other class names still counts.
                if (!CrawlHelper.ContainsString(he.GetAttributeString("class", string.Empty), "list-noimg"))
                    continue;

                if (GanjiSpiderCommon.IsAd(he))//2014年8月26日 08:26:51 
                {
                    continue;
                }

                HtmlElement curHE = null;

                // The plain layout names its title anchor "list-title", not "list-info-title".
                if (OpenlabHtmlHelper.TryGetHtmlElement(he, TryGetHEByTagEnum.AttributeClassOnly, "a", "list-title", ref curHE))
                {
                    RemindHouseInfo info = new RemindHouseInfo(listpager.Key);
                    info.PageURL = ToolSet.GetAbsoluteUrl(curHE.GetAttributeString("href", string.Empty), listpager.RootUrl);
                    info.Title = curHE.Text.Trim();

                    HtmlElement curHE1 = null;
                    // The "coltime" cell holds the whole time text, so it goes to the parser
                    // without cutting.
                    if (OpenlabHtmlHelper.TryGetHtmlElement(he, TryGetHEByTagEnum.AttributeClassOnly, "dd", "coltime", ref curHE1))
                    {
                        // As in the picture layout, an unparseable time drops the whole entry.
                        if (PerDataExtracter.TryParseTime(curHE1.Text, ref info))
                        {
                            r.Add(info);
                        }
                    }
                }
            }

            return r;
        }

        /// <summary>
        /// 解析出每条房源详细信息
        /// </summary>
        public RemindHouseInfo GetHouseRentDetail(RemindHouseInfo data, string html)
        {
            // Fills price, area, room type, floor, district, business area, community, address,
            // contact name and phone for house offers; each field is optional and is set only if
            // its label is found in the page HTML.
            string tempStr = string.Empty;
            //租金价格：4800
            if (CrawlHelper.TrySubString1(html, "租金价格：", "</li>", ref tempStr))
            {
                // Cuts at "(" so only the headline figure reaches the price parser, e.g. "4800(…)"
                // gives "4800".
                if (CrawlHelper.ContainsString(tempStr, "("))
                {
                    CrawlHelper.TrySubString1(tempStr, "", "(", ref tempStr);
                }
                PerDataExtracter.TryParsePrice(tempStr, ref data);
            }

            //房源售价：120万(10996元/m2)
            if (CrawlHelper.TrySubString1(html, "房源售价：", "</li>", ref tempStr))
            {
                // Sale pages use this label instead of the rent label; "120万(10996元/m2)" is cut to
                // "120万", dropping the unit price.
                if (CrawlHelper.ContainsString(tempStr, "("))
                {
                    CrawlHelper.TrySubString1(tempStr, "", "(", ref tempStr);
                }
                PerDataExtracter.TryParsePrice(tempStr, ref data);
            }

            //户型面积：四室一厅 - 125㎡(建筑面积125平米，套内98.0)
            string typeArea = string.Empty;
            // Area comes from the part between "-" and "㎡", e.g. "四室一厅 - 125㎡(…)" gives " 125".
            if (CrawlHelper.TrySubString1(html, "户型面积：", "</li>", ref typeArea))
            {
                // The same string is used as input and ref output, so typeArea is overwritten with
                // the cut value before parsing.
                if (CrawlHelper.TrySubString3(typeArea, "-", "㎡", ref typeArea))
                {
                    PerDataExtracter.TryParseBuildArea(typeArea, ref data);
                }
            }

            //户型面积：四室一厅 - 125㎡(建筑面积125平米，套内98.0)
            string houseType = string.Empty;
            // Room type is the part before the first "-", e.g. "四室一厅 " from the same label, and is
            // read by a second search of the page.
            if (CrawlHelper.TrySubString1(html, "户型面积：", "-", ref houseType))
            {
                PerDataExtracter.TryParseHouseType1(houseType, ref data);
            }

            //所在楼层：高层 (共15层)
            string houseFloor = string.Empty;
            // The floor text, such as a level word plus the total in brackets, goes to
            // TryParseHouseFloor whole.
            if (CrawlHelper.TrySubString1(html, "所在楼层：", "</li>", ref houseFloor))
            {
                PerDataExtracter.TryParseHouseFloor(houseFloor, ref data);
            }

            //所在区域：成华区-猛追湾-猛追湾、猛追湾街
            string region = string.Empty;
            // Region text is tag-stripped, cut at "(" and split on "-". For "A-B-C", Wymc gets "B"
            // and Common gets "C"; "A" is not kept and anything after a third part is ignored.
            if (CrawlHelper.TrySubString1(html, "所在区域：", "</li>", ref region))
            {
                region = CrawlHelper.ClearHTML(region);
                // Anything in brackets after the region chain is dropped before splitting, so it
                // cannot leak into the last part.
                if (region.Contains("("))
                    CrawlHelper.TrySubString1(region, "", "(", ref region);
                // With only "A", neither field is set; with "A-B", only Wymc is set.
                string[] regionArr = region.Split('-');
                if (regionArr.Length > 1)
                    data.Wymc = regionArr[1];
                if (regionArr.Length > 2)
                    data.Common = regionArr[2];
            }

            //小区名称：丽都新城
            if (CrawlHelper.TrySubString1(html, "小区名称：", "</li>", ref region))
            {
                // The region variable is reused for the community name; only what this search
                // extracts is kept.
                region = CrawlHelper.ClearHTML(region);
                // Text after the first "-" is dropped, so "Name-extra" stores "Name" as AreaName.
                if (region.Contains("-"))
                    CrawlHelper.TrySubString1(region, "", "-", ref region);
                data.AreaName = region;
            }

            //小区地址
            if (CrawlHelper.TrySubString1(html, "小区地址：", "</li>", ref region))
            {
                // Address is stored after tag stripping with no further cutting.
                region = CrawlHelper.ClearHTML(region);
                data.Address = region;
            }
            // Runs whether or not an address label was found, so it sees whatever Address and
            // region values the record holds at this point.
            PerDataExtracter.ParseAddress(ref data);

            //在线联系
            string tel = string.Empty;
            // The contact name is the tag-stripped text between "在线联系：" and the next "</i>".
            if (CrawlHelper.TrySubString1(html, "在线联系：", "</i>", ref tel))
            {
                data.Contacter = CrawlHelper.ClearHTML(tel);
            }

            //联系方式：图片或号码
            string tel1 = string.Empty;
            // The phone segment runs to the next "</em>" and appears either as an image or as
            // text.
            if (CrawlHelper.TrySubString1(html, "联系方式：", "</em>", ref tel1))
            {
                // An image phone is stored only as an absolute image URL; ContacterTelNO is left
                // unset on this path.
                if (tel1.Contains("img"))
                {
                    if (CrawlHelper.TrySubString1(tel1, "src=\"", "\"", ref tel1))
                    {
                        // Relative src values are resolved against the listing's own PageURL, not
                        // RootUrl.
                        data.ContacterTelNOImgUrl = ToolSet.GetAbsoluteUrl(tel1, data.PageURL);
                    }
                }
                else
                {
                    // Text phones keep what follows ">" as cut by TrySubString3, and then all
                    // spaces are removed, so "138 0000 0000" becomes "13800000000".
                    if (CrawlHelper.TrySubString3(tel1, ">", "", ref tel1))
                    {
                        data.ContacterTelNO = CrawlHelper.ClearStrings(tel1, new string[] { " " });
                    }
                }
            }

            return data;
        }
        #endregion

        #region 房屋出售（完成）
        /// <summary>
        /// 获取房屋出售列表
        /// </summary>
        /// <returns>房源集合</returns>
        public List<RemindHouseInfo> GetHouseSellResults(Listpager listpager)
        {
            // House-sale list parser: picture-layout dl elements, but the time comes from the
            // first top-level dd instead of a paragraph.
            List<RemindHouseInfo> r = new List<RemindHouseInfo>(175);

            foreach (HtmlElement he in listpager.CurrPageHtmlDoc.GetElementsByTagName("dl"))
            {
                if (!CrawlHelper.EqualsString(he.GetAttributeString("class", string.Empty), "list-img"))//class="list-img"
                    continue;

                if (GanjiSpiderCommon.IsAd(he))//2014年8月26日 08:26:51 
                {
                    continue;
                }

                HtmlElement curHE = null;
                if (OpenlabHtmlHelper.TryGetHtmlElement(he, TryGetHEByTagEnum.AttributeClassOnly, "a", "list-info-title", ref curHE))
                {
                    RemindHouseInfo info = new RemindHouseInfo(listpager.Key);
                    info.PageURL = ToolSet.GetAbsoluteUrl(curHE.GetAttributeString("href", string.Empty), listpager.RootUrl);
                    info.Title = curHE.Text.Trim();

                    HtmlElement curHE1 = null;
                    // TryGetTopHtmlElement picks a dd directly under the listing, so dd elements
                    // nested deeper are not used as the time source.
                    if (OpenlabHtmlHelper.TryGetTopHtmlElement(he, "dd", ref curHE1))
                    {
                        string time = string.Empty;
                        // Takes the part after "-" as cut by TrySubString4; the result must parse
                        // as a time or the entry is dropped.
                        if (CrawlHelper.TrySubString4(curHE1.Text, "-", "", ref time))
                        {
                            if (PerDataExtracter.TryParseTime(time, ref info))
                            {
                                r.Add(info);
                            }
                        }
                    }                   
                }
            }

            return r;
        }

        /// <summary>
        /// 解析出每条房源详细信息
        /// </summary>
        /// <param name="data">包含城市，链接，标题等其它信息</param>
        /// <returns>完整的信息</returns>
        public RemindHouseInfo GetHouseSellDetail(RemindHouseInfo data, string html)
        {
            // Sale detail pages share their labels with rent pages; GetHouseRentDetail looks for
            // both the rent and the sale price labels.
            return GetHouseRentDetail(data, html);
        }

        #endregion

        #region 房屋求购（完成）
        /// <summary>
        /// 获取房屋求购列表
        /// </summary>
        /// <returns>房源集合</returns>
        public List<RemindHouseInfo> GetHouseToBuyResults(Listpager listpager)
        {
            // Wanted-to-buy list pages share the layout detection and parsers of rent pages.
            return GetHouseRentResults(listpager);
        }

        /// <summary>
        /// 解析出每条房源详细信息
        /// </summary>
        /// <param name="data">包含城市，链接，标题等其它信息</param>
        /// <returns>完整的信息</returns>
        public RemindHouseInfo GetHouseToBuyDetail(RemindHouseInfo data, string html)
        {
            // Buy requests have the same expected-value labels as rent requests, so they share
            // that parser.
            return GetHouseToHireDetail(data, html);
        }
        #endregion

        #region 出租房屋求租（完成）
        /// <summary>
        /// 获取出租房屋求租列表
        /// </summary>
        /// <returns>房源集合</returns>
        public List<RemindHouseInfo> GetHouseToHireResults(Listpager listpager)
        {
            // Wanted-to-rent list pages also go through the layout-detecting rent parser.
            return GetHouseRentResults(listpager);
        }

        /// <summary>
        /// 解析出每条出租房屋求租详细信息
        /// </summary>
        /// <param name="data">包含城市，链接，标题等其它信息</param>
        /// <returns>完整的出租房屋求租信息</returns>
        public RemindHouseInfo GetHouseToHireDetail(RemindHouseInfo data, string html)
        {
            #region 获取得到页面关键字符串
            // Parser for wanted ads: reads the expected rent or price, room type, region,
            // community, location, contact name and phone from the request's labels.
            string sreachStr = html;
            #endregion

            #region 期望价格和售价的获得
            string strTemp = string.Empty;
            //期望租金：2000
            //<li class="first" id="howManyMoney">期望售价：80万
            if (CrawlHelper.TrySubString1(sreachStr, "期望租金：", "</li>", ref strTemp))
            {
                // For a rent range such as "2000-3000", only the text before "-", here "2000", is
                // priced, so a range records its lower end.
                if (strTemp.Contains("-"))
                {
                    CrawlHelper.TrySubString1(strTemp, "", "-", ref strTemp);
                    PerDataExtracter.TryParsePrice(strTemp, ref data);
                }
                else
                {
                    PerDataExtracter.TryParsePrice(strTemp, ref data);
                }
            }

            // Unlike the rent label, the sale label is tag-stripped first because the figure may
            // be wrapped in markup.
            if (CrawlHelper.TrySubString1(sreachStr, "期望售价：", "</li>", ref strTemp))
            {
                // After stripping, a range keeps its lower end and a value with "以" keeps the text
                // before it, e.g. "80万以…" gives "80万".
                strTemp = CrawlHelper.ClearHTML(strTemp);

                if (strTemp.Contains("-"))
                {
                    CrawlHelper.TrySubString1(strTemp, "", "-", ref strTemp);
                    PerDataExtracter.TryParsePrice(strTemp, ref data);
                }
                else if (strTemp.Contains("以"))
                {
                    // The "以" branch runs only when there is no "-", so a range wins when both
                    // appear.
                    CrawlHelper.TrySubString1(strTemp, "", "以", ref strTemp);
                    PerDataExtracter.TryParsePrice(strTemp, ref data);
                }
                else
                {
                    PerDataExtracter.TryParsePrice(strTemp, ref data);
                }
            }
            #endregion

            #region 期望户型的获得
            // 期望户型：一居室-单间-套房（80平方米以下）
            string buildTypeStr = string.Empty;
            // The whole expected-type text, which may list several options joined by "-", goes to
            // TryParseHouseType1 unchanged.
            if (CrawlHelper.TrySubString1(sreachStr, "期望户型：", "</li>", ref buildTypeStr))
            {
                PerDataExtracter.TryParseHouseType1(buildTypeStr, ref data);
            }
            #endregion

            #region 区域和商圈的获得
            string area_businessStr = string.Empty;
            // Same A-B-C split as the offer parser, under the "期望区域：" label: the middle part goes
            // to Wymc and the third to Common.
            if (CrawlHelper.TrySubString1(html, "期望区域：", "</li>", ref area_businessStr))
            {
                area_businessStr = CrawlHelper.ClearHTML(area_businessStr);
                if (area_businessStr.Contains("("))
                    CrawlHelper.TrySubString1(area_businessStr, "", "(", ref area_businessStr);
                string[] strArr = area_businessStr.Split('-');
                if (strArr.Length > 1)
                    data.Wymc = strArr[1];
                if (strArr.Length > 2)
                    data.Common = strArr[2];
            }
            #endregion

            #region 小区名称的获得
            string village = string.Empty;
            // Expected community is cut at its first "-", as in the offer parser.
            if (CrawlHelper.TrySubString1(html, "期望小区：", "</li>", ref village))
            {
                village = CrawlHelper.ClearHTML(village);
                if (village.Contains("-"))
                    CrawlHelper.TrySubString1(village, "", "-", ref village);
                data.AreaName = village;
            }
            #endregion

            #region 区域地址的获得
            string address = string.Empty;
            //期望地点：红旗街地铁,科华南路
            if (CrawlHelper.TrySubString1(html, "期望地点：", "</li>", ref address))
            {
                // Expected location is stored as the address after tag stripping.
                address = CrawlHelper.ClearHTML(address);
                data.Address = address;
            }
            // Called even when no location label is present, as in the offer parser.
            PerDataExtracter.ParseAddress(ref data);
            #endregion

            #region 联系人姓名的获得
            string linkName = string.Empty;
            // Contact name extraction is the same as in GetHouseRentDetail.
            if (CrawlHelper.TrySubString1(html, "在线联系：", "</i>", ref linkName))
            {
                data.Contacter = CrawlHelper.ClearHTML(linkName);
            }
            #endregion

            #region 联系电话的获得
            string ownerTel = string.Empty;
            // Phone handling matches GetHouseRentDetail: an image gives an absolute image URL;
            // text has its spaces removed.
            if (CrawlHelper.TrySubString1(html, "联系方式：", "</em>", ref ownerTel))
            {
                if (ownerTel.Contains("img"))
                {
                    if (CrawlHelper.TrySubString1(ownerTel, "src=\"", "\"", ref ownerTel))
                    {
                        data.ContacterTelNOImgUrl = ToolSet.GetAbsoluteUrl(ownerTel, data.PageURL);
                    }
                }
                else
                {
                    if (CrawlHelper.TrySubString3(ownerTel, ">", "", ref ownerTel))
                    {
                        data.ContacterTelNO = CrawlHelper.ClearStrings(ownerTel, new string[] { " " });
                    }
                }
            }
            #endregion

            return data;
        }
        #endregion

        #region 商铺出租（完成）
        /// <summary>
        /// 获取商铺求租列表
        /// </summary>
        /// <returns>商铺集合</returns>
        public List<RemindHouseInfo> GetShopRentResults(Listpager listpager)
        {
            // Shop and office rent lists use the picture layout but read the update time straight
            // from the listing's raw HTML instead of from a child element.
            List<RemindHouseInfo> r = new List<RemindHouseInfo>(175);

            foreach (HtmlElement he in listpager.CurrPageHtmlDoc.GetElementsByTagName("dl"))
            {
                if (!CrawlHelper.EqualsString(he.GetAttributeString("class", string.Empty), "list-img"))//class="list-img"
                    continue;

                if (GanjiSpiderCommon.IsAd(he))//2014年8月26日 08:26:51 
                {
                    continue;
                }

                HtmlElement curHE = null;

                if (OpenlabHtmlHelper.TryGetHtmlElement(he, TryGetHEByTagEnum.AttributeClassOnly, "a", "list-info-title", ref curHE))
                {//2014年8月26日 09:28:58  
                    RemindHouseInfo info = new RemindHouseInfo(listpager.Key);
                    info.PageURL = ToolSet.GetAbsoluteUrl(curHE.GetAttributeString("href", string.Empty), listpager.RootUrl);
                    info.Title = curHE.Text.Trim();

                    string time = string.Empty;
                    // Casts to HtmlNode to get the raw markup and takes the text between "更新时间："
                    // and the next "<"; entries without that label are dropped.
                    if (CrawlHelper.TrySubString1(((HtmlNode)he).HTML, "更新时间：", "<", ref time))
                    {
                        if (PerDataExtracter.TryParseTime(time, ref info))
                        {
                            r.Add(info);
                        }
                    }
                }
            }

            return r;
        }

        /// <summary>
        /// 解析出每条出租商铺求租详细信息
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="html">网页</param>
        public RemindHouseInfo GetShopRentDetail(RemindHouseInfo data, string html)
        {
            #region 获取得到页面关键字符串
            // Shop offer parser: total price, area, district and business area, shop name,
            // address, contact name and phone.
            string sreachStr = html;
            #endregion

            #region 价格面积的获得
            string priceStr = string.Empty;
            // Takes everything from after "合计" up to the full-width "）", e.g.
            // "：<b>4000</b>&nbsp;元<span>（50元/m2", and leaves it to TryParsePrice to find the
            // amount.
            if (CrawlHelper.TrySubString1(sreachStr, "合计", "）", ref priceStr))
            {
                PerDataExtracter.TryParsePrice(priceStr, ref data);
            }
            #endregion
            #region 面积的获得
            string areaStr = string.Empty;
            // The area text up to "</li>" is passed to TryParseBuildArea without cutting.
            if (CrawlHelper.TrySubString1(sreachStr, "面积：", "</li>", ref areaStr))
            {
                PerDataExtracter.TryParseBuildArea(areaStr, ref data);
            }
            #endregion

            #region 区域和商圈的获得
            string area_businessStr = string.Empty;
            // Same A-B-C region split as the house parsers.
            if (CrawlHelper.TrySubString1(html, "所在区域：", "</li>", ref area_businessStr))
            {
                area_businessStr = CrawlHelper.ClearHTML(area_businessStr);
                if (area_businessStr.Contains("("))
                    CrawlHelper.TrySubString1(area_businessStr, "", "(", ref area_businessStr);
                string[] strArr = area_businessStr.Split('-');
                if (strArr.Length > 1)
                    data.Wymc = strArr[1];
                if (strArr.Length > 2)
                    data.Common = strArr[2];
            }
            #endregion

            #region 获得商铺名称
            // The shop name is stored as AreaName, the field that holds the community name for
            // houses.
            if (CrawlHelper.TrySubString1(html, "商铺名称：", "</li>", ref area_businessStr))
            {
                area_businessStr = CrawlHelper.ClearHTML(area_businessStr);
                data.AreaName = area_businessStr;
            }
            #endregion

            #region 获得商铺地址
            // The shop address fills Address before ParseAddress runs.
            if (CrawlHelper.TrySubString1(html, "商铺地址：", "</li>", ref area_businessStr))
            {
                area_businessStr = CrawlHelper.ClearHTML(area_businessStr);
                data.Address = area_businessStr;
            }
            // Runs even when the shop address label is missing.
            PerDataExtracter.ParseAddress(ref data);
            #endregion

            #region 联系人姓名的获得
            string linkName = string.Empty;
            if (CrawlHelper.TrySubString1(html, "在线联系：", "</i>", ref linkName))
            {
                // Shop contact names are trimmed after tag stripping; the house parsers do not
                // trim.
                linkName = CrawlHelper.ClearHTML(linkName);
                data.Contacter = linkName.Trim();
            }
            #endregion

            #region 联系电话的获得
            string ownerTel = string.Empty;
            // Shop phones are taken as plain text with tags stripped; this parser has no image-URL
            // branch, so image-only numbers end up as whatever text remains.
            if (CrawlHelper.TrySubString1(html, "联系方式：", "</em>", ref ownerTel))
            {
                ownerTel = CrawlHelper.ClearHTML(ownerTel);
                data.ContacterTelNO = CrawlHelper.ClearHTML(ownerTel);
            }
            #endregion

            return data;
        }
        #endregion

        #region 商铺出售（完成）

        /// <summary>
        /// 获取商铺求租列表
        /// </summary>
        /// <returns>商铺集合</returns>
        public List<RemindHouseInfo> GetShopSellResults(Listpager listpager)
        {
            List<RemindHouseInfo> r = new List<RemindHouseInfo>(175);

            foreach (HtmlElement he in listpager.CurrPageHtmlDoc.GetElementsByTagName("dl"))
            {
                if (!CrawlHelper.ContainsString(he.GetAttributeString("class", string.Empty), "list-noimg"))
                    continue;

                if (GanjiSpiderCommon.IsAd(he))//2014年8月26日 08:26:51 
                {
                    continue;
                }

                HtmlElement curHE = null;
                if (OpenlabHtmlHelper.TryGetHtmlElement(he, TryGetHEByTagEnum.AttributeClassOnly, "a", "list-title", ref curHE))
                {
                    RemindHouseInfo info = new RemindHouseInfo(listpager.Key);
                    info.PageURL = ToolSet.GetAbsoluteUrl(curHE.GetAttributeString("href", string.Empty), listpager.RootUrl);
                    info.Title = curHE.Text.Trim();

                    HtmlElement curHE1 = null;
                    if (OpenlabHtmlHelper.TryGetHtmlElement(he, TryGetHEByTagEnum.AttributeClassOnly, "dd", "coltime", ref curHE1))
                    {
                        if (PerDataExtracter.TryParseTime(curHE1.Text, ref info))
                        {
                            r.Add(info);
                        }
                    }
                }
            }

            return r;
        }

        /// <summary>
        /// 解析出每条出租商铺求售详细信息
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="html">网页</param>
        public RemindHouseInfo GetShopSellDetail(RemindHouseInfo data, string html)
        {
            // Shop sale detail pages share the offer labels, so they use the rent parser.
            return GetShopRentDetail(data, html);
        }

        #endregion

        #region 商铺求购（完成）
        /// <summary>
        /// 获取商铺求购列表
        /// </summary>
        /// <returns>商铺集合</returns>
        public List<RemindHouseInfo> GetShopToBuyResults(Listpager listpager)
        {
            // Wanted-to-buy shop lists have the same plain layout as sale lists.
            return GetShopSellResults(listpager);
        }

        /// <summary>
        /// 解析出每条商铺求购详细信息
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="html">网页</param>
        public RemindHouseInfo GetShopToBuyDetail(RemindHouseInfo data, string html)
        {
            // Buy requests for shops share the wanted-ad shop parser.
            return GetShopToHireDetail(data, html);
        }
        #endregion

        #region 商铺求租（完成）

        /// <summary>
        /// 获取商铺求租列表
        /// </summary>
        /// <returns>商铺集合</returns>
        public List<RemindHouseInfo> GetShopToHireResults(Listpager listpager)
        {
            // Wanted-to-rent shop lists use the picture layout with the raw update-time label.
            return GetShopRentResults(listpager);
        }

        /// <summary>
        /// 解析出每条商铺求租详细信息
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="html">网页</param>
        public RemindHouseInfo GetShopToHireDetail(RemindHouseInfo data, string html)
        {
            #region 获取得到页面关键字符串
            // Shop wanted-ad parser: tries the offer-style total first, then the expected sale
            // price, and reads expected area, region, shop, address, contact name and phone.
            string sreachStr = html;
            #endregion

            #region 期望价格和售价的获得对应求购或求租
            string strTemp = string.Empty;
            // If both the total and the expected price are found, TryParsePrice is called twice,
            // and the second call runs last.
            if (CrawlHelper.TrySubString1(sreachStr, "合计", "）", ref strTemp))
            {
                PerDataExtracter.TryParsePrice(strTemp, ref data);
            }
            // The expected price is cut the same way as for houses: lower end of a range, or the
            // text before "以".
            if (CrawlHelper.TrySubString1(sreachStr, "期望售价：", "</li>", ref strTemp))
            {
                strTemp = CrawlHelper.ClearHTML(strTemp);

                if (strTemp.Contains("-"))
                {
                    CrawlHelper.TrySubString1(strTemp, "", "-", ref strTemp);
                    PerDataExtracter.TryParsePrice(strTemp, ref data);
                }
                else if (strTemp.Contains("以"))
                {
                    CrawlHelper.TrySubString1(strTemp, "", "以", ref strTemp);
                    PerDataExtracter.TryParsePrice(strTemp, ref data);
                }
                else
                {
                    PerDataExtracter.TryParsePrice(strTemp, ref data);
                }
            }
            #endregion

            #region 面积的获得
            string areaStr = string.Empty;
            // The expected area text is passed to TryParseBuildArea whole.
            if (CrawlHelper.TrySubString1(sreachStr, "期望面积：", "</li>", ref areaStr))
            {
                PerDataExtracter.TryParseBuildArea(areaStr, ref data);
            }
            #endregion

            #region 区域和商圈的获得
            string area_businessStr = string.Empty;
            // Region labels use the "期望" forms; the split rule is the same A-B-C one.
            if (CrawlHelper.TrySubString1(html, "期望区域：", "</li>", ref area_businessStr))
            {
                area_businessStr = CrawlHelper.ClearHTML(area_businessStr);
                if (area_businessStr.Contains("("))
                    CrawlHelper.TrySubString1(area_businessStr, "", "(", ref area_businessStr);
                string[] strArr = area_businessStr.Split('-');
                if (strArr.Length > 1)
                    data.Wymc = strArr[1];
                if (strArr.Length > 2)
                    data.Common = strArr[2];
            }
            #endregion

            #region 获得小区名称
            // The expected shop text is stored as AreaName.
            if (CrawlHelper.TrySubString1(html, "期望商铺：", "</li>", ref area_businessStr))
            {
                area_businessStr = CrawlHelper.ClearHTML(area_businessStr);
                data.AreaName = area_businessStr;
            }
            #endregion

            #region 获得[经纪人]小区地址
            // The expected address fills Address before ParseAddress.
            if (CrawlHelper.TrySubString1(html, "期望地址：", "</li>", ref area_businessStr))
            {
                area_businessStr = CrawlHelper.ClearHTML(area_businessStr);
                data.Address = area_businessStr;
            }
            // Runs whether or not the address label was found.
            PerDataExtracter.ParseAddress(ref data);
            #endregion

            #region 联系人姓名的获得
            string linkName = string.Empty;
            if (CrawlHelper.TrySubString1(html, "在线联系：", "</i>", ref linkName))
            {
                linkName = CrawlHelper.ClearHTML(linkName);
                data.Contacter = linkName.Trim();
            }
            #endregion

            #region 联系电话的获得
            string ownerTel = string.Empty;
            // Phone is plain text with tags stripped, as in GetShopRentDetail.
            if (CrawlHelper.TrySubString1(html, "联系方式：", "</em>", ref ownerTel))
            {
                ownerTel = CrawlHelper.ClearHTML(ownerTel);
                data.ContacterTelNO = CrawlHelper.ClearHTML(ownerTel);
            }
            #endregion

            return data;
        }
        #endregion

        #region 写字楼出租 (完成)
        /// <summary>
        /// 获取写字楼求租列表
        /// </summary>
        /// <returns>写字楼集合</returns>
        public List<RemindHouseInfo> GetOfficRentResults(Listpager listpager)
        {
            // Same parser shape as GetShopRentResults: picture-layout dl elements with the update
            // time read from raw HTML.
            List<RemindHouseInfo> r = new List<RemindHouseInfo>(175);

            foreach (HtmlElement he in listpager.CurrPageHtmlDoc.GetElementsByTagName("dl"))
            {
                if (!CrawlHelper.EqualsString(he.GetAttributeString("class", string.Empty), "list-img"))//class="list-img"
                    continue;

                if (GanjiSpiderCommon.IsAd(he))//2014年8月26日 08:26:51 
                {
                    continue;
                }

                HtmlElement curHE = null;

                if (OpenlabHtmlHelper.TryGetHtmlElement(he, TryGetHEByTagEnum.AttributeClassOnly, "a", "list-info-title", ref curHE))
                {
                    RemindHouseInfo info = new RemindHouseInfo(listpager.Key);
                    info.PageURL = ToolSet.GetAbsoluteUrl(curHE.GetAttributeString("href", string.Empty), listpager.RootUrl);
                    info.Title = curHE.Text.Trim();

                    string time = string.Empty;
                    // Entries missing the update-time label or with an unparseable time are not
                    // returned.
                    if (CrawlHelper.TrySubString1(((HtmlNode)he).HTML, "更新时间：", "<", ref time))
                    {
                        if (PerDataExtracter.TryParseTime(time, ref info))
                        {
                            r.Add(info);
                        }
                    }
                }
            }

            return r;
        }

        /// <summary>
        /// 解析出写字楼出租详细信息
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="html">网页</param>
        public RemindHouseInfo GetOfficRentDetail(RemindHouseInfo data, string html)
        {
            // Office detail parser. Price and area are read only inside the "basic-info-ul" block;
            // the other fields are read from the whole page by short label endings.
            string pageHtmlStr = string.Empty;

            // Returns null, not the partly filled record, when the block is missing, so callers of
            // every office detail method must handle null.
            if (!CrawlHelper.TrySubString1(html, "basic-info-ul", "</ul>", ref pageHtmlStr))
                return null;

            //合计：<b>4000</b>&nbsp;元<span>（50元/m2）</span>
            #region 价格、面积的获得
            string priceStr = string.Empty;
            // Same "合计" to "）" cut as shops, but limited to the basic-info block.
            if (CrawlHelper.TrySubString1(pageHtmlStr, "合计", "）", ref priceStr))
            {
                PerDataExtracter.TryParsePrice(priceStr, ref data);
            }
            else
            {
                // Fallback for pages without a total: any label ending in "价：" inside the block,
                // up to "</li>".
                if (CrawlHelper.TrySubString1(pageHtmlStr, "价：", "</li>", ref priceStr))
                {
                    PerDataExtracter.TryParsePrice(priceStr, ref data);
                }
            }
            #endregion
            #region 面积的获得
            string areaStr = string.Empty;
            // Matches any label ending in "积：", the last character and colon of the area label,
            // inside the block only.
            if (CrawlHelper.TrySubString1(pageHtmlStr, "积：", "</li>", ref areaStr))
            {
                PerDataExtracter.TryParseBuildArea(areaStr, ref data);
            }
            #endregion

            #region 区域和商圈的获得
            string area_businessStr = string.Empty;
            // Matches the first label ending in "域：" anywhere in the page; the text is then split
            // A-B-C as in the other parsers.
            if (CrawlHelper.TrySubString1(html, "域：", "</li>", ref area_businessStr))
            {
                area_businessStr = CrawlHelper.ClearHTML(area_businessStr);
                if (area_businessStr.Contains("("))
                    CrawlHelper.TrySubString1(area_businessStr, "", "(", ref area_businessStr);
                string[] strArr = area_businessStr.Split('-');
                if (strArr.Length > 1)
                    data.Wymc = strArr[1];
                if (strArr.Length > 2)
                    data.Common = strArr[2];
            }
            #endregion

            #region 获得小区名称
            // The first label ending in "名称：" in the whole page supplies AreaName, so an earlier
            // label with that ending would be taken instead.
            if (CrawlHelper.TrySubString1(html, "名称：", "</li>", ref area_businessStr))
            {
                area_businessStr = CrawlHelper.ClearHTML(area_businessStr);
                data.AreaName = area_businessStr;
            }
            #endregion

            #region 获得[经纪人]小区地址
            // The first label ending in "址：" supplies the address; ParseAddress runs afterwards in
            // either case.
            if (CrawlHelper.TrySubString1(html, "址：", "</li>", ref area_businessStr))
            {
                area_businessStr = CrawlHelper.ClearHTML(area_businessStr);
                data.Address = area_businessStr;
            }
            PerDataExtracter.ParseAddress(ref data);
            #endregion

            #region 联系人姓名的获得
            string linkName = string.Empty;
            // The contact name sits in the element with class "fc-4b": the text up to the next "<"
            // is cut after its ">", leaving the element's inner text, which is then trimmed.
            if (CrawlHelper.TrySubString1(html, "\"fc-4b\"", "<", ref linkName))
            {
                if (CrawlHelper.TrySubString1(linkName, ">", "", ref linkName))
                {
                    data.Contacter = linkName.Trim();
                }
            }
            #endregion

            #region 联系电话的获得
            string ownerTel = string.Empty;
            // Same approach for the element with class "contact-mobile": its inner text, with tags
            // stripped, becomes ContacterTelNO.
            if (CrawlHelper.TrySubString1(html, "\"contact-mobile\"", "<", ref ownerTel))
            {
                if (CrawlHelper.TrySubString1(ownerTel, ">", "", ref ownerTel))
                {
                    data.ContacterTelNO = CrawlHelper.ClearHTML(ownerTel);
                }
            }
            #endregion

            return data;
        }
        #endregion

        #region 写字楼出售（完成）
        /// <summary>
        /// 获取写字楼求租列表
        /// </summary>
        /// <returns>写字楼集合</returns>
        public List<RemindHouseInfo> GetOfficSellResults(Listpager listpager)
        {
            // Same parser shape as GetShopSellResults: plain-layout dl elements with a
            // "list-title" anchor and a "coltime" time cell.
            List<RemindHouseInfo> r = new List<RemindHouseInfo>(175);

            foreach (HtmlElement he in listpager.CurrPageHtmlDoc.GetElementsByTagName("dl"))
            {
                if (!CrawlHelper.ContainsString(he.GetAttributeString("class", string.Empty), "list-noimg"))
                    continue;

                if (GanjiSpiderCommon.IsAd(he))//2014年8月26日 08:26:51 
                {
                    continue;
                }

                HtmlElement curHE = null;
                if (OpenlabHtmlHelper.TryGetHtmlElement(he, TryGetHEByTagEnum.AttributeClassOnly, "a", "list-title", ref curHE))
                {
                    RemindHouseInfo info = new RemindHouseInfo(listpager.Key);
                    info.PageURL = ToolSet.GetAbsoluteUrl(curHE.GetAttributeString("href", string.Empty), listpager.RootUrl);
                    info.Title = curHE.Text.Trim();

                    HtmlElement curHE1 = null;
                    if (OpenlabHtmlHelper.TryGetHtmlElement(he, TryGetHEByTagEnum.AttributeClassOnly, "dd", "coltime", ref curHE1))
                    {
                        if (PerDataExtracter.TryParseTime(curHE1.Text, ref info))
                        {
                            r.Add(info);
                        }
                    }
                }
            }

            return r;
        }

        /// <summary>
        /// 解析出写字楼出售详细信息
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="html">网页</param>
        public RemindHouseInfo GetOfficSellDetail(RemindHouseInfo data, string html)
        {
            // Office sale pages are parsed by GetOfficRentDetail and can also return null.
            return GetOfficRentDetail(data, html);
        }
        #endregion

        #region 写字楼求购（完成）

        /// <summary>
        /// 获取写字楼求购列表
        /// </summary>
        /// <returns>写字楼集合</returns>
        public List<RemindHouseInfo> GetOfficToBuyResults(Listpager listpager)
        {
            // Wanted-to-buy office lists use the plain-layout sale parser.
            return GetOfficSellResults(listpager);
        }

        /// <summary>
        /// 解析出写字楼求购详细信息
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="html">网页</param>
        public RemindHouseInfo GetOfficToBuyDetail(RemindHouseInfo data, string html)
        {
            // Forwards through GetOfficSellDetail, so it also ends in GetOfficRentDetail.
            return GetOfficSellDetail(data, html);
        }
        #endregion

        #region 写字楼求租（完成）
        /// <summary>
        /// 获取写字楼求租列表
        /// </summary>
        /// <returns>写字楼集合</returns>
        public List<RemindHouseInfo> GetOfficToHireResults(Listpager listpager)
        {
            // Wanted-to-rent office lists use the picture-layout rent parser.
            return GetOfficRentResults(listpager);
        }

        /// <summary>
        /// 解析出写字楼求租详细信息
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="html">网页</param>
        public RemindHouseInfo GetOfficToHireDetail(RemindHouseInfo data, string html)
        {
            // Office rent requests use the same block-based parser as offers, including its null
            // return when the block is missing.
            return GetOfficRentDetail(data, html);
        }
        #endregion
    }
}
