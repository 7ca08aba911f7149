/*
 * Turns the HTML of a property listing page, taken from a WinForms WebBrowser, into the fields of
 * the HouseData instance it runs on: title, price, area, floors, location, contact name, phone
 * image and pictures. GetSellData and GetRentData first call SetData, which reads the breadcrumb
 * links to classify the page and dispatches to the newer extractors: the rent templates,
 * GetSellDataV2, or the shared shop and office parsers. Only when that classification fails do
 * they walk div and ul elements through GetBasicInfo and then collect pictures and contact data.
 * Every extractor writes straight into this object's inherited fields, so a later step overwrites
 * what an earlier one set. Phone numbers shown as images go to the inherited GetPhone together
 * with one static post helper that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Openlab.Utils.Html;
using HouseClient;
using System.Windows.Forms;
using System.Web;
using HtmlDocument = Openlab.Utils.Html.HtmlDocument;
using HtmlElement = Openlab.Utils.Html.HtmlElement;
namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>
    /// Labels and values are found by matching literal Chinese substrings in the markup. Nearly
    /// every extraction is guarded by a Try call, an if or a length check, so a missing marker
    /// leaves the field as it was instead of throwing.
    /// </summary>
    public class TC58SpiderForBrowser : HouseData
    {
        /// <summary>
        /// Shared by every instance of the class. It is built once in the static constructor and
        /// passed to base.GetPhone wherever a phone image URL is found.
        /// </summary>
        static HousePostData _postHelper;
        /// <summary>
        /// Runs once before first use of the class and creates the helper with UTF-8 encoding and
        /// its own HttpClient.
        /// </summary>
        static TC58SpiderForBrowser()
        {
            _postHelper = null;
            _postHelper = new HousePostData(Encoding.UTF8, new HttpClient());
        }
        /// <summary>
        /// Fixes the record as a shop for rent and then runs the shared shop extractor for the
        /// remaining fields. SetData passes a ref to a local that holds this instance, so all
        /// writes land on the calling object.
        /// </summary>
        private static void GetShopRentData(HtmlDocument htmlDocument, ref HouseData housedata)
        {
            housedata.DataType = HouseDataType.RentData;
            housedata.SubType = HouseDataSubType.Shop;
            GetShopData(htmlDocument, ref housedata);
        }

        /// <summary>
        /// Takes a layout number from the raw page text and lets the matching template class fill
        /// this instance. Any number other than 1 or 2 leaves all fields unchanged, while SetData
        /// still reports success.
        /// </summary>
        private void GetRentDataV2(HtmlDocument htmlDocument, RentType rentType)
        {
            int houseRentTemplateNo = TC58SpiderCommon.GetHouseForRentTemplateNO(htmlDocument.Text);
            switch (houseRentTemplateNo)
            {
                case 1:
                    TC58HouseForRentTemplate1.SetHouseData(htmlDocument, rentType, this);
                    break;
                case 2:
                    TC58HouseForRentTemplate2.SetHouseData(htmlDocument, rentType, this);
                    break;
            }


        }

        /// <summary>
        /// Fixes sell/office before GetOfficeData fills the rest, following the same pattern as the
        /// shop wrappers.
        /// </summary>
        private static void GetOfficeSellData(HtmlDocument htmlDocument, ref HouseData housedata)
        {
            housedata.DataType = HouseDataType.SellData;
            housedata.SubType = HouseDataSubType.Office;
            GetOfficeData(htmlDocument, ref housedata);
        }


        /// <summary>
        /// Extracts an office listing in independent blocks: the headline title, the contact name
        /// and phone image URL from script text, the "info" list (district, address, building,
        /// area, price), the "maincon" body, and the pictures pushed into img_list. A block that is
        /// missing only leaves its own fields untouched.
        /// </summary>
        private static void GetOfficeData(HtmlDocument htmlDocument, ref HouseData housedata)
        {
            HtmlElement heHeader = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.ByClass, "div", "w headline", out heHeader))
            {
                string title = string.Empty;
                // The start marker "<h1" has no closing bracket, so the captured text still begins
                // with the tag's attributes and ">". The branches below cut that prefix off, after
                // a full-width "）" when the title contains one and otherwise after the first ">".
                if (CrawlHelper.TrySubString1(heHeader.HTML, "<h1", "</h1>", out title))
                {
                    if (CrawlHelper.ContainsString(title, "）"))
                    {
                        CrawlHelper.TrySubString1(title, "）", "", out title);
                    }
                    else
                    {
                        CrawlHelper.TrySubString1(title, ">", "", out title);
                    }
                    housedata.Title = title;
                }
            }
            string anchor = string.Empty;
            // The contact name is read from a script literal of the form linkman:'...', ending at
            // the next single quote.
            if (CrawlHelper.TrySubString1(htmlDocument.HTML, "linkman:'", "'", out anchor))
            {
                housedata.CustomerData.Customer = anchor;
            }

            // The phone number appears as an image. The text from the "联系电话：" label to the end of
            // its script is searched for a single-quoted src, and the anchor variable is reused
            // for both steps.
            if (CrawlHelper.TrySubString1(htmlDocument.HTML, "联系电话：", "</script>", out anchor))
            {
                if (CrawlHelper.TrySubString1(anchor, " src='", "'", out anchor))
                {
                    housedata.CustomerData.CustomerTelImgUrl = anchor;
                }
            }

            HtmlElement heHouse = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.ByClass, "ul", "info", out heHouse))
            {
                string area = string.Empty;
                if (CrawlHelper.TrySubString1(heHouse.HTML, "区域：", "</li>", out area))
                {
                    // Link ends become dashes before the tags are stripped, so adjacent link texts
                    // stay apart. For example, "<a>X</a><a>Y</a>" becomes "X-Y-", and a split with
                    // empty entries removed gives ["X", "Y"], which go to Wymc and CommName in
                    // that order.
                    area = area.Replace("</a>", "-");
                    area = CrawlHelper.ClearHTML(area);
                    string[] important = area.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                    if (important.Length > 0)
                    {
                        housedata.Wymc = important[0].Trim();
                    }
                    if (important.Length > 1)
                    {
                        housedata.CommName = important[1].Trim();
                    }
                }
                if (CrawlHelper.TrySubString1(heHouse.HTML, "地址：", "</li>", out area))
                {
                    housedata.Address = CrawlHelper.ClearHTML(area);
                }
                // The "临近：" value is appended after a comma to whatever Address already holds, so
                // its result depends on the address step above having run first.
                if (CrawlHelper.TrySubString1(heHouse.HTML, "临近：", "</li>", out area))
                {
                    housedata.Address += "," + CrawlHelper.ClearHTML(area);
                }
                if (CrawlHelper.TrySubString1(heHouse.HTML, "楼盘：", "</li>", out area))
                {
                    // Only the office extractor reads the "楼盘：" label into AreaName. GetShopData
                    // has no such step.
                    housedata.AreaName = CrawlHelper.ClearHTML(area);
                }

                string sArea = string.Empty;


                if (CrawlHelper.TrySubString1(heHouse.HTML, "面积：", "</li>", out sArea))
                {
                    PerDataExtracter.TryParseBuildArea(sArea, ref housedata);
                }

                string sPrice = string.Empty;

                // Each price label that is found goes to TryParsePrice in turn, in the order sale,
                // rent, price. A later label is therefore parsed after an earlier one on the same
                // record.
                if (CrawlHelper.TrySubString1(heHouse.HTML, "售价：", "</li>", out sPrice))
                {
                    PerDataExtracter.TryParsePrice(sPrice, ref housedata);
                }
                if (CrawlHelper.TrySubString1(heHouse.HTML, "租金：", "</li>", out sPrice))
                {
                    // For rent, the "/" and "㎡" unit marks are removed before parsing, so "50元/㎡"
                    // is passed on as "50元".
                    sPrice = CrawlHelper.ClearStrings(sPrice, new string[] { "/", "㎡" });
                    PerDataExtracter.TryParsePrice(sPrice, ref housedata);
                }
                // Here the "价格：" value ends at "</em>", while in the shop extractor it ends at
                // "</li>".
                if (CrawlHelper.TrySubString1(heHouse.HTML, "价格：", "</em>", out sPrice))
                {
                    PerDataExtracter.TryParsePrice(sPrice, ref housedata);
                }
            }


            HtmlElement heContent = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.ByClass, "div", "maincon", out heContent))
            {
                // The raw body HTML is stored first and then replaced by the result of
                // ClearContent.
                housedata.Content = heContent.HTML;
                housedata.Content = TC58SpiderCommon.ClearContent(housedata.Content);
            }


            string sImages = string.Empty;
            // Pictures come from script calls such as
            // img_list.push("a/tiny/1.jpg");img_list.push("b/tiny/2.jpg"). After the push
            // prefixes, quotes and parentheses are removed, this becomes
            // "a/tiny/1.jpg;b/tiny/2.jpg;". The ';' split gives two URLs, and "tiny" is swapped
            // for "big" in each.
            if (CrawlHelper.TrySubString1(htmlDocument.HTML, "img_list.push(", "</script>", out sImages))
            {
                sImages = CrawlHelper.ClearStrings(sImages, new string[] { "img_list.push(", "\"", ")" });
                string[] imgs = sImages.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string img in imgs)
                {
                    HouseImage hi = new HouseImage();
                    hi.Image = CrawlHelper.ClearHTML(img).Replace("tiny", "big");
                    housedata.AddPictureByHouseImage(hi);

                }
            }
        }

        /// <summary>
        /// Fixes sell/shop before the shared shop extractor fills the remaining fields.
        /// </summary>
        private static void GetShopSellData(HtmlDocument htmlDocument, ref HouseData housedata)
        {
            housedata.DataType = HouseDataType.SellData;
            housedata.SubType = HouseDataSubType.Shop;
            GetShopData(htmlDocument, ref housedata);
        }

        /// <summary>
        /// 商铺通用数据转换
        /// </summary>
        /// <param name="htmlDocument"></param>
        /// <param name="housedata"></param>
        private static void GetShopData(HtmlDocument htmlDocument, ref HouseData housedata)
        {
            // Follows GetOfficeData step for step with two differences: it reads no "楼盘：" building
            // name, and its "价格：" value ends at "</li>".
            HtmlElement heHeader = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.ByClass, "div", "w headline", out heHeader))
            {
                string title = string.Empty;
                if (CrawlHelper.TrySubString1(heHeader.HTML, "<h1", "</h1>", out title))
                {
                    if (CrawlHelper.ContainsString(title, "）"))
                    {
                        CrawlHelper.TrySubString1(title, "）", "", out title);
                    }
                    else
                    {
                        CrawlHelper.TrySubString1(title, ">", "", out title);
                    }
                    housedata.Title = title;
                }
            }
            string anchor = string.Empty;
            if (CrawlHelper.TrySubString1(htmlDocument.HTML, "linkman:'", "'", out anchor))
            {
                housedata.CustomerData.Customer = anchor;
            }

            if (CrawlHelper.TrySubString1(htmlDocument.HTML, "联系电话：", "</script>", out anchor))
            {
                if (CrawlHelper.TrySubString1(anchor, " src='", "'", out anchor))
                {
                    housedata.CustomerData.CustomerTelImgUrl = anchor;
                }
            }

            HtmlElement heHouse = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.ByClass, "ul", "info", out heHouse))
            {
                string area = string.Empty;
                if (CrawlHelper.TrySubString1(heHouse.HTML, "区域：", "</li>", out area))
                {
                    area = area.Replace("</a>", "-");
                    area = CrawlHelper.ClearHTML(area);
                    // Same dash trick as in the office extractor: the first non-empty piece goes
                    // to Wymc and the second to CommName. Any further pieces are ignored.
                    string[] important = area.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                    if (important.Length > 0)
                    {
                        housedata.Wymc = important[0].Trim();
                    }
                    if (important.Length > 1)
                    {
                        housedata.CommName = important[1].Trim();
                    }
                }
                if (CrawlHelper.TrySubString1(heHouse.HTML, "地址：", "</li>", out area))
                {
                    housedata.Address = CrawlHelper.ClearHTML(area);
                }
                if (CrawlHelper.TrySubString1(heHouse.HTML, "临近：", "</li>", out area))
                {
                    housedata.Address += "," + CrawlHelper.ClearHTML(area);
                }

                string sArea = string.Empty;
                if (CrawlHelper.TrySubString1(heHouse.HTML, "面积：", "</li>", out sArea))
                {
                    PerDataExtracter.TryParseBuildArea(sArea, ref housedata);
                }

                string sPrice = string.Empty;
                if (CrawlHelper.TrySubString1(heHouse.HTML, "售价：", "</li>", out sPrice))
                {
                    PerDataExtracter.TryParsePrice(sPrice, ref housedata);
                }
                if (CrawlHelper.TrySubString1(heHouse.HTML, "租金：", "</li>", out sPrice))
                {
                    sPrice = CrawlHelper.ClearStrings(sPrice, new string[] { "/", "㎡" });
                    PerDataExtracter.TryParsePrice(sPrice, ref housedata);
                }
                if (CrawlHelper.TrySubString1(heHouse.HTML, "价格：", "</li>", out sPrice))
                {
                    PerDataExtracter.TryParsePrice(sPrice, ref housedata);
                }
            }


            HtmlElement heContent = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.ByClass, "div", "maincon", out heContent))
            {
                housedata.Content = heContent.HTML;
                housedata.Content = TC58SpiderCommon.ClearContent(housedata.Content);
            }


            string sImages = string.Empty;
            if (CrawlHelper.TrySubString1(htmlDocument.HTML, "img_list.push(", "</script>", out sImages))
            {
                // The same img_list parsing as in the office extractor. Every URL found becomes a
                // HouseImage with "tiny" replaced by "big".
                sImages = CrawlHelper.ClearStrings(sImages, new string[] { "img_list.push(", "\"", ")" });
                string[] imgs = sImages.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string img in imgs)
                {
                    HouseImage hi = new HouseImage();
                    hi.Image = CrawlHelper.ClearHTML(img).Replace("tiny", "big");
                    housedata.AddPictureByHouseImage(hi);

                }
            }
        }


        /// <summary>
        /// Parses a residential sale page in order: headline title, "bigtit_span" subtitle,
        /// description box, then each li of the "suUl" list as a label/value pair, and finally
        /// contact data and pictures. This class uses HouseForRent as the residential subtype for
        /// sales as well; GetHouseType maps the second-hand breadcrumb to it.
        /// </summary>
        private void GetSellDataV2(HtmlDocument htmlDocument)
        {
            this.SubType = HouseDataSubType.HouseForRent;
            this.DataType = HouseDataType.SellData;

            HtmlElement heHeader = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(
                 htmlDocument, TryGetHEByTagEnum.ByClass,
                 "div", "w headline",
                 out heHeader))
            {
                string title = string.Empty;
                // The headline title is cut after an ASCII ")". The lines after it replace this
                // title with the first h1 in the document whenever one exists.
                CrawlHelper.TrySubString1(heHeader.HTML, "<h1>", "</h1>", out title);
                CrawlHelper.TrySubString1(title, ")", string.Empty, out title);
                this.Title = title;
            }

            List<HtmlElement> titles = htmlDocument.GetElementsByTagName("h1");
            if (titles.Count > 0)
            {
                this.Title = titles[0].Text.Trim();
            }
            HtmlElement spanEle = null;

            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument,
                TryGetHEByTagEnum.ByClass, "span", "bigtit_span", out spanEle))
            {
                this.RentData.YjhTitle = spanEle.Text.Trim();
            }

            // Only a leading "(出售)" is removed; the same text anywhere else in the title stays.
            // Title is passed by out, so it is a field and takes the text after the prefix.
            int titleIndex = this.Title.IndexOf("(出售)");

            if (titleIndex == 0)
            {
                CrawlHelper.TrySubString1(Title, "(出售)", "", out Title);
            }

            HtmlElement dbEle = null;
            // The class name with a trailing space is tried first and the plain name second.
            // ClearContent runs whether or not either div was found, on whatever Content holds at
            // that point.
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.ByClass, "div",
                "descriptionBox ", out dbEle))
            {
                this.Content = dbEle.HTML;
            }
            else if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.ByClass, "div",
                "descriptionBox", out dbEle))
            {
                this.Content = dbEle.HTML;
            }

            this.Content = TC58SpiderCommon.ClearContent(this.Content);

            HtmlElement suE = null;

            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument,
                 TryGetHEByTagEnum.ByClass, "ul", "suUl", out suE))
            {
                // Each li is split by GetTitle and GetInfo into a label and a value, and items
                // with an empty label or value are skipped. Labels are matched by substring in the
                // order below, so the first keyword the label contains decides the branch.
                List<HtmlElement> list = suE.GetElementsByTagName("li");

                if (list != null)
                {
                    foreach (HtmlElement li in list)
                    {
                        string title = GetTitle(li.Text);
                        string info = GetInfo(li.Text);
                        //房源基本信息

                        if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(info))
                        {
                            continue;
                        }
                        else if (title.Contains("价格") || title.Contains("售价"))
                        {
                            this.Price = base.GetPrice(info);
                            continue;
                        }
                        else if (title.Contains("面积"))
                        {
                            this.BuildArea = base.GetAreaSize(info);
                            continue;
                        }
                        else if (title.Contains("产权"))
                        {
                            // Privilege is the value up to its first space, or the whole value
                            // when there is no space. The house age is then taken from the number
                            // in the text that ends at "年".
                            int preIndex = info.IndexOf(' ');

                            if (preIndex > -1)
                            {
                                base.Privilege = info.Substring(0, preIndex);
                            }
                            else
                            {
                                base.Privilege = info;
                            }

                            string preYearStr = string.Empty;

                            if (CrawlHelper.TrySubString4(info, "", "年", out preYearStr))
                            {
                                this.HouseAge = CrawlHelper.SubLastIntFromString(preYearStr);
                            }

                            continue;

                        }
                        else if (title.Contains("类型"))
                        {

                            string houseFloor = string.Empty;

                            // Both numbers come from the same value. For "5/18层", the text before
                            // "层" is "5/18" and feeds FloorNum, and the text before "/" is "5" and
                            // feeds ProFloor.
                            if (CrawlHelper.TrySubString1(info.Trim(), "", "层", out houseFloor))
                            {
                                this.HouseFloor.FloorNum = CrawlHelper.SubLastIntFromString(houseFloor);
                            }

                            if (CrawlHelper.TrySubString1(info.Trim(), "", "/", out houseFloor))
                            {
                                this.HouseFloor.ProFloor = CrawlHelper.SubLastIntFromString(houseFloor);
                            }
                        }
                        else if (title.Contains("装修"))
                        {
                            // The value is split at its first space into fitment and orientation,
                            // and a leading "朝" is dropped. For example, "精装修 朝南" gives
                            // FitmentType "精装修" and HouseOri "南".
                            int preIndex = info.IndexOf(' ');

                            if (preIndex > -1)
                            {
                                base.FitmentType = info.Substring(0, preIndex);

                                string orientation = info.Substring(preIndex + 1).Trim();

                                if (orientation.StartsWith("朝"))
                                {
                                    base.HouseOri = orientation.Substring(1);
                                }
                                else
                                {
                                    base.HouseOri = orientation;
                                }


                            }
                            else
                            {
                                base.FitmentType = info;
                            }
                        }
                        else if (title.Contains("户型"))
                        {
                            string shi = string.Empty;

                            // The layout is the text between "：" and "（" of the whole li. Without
                            // a "（", it is the value up to and including the first '卫', so "3室2厅1卫
                            // 120㎡" gives "3室2厅1卫".
                            if (CrawlHelper.TrySubString1(li.Text, "：", "（", out shi))
                            {
                                this.HouseType = new HouseType(shi);
                            }
                            else
                            {
                                int index = info.IndexOf('卫');

                                if (index > -1)
                                {
                                    index += 1;
                                    shi = info.Substring(0, index);

                                    this.HouseType = new HouseType(shi);
                                }
                            }

                            string sarea = string.Empty;

                            if (CrawlHelper.TrySubString1(li.Text, "", "㎡", out sarea))
                            {
                                this.BuildArea = CrawlHelper.SubLastFloatFromString(sarea);
                            }

                            string floor = string.Empty;

                            // The parenthesised part, with "楼层:" removed, is split at the
                            // full-width comma into two numbers. The first is stored as ProFloor
                            // and the second as FloorNum.
                            if (CrawlHelper.TrySubString1(li.Text, "（", "）", out floor))
                            {
                                int[] istr = new int[2];

                                if (CrawlHelper.TryGetHouseFloor(CrawlHelper.ClearStrings(floor, new string[] { "楼层:" }), '，', out istr))
                                {
                                    this.HouseFloor.ProFloor = istr[0];
                                    this.HouseFloor.FloorNum = istr[1];
                                }
                            }
                        }
                        else if (title.Contains("区域"))
                        {
                            string text = string.Empty;

                            if (CrawlHelper.TrySubString1(li.Text, "：", string.Empty, out text))
                            {
                                // Splits on single ASCII spaces without removing empty entries. A
                                // value such as "A  B" gives ["A", "", "B"], so CommName becomes
                                // empty.
                                string[] txts = text.Split(new char[] { ' ' });

                                if (txts.Length > 0)
                                {
                                    this.Wymc = txts[0].Trim();

                                    if (txts.Length > 1)
                                    {
                                        this.CommName = txts[1].Trim();
                                    }
                                }
                            }
                        }
                        else if (title.Contains("位置"))
                        {
                            // The first and second link texts go to Wymc and CommName. AreaName is
                            // the part of the value after its last '-', cut before any "（".
                            List<HtmlElement> alist = li.GetElementsByTagName("a");

                            if (alist.Count > 0)
                            {
                                this.Wymc = alist[0].Text;

                                if (alist.Count > 1)
                                {
                                    this.CommName = alist[1].Text;
                                }

                            }


                            int preIndex = info.LastIndexOf('-');

                            if (preIndex > -1)
                            {
                                this.AreaName = info.Substring(preIndex + 1).Trim();

                                if (this.AreaName.Contains("（"))
                                {
                                    CrawlHelper.TrySubString1(this.AreaName, "", "（", out this.AreaName);
                                }
                            }
                        }
                        else if (title.Contains("小区"))
                        {
                            // The neighbourhood name prefers the first link's text and falls back
                            // to the whole value when the item has no link.
                            List<HtmlElement> alist = li.GetElementsByTagName("a");

                            if (alist.Count > 0)
                            {
                                this.AreaName = alist[0].Text;
                            }
                            else
                            {
                                this.AreaName = info;
                            }
                        }

                        else if (title.Contains("地址"))
                        {
                            // The "（交通地图）" link text is removed from the value before it becomes
                            // the address.
                            info = CrawlHelper.ClearStrings(info, new string[] { "（交通地图）" });
                            base.Address = info;
                        }
                    }
                }

            }
            // Contact data and pictures are read from the whole document after the list. Pictures
            // are collected through GetImagePic(HtmlDocument).
            GetSellDataOfCustomerData(htmlDocument); //获取客户数据
            GetImagePic(htmlDocument);
        }


        /// <summary>
        /// Reads the phone from the "t_phone" element and the contact name from a script literal
        /// username:'...'.
        /// </summary>
        private void GetSellDataOfCustomerData(HtmlDocument htmlDocument)
        {
            HtmlElement phoneE = htmlDocument.GetElementById("t_phone");

            if (phoneE != null)
            {
                // When the element holds an image, its URL is stored and handed to base.GetPhone
                // with the shared helper. Otherwise the element's stripped text is taken as the
                // number itself.
                if (CrawlHelper.ContainsString(phoneE.HTML, "src"))
                {
                    // Single quotes become double quotes, so the one "src=\"" pattern covers both
                    // src='...' and src="...".
                    string phoneStr = phoneE.HTML.Replace("'", "\"");

                    //提取图片路径
                    if (CrawlHelper.TrySubString1(phoneStr, "src=\"", "\"", out phoneStr))
                    {
                        // The URL is decoded so that entities such as "&amp;" in the src become
                        // literal characters before the image is requested.
                        phoneStr = HttpUtility.HtmlDecode(phoneStr);
                        base.CustomerData.CustomerTelImgUrl = phoneStr;
                        base.GetPhone("58Tel.cds", _postHelper, phoneStr, 0);
                    }
                }
                else
                {
                    base.CustomerData.CustomerTel = CrawlHelper.ClearHTML(phoneE.Text);
                }
            }

            string customer = string.Empty;
            if (CrawlHelper.TrySubString1(htmlDocument.Text, "username:'", "'", out customer))
            {
                customer = CrawlHelper.ClearHTML(customer);
                base.CustomerData.Customer = customer;
            }
        }


        /// <summary>
        /// Sets a negative offset of 40% of one dimension and leaves the other untouched. A wide
        /// image over 200 pixels is shifted left: width 500 gives x = -(int)(500 - 300) = -200.
        /// Otherwise an image taller than 150 is shifted up: height 400 gives y = -160.
        /// </summary>
        public override void GetCapturePostion(Image portrait, ref int x, ref int y)
        {
            if (portrait.Width > 200 && portrait.Width > portrait.Height)
            {
                x = -(int)((portrait.Width - portrait.Width * 0.6f));
            }
            else if (portrait.Height > 150)
            {
                y = -(int)((portrait.Height - portrait.Height * 0.6f));
            }
        }
        #region 获取出售中的房源信息，并转换为房源数据
        /// <summary>
        /// 获取出售中的房源信息，并转换为房源数据
        /// </summary>
        /// <param name="browser"></param>
        /// <returns></returns>
        public override void GetSellData(WebBrowser browser)
        {
            // SetData is tried first. If it classified the page, the newer extractors have already
            // filled this instance, and the empty branch leaves it at that.
            if (SetData(browser.DocumentText))
            {
            }
            else
            {
                // Fallback path. GetDataType decides rent or sell from text markers in the page,
                // and then every div is inspected by its class name.
                HtmlDocument doc = HtmlDocument.Create(browser.DocumentText);
                GetDataType(browser);

                #region 标题
                List<HtmlElement> elements = doc.GetElementsByTagName("div");
                if (elements != null)
                {
                    foreach (HtmlElement item in elements)
                    {
                        string classname = item.CssClass;
                        if (!string.IsNullOrEmpty(classname))
                        {
                            // Class names are compared in lower case. "w headline" must match
                            // exactly, and the first h1 inside that div becomes the title.
                            if (classname.ToLower() == "w headline")
                            {
                                List<HtmlElement> titles = item.GetElementsByTagName("h1");
                                if (titles != null && titles.Count > 0)
                                {
                                    Title = titles[0].Text;
                                }
                            }
                            else if (classname.ToLower().Trim() == "maincon" || classname.ToLower().Trim() == "descriptionbox")//正文
                            {
                                // The body is the first span inside the div when there is one,
                                // otherwise the whole div, and in both cases it is passed through
                                // ClearContent.
                                List<HtmlElement> spans = item.GetElementsByTagName("span");
                                if (spans.Count > 0)
                                {
                                    Content = spans[0].HTML;
                                }
                                else
                                {
                                    Content = item.HTML;
                                }
                                Content = TC58SpiderCommon.ClearContent(Content);
                            }
                            else if (classname.ToLower() == "descriptionimg")
                            {
                                GetImagePic(item);
                            }
                        }
                    }
                }
                #endregion

                #region 基本信息 用户信息
                List<HtmlElement> uls = doc.GetElementsByTagName("ul");
                if (uls != null)
                {
                    foreach (HtmlElement ul in uls)
                    {
                        string classname = ul.CssClass;
                        // Every li of a ul whose class is "info" goes through GetBasicInfo, which
                        // picks a field by the li's label.
                        if (!string.IsNullOrEmpty(classname) && classname.ToLower() == "info")
                        {
                            List<HtmlElement> infos = ul.GetElementsByTagName("li");
                            if (infos != null)
                            {
                                foreach (HtmlElement info in infos)
                                {
                                    GetBasicInfo(info);
                                }
                            }
                        }
                    }
                }
                #endregion



                // Pictures from the player elements are added after any found in "descriptionimg"
                // divs. GetImagePic(HtmlElement) makes the first image it ever sees the layout
                // image, so whichever call finds an image first decides that choice.
                GetImagePic(doc);

                GetPhone(doc);
            }
        }

        #endregion

        #region 获取出租中的房源信息，并转换为房源数据
        /// <summary>
        /// 获取出租中的房源信息，并转换为房源数据
        /// </summary>
        /// <param name="browser"></param>
        /// <returns></returns>
        public override void GetRentData(WebBrowser browser)
        {
            if (SetData(browser.DocumentText))
            {
            }
            else
            {
                HtmlDocument doc = HtmlDocument.Create(browser.DocumentText);
                GetDataType(browser);
                // In this fallback path RentType is always JustRent. The shared-room type is set
                // only through SetData.
                this.RentData.RentType = RentType.JustRent;
                #region 标题
                List<HtmlElement> elements = doc.GetElementsByTagName("div");
                if (elements != null)
                {
                    // The title is the first h1 anywhere in the document. It is read only when the
                    // div list is not null.
                    List<HtmlElement> titles = doc.GetElementsByTagName("h1");
                    if (titles != null && titles.Count > 0)
                    {
                        Title = titles[0].Text;
                    }

                    foreach (HtmlElement item in elements)
                    {
                        string classname = item.CssClass;
                        if (!string.IsNullOrEmpty(classname))
                        {
                            // Rent pages keep their body in an article element, so the first
                            // article is preferred over the whole div.
                            if (classname.ToLower().Trim() == "maincon" || classname.ToLower().Trim() == "descriptionbox")//正文
                            {
                                List<HtmlElement> articles = item.GetElementsByTagName("article");
                                if (articles.Count > 0)
                                {
                                    Content = articles[0].HTML;
                                }
                                else
                                {
                                    Content = item.HTML;
                                }
                                Content = TC58SpiderCommon.ClearContent(Content);
                            }
                            else if (classname.ToLower() == "infotxt" || classname.Contains("info") || classname.Contains("sumary"))//基本信息
                            {
                                List<HtmlElement> lis = item.GetElementsByTagName("li");
                                if (lis != null)
                                {
                                    foreach (HtmlElement li in lis)
                                    {
                                        GetBasicInfo(li);
                                    }
                                }
                            }
                            else if (classname.ToLower() == "descriptionimg")
                            {
                                GetImagePic(item);
                            }
                        }
                    }
                }
                #endregion

                GetImagePic(doc);

                GetPhone(doc);
            }
        }
        #endregion

        /// <summary>
        /// 获取Data类型
        /// </summary>
        /// <param name="browser"></param>
        /// <returns></returns>
        private void GetDataType(WebBrowser browser)
        {
            // Decides rent or sell only by whether the page text contains one of the two
            // rent-price labels. Any other page counts as a sale.
            if (browser.DocumentText.Contains("租金价格：") || browser.DocumentText.Contains("租　金："))
            {
                DataType = HouseDataType.RentData;
            }
            else
            {
                DataType = HouseDataType.SellData;
            }
        }



        #region 获取基本信息
        /// <summary>
        /// 获取基本信息
        /// </summary>
        /// <param name="eLi"></param>
        private void GetBasicInfo(HtmlElement eLi)
        {
            // ASCII and non-breaking spaces are removed before the label/value split. Full-width
            // spaces stay because several branches below split on them, and they are removed from
            // the label only afterwards.
            String text = eLi.Text;
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Replace(" ", "").Replace("\u00A0", "").Trim();
                string title = GetTitle(text);
                if (!string.IsNullOrEmpty(title))
                {
                    title = title.Replace("　", "");
                    string info = GetInfo(text);
                    // The branch order matters: a label containing both "租金" and "价格" is handled
                    // as rent, and every later keyword is tested only when no earlier one matched.
                    if (title.Contains("租金"))
                    {
                        // At least two spans are required. The first holds the price and the
                        // second, when not empty, the payment method.
                        List<HtmlElement> ses = eLi.GetElementsByTagName("span");
                        if (ses.Count > 1)
                        {
                            Price = GetPrice(ses[0].Text);
                            //预付方式
                            if (!string.IsNullOrEmpty(ses[1].Text))
                            {
                                RentData.Payment = HousePayment.Parse(ses[1].Text);
                            }

                        }
                    }
                    else if (title.Contains("价格"))
                    {
                        List<HtmlElement> ems = eLi.GetElementsByTagName("em");
                        if (ems.Count > 0)
                        {
                            // Price is a field passed by out, so float.TryParse sets it to 0 when
                            // the em text is not a number.
                            float.TryParse(ems[0].Text, out Price);
                        }
                    }
                    else if (title.Contains("面积"))
                    {
                        BuildArea = GetAreaSize(info);
                    }
                    else if (title.Contains("楼层"))
                    {
                        // "层" is removed before the value goes to HouseFloor.Create1, which
                        // replaces the whole floor object.
                        HouseFloor = HouseFloor.Create1(info.Replace("层", ""));
                    }
                    else if (title.Contains("房龄"))
                    {
                        string ageStr = string.Empty;
                        // A failed parse leaves HouseAge at 0, and a missing marker leaves the
                        // value it had. GetFullYear is applied in both cases.
                        if (CrawlHelper.TrySubString1(eLi.Text, "：", "年", out ageStr))
                            int.TryParse(ageStr, out this.HouseAge);
                        this.HouseAge = CrawlHelper.GetFullYear(this.HouseAge);

                        string szzk = string.Empty;
                        // The parenthesised part is split at full-width commas and needs at least
                        // three pieces. The second becomes the fitment and the third the
                        // orientation.
                        if (CrawlHelper.TrySubString1(eLi.Text, "（", "）", out szzk))
                        {
                            string[] sp = szzk.Split('，');
                            if (sp.Length > 2)
                            {
                                FitmentType = sp[1];
                                HouseOri = sp[2];
                            }
                        }
                    }
                    else if (title.Contains("户型"))
                    {
                        if (DataType == HouseDataType.RentData)
                        {
                            string txt = info;
                            int preIndex = txt.IndexOf("　");

                            if (preIndex > 0)
                            {
                                this.HouseType = new HouseType(txt.Substring(0, preIndex));

                                if (txt.IndexOf("㎡") == -1)
                                {
                                    FitmentType = txt.Substring(preIndex + 1);
                                }
                                else
                                {
                                    BuildArea = GetAreaSize(txt.Substring(preIndex + 1));
                                }
                            }
                            else
                            {
                                this.HouseType = new HouseType(txt);
                            }

                        }
                        else
                        {
                            string shi = string.Empty;

                            // For sales, the layout lies between "：" and "（" in the raw li text,
                            // and the floors are in the parentheses, read the same way as in
                            // GetSellDataV2.
                            if (CrawlHelper.TrySubString1(eLi.Text, "：", "（", out shi))
                            {
                                this.HouseType = new HouseType(shi);
                            }

                            string floor = string.Empty;

                            if (CrawlHelper.TrySubString1(eLi.Text, "（", "）", out floor))
                            {
                                int[] istr = new int[2];
                                if (CrawlHelper.TryGetHouseFloor(CrawlHelper.ClearStrings(floor, new string[] { "楼层:" }), '，', out istr))
                                {
                                    this.HouseFloor.ProFloor = istr[0];
                                    this.HouseFloor.FloorNum = istr[1];
                                }
                            }
                        }
                    }
                    else if (title.Contains("类别"))
                    {
                        // The li's own HTML is parsed as a separate document to look for a
                        // "crumbs" element inside it. Its text, or the current URL, is the
                        // fallback when the value names none of the first four categories.
                        HtmlElement ecc = HtmlDocument.Create(eLi.HTML).GetElementById("crumbs");

                        if (info.Contains("厂房"))
                        {
                            SubType = HouseDataSubType.Plant;
                        }
                        else if (info.Contains("车库"))
                        {
                            SubType = HouseDataSubType.Garage;
                        }
                        else if (info.Contains("土地"))
                        {
                            SubType = HouseDataSubType.House;
                        }
                        else if (info.Contains("仓库"))
                        {
                            SubType = HouseDataSubType.Warehouse;
                        }
                        else if (CurrentUrl.Contains("zhaozu") || (ecc != null && ecc.Text.Contains("写字楼")))
                        {
                            SubType = HouseDataSubType.Office;
                        }
                        else if (CurrentUrl.Contains("shangpu") || (ecc != null && ecc.Text.Contains("商铺")))
                        {
                            SubType = HouseDataSubType.Shop;
                        }
                    }
                    else if (title.Contains("临近") || title.Contains("楼盘"))
                    {
                        // The value becomes AreaName, and the subtype is inferred from the URL
                        // path alone.
                        AreaName = info;
                        if (CurrentUrl.Contains("zhaozu"))
                        {
                            SubType = HouseDataSubType.Office;
                        }
                        else if (CurrentUrl.Contains("shangpu"))
                        {
                            SubType = HouseDataSubType.Shop;
                        }
                    }
                    else if (title.Contains("类型") || title.Contains("房屋情况"))
                    {
                        string hx = info;
                        // Splits on full-width spaces into build type, fitment and orientation.
                        // GetFloor reads the floors from the full value, but only when there are
                        // at least two pieces.
                        string[] sps = hx.Split('　');
                        if (sps.Length > 0)
                        {
                            BuildType = sps[0];
                            if (sps.Length > 1)
                            {
                                FitmentType = sps[1];
                                if (sps.Length > 2)
                                {
                                    HouseOri = sps[2];
                                }

                                GetFloor(info);
                            }
                        }

                    }
                    else if (title.Contains("房间"))
                    {
                        string hx = info;
                        // Fields by position: room, area, orientation, and a fourth piece as build
                        // type unless it contains "层". GetFloor runs only when there are at least
                        // three pieces.
                        string[] sps = hx.Split('　');
                        if (sps.Length > 0)
                        {
                            RentData.Room = sps[0];
                            if (sps.Length > 1)
                            {
                                BuildArea = GetAreaSize(sps[1]);
                                if (sps.Length > 2)
                                {
                                    RentData.Orientation = sps[2];
                                    if (sps.Length > 3)
                                    {
                                        if (!sps[3].Contains("层"))
                                        {
                                            BuildType = sps[3];
                                        }
                                    }
                                    GetFloor(info);
                                }
                            }
                        }
                    }
                    else if (title.Contains("整套户型"))
                    {
                        string wholeSquareStr = string.Empty;
                        if (CrawlHelper.TrySubString1(info, "（", "㎡", out wholeSquareStr))
                        {
                            // BuildArea is a field passed by out, so a failed float.TryParse sets
                            // it to 0.
                            float.TryParse(wholeSquareStr, out this.BuildArea);
                        }
                    }
                    else if (title.Contains("出租间"))
                    {
                        // The value goes through HouseData.GetInfo once more and is then split at
                        // full-width commas into room, area, restriction and orientation, with
                        // "朝向" removed from the orientation.
                        string roomInfo = HouseData.GetInfo(info);
                        string[] rm = roomInfo.Split('，');
                        if (rm.Length > 0)
                        {
                            RentData.Room = rm[0].Trim();
                            if (rm.Length > 1)
                            {
                                this.BuildArea = GetAreaSize(rm[1]);
                                if (rm.Length > 2)
                                {
                                    this.RentData.Restrict = rm[2].Trim();
                                    if (rm.Length > 3)
                                    {
                                        HouseOri = rm[3].Trim().Replace("朝向", "");
                                    }
                                }
                            }
                        }
                    }
                    else if (title.Contains("基本情况"))
                    {
                        string wholeSquareStr = string.Empty;
                        // This branch reads from the whole normalised text and ends at an ASCII
                        // "(". The floors come from the ASCII parentheses in the value.
                        if (CrawlHelper.TrySubString1(text, "：", "(", out wholeSquareStr))
                        {
                            string[] rm = wholeSquareStr.Split('，');
                            if (rm.Length > 2)
                            {
                                FitmentType = rm[1];
                                HouseOri = rm[2];
                            }
                        }
                        int[] istr = new int[2];
                        wholeSquareStr = string.Empty;
                        if (CrawlHelper.TrySubString1(info, "(", ")", out wholeSquareStr))
                        {
                            if (CrawlHelper.TryGetHouseFloor(wholeSquareStr, '，', out istr))
                            {
                                this.HouseFloor.ProFloor = istr[0];
                                this.HouseFloor.FloorNum = istr[1];
                            }
                        }
                    }
                    else if (title.Contains("配置"))
                    {
                        // The facilities are a '/'-separated list stored as a string list.
                        RentData.HouseHave = CrawlHelper.ConvertToStringList(info, '/');
                    }
                    else if (title.Contains("区域"))
                    {
                        string text2 = string.Empty;

                        // Uses the raw li text instead of the normalised one, so spaces survive.
                        // The part after "：" is split at '-' into up to three fields: Wymc,
                        // CommName and AreaName.
                        if (CrawlHelper.TrySubString1(eLi.Text, "：", string.Empty, out text2))
                        {
                            string[] txts = text2.Split('-');

                            if (txts.Length > 0)
                            {
                                Wymc = txts[0].Trim();

                                if (txts.Length > 1)
                                {
                                    CommName = txts[1].Trim();
                                    if (txts.Length > 2)
                                    {
                                        AreaName = txts[2].Trim();
                                    }
                                }
                            }
                        }
                    }
                    else if (title.Contains("小区"))
                    {
                        List<HtmlElement> alist = eLi.GetElementsByTagName("a");
                        if (alist.Count > 0)
                        {
                            AreaName = alist[0].Text;
                        }
                        else
                        {
                            AreaName = info;
                        }
                    }
                    else if (title.Contains("地址"))
                    {
                        Address = info;
                    }
                }
            }
        }
        #endregion

        #region 获取用户电话和名字
        /// <summary>
        /// 获取用户电话和名字
        /// </summary>
        /// <param name="doc"></param>
        private void GetPhone(HtmlDocument doc)
        {
            // Only a single-quoted src is recognised here. When one is found, the URL is stored
            // and the number is read from the image by base.GetPhone.
            HtmlElement eTelTxt = doc.GetElementById("t_phone");//用户电话

            if (eTelTxt != null)
            {
                string src = null;
                CrawlHelper.TrySubString1(eTelTxt.HTML, "src='", "'", out src);

                //提取图片路径
                if (!string.IsNullOrEmpty(src))
                {
                    CustomerData.CustomerTelImgUrl = src;
                    base.GetPhone("58Tel.cds", _postHelper, src, 0);
                }

            }

            // The contact name is the title attribute of the first link in "movebar_info", or in
            // "newuser" when the former is absent. If still empty, it falls back to the
            // linkman:'...' literal in the body text.
            HtmlElement eUserTel = doc.GetElementById("movebar_info");//用户名
            if (eUserTel == null)
            {
                eUserTel = doc.GetElementById("newuser");
            }
            if (eUserTel != null)
            {
                List<HtmlElement> unames = eUserTel.GetElementsByTagName("a");
                if (unames.Count > 0)
                {
                    CustomerData.Customer = unames[0].GetAttributeString("title", "");
                }
            }
            if (string.IsNullOrEmpty(CustomerData.Customer))
            {
                CrawlHelper.TrySubString1(doc.BodyElement.Text, "linkman:'", "'", out CustomerData.Customer);
            }
        }
        #endregion

        #region 获取图片
        /// <summary>
        /// 获取图片
        /// </summary>
        /// <param name="ele"></param>
        private void GetImagePic(HtmlElement ele)
        {
            if (ele != null)
            {
                List<HtmlElement> eimgs = ele.GetElementsByTagName("img");
                foreach (HtmlElement eimg in eimgs)
                {
                    string src = eimg.GetAttributeString("src", "");
                    if (!string.IsNullOrEmpty(src))
                    {
                        int lastIndex = src.LastIndexOf('/');

                        if (lastIndex > 1)
                        {
                            lastIndex -= 1;

                            int preIndex = src.LastIndexOf('/', lastIndex);

                            if (preIndex > 1)
                            {
                                string str = src.Substring(0, preIndex + 1) + "big" + src.Substring(lastIndex + 1);
                                HouseImage hi = new HouseImage();
                                hi.Image = str;
                                // The first image ever added becomes the layout image and every
                                // later one a room image. This holds across calls, because
                                // HouseTypeImages persists on the instance and nothing here checks
                                // for duplicates.
                                if (HouseTypeImages.Count == 0)   //加入列表户型图
                                {
                                    hi.ImageType = HouseImageEnum.HouseType;
                                    HouseTypeImages.Add(hi);
                                }
                                else
                                {
                                    hi.ImageType = HouseImageEnum.RoomImage;
                                    Images.Add(hi);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 获取图片
        /// <summary>
        /// 获取图片
        /// </summary>
        /// <param name="doc"></param>
        public void GetImagePic(HtmlDocument doc)
        {
            HtmlElement player = null;

            // "img_smalls" is preferred over "img_player". When neither exists, null is passed on
            // and the overload does nothing.
            player = doc.GetElementById("img_smalls");

            if (player == null)
            {
                player = doc.GetElementById("img_player");
            }
            GetImagePic(player);
        }
        #endregion

        public bool SetData(string html)
        {
            bool isSuccess = false;
            HouseDataType dataType = HouseDataType.RentData;
            HouseDataSubType subType = HouseDataSubType.HouseForRent;
            RentType rentType = RentType.JustRent;
            // The static helpers take a ref to this local, which refers to this instance, so they
            // fill the current object.
            HouseData housedata = this;
            HtmlDocument hd = HtmlDocument.Create(html);
            #region 读取类型
            // When GetHouseType cannot classify the page, nothing is written and false is
            // returned, which makes GetSellData and GetRentData use their fallback parsing.
            if (GetHouseType(hd, out dataType, out subType, out rentType))
            {
                if (subType == HouseDataSubType.HouseForRent) //--- 获取房屋数据
                {
                    if (dataType == HouseDataType.RentData) //--- 出租数据
                    {
                        // True means only that an extractor was dispatched, not that any field was
                        // found.
                        isSuccess = true;
                        GetRentDataV2(hd, rentType);
                    }
                    else if (dataType == HouseDataType.SellData) //--- 出售数据
                    {
                        isSuccess = true;
                        GetSellDataV2(hd);
                    }
                }
                else if (subType == HouseDataSubType.Shop) //---  获取商铺数据
                {
                    if (dataType == HouseDataType.RentData) //--- 出租数据
                    {
                        isSuccess = true;
                        GetShopRentData(hd, ref housedata);
                    }
                    else //--- 出售数据
                    {
                        isSuccess = true;
                        GetShopSellData(hd, ref housedata);
                    }
                }
                else if (subType == HouseDataSubType.Office) //---  获取写字楼数据
                {
                    if (dataType == HouseDataType.RentData) //--- 出租数据
                    {
                        isSuccess = true;
                        GetOfficeRentData(hd, ref housedata);
                    }
                    else //--- 出售数据
                    {
                        isSuccess = true;
                        GetOfficeSellData(hd, ref housedata);
                    }
                }
            }
            #endregion

            return isSuccess;
        }

        /// <summary>
        /// 获取房屋类型
        /// </summary>
        /// <param name="htmlDocument"></param>
        /// <returns></returns>
        private bool GetHouseType(HtmlDocument htmlDocument, out HouseDataType dataType, out HouseDataSubType subType, out RentType rentType)
        {
            // Classifies the page from the "header" element, or from "crumbs" when there is no
            // header. The links are scanned from last to first, and the first link with non-empty
            // text decides: the loop breaks there whether or not any keyword matched.
            bool isSuccess = false;
            dataType = HouseDataType.RentData;
            subType = HouseDataSubType.HouseForRent;
            rentType = RentType.JustRent;
            HtmlElement heHeader = null;

            if (heHeader == null)
            {
                heHeader = htmlDocument.GetElementById("header");
            }
            if (heHeader == null)
            {
                heHeader = htmlDocument.GetElementById("crumbs");
            }
            if (heHeader != null)
            {
                List<HtmlElement> nav = heHeader.GetElementsByTagName("a");
                if (nav != null && nav.Count > 0)
                {
                    for (int i = nav.Count - 1; i >= 0; i--)
                    {
                        string n = CrawlHelper.ClearHTML(nav[i].Text);
                        if (!string.IsNullOrEmpty(n))
                        {
                            // "合租房" is tested before "租房" because it contains it. In the reverse
                            // order, shared-room pages would be taken as whole-unit rentals.
                            if (CrawlHelper.ContainsString(n, "合租房"))
                            {
                                subType = HouseDataSubType.HouseForRent;
                                dataType = HouseDataType.RentData;
                                rentType = RentType.RoomRent;
                                isSuccess = true;
                            }
                            else if (CrawlHelper.ContainsString(n, "租房"))
                            {
                                subType = HouseDataSubType.HouseForRent;
                                dataType = HouseDataType.RentData;
                                rentType = RentType.JustRent;
                                isSuccess = true;
                            }
                            else if (CrawlHelper.ContainsString(n, "二手房"))
                            {
                                subType = HouseDataSubType.HouseForRent;
                                dataType = HouseDataType.SellData;
                                isSuccess = true;
                            }
                            else if (CrawlHelper.ContainsString(n, "写字楼"))
                            {
                                // For offices, rent or sell comes from the text inside ASCII
                                // parentheses in the headline. Without such parentheses, false is
                                // returned even though subType is already Office.
                                subType = HouseDataSubType.Office;
                                HtmlElement heHeader2 = null;
                                if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.ByClass, "div", "w headline", out heHeader2))
                                {
                                    string title = string.Empty;
                                    if (CrawlHelper.TrySubString1(heHeader2.Text, "(", ")", out title))
                                    {
                                        if (title.Contains("租"))
                                        {
                                            dataType = HouseDataType.RentData;
                                        }
                                        else
                                        {
                                            dataType = HouseDataType.SellData;
                                        }
                                        isSuccess = true;
                                    }
                                }
                            }
                            else if (CrawlHelper.ContainsString(n, "商铺"))
                            {
                                // For shops, any "出租" anywhere in the page text makes it a rental.
                                // Otherwise it is a sale.
                                subType = HouseDataSubType.Shop;
                                if (CrawlHelper.ContainsString(htmlDocument.Text, "出租"))
                                {
                                    dataType = HouseDataType.RentData;
                                }
                                else
                                {
                                    dataType = HouseDataType.SellData;
                                }
                                isSuccess = true;
                            }
                            break;
                        }
                    }
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Normalises the text the same way GetBasicInfo does and returns true whenever a label is
        /// found, even if the value is empty. It reads no fields and changes none.
        /// </summary>
        public bool TryGetLabelAndText(string heText, out string label, out string text)
        {

            bool flag = false;
            label = string.Empty;
            text = string.Empty;

            if (!string.IsNullOrEmpty(heText))
            {
                string htmlTxt = heText.Replace(" ", "").Replace("\u00A0", "").Trim();

                string title = GetTitle(htmlTxt);

                if (!string.IsNullOrEmpty(title))
                {
                    label = title.Replace("　", "");
                    text = GetInfo(htmlTxt);

                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Stores the phone image URL and passes it to base.GetPhone with the shared post helper,
        /// the same call the page parsers make.
        /// </summary>
        public void GetPhone(string src)
        {
            //提取图片路径
            this.CustomerData.CustomerTelImgUrl = src;

            base.GetPhone("58Tel.cds", TC58SpiderForBrowser._postHelper, src, 0);
        }

        /// <summary>
        /// Fixes rent/office before GetOfficeData fills the rest.
        /// </summary>
        private static void GetOfficeRentData(HtmlDocument htmlDocument, ref HouseData housedata)
        {
            housedata.DataType = HouseDataType.RentData;
            housedata.SubType = HouseDataSubType.Office;
            GetOfficeData(htmlDocument, ref housedata);
        }
    }
}
