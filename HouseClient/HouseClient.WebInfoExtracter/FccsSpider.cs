/*
 * Crawls a property listing site for rent and second-hand sale lists, built on the Spider base
 * class. NextpageInit finds the chosen city's root address on the site's city index and builds the
 * first list page address from it. GetNextPageUrl then follows the next-page link from each list
 * page. GetInfoList turns the current list page into listing stubs, and GetInfo fills one stub
 * from its detail page.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Openlab.Common;
using Openlab.Common.Logging;
using HouseClient.WebInfoExtracter.Website;
using HouseClient.CollectInfoBusiness;

namespace HouseClient.WebInfoExtracter
{
    /// <summary> 房产超市
    /// </summary>
    public class FccsSpider : Spider
    {
        public FccsSpider(SpiderKey spiderKey)
            : base(spiderKey)
        {
            // Pages are decoded as gb2312, and the same encoding is passed to CollectContext and
            // to the keyword search.
            _encode = Encoding.GetEncoding("gb2312");
        }

        protected override void NextpageInit(Listpager listpager)
        {
            base.NextpageInit(listpager);

            //城市主页
            using (HttpClient req = new HttpClient(null, _encode))
            {
                var html = req.DownloadString("http://www.fccs.com/city/");
                var _htmlDocument = Openlab.Utils.Html.HtmlDocument.Create(html);

                Openlab.Utils.Html.HtmlElement gettag = null;
                // The city is the first link in the span with class hui6c whose text contains the
                // key's city name; its href becomes RootUrl.
                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument,
                    TryGetHEByTagEnum.TagNameCssClass, "span", "hui6c", out gettag))
                {
                    List<Openlab.Utils.Html.HtmlElement> tempGrandChildHEs = gettag.GetElementsByTagName("a");
                    foreach (var tempGrandChildHE in tempGrandChildHEs)
                    {
                        if (CrawlHelper.ContainsString(tempGrandChildHE.Text, this.Key.City))
                        {
                            listpager.RootUrl = tempGrandChildHE.GetAttributeString("href", "");//城市网址

                            break;
                        }
                    }
                }

                // Without a matched city no list address can be built, so setup stops with an
                // exception.
                if (string.IsNullOrEmpty(listpager.RootUrl))
                {
                    throw new Exception("not find city: " + Key.City);
                }

                // Only rent and second-hand types get a start page here; for other types,
                // ListPageStartUrl stays as base setup left it.
                switch (listpager.Key.SpiderType)
                {
                    case SpiderType.Rent:
                        listpager.ListPageStartUrl = listpager.RootUrl + "/rent/search/so1.html";
                        break;
                    case SpiderType.SecondHouse:
                        listpager.ListPageStartUrl = listpager.RootUrl + "/second/search/so1.html";
                        break;
                }

                if (!string.IsNullOrEmpty(listpager.Key.Wymc))
                {
                    //小区，取出关键字搜索后的url
                    var wymcurl = string.Empty;
                    // When the key has a building name, the start page is replaced by the address
                    // found for that keyword. If none is found, the error is logged and the
                    // unfiltered list is crawled.
                    if (ToolSet.TryGetGoalAnchorUrl(listpager.ListPageStartUrl, Encode, listpager.Key.Wymc, out wymcurl))
                    {
                        listpager.ListPageStartUrl = wymcurl;
                    }
                    else
                    {
                        RemindLogManager.Error(string.Format("NextpageInit-fccs-{0}-{1} not find wymc:{2} url:{3}",
                             listpager.Key.SubType, listpager.Key.SpiderType, listpager.Key.Wymc, listpager.ListPageStartUrl));
                    }
                }
            }
        }

        protected override string GetNextPageUrl(Listpager listpager)
        {
            string nextpageurl = string.Empty;
            // The first anchor whose text contains the next-page label is used, resolved against
            // RootUrl. If there is none, an empty string is returned.
            foreach (Openlab.Utils.Html.HtmlElement tempIE1 in listpager.CurrPageHtmlDoc.GetElementsByTagName("a"))
            {
                if (CrawlHelper.ContainsString(tempIE1.Text, "下一页"))
                {
                    nextpageurl = ToolSet.GetAbsoluteUrl(tempIE1.GetAttributeString("href", ""), listpager.RootUrl);
                    break;
                }
            }

            return nextpageurl;
        }

        protected override List<RemindHouseInfo> GetInfoList(Listpager listpager)
        {
            switch (listpager.Key.SpiderType)
            {
                case SpiderType.Rent: return this.GetRentResults(listpager);
                case SpiderType.SecondHouse: return this.GetSellResults(listpager);
                default: throw new Exception(string.Format("Unsupport type {0}", listpager.Key.SpiderType));
            }
        }

        public List<RemindHouseInfo> GetRentResults(Listpager listpager)
        {
            List<RemindHouseInfo> houseinfos = new List<RemindHouseInfo>();
            Openlab.Utils.Html.HtmlElement tempIE1 = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.TagNameCssClass, "div", "house-list-body", out tempIE1))
            {
                foreach (Openlab.Utils.Html.HtmlElement tempIE2 in tempIE1.GetElementsByTagName("div"))
                {
                    // Only divs with class house-item are listings; the first anchor in each gives
                    // the detail address and the title.
                    if (!CrawlHelper.EqualsString(tempIE2.CssClass, "house-item"))
                    {
                        continue;
                    }

                    Openlab.Utils.Html.HtmlElement tempIE3 = null;
                    if (OpenlabHtmlHelper.TryGetTopHtmlElement(tempIE2, "a", out tempIE3))
                    {
                           RemindHouseInfo houseinfo = new RemindHouseInfo(listpager.Key);
                           houseinfo.PageURL = ToolSet.GetAbsoluteUrl(tempIE3.GetAttributeString("href", "").Trim(), listpager.RootUrl);
                           houseinfo.Title = tempIE3.Text;

                            Openlab.Utils.Html.HtmlElement tempIE4 = null;
                            if (OpenlabHtmlHelper.TryGetHtmlElement(tempIE2, TryGetHEByTagEnum.TagNameCssClass, "div", "user", out tempIE4))
                            {
                                string updatetime = string.Empty;
                                // The update time is the text after the first <p> in the user div,
                                // up to the next '<'. A listing is kept only if TryParseTime
                                // accepts that time.
                                if (CrawlHelper.TrySubString3(((Openlab.Utils.Html.HtmlNode)tempIE4).HTML, @"<p>", @"<", out updatetime))
                                {
                                    if (PerDataExtracter.TryParseTime(updatetime, ref houseinfo))
                                    {
                                        houseinfos.Add(houseinfo);
                                    }
                                }
                            }

                           
                    }
                }
            }

            return houseinfos;
        }

        public List<RemindHouseInfo> GetSellResults(Listpager listpager)
        {
            // Sale lists are parsed with the rent parser.
            List<RemindHouseInfo> houseinfos = GetRentResults(listpager);
            return houseinfos;
        }

        protected override RemindHouseInfo GetInfo(RemindHouseInfo info)
        {
            // The detail page is parsed into a fresh HouseData, whose fields are then copied onto
            // the stub that is returned.
            var context = new CollectContext(info, this._encode);
            var house = new HouseData();
            FccsSpiderForBrowser.GetData(context, house);
            RemindHouseInfo.Adapter(house, ref info);
            return info;
        }
    }
}
