/*
 * Crawls rental and sale house listings from one listing site for the configured city and turns
 * each listing block on a list page into a RemindHouseInfo. NextpageInit sets a fresh cookie
 * container, the city root URL and the first list URL. GetNextPageUrl finds the next-page link in
 * the current parsed page. GetInfoList sends House rent and sell pages to their own parsers, which
 * reparse the page HTML, walk each list-con3 block inside list-body, and read fields by paragraph
 * position and by text markers. CrawlInfopage fetches nothing more: it records the listing in the
 * field statistics and hands it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using HouseClient;
using Openlab.Utils.Html;

namespace HouseClient.WebInfoExtracter.Website
{
    public class Yes515Spider : Spider
    {
        public Yes515Spider(SpiderKey spiderKey)
            : base(spiderKey)
        { }

        protected override void NextpageInit(Listpager listpager)
        {
            // The base init runs first, so the cookies, RootUrl and start URL set below replace
            // anything it may have set.
            base.NextpageInit(listpager);
            // A new container on every init means each crawl starts with only the single cookie
            // added here. The leading dot in its domain makes it go to subdomains of the site as
            // well.
            _cookies = new CookieContainer();
            Cookie ck1 = new Cookie("ly", "0");
            ck1.Domain = ".yes515.com";
            _cookies.Add(ck1);
                
            string standUrl = "http://www.yes515.com/";
            // The city root is derived from the site's standard URL, the city key and the current
            // encoding's BodyName. The concatenations below assume the result ends with '/'. An
            // empty or null result leaves ListPageStartUrl unset.
            string rootUrl = ToolSet.GetCityLink(standUrl, Key.City, _encode.BodyName);
            listpager.RootUrl = rootUrl;

            if (!string.IsNullOrEmpty(rootUrl))
            {
                // Only HouseRent and HouseSell get a start URL; any other spider type leaves
                // ListPageStartUrl as it was.
                switch (listpager.Key.SpiderType)
                {
                    case SpiderType.HouseRent:
                        listpager.ListPageStartUrl = rootUrl + "zfcz/ly0";
                        break;
                    case SpiderType.HouseSell:
                        listpager.ListPageStartUrl = rootUrl + "esfcs/ly0";
                        break;
                }
            }   
        }

        protected override string GetNextPageUrl(Listpager listpager)
        {
            // Stays empty when no anchor's text equals "下一页" (next page), so an empty result is
            // what comes back on a page without that link.
            string url = string.Empty;
            List<HtmlElement> hec = listpager.CurrPageHtmlDoc.GetElementsByTagName("a");
            foreach (HtmlElement he in hec)
            {
                // The first matching anchor wins and the loop stops there.
                if (he.Text.EqualsString("下一页"))
                {
                    // A relative href is resolved against RootUrl, not against the current page's
                    // URL.
                    url = ToolSet.GetAbsoluteUrl(he.GetAttributeString("href", ""), listpager.RootUrl);
                    break;
                }
            }
            return url;
        }

        protected override List<RemindHouseInfo> GetInfoList(Listpager listpager)
        {
            // Only the House sub type combined with rent or sell returns a list. Shop, Office and
            // any other combination break out of the switch and reach the exception.
            switch (listpager.Key.SubType)
            {
                case HouseDataSubType.House:
                    switch (listpager.Key.SpiderType)
                    {
                        case SpiderType.HouseRent:
                            return GetHouseRentResults(listpager);
                        case SpiderType.HouseSell:
                            return GetHouseSellResults(listpager);
                    }
                    break;
                case HouseDataSubType.Shop:
                    break;
                case HouseDataSubType.Office:
                    break;
            }
            // Reached for every sub type or spider type combination that the switch above does not
            // return for.
            throw new Exception(string.Format("Unsupport type", listpager.Key.SpiderType));
        }

        #region CrawlInfopage

        public override RemindHouseInfo CrawlInfopage(RemindHouseInfo data)
        {
            // The listing is returned exactly as passed in, possibly null, whatever happens in the
            // statistics call.
            RemindHouseInfo rl = data;
            try
            {
                // Any exception from the statistics call is swallowed, so a counting failure never
                // stops the listing from being returned.
                HouseFieldStatistics.Add(rl == null ? data : rl);
            }
            catch
            { }
            return rl;
        }
        #endregion

        /// <summary>
        /// 获取小区出租数据
        /// </summary>
        public List<RemindHouseInfo> GetHouseRentResults(Listpager listpager)
        {
            // The capacity of 252 only preallocates; the list still grows if a page yields more
            // entries.
            List<RemindHouseInfo> resultList = new List<RemindHouseInfo>(252);

            // The literal fragment class=fonts14" is removed from the raw HTML before parsing.
            // CurrPageHtmlDoc is then replaced with the cleaned document, so GetNextPageUrl, which
            // reads that same property, sees this version if it is called afterwards.
            string plainHtml = CrawlHelper.ClearStrings(listpager.CurrPageHtml, new string[] { "class=fonts14\"" });
            listpager.CurrPageHtmlDoc = HtmlDocument.Create(plainHtml);
            HtmlElement head = null;
            // Without a div whose class is list-body, the method returns an empty list rather than
            // failing.
            if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.ByClassAttribute, "div", "list-body", out head))
            {
                List<HtmlElement> temphec = head.GetElementsByTagName("div");
                foreach (HtmlElement cc1 in temphec)
                {
                    // Only divs whose class attribute matches list-con3 through EqualsString are
                    // treated as listing blocks; other divs inside list-body are ignored.
                    if (cc1.GetAttributeString("class", string.Empty).EqualsString("list-con3"))
                    {
                        // Each block is parsed in its own try, so a malformed listing is logged
                        // and skipped while the rest of the page is still collected.
                        try
                        {
                            RemindHouseInfo hd = GetHouseRentDetailResult(listpager, cc1);
                            resultList.Add(hd);
                        }
                        catch (Exception ex) { RemindLogManager.Error(ex.ToString()); }
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// Fills one listing in two passes. Paragraphs of the "detail" div are read by position,
        /// and paragraphs of the "detail-o" div are read by the unit or label text they contain.
        /// Any field that is not found keeps the value set by the RemindHouseInfo constructor.
        /// </summary>
        private RemindHouseInfo GetHouseRentDetailResult(Listpager listpager, HtmlElement ele)
        {
            RemindHouseInfo data = new RemindHouseInfo(listpager.Key);

            HtmlElement head = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(ele, TryGetHEByTagEnum.ByClassAttribute, "div", "detail", out head))
            {
                List<HtmlElement> tempElements = head.GetElementsByTagName("p");
                // Position decides meaning: paragraph 0 holds the title and link, 1 the address, 2
                // the layout, and 3 the listing age. Extra paragraphs are ignored, and missing
                // ones leave their fields unset.
                for (int i = 0; i < tempElements.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            HtmlElement hetype = null;
                            if (OpenlabHtmlHelper.TryGetTopHtmlElement(tempElements[i], "a", out hetype))
                            {
                                // The title comes from the anchor's title attribute, not its
                                // visible text.
                                data.Title = hetype.GetAttributeString("title", string.Empty);
                                data.PageURL = ToolSet.GetAbsoluteUrl(hetype.GetAttributeString("href", string.Empty), listpager.RootUrl);
                            }
                            break;
                        case 1:
                            List<HtmlElement> addresshec = tempElements[i].GetElementsByTagName("a");
                            if (addresshec != null)
                            {
                                // With exactly two links, the first is taken as Wymc and the
                                // second as Common. Their texts are removed from the paragraph,
                                // and the address is rebuilt as "Wymc-Common-remainder". For
                                // example, links X and Y inside the text "X Y rest" give a string
                                // that starts with "X-Y-" followed by what is left after both
                                // names are cleared.
                                if (addresshec.Count == 2)
                                {
                                    data.Wymc = addresshec[0].Text;
                                    data.Common = addresshec[1].Text;
                                    data.Address = CrawlHelper.ClearStrings(tempElements[i].Text, new string[] { data.Wymc, data.Common });
                                    data.Address = string.Format("{0}-{1}-{2}", data.Wymc, data.Common, data.Address);
                                }
                                else
                                {
                                    // Any other link count keeps the paragraph text unchanged as
                                    // the address.
                                    data.Address = tempElements[i].Text;
                                }
                            }
                            break;
                        case 2:
                            if (!string.IsNullOrEmpty(tempElements[i].Text))
                            {
                                // The segments are split on '|'. The first segment containing 室
                                // (room) is parsed by HouseType.ParseSouFun, and later segments
                                // are not looked at.
                                string[] htstrs = tempElements[i].Text.Split('|');
                                foreach (string htstr in htstrs)
                                {
                                    if (htstr.Contains("室"))
                                    {
                                        HouseType ht = new HouseType();
                                        ht.ParseSouFun(htstr);
                                        data.HouseType = ht;
                                        break;
                                    }
                                }
                            }
                            break;
                        case 3:
                            // The age is read in order minutes (分钟), then hours (小时), then days
                            // (天), and the first unit present wins. The number between ':' and the
                            // unit is subtracted from now. For example, "...:15分钟" gives 15, so
                            // PublishTime becomes now minus 15 minutes. If the number fails to
                            // parse, pubtime becomes 0 and PublishTime is the current time. If the
                            // substring cannot be found, PublishTime is left untouched.
                            int pubtime = 0;
                            string timeStr = string.Empty;
                            if (tempElements[i].Text.ContainsString("分钟"))
                            {
                                if (CrawlHelper.TrySubString1(tempElements[i].Text, ":", "分钟", out timeStr))
                                {
                                    int.TryParse(timeStr, out pubtime);
                                    data.PublishTime = DateTime.Now.AddMinutes(-pubtime);
                                }
                            }
                            else if (tempElements[i].Text.ContainsString("小时"))
                            {
                                if (CrawlHelper.TrySubString1(tempElements[i].Text, ":", "小时", out timeStr))
                                {
                                    int.TryParse(timeStr, out pubtime);
                                    data.PublishTime = DateTime.Now.AddHours(-pubtime);
                                }
                            }
                            else if (tempElements[i].Text.ContainsString("天"))
                            {
                                if (CrawlHelper.TrySubString1(tempElements[i].Text, ":", "天", out timeStr))
                                {
                                    int.TryParse(timeStr, out pubtime);
                                    data.PublishTime = DateTime.Now.AddDays(-pubtime);
                                }
                            }
                            break;
                    }
                }
            }
            HtmlElement hea = null;
            // Each paragraph is classified by the first marker it contains, tested in the order
            // price, area, phone. A paragraph holding two markers therefore only sets the earlier
            // field.
            if (OpenlabHtmlHelper.TryGetHtmlElement(ele, TryGetHEByTagEnum.ByClassAttribute, "div", "detail-o", out hea))
            {
                List<HtmlElement> tempElements = hea.GetElementsByTagName("p");
                foreach (HtmlElement p in tempElements)
                {
                    if (p.Text.ContainsString("元/月"))
                    {
                        // The rent price is in yuan per month. The unit text is stripped and the
                        // rest is parsed as a float, so "2500元/月" gives 2500. A failed parse
                        // leaves Price unchanged.
                        string priceStr = CrawlHelper.ClearStrings(p.Text, new string[] { "元/月" });
                        float parseddata = 0;
                        if (float.TryParse(priceStr, out parseddata))
                        {
                            data.Price = parseddata;
                        }
                    }
                    else if (p.Text.ContainsString("㎡"))
                    {
                        // The area is parsed the same way, so "89.5㎡" gives BuildArea 89.5.
                        string buildareaStr = CrawlHelper.ClearStrings(p.Text, new string[] { "㎡" });
                        float parseddata = 0;
                        if (float.TryParse(buildareaStr, out parseddata))
                        {
                            data.BuildArea = parseddata;
                        }
                    }
                    else if (p.Text.ContainsString("手机"))
                    {
                        // The phone number is the paragraph text with 手机 (mobile) and the
                        // full-width colon removed; no further validation is applied.
                        data.ContacterTelNO = CrawlHelper.ClearStrings(p.Text, new string[] { "手机", "：" });
                    }
                }
                HtmlElement cert = null;
                // The contact name is the text in the li.cert element that comes before 手机, taken
                // with an empty start marker. If the marker is absent, Contacter is not set.
                if (OpenlabHtmlHelper.TryGetHtmlElement(hea, TryGetHEByTagEnum.ByClassAttribute, "li", "cert", out cert))
                {
                    string contertstr = string.Empty;
                    if (CrawlHelper.TrySubString1(cert.Text, string.Empty, "手机", out contertstr))
                    {
                        data.Contacter = contertstr;
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// 获取小区更多出售数据
        /// </summary>
        public List<RemindHouseInfo> GetHouseSellResults(Listpager listpager)
        {
            // Mirrors GetHouseRentResults step for step and differs only in calling the sell
            // detail parser, so a change to the list layout handling must be made in both methods.
            List<RemindHouseInfo> resultList = new List<RemindHouseInfo>(252);
            string plainHtml = CrawlHelper.ClearStrings(listpager.CurrPageHtml, new string[] { "class=fonts14\"" });
            listpager.CurrPageHtmlDoc = HtmlDocument.Create(plainHtml);

            HtmlElement head = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.ByClassAttribute, "div", "list-body", out head))
            {
                List<HtmlElement> temphec = head.GetElementsByTagName("div");
                foreach (HtmlElement cc1 in temphec)
                {
                    if (cc1.GetAttributeString("class", string.Empty).EqualsString("list-con3"))
                    {
                        try
                        {
                            RemindHouseInfo hd = GetHouseSellDetailResult(listpager, cc1);
                            resultList.Add(hd);
                        }
                        catch (Exception ex) { RemindLogManager.Error(ex.ToString()); }
                    }

                }
            }

            return resultList;
        }

        /// <summary>
        /// 获取小区出售数据详情
        /// </summary>
        private RemindHouseInfo GetHouseSellDetailResult(Listpager listpager, HtmlElement ele)
        {
            // Matches GetHouseRentDetailResult field by field except for the price marker in the
            // detail-o pass.
            RemindHouseInfo data = new RemindHouseInfo(listpager.Key);

            HtmlElement head = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(ele, TryGetHEByTagEnum.ByClassAttribute, "div", "detail", out head))
            {
                List<HtmlElement> tempElements = head.GetElementsByTagName("p");
                for (int i = 0; i < tempElements.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            HtmlElement hetype = null;
                            if (OpenlabHtmlHelper.TryGetTopHtmlElement(tempElements[i], "a", out hetype))
                            {
                                data.Title = hetype.GetAttributeString("title", string.Empty);
                                data.PageURL = ToolSet.GetAbsoluteUrl(hetype.GetAttributeString("href", string.Empty), listpager.RootUrl);
                            }
                            break;
                        case 1:
                            List<HtmlElement> addresshec = tempElements[i].GetElementsByTagName("a");
                            if (addresshec != null)
                            {
                                if (addresshec.Count == 2)
                                {
                                    data.Wymc = addresshec[0].Text;
                                    data.Common = addresshec[1].Text;
                                    data.Address = CrawlHelper.ClearStrings(tempElements[i].Text, new string[] { data.Wymc, data.Common });
                                    data.Address = string.Format("{0}-{1}-{2}", data.Wymc, data.Common, data.Address);
                                }
                                else
                                {
                                    data.Address = tempElements[i].Text;
                                }
                            }
                            break;
                        case 2:
                            if (!string.IsNullOrEmpty(tempElements[i].Text))
                            {
                                string[] htstrs = tempElements[i].Text.Split('|');
                                foreach (string htstr in htstrs)
                                {
                                    if (htstr.Contains("室"))
                                    {
                                        HouseType ht = new HouseType();
                                        ht.ParseSouFun(htstr);
                                        data.HouseType = ht;
                                        break;
                                    }
                                }
                            }
                            break;
                        case 3:
                            int pubtime = 0;
                            string timeStr = string.Empty;
                            if (tempElements[i].Text.ContainsString("分钟"))
                            {
                                if (CrawlHelper.TrySubString1(tempElements[i].Text, ":", "分钟", out timeStr))
                                {
                                    int.TryParse(timeStr, out pubtime);
                                    data.PublishTime = DateTime.Now.AddMinutes(-pubtime);
                                }
                            }
                            else if (tempElements[i].Text.ContainsString("小时"))
                            {
                                if (CrawlHelper.TrySubString1(tempElements[i].Text, ":", "小时", out timeStr))
                                {
                                    int.TryParse(timeStr, out pubtime);
                                    data.PublishTime = DateTime.Now.AddHours(-pubtime);
                                }
                            }
                            else if (tempElements[i].Text.ContainsString("天"))
                            {
                                if (CrawlHelper.TrySubString1(tempElements[i].Text, ":", "天", out timeStr))
                                {
                                    int.TryParse(timeStr, out pubtime);
                                    data.PublishTime = DateTime.Now.AddDays(-pubtime);
                                }
                            }
                            break;
                    }
                }
            }
            HtmlElement hea = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(ele, TryGetHEByTagEnum.ByClassAttribute, "div", "detail-o", out hea))
            {
                List<HtmlElement> tempElements = hea.GetElementsByTagName("p");
                foreach (HtmlElement p in tempElements)
                {
                    // The sale price is marked with 万 (ten thousand) and is stored as the bare
                    // number, so "120万" gives Price 120. Sell records therefore hold Price in
                    // units of ten thousand yuan, while rent records hold yuan per month.
                    if (p.Text.ContainsString("万"))
                    {
                        string priceStr = CrawlHelper.ClearStrings(p.Text, new string[] { "万" });
                        float parseddata = 0;
                        if (float.TryParse(priceStr, out parseddata))
                        {
                            data.Price = parseddata;
                        }
                    }
                    else if (p.Text.ContainsString("㎡"))
                    {
                        // The area parse matches the rent parser, and a failed parse again leaves
                        // BuildArea unchanged.
                        string buildareaStr = CrawlHelper.ClearStrings(p.Text, new string[] { "㎡" });
                        float parseddata = 0;
                        if (float.TryParse(buildareaStr, out parseddata))
                        {
                            data.BuildArea = parseddata;
                        }
                    }
                    else if (p.Text.ContainsString("手机"))
                    {
                        data.ContacterTelNO = CrawlHelper.ClearStrings(p.Text, new string[] { "手机", "：" });
                    }
                }
                HtmlElement cert = null;
                // The contact name is taken from the cert item the same way as for rentals, using
                // the text before 手机.
                if (OpenlabHtmlHelper.TryGetHtmlElement(hea, TryGetHEByTagEnum.ByClassAttribute, "li", "cert", out cert))
                {
                    string contertstr = string.Empty;
                    if (CrawlHelper.TrySubString1(cert.Text, string.Empty, "手机", out contertstr))
                    {
                        data.Contacter = contertstr;
                    }
                }
            }
            return data;
        }
    }
}
