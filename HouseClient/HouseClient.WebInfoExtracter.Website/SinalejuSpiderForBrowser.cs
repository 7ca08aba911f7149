/*
 * Fills a HouseData with the details of one rental or sale listing, read from a page shown in a
 * WebBrowser. GetSellData and GetRentData both wrap the browser in a CollectContext and pass it,
 * with the spider itself, to the static GetData. GetData picks one of two page layouts from the
 * URL and a stylesheet name found in the HTML. Each template sets DataType from the URL and fills
 * fields from pieces of raw HTML located by fixed marker strings. Description and pictures are
 * read from the DOM only when context.IsBrowser is set. A field whose marker is not found keeps
 * its earlier value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using HouseClient;
using Openlab.Utils.Html;
using Openlab.Utils;
using HtmlElement = Openlab.Utils.Html.HtmlElement;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>
    /// Derives from HouseData, so the instance used by GetData(WebBrowser) is also the record that
    /// receives the extracted fields.
    /// </summary>
    public class SinalejuSpiderForBrowser : HouseData
    {
        /// <summary>
        /// Reads the layout without the detail_v.css or fzhousedetail.css stylesheet. Most fields
        /// are searched inside the detail block that sits between the two HTML comments.
        /// Breadcrumb, address and contact fields are searched in the whole page.
        /// </summary>
        private static void GetDataOfHouseTemplate2(CollectContext context, HouseData data)
        {                  
            // Rent or sale is decided only by whether the URL contains "zufang", the same test
            // GetData uses for routing.
            if (context.PageUrl.Contains("zufang"))
            {
                data.DataType = HouseDataType.Rent;
            }
            else
            {
                data.DataType = HouseDataType.Sell;
            }

            //标题
            string Title = string.Empty; ;
            if (CrawlHelper.TrySubString1(context.Html, "\"titlebg\"", "</span>", out Title))
            {
                if (CrawlHelper.TrySubString1(Title, ">", "", out Title))
                {
                    data.Title = CrawlHelper.ClearHTML(Title);
                }
            }

            //详细信息全部
            string DetailInfo = string.Empty;
            // The result of this lookup is not checked. Every later search that uses DetailInfo
            // runs against whatever the call left in it.
            if (!CrawlHelper.TrySubString1(context.Html, "<!--详细信息 开始-->", "<!--详细信息 结束-->", out DetailInfo))
            { }
            // Any detail block without the whole-rent term is recorded as a shared rental. This
            // assignment also runs on sale pages.
            if (DetailInfo.Contains("整租")) { data.RentData.RentType = RentType.Whole; }
            else { data.RentData.RentType = RentType.Share; }

            //价格
            string MoneyAll = string.Empty;
            // The price label is tried in two forms, first the longer one ending in 金 with its
            // closing span, then the bare 价 label. Only the first match is parsed.
            if (CrawlHelper.TrySubString1(DetailInfo, "金</span>：", "</span>", out MoneyAll))
            {
                PerDataExtracter.TryParsePrice(MoneyAll, ref data);
            }
            else if (CrawlHelper.TrySubString1(DetailInfo, "价：", "</span>", out MoneyAll))
            {
                PerDataExtracter.TryParsePrice(MoneyAll, ref data);
            }

            //面积
            string buildAreaHtml = string.Empty;
            // Area has the same two-step fallback. The shorter 积 label ends at </li> instead of
            // </span>.
            if (CrawlHelper.TrySubString1(DetailInfo, "面积：", "</span>", out buildAreaHtml))
            {
                PerDataExtracter.TryParseBuildArea(buildAreaHtml, ref data);
            }
            else if (CrawlHelper.TrySubString1(DetailInfo, "积：", "</li>", out buildAreaHtml))
            {
                PerDataExtracter.TryParseBuildArea(buildAreaHtml, ref data);
            }

            //户型
            string houseTypeHtml = string.Empty;
            if (CrawlHelper.TrySubString1(DetailInfo, "型</span>：", "</span>", out houseTypeHtml))
            {
                PerDataExtracter.TryParseHouseType1(houseTypeHtml, ref data);
            }

            string strs = string.Empty;

            //小区名
            if (CrawlHelper.TrySubString1(DetailInfo, "小区名称：", "</li>", out strs))
            {
                // Only an ASCII "(" splits the name. For "Garden(East)" the part before the
                // bracket, "Garden", is kept. Otherwise the "view community info" link texts are
                // stripped from the whole value.
                if (strs.Contains("("))
                {
                    if (CrawlHelper.TrySubString1(strs, "", "(", out strs))
                    {
                        data.AreaName = CrawlHelper.ClearHTML(strs);
                    }
                }
                else
                {
                    data.AreaName = CrawlHelper.ClearHtmlAndStrings(strs, "查看小区信息>>", "（查看小区信息）");
                }
            }

            //市,区,小区
            if (CrawlHelper.TrySubString1(context.Html, "\"bread\"", "<div", out strs))
            {
                if (CrawlHelper.TrySubString1(strs, ">", "", out strs))
                {
                    strs = CrawlHelper.ClearHTML(strs);
                    // Element 0 of the breadcrumb is skipped. For breadcrumb text "A>B>C", Wymc
                    // becomes "B" and CommName becomes "C". A breadcrumb with fewer parts leaves
                    // the missing fields unset.
                    string[] aryName = strs.Split('>');
                    if (aryName.Length > 1)
                    {
                        data.Wymc = aryName[1];
                    }
                    if (aryName.Length > 2)
                    {
                        data.CommName = aryName[2];
                    }
                }
            }

            //地址
            if (CrawlHelper.TrySubString1(context.Html, "地址</b>：", "</p>", out strs))
            {
                data.Address = CrawlHelper.ClearHTML(strs);
            }

            //联系人
            string userName = string.Empty;
            // The contact name is the text after the first '>' following the "Tel_n" marker, up to
            // the closing link tag.
            if (CrawlHelper.TrySubString1(context.Html, "\"Tel_n\"", "</a>", out userName))
            {
                if (CrawlHelper.TrySubString1(userName, ">", "", out userName))
                {
                    data.CustomerData.Customer = CrawlHelper.ClearHTML(userName);
                }
            }

            //联系电话
            string tel = string.Empty;
            if (CrawlHelper.TrySubString1(context.Html, "\"Tel_t f12br\"", "</span>", out tel))
            {
                if (CrawlHelper.TrySubString1(tel, ">", "", out tel))
                {
                    data.CustomerData.CustomerTel = CrawlHelper.ClearHTML(tel);
                }
            }

            // Every field below, including the purely text-based floor, fit-out, year, orientation
            // and facilities, is filled only when the page comes from a browser.
            if (context.IsBrowser)
            {
                //楼层
                string FloorHtml = string.Empty;
                if (CrawlHelper.TrySubString1(DetailInfo, "层</span>：", "</span>", out FloorHtml))
                {
                    // The ordinal and total words are removed before parsing. If the page shows
                    // "第3层/共6层", the parser receives "3/6".
                    FloorHtml = CrawlHelper.ClearHtmlAndStrings(FloorHtml, "第", "层", "共");
                    PerDataExtracter.TryParseHouseFloor(FloorHtml, ref data);
                }

                //装修
                string BuildState = string.Empty;
                if (CrawlHelper.TrySubString1(DetailInfo, "装修情况：", "</span>", out BuildState))
                {
                    data.FitmentType = CrawlHelper.ClearHTML(BuildState);
                }

                //建造年代
                string HouseAgeHtml = string.Empty;
                // The year is first cut at the 年 character. The span end is used only when no 年
                // follows the label.
                if (CrawlHelper.TrySubString1(DetailInfo, "建筑年代：", "年", out HouseAgeHtml))
                {
                    data.HouseAge = PerDataExtracter.ParseHouseYear(HouseAgeHtml);
                }
                else if (CrawlHelper.TrySubString1(DetailInfo, "建筑年代：", "</span>", out HouseAgeHtml))
                {
                    data.HouseAge = PerDataExtracter.ParseHouseYear(HouseAgeHtml);
                }

                //朝向
                string HouseDirectionHtml = string.Empty;
                if (CrawlHelper.TrySubString1(DetailInfo, "向</span>：", "</span>", out HouseDirectionHtml))
                {
                    data.HouseOri = CrawlHelper.ClearHTML(HouseDirectionHtml);
                }

                //房屋配置
                string BuildFac = string.Empty;
                if (CrawlHelper.TrySubString1(DetailInfo, "房屋配置：", "</span>", out BuildFac))
                {
                    BuildFac = CrawlHelper.ClearHTML(BuildFac);
                    // Facilities are split on ASCII commas only, with empty pieces dropped. "A,,B"
                    // adds "A" and "B". Items are appended to the existing list without removing
                    // duplicates.
                    data.RentData.HouseHave.AddRange(BuildFac.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                }

                //描述
                HtmlElement div = null;
                if (OpenlabHtmlHelper.TryGetHtmlElement(context.HtmlDocument, TryGetHEByTagEnum.CssClass,
                   "div", "searlab_box", out div))
                {
                    // The whole element's markup is stored as the description, tags included.
                    data.Content = div.HTML;
                }

                //房屋图片
                foreach (HtmlElement showpic in context.HtmlDocument.GetElementsByTagName("p"))
                {
                    // Every p element with class showpic is scanned, and each img inside it
                    // becomes one picture.
                    if (CrawlHelper.EqualsString(showpic.CssClass, "showpic"))
                    {
                        foreach (HtmlElement image in showpic.GetElementsByTagName("img"))
                        {
                            HouseImage houseImage = PerDataExtracter.ParseHouseImageByImageHtmlElement(image);
                            data.AddPictureByHouseImage(houseImage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the layout marked by the detail_v.css or fzhousedetail.css stylesheet. Price,
        /// area, layout and community name come from the block between the "approvecot" and "areas"
        /// markers. Title, address and contact details are searched in the whole page.
        /// </summary>
        private static void GetDataOfHouseTemplate1(CollectContext context, HouseData data)
        {
            if (context.PageUrl.Contains("zufang"))
            {
                data.DataType = HouseDataType.Rent;
            }
            else
            {
                data.DataType = HouseDataType.Sell;
            }

            string Html = string.Empty;
            // The return value is ignored. The later lookups that use Html work on whatever this
            // call left in it.
            if (!CrawlHelper.TrySubString1(context.Html, "\"approvecot\"", "\"areas\"", out Html))
            { }

            //标题
            string TitleHtml = string.Empty;
            if (CrawlHelper.TrySubString1(context.Html, "\"approvecot_titbg\"", "</span>", out TitleHtml))
            {
                if (CrawlHelper.TrySubString1(TitleHtml, ">", "", out TitleHtml))
                {
                    data.Title = CrawlHelper.ClearHTML(TitleHtml);
                }
            }

            string MoneyAll = string.Empty;
            // The price is the text after the first '>' following the "Red" marker, up to
            // </strong>.
            if (CrawlHelper.TrySubString1(Html, "\"Red\"", "</strong>", out MoneyAll))
            {
                if (CrawlHelper.TrySubString1(MoneyAll, ">", "", out MoneyAll))
                {
                    PerDataExtracter.TryParsePrice(MoneyAll, ref data);
                }
            }

            //面积
            string BuildArea = CrawlHelper.SubLastIntFromString(Html, "㎡").ToString();
            PerDataExtracter.TryParseBuildArea(BuildArea, ref data);

            //户型/朝向/装修/楼层
            string strs = string.Empty;
            if (CrawlHelper.TrySubString1(Html, "\"approve_price\"", "</div>", out strs))
            {
                // The text after the first "&nbsp;" is expected in the form
                // layout/orientation/fit-out/floor, so each part is taken by position and a
                // shorter list simply leaves the later fields unset.
                if (CrawlHelper.TrySubString3(strs, "&nbsp;", "", out strs))
                {
                    strs = CrawlHelper.ClearHTML(strs);
                    string[] strsAry = strs.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    if (strsAry.Length > 0)
                    {
                        PerDataExtracter.TryParseHouseType1(strsAry[0], ref data);
                    }
                    if (strsAry.Length > 1)
                    {
                        data.HouseOri = CrawlHelper.ClearHTML(strsAry[1]);
                    }
                    if (strsAry.Length > 2)
                    {
                        data.FitmentType = CrawlHelper.ClearHTML(strsAry[2]);
                    }
                    if (strsAry.Length > 3)
                    {
                        // The floor text is reduced to "floor/total". "第5层（共18层）" loses 第, 层, 共
                        // and the closing bracket, giving "5（18". The full-width opening bracket
                        // then becomes "/", giving "5/18".
                        string FloorStr =  CrawlHelper.ClearStrings(strsAry[3], "第", "层", "共", "）");
                        FloorStr = FloorStr.Replace("（", "/");
                        PerDataExtracter.TryParseHouseFloor(FloorStr, ref data);
                    }
                }
            }

            string sNames = string.Empty;
            //小区名
            if (CrawlHelper.TrySubString1(Html, "小区名称：", "<br", out sNames))
            {
                sNames = CrawlHelper.ClearHTML(sNames);
                // This layout uses full-width brackets, unlike the ASCII bracket in the other
                // template. "X（A-B）" sets AreaName to "X", Wymc to "A" and CommName to "B".
                if (sNames.Contains("（"))
                {
                    // AreaName is written through the out argument itself, so the result lands in
                    // data whether or not the return value is used.
                    CrawlHelper.TrySubString1(sNames, "", "（", out data.AreaName);
                    if (CrawlHelper.TrySubString1(sNames, "（", "）", out sNames))
                    {
                        var aryName = sNames.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                        if(aryName.Length>0)
                        {
                            data.Wymc = aryName[0];
                        }
                        if (aryName.Length > 1)
                        {
                            data.CommName =aryName[1];
                        }
                    }
                }
                else
                {
                    data.AreaName = sNames;
                }
            }
            //地址
            if (CrawlHelper.TrySubString1(context.Html, "查看小区信息", "</ul>", out sNames))
            {
                if (CrawlHelper.TrySubString1(sNames, "地址：", "</li>", out sNames))
                {
                    data.Address = CrawlHelper.ClearHTML(sNames);
                }
            }

            //联系电话
            string TelHtml = string.Empty;
            // The same contact block is located again for the name. The phone is the text between
            // its first '>' and the next </span>.
            if (CrawlHelper.TrySubString1(context.Html, "\"HouseInfo_M HouseInfo_M01\">", "</div>", out TelHtml))
            {
                if (CrawlHelper.TrySubString1(TelHtml, ">", "</span>", out TelHtml))
                {
                    data.CustomerData.CustomerTel = CrawlHelper.ClearHTML(TelHtml);
                }
            }

            //联系人
            string NameHtml = string.Empty;
            if (CrawlHelper.TrySubString1(context.Html, "\"HouseInfo_M HouseInfo_M01\">", "</div>", out NameHtml))
            {
                // The contact name is taken from the first link inside the contact block.
                if (CrawlHelper.TrySubString1(NameHtml, "<a", "</a>", out NameHtml))
                {
                    if (CrawlHelper.TrySubString1(NameHtml, ">", "", out NameHtml))
                    {
                        data.CustomerData.Customer = CrawlHelper.ClearHTML(NameHtml);
                    }
                }
            }
            // When no link text was found, the name falls back to the Tel_n span in the same
            // block.
            if (string.IsNullOrEmpty(data.CustomerData.Customer))
            {
                if (CrawlHelper.TrySubString1(context.Html, "\"HouseInfo_M HouseInfo_M01\">", "</div>", out NameHtml))
                {
                    if (CrawlHelper.TrySubString1(NameHtml, "Tel_n", "</span>", out NameHtml))
                    {
                        if (CrawlHelper.TrySubString1(NameHtml, ">", "", out NameHtml))
                        {
                            data.CustomerData.Customer = CrawlHelper.ClearHTML(NameHtml);
                        }
                    }
                }
            }

            if (context.IsBrowser)
            {
                // The description is either inline in a searlab_box div or held in a separate
                // document loaded by the detail_iframe element.
                HtmlElement iframe = context.HtmlDocument.GetElementById("detail_iframe");
                if (iframe == null)
                {
                    int count = 0;
                    // Rent pages take the first searlab_box div and sale pages the second. If a
                    // sale page has three such divs, count reaches 2 at the second one, the p
                    // element found there is stored, and the loop stops. A page with fewer
                    // matching divs leaves Content unset.
                    int max = (data.DataType == HouseDataType.Rent ? 1 : 2);
                    foreach (HtmlElement div in context.HtmlDocument.GetElementsByTagName("div"))
                    {
                        if (CrawlHelper.EqualsString(div.CssClass, "searlab_box"))
                        {
                            count++;
                            if (count >= max)
                            {
                                HtmlElement p = null;
                                if (OpenlabHtmlHelper.TryGetTopHtmlElement(div, "p", out p))
                                {
                                    data.Content = p.HTML;
                                }
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // The iframe src is resolved against the page URL and downloaded with the same
                    // encoding as the page. The text from <body> up to the first <script is
                    // written straight into data.Content through the out argument.
                    var url = iframe.GetAttributeString("src", "");
                    url = ToolSet.GetAbsoluteUrl(url, context.PageUrl);
                    // The client is created for this single download and disposed by the using
                    // block afterwards.
                    using (HttpClient client = new HttpClient(null, context.Encoding))
                    {
                        var html = client.DownloadString(url);
                        if (CrawlHelper.TrySubString1(html, "<body>", "<script", out data.Content))
                        {
                        }
                    }
                }

                //房屋图片
                HtmlElement pics = null;
                if (OpenlabHtmlHelper.TryGetHtmlElement(context.HtmlDocument, TryGetHEByTagEnum.CssClass,
                "div", "ad-thumbs", out pics))
                {
                    // Each link inside the ad-thumbs div adds one picture, using the link's href
                    // rather than an img source.
                    var imgs = pics.GetElementsByTagName("a");
                    foreach (var a in imgs)
                    {
                        HouseImage image = new HouseImage();
                        image.Image = a.GetAttributeString("href", "");
                        data.AddPictureByHouseImage(image);
                    }
                }
            }

        }

        /// <summary>
        /// 这个是出售详细页面
        /// </summary>
        /// <param name="browser">对应的浏览器</param>
        public override void GetSellData(WebBrowser browser)
        {
            // The sale and rent entry points do the same work. The layout is detected from the
            // page itself, not from which method was called.
            GetData(browser);
            
        }

        /// <summary>
        /// 这个是出租详细页面
        /// </summary>
        /// <param name="browser">对应的浏览器</param>
        public override void GetRentData(WebBrowser browser)
        {
            GetData(browser);
            
        }

        public void GetData(WebBrowser browser)
        {
            // The page is treated as GB2312. The first template reuses context.Encoding when it
            // downloads the description iframe.
            CollectContext context = new CollectContext(browser,
                     Encoding.GetEncoding("gb2312"));
            // The spider passes itself as the target, so the extracted fields end up on this
            // instance.
            GetData(context, this);
        }

        public static void GetData(CollectContext context, HouseData data)
        {
            // A URL containing "zufang" is routed to the first template only if the HTML
            // references detail_v.css. Any other URL goes there only if the HTML references
            // fzhousedetail.css. Every other page goes to the second template.
            if (context.PageUrl.Contains("zufang"))
            {
                if (context.Html.Contains("detail_v.css"))
                {
                    GetDataOfHouseTemplate1(context, data);
                }
                else
                {
                    GetDataOfHouseTemplate2(context, data);
                }
            }
            else
            {
                if (context.Html.Contains("fzhousedetail.css"))
                {
                    GetDataOfHouseTemplate1(context, data);
                }
                else
                {
                    GetDataOfHouseTemplate2(context, data);
                }
            }
        }


    }
}
