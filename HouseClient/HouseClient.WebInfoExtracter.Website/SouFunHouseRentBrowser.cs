/*
 * Parses a downloaded rental-listing page into the shared SouFunSpiderForBrowser record, using one
 * of three page layouts. The constructor strips two malformed style fragments, builds an
 * HtmlDocument and marks the record as a rental. SetData must be called afterwards to choose the
 * parser: pages containing the "detail20130225" marker go to the static GetData, which mostly cuts
 * text between fixed markers; pages with a dl "price" block go to SetData3; all others go to
 * SetData2. SetData3 and SetData2 walk labelled dt/dd elements and switch on the label text to
 * fill price, area, layout, floor, estate, facilities, contact and images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Openlab.Utils.Html;
using HouseClient;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>
    /// Wraps one page and one target record; every parse method writes its results straight into
    /// _houseData (or, for GetData, into the record passed in), so nothing is returned.
    /// </summary>
    public class SouFunHouseRentBrowser
    {
        /// <summary>
        /// Target record, supplied by the caller and filled in place; the constructor already
        /// writes SubType and DataType into it.
        /// </summary>
        SouFunSpiderForBrowser _houseData;
        /// <summary>
        /// Parsed from the cleaned HTML, not from _sourceHtml; every instance lookup and the
        /// GetData path read this document.
        /// </summary>
        private HtmlDocument _htmlDocument;

        /// <summary>
        /// Keeps the HTML exactly as received, before the two style fragments are removed.
        /// </summary>
        private string _sourceHtml;
        public SouFunHouseRentBrowser(SouFunSpiderForBrowser houseData, string html)
        {
            _houseData = houseData;
            _sourceHtml = html;
            // Removes the two malformed style tags before parsing, so that they are not in the
            // text HtmlDocument.Create parses.
            html = CrawlHelper.ClearStrings(html,
                //无效strings
                "</style=\"margin:>",
                "<style=\"MARGIN: 0px 0px 0px 6px\">"
                );

            _htmlDocument = HtmlDocument.Create(html);

            // Default sub-type; SetData3 replaces it with 整租, while SetData2 and GetData leave it
            // as set here.
            _houseData.SubType = HouseDataSubType.独立房;
            _houseData.DataType = HouseDataType.出租;
        }

        /// <summary>
        /// Entry point after construction: picks exactly one of the three layouts and runs it, and
        /// the first test that matches wins.
        /// </summary>
        public void SetData()
        {
            HtmlElement html9 = null;

            // The marker check comes first, so a page containing "detail20130225" is never tried
            // with the dl "price" layout even if it has one.
            if (CrawlHelper.ContainsString(_htmlDocument.HTML, "detail20130225"))
            {
                System.Windows.Forms.WebBrowser wb = null;
                // No browser control is passed; in the shown code GetData reads only Html,
                // HtmlDocument and IsBrowser from the context, and IsBrowser = true turns on its
                // description and multi-image sections.
                CollectContext context = new CollectContext(wb, Encoding.GetEncoding("gb2312"))
                {
                    IsBrowser = true,
                    PageUrl = _houseData.CurrentUrl,
                    Html = _htmlDocument.HTML,
                    HtmlDocument = _htmlDocument
                };

                // GetData is static and typed on HouseData, so the spider record is passed as that
                // type and filled in place.
                SouFunHouseRentBrowser.GetData(context, _houseData);
                return;
            }

            // html9 serves only as the test result; SetData3 looks the dl "price" block up again
            // itself.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.byAttributes, "dl", "price", ref html9))
            {
                SetData3();
            }
            else
            {
                SetData2();
            }

        }
        /// <summary>
        /// Layout with a dl "price" block: title, description, the price block's dd rows, the dl
        /// "house" rows, villa-only fields, the dl "card" contact and two image sources, in that
        /// order.
        /// </summary>
        private void SetData3()
        {
            _houseData.SubType = HouseDataSubType.整租;
            HtmlElement html = null;
            // 标题
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.byAttributes, "div", "title flc", ref html))
            {
                HtmlElement html2 = null;
                if (OpenlabHtmlHelper.TryGetTopHtmlElement(html, "h1", ref html2))
                    _houseData.Title = html2.Text.Trim();
            }
            HtmlElement html3 = null;
            // 描述
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.byAttributes, "div", "beizhu", ref html3))
            {
                _houseData.Content = html3.HTML;
            }
            HtmlElement dlHe = null;

            // 信息
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.byAttributes, "dl", "price", ref dlHe))
            {
                // Each dd is expected to hold "label：value" text; GetTitle gives the label and
                // GetInfo the value that the cases below parse.
                List<HtmlElement> ddHes = dlHe.GetElementsByTagName("dd");
                foreach (var ddHe in ddHes)
                {
                    HtmlElement x = ddHe;
                    string title = HouseData.GetTitle(x.Text);
                    string content = HouseData.GetInfo(x.Text);

                                    title = CrawlHelper.ClearStrings(title, "\u3000", " ");
                    if (string.IsNullOrEmpty(title)) continue;

                    switch (title)
                    {
                        case "租金":
                            {
                                // The rent figure is taken from span elements whose class contains
                                // "red"; if several match, each one overwrites Price, and a span
                                // that fails to parse sets it to 0.
                                foreach (HtmlElement xSpanHe in x.GetElementsByTagName("span"))
                                {
                                    string className = xSpanHe.GetAttributeString("class", "");
                                    if (!string.IsNullOrEmpty(className) && className.IndexOf("red") > -1)
                                    {
                                        float.TryParse(xSpanHe.Text, out _houseData.Price);
                                    }
                                }
                            }

                            // Fallback when no red span gave a usable value: a price below 1
                            // (including the 0 left by a failed parse) is parsed again from the
                            // whole row text with GetPrice.
                            if (_houseData.Price < 1)
                            {
                                _houseData.Price = _houseData.GetPrice(content);
                            }

                            break;
                        // Prefers the first span's text as the number; without a span the whole
                        // value goes through GetAreaSize.
                        case "建筑面积":
                            {
                                if (x.GetElementsByTagName("span").Count > 0)
                                {
                                    float.TryParse(x.GetElementsByTagName("span")[0].Text, out _houseData.BuildArea);
                                }
                                else
                                    _houseData.BuildArea = _houseData.GetAreaSize(content);
                            }
                            break;

                        // Strips units from the value, for example "30平米" becomes "30" after "平"
                        // and "米" are removed, then writes BuildArea; because both this case and
                        // "建筑面积" write BuildArea, whichever row comes later in the block wins, and
                        // a failed parse leaves 0.
                        case "出租面积":
                            content = CrawlHelper.ClearHtmlAndStrings(content, "㎡", "m2", "m", "平", "方", "米");
                            float.TryParse(content, out _houseData.BuildArea);
                            break;

                        case "户型":
                            _houseData.HouseType.ParseSouFun(HouseData.GetInfo(x.Text.Trim()));
                            break;
                        default:
                            break;
                    }
                }
            }

            HtmlElement hHe = null;

            // 房屋配置
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.byAttributes, "dl", "house", ref hHe))
            {
                // All dt elements are queued before all dd elements, so rows are handled in that
                // order rather than document order; when a label repeats, the dd row's value is
                // written last.
                List<HtmlElement> hHeList = new List<HtmlElement>();

                List<HtmlElement> dtHes = hHe.GetElementsByTagName("dt");
                List<HtmlElement> ddHes = hHe.GetElementsByTagName("dd");

                if (dtHes != null)
                    foreach (var dtHe in dtHes)
                    {
                        HtmlElement x = dtHe;
                        hHeList.Add(x);
                    }

                if (ddHes != null)
                    foreach (var ddHe in ddHes)
                    {
                        HtmlElement x = ddHe;
                        hHeList.Add(x);
                    }

                foreach (var item in hHeList)
                {
                    HtmlElement x = item;
                    string title = HouseData.GetTitle(x.Text);
                    string content = HouseData.GetInfo(x.Text);

                    title = CrawlHelper.ClearStrings(title, "\u3000", " ");
                    if (string.IsNullOrEmpty(title)) continue;

                    switch (title)
                    {
                        // Splits "name (district estate)" text: the part before the first '('
                        // becomes AreaName, the first space-separated word inside becomes Wymc,
                        // and the rest up to the last ')' becomes CommName, e.g. "A (B C D)" gives
                        // "A", "B", "C D".
                        case "楼盘名称":
                            string houseNameAndArea = content;
                            string[] splitsForHouseName = houseNameAndArea.Split(new char[] { '(' }, 2);
                            if (splitsForHouseName.Length == 2)
                            {
                                _houseData.AreaName = splitsForHouseName[0].Trim();
                                string temp = splitsForHouseName[1].Trim();

                                string[] splitsForHouseName2 = temp.Split(new char[] { ' ' }, 2);
                                // With no space inside the brackets only AreaName is set; Wymc and
                                // CommName keep their earlier values.
                                if (splitsForHouseName2.Length == 2)
                                {
                                    _houseData.Wymc = splitsForHouseName2[0].Trim();
                                    int closeIndex = splitsForHouseName2[1].LastIndexOf(')');
                                    _houseData.CommName = (closeIndex >= 0 ? splitsForHouseName2[1].Substring(0, closeIndex) : splitsForHouseName2[1]).Trim();
                                }
                            }
                            break;
                        case "地址":
                            _houseData.Address = content;
                            break;
                        case "户型":
                             _houseData.HouseType.ParseSouFun(HouseData.GetInfo(x.Text.Trim()));
                            break;
                        case "楼层":
                            _houseData.GetFloor(HouseData.GetInfo(x.Text.Trim()));
                            break;
                        case "朝向":
                            _houseData.HouseOri = content.Replace("通透", "");
                            break;
                        case "装修":
                            _houseData.FitmentType = content;
                            break;
                        case "建筑年代":
                            // GetHouseYear gets the whole row text, label included, not just the
                            // value.
                            _houseData.HouseAge = _houseData.GetHouseYear(x.Text);
                            break;
                        case "产权性质":
                            _houseData.Privilege = content;
                            break;
                        case "配套设施":
                            string haveString = HouseData.GetInfo(x.Text);
                            
                            // The placeholder "暂无资料" is skipped; otherwise '/' and the full-width
                            // comma become ',' and the list is split, e.g. "床/空调，电视" adds three
                            // items, and empty pieces from doubled separators are added as well.
                            if (haveString != "暂无资料")
                            {
                                _houseData.RentData.HouseHave.AddRange(haveString.Replace('/', ',').Replace('，', ',').Split(','));
                            }

                            break;
                        default:
                            break;
                    }
                }
            }

            // A fresh VillaData is built and assigned to the record even when no dl "house" block
            // exists, in which case it stays empty.
            VillaData villaData = new VillaData();


            HtmlElement hHe2 = null;

            // 房屋配置
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.byAttributes, "dl", "house", ref hHe2))
            {
                // Each villa field is cut from the raw block HTML between its label and the
                // closing "</dd>", then stripped of tags before the unit or brackets are cut away.
                string tempStr = string.Empty;
                //建筑类型
                if (CrawlHelper.TrySubString1(hHe2.HTML, "建筑形式：", "</dd>", ref tempStr))
                {
                    villaData.BuildeType = CrawlHelper.ClearHTML(tempStr);
                }

                string tempStr3 = string.Empty;

                //地下室面积
                if (CrawlHelper.TrySubString1(hHe2.HTML, "地下室面积：", "</dd>", ref tempStr3))
                {
                    tempStr3 = CrawlHelper.ClearHTML(tempStr3);
                    // The cut ends at the area unit "平米", leaving the number for float.TryParse;
                    // if the unit is absent BasementSize is left unchanged.
                    if (CrawlHelper.TrySubString1(tempStr3, "", "平米", ref tempStr3))
                    {
                        float.TryParse(tempStr3, out villaData.BasementSize);
                    }
                }

                // The same "地下室面积：" row is read again; this time only the text inside round
                // brackets is kept, as BasementType.
                string tempStr4 = string.Empty;

                //地下室类型
                if (CrawlHelper.TrySubString1(hHe2.HTML, "地下室面积：", "</dd>", ref tempStr4))
                {
                    tempStr4 = CrawlHelper.ClearHTML(tempStr4);
                    if (CrawlHelper.TrySubString1(tempStr4, "(", ")", ref tempStr4))
                    {
                        villaData.BasementType = tempStr4;
                    }
                }

                // Same pattern as the basement area: text up to "平米" is parsed into GardenSize.
                string tempStr5 = string.Empty;

                //花园面积
                if (CrawlHelper.TrySubString1(hHe2.HTML, "花园面积：", "</dd>", ref tempStr5))
                {
                    tempStr5 = CrawlHelper.ClearHTML(tempStr5);
                    if (CrawlHelper.TrySubString1(tempStr5, "", "平米", ref tempStr5))
                    {
                        float.TryParse(tempStr5, out villaData.GardenSize);
                    }
                }

                // Counts are cut at "个" and parsed as integers; a failed parse leaves 0.
                string tempStr6 = string.Empty;

                //车库数量
                if (CrawlHelper.TrySubString1(hHe2.HTML, "车库数量：", "</dd>", ref tempStr6))
                {
                    tempStr6 = CrawlHelper.ClearHTML(tempStr6);
                    if (CrawlHelper.TrySubString1(tempStr6, "", "个", ref tempStr6))
                    {
                        Int32.TryParse(tempStr6, out villaData.CarStoreCount);
                    }
                }

                string tempStr7 = string.Empty;

                //车位数量
                if (CrawlHelper.TrySubString1(hHe2.HTML, "车位数量：", "</dd>", ref tempStr7))
                {
                    tempStr7 = CrawlHelper.ClearHTML(tempStr7);
                    if (CrawlHelper.TrySubString1(tempStr7, "", "个", ref tempStr7))
                    {
                        Int32.TryParse(tempStr7, out villaData.CarParkingPlace);
                    }
                }

                // This row is cut up to "</dt>" and split only on ASCII commas, unlike the rental
                // facility list above.
                string tempStr8 = string.Empty;

                //配套设施
                if (CrawlHelper.TrySubString1(hHe2.HTML, "配套设施：", "</dt>", ref tempStr8))
                {
                    tempStr8 = CrawlHelper.ClearHTML(tempStr8);
                    villaData.HaveList.AddRange(tempStr8.Split(','));
                }

            }

            // Assigned after all villa fields are filled, replacing any VillaData the record had.
            _houseData.VillaData = villaData;

            #region 联系人信息处理函数

            HtmlElement cHe = null;

            // Contact labels here use full-width colons; SetData2 looks for the half-width ones.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.byAttributes, "dl", "card", ref cHe))
            {
                // Spaces are removed first, so a name written with spacing is stored without it.
                string customerString = CrawlHelper.ClearStrings(cHe.HTML, "\u3000", " ");

                string getString = string.Empty;
                if (CrawlHelper.TrySubString1(customerString, "联系人：", "<", ref getString))
                {
                    _houseData.CustomerData.Customer = getString;
                }

                string getString2 = string.Empty;
                // The phone number sits inside a nested tag: the first cut ends at "</", the
                // second keeps only the text after the last opening tag's ">".
                if (CrawlHelper.TrySubString1(customerString, "手机：", "</", ref getString2))
                {
                    if (CrawlHelper.TrySubString1(getString2, ">", "", ref getString2))
                    {
                        _houseData.CustomerData.CustomerTel = getString2;
                    }
                }
            }

            #endregion

            //本页图片处理开始

            HtmlElement pHe = null;

            // First image source: every img inside every link of the dl "xqpic" block.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.byAttributes, "dl", "xqpic", ref pHe))
            {
                foreach (var aHe in pHe.GetElementsByTagName("a"))
                {
                    List<HtmlElement> imgHes = aHe.GetElementsByTagName("img");
                    if (imgHes != null)
                    {
                        foreach (var imgHe in imgHes)
                        {
                            HtmlElement tempImgHe = imgHe;
                            HouseImage houseImg = HouseDataHelper.GetHouseImageByImageHE(tempImgHe);
                            _houseData.AddPictureByHouseImage(houseImg);
                        }
                    }
                }
            }

            // 多图处理
            HtmlElement multipleImagesHe = _htmlDocument.GetElementById("xqpic0");
            // Second image source: when an element with id "xqpic0" exists, images inside every dd
            // of the whole document are added, not only those under that element.
            if (multipleImagesHe != null)
            {
                foreach (var ddHe in _htmlDocument.GetElementsByTagName("dd"))
                {
                    List<HtmlElement> imgHes = ddHe.GetElementsByTagName("img");
                    if (imgHes != null)
                    {
                        foreach (var imgHe in imgHes)
                        {
                            HtmlElement tempImgHe = imgHe;
                            HouseImage houseImg = HouseDataHelper.GetHouseImageByImageHE(tempImgHe);
                            _houseData.AddPictureByHouseImage(houseImg);
                        }
                    }
                }
            }

            //本页图片处理结束
        }

        /// <summary>
        /// Fallback layout with no dl "price" block: title, description, the "info floatr" block's
        /// rows, the "phoner" contact and every img carrying an onerror attribute; the
        /// constructor's sub-type is kept.
        /// </summary>
        private void SetData2()
        {
            HtmlElement html = null;
            // 标题
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.byAttributes, "div", "title", ref html))
            {
                HtmlElement html2 = null;
                if (OpenlabHtmlHelper.TryGetTopHtmlElement(html, "h1", ref html2))
                    _houseData.Title = html2.Text.Trim();
            }
            HtmlElement html3 = null;
            // 描述
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.byAttributes, "div", "describe mt10", ref html3))
            {
                string temp = string.Empty;
                // Takes the description from after the first '>' of the block up to its first
                // "<h2>" heading; without an "<h2>" Content is not set.
                if (CrawlHelper.TrySubString1(html3.HTML, ">", "<h2>", ref temp))
                {
                    _houseData.Content = temp;
                }
            }

            #region 基本信息处理函数

            HtmlElement htmlElement = null;

            // 信息
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.byAttributes, "div", "info floatr", ref htmlElement))
            {
                // As in SetData3, all dt rows are handled before all dd rows.
                List<HtmlElement> hHeList = new List<HtmlElement>();

                List<HtmlElement> dtHes = htmlElement.GetElementsByTagName("dt");
                List<HtmlElement> ddHes = htmlElement.GetElementsByTagName("dd");

                if (dtHes != null)
                    foreach (var dtHe in dtHes)
                    {
                        HtmlElement x = dtHe;
                        hHeList.Add(x);
                    }

                if (ddHes != null)
                    foreach (var ddHe in ddHes)
                    {
                        HtmlElement x = ddHe;
                        hHeList.Add(x);
                    }

                foreach (var item in hHeList)
                {
                    HtmlElement x = item;
                    string title = HouseData.GetTitle(x.Text);
                    string content = HouseData.GetInfo(x.Text);

                    title = CrawlHelper.ClearStrings(title, "\u3000", " ");
                    if (string.IsNullOrEmpty(title)) continue;

                    switch (title)
                    {
                        case "租金":
                            _houseData.Price = _houseData.GetPrice(content);
                            break;
                        case "面积":
                            _houseData.BuildArea = _houseData.GetAreaSize(content);
                            break;
                        case "户型":
                             // Uses continue instead of break; inside the foreach both go straight
                             // to the next row.
                             _houseData.HouseType.ParseSouFun(HouseData.GetInfo(x.Text.Trim()));
                                continue;
                        case "装修":
                            _houseData.FitmentType = content;
                            break;
                        case "楼层":

                            _houseData.GetFloor(HouseData.GetInfo(x.Text.Trim()));

                            break;
                        case "朝向":
                            _houseData.HouseOri = content.Replace("通透", "");
                            break;
                        case "建筑年代":
                            _houseData.HouseAge = _houseData.GetHouseYear(x.Text);
                            break;
                        case "楼盘":
                            string houseNameAndArea = content;
                            string[] splitsForHouseName = houseNameAndArea.Split(new char[] { '(' }, 2);
                            if (splitsForHouseName.Length == 2)
                            {
                                _houseData.AreaName = splitsForHouseName[0].Trim();
                                string temp = splitsForHouseName[1].Trim();

                                string[] splitsForHouseName2 = temp.Split(new char[] { ' ' }, 2);
                                if (splitsForHouseName2.Length == 2)
                                {
                                    _houseData.Wymc = splitsForHouseName2[0].Trim();
                                    int closeIndex = splitsForHouseName2[1].LastIndexOf(')');
                                    _houseData.CommName = (closeIndex >= 0 ? splitsForHouseName2[1].Substring(0, closeIndex) : splitsForHouseName2[1]).Trim();
                                }
                            }
                            break;
                        // Both labels feed the same facility list, split the same way as in
                        // SetData3.
                        case "配置":
                        case "设施":
                            string haveString = HouseData.GetInfo(x.Text);
                            
                            if (haveString != "暂无资料")
                            {
                                _houseData.RentData.HouseHave.AddRange(haveString.Replace('/', ',').Replace('，', ',').Split(','));
                            }

                            break;
                        default:
                            break;
                    }
                }
            }
            #endregion

            #region 联系人处理函数

            HtmlElement heTemp = null;
            // Same two-step name and phone extraction as SetData3, but with half-width colons.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.byAttributes, "div", "phoner", ref heTemp))
            {
                string customerString = CrawlHelper.ClearStrings(heTemp.HTML, "\u3000", " ");

                string getString = string.Empty;
                if (CrawlHelper.TrySubString1(customerString, "联系人:", "<", ref getString))
                {
                    _houseData.CustomerData.Customer = getString;
                }

                string getString2 = string.Empty;
                if (CrawlHelper.TrySubString1(customerString, "手机:", "</", ref getString2))
                {
                    if (CrawlHelper.TrySubString1(getString2, ">", "", ref getString2))
                    {
                        _houseData.CustomerData.CustomerTel = getString2;
                    }
                }


            }

            #endregion

            //本页图片处理开始

            foreach (HtmlElement imgHe in _htmlDocument.GetElementsByTagName("img")) 
            {
                // Only images with a non-empty onerror attribute are taken as listing photos;
                // every img in the page is checked.
                string onerror = imgHe.GetAttributeString("onerror", string.Empty);
                if (!string.IsNullOrEmpty(onerror))
                {
                    HouseImage houseImg = HouseDataHelper.GetHouseImageByImageHE(imgHe);
                    _houseData.AddPictureByHouseImage(houseImg);
                }
            }

            //本页图片处理结束
        }

        /// <summary>
        /// Marker-based parser for the "detail20130225" layout; most fields are cut out of the raw
        /// context.Html text, and the DOM is used only for the description when IsBrowser is set.
        /// </summary>
        public static void GetData(CollectContext context, HouseData data) 
        {

            data.DataType = HouseDataType.出租;

            #region 基本信息处理函数
            //标题

            string titleString = string.Empty;

            // The title is whatever follows the first '>' after the "title" attribute, up to the
            // closing div, with tags stripped.
            if (CrawlHelper.TrySubString1(context.Html, "\"title\"", "</div>", ref titleString))
            {
                if (CrawlHelper.TrySubString1(titleString, ">", "", ref titleString))
                {
                    data.Title = CrawlHelper.ClearHTML(titleString);
                }
            }

            string priceString = string.Empty;

            // Limits most later searches to the house-info section; the second attempt matches the
            // same class names written without quotes, and if both fail priceString stays empty so
            // the lookups that read it find nothing.
            if (!CrawlHelper.TrySubString1(context.Html, "\"houseInfo\"", "\"tilte\"", ref priceString))
                CrawlHelper.TrySubString1(context.Html, "class=houseInfo", "class=tilte", ref priceString);

            string allPriceString = string.Empty;

            // The rent text ends at an upper-case "</SPAN>" tag; "金：" is the tail of the rent
            // label.
            if (CrawlHelper.TrySubString1(priceString, "金：", "</SPAN>", ref allPriceString))
            {
                PerDataExtracter.TryParsePrice(allPriceString, ref data);
            }

            string roomsCountString = string.Empty;

            if (CrawlHelper.TrySubString1(priceString, "出租间：", "</dt>", ref roomsCountString))
            {
                // The room line is a list joined by full-width commas, and each piece is assigned
                // by the first keyword it contains, in this order: 平米, 装修, 层, 朝向, 室.
                string[] roomsArray = roomsCountString.Split('，');

                foreach (var item in roomsArray)
                {
                    // Checked first, so a piece such as "20平米" is taken as area even if it also
                    // holds a later keyword.
                    if (CrawlHelper.ContainsString(item, "平米"))
                    {
                        PerDataExtracter.TryParseBuildArea(item, ref data);
                    }
                    else if (CrawlHelper.ContainsString(item, "装修"))
                    {
                        data.FitmentType = item;
                    }
                    else if (CrawlHelper.ContainsString(item, "层"))
                    {
                        string flooreString = string.Empty;

                        // Only the text before "层" is passed on, e.g. "5/6层" gives "5/6".
                        if (CrawlHelper.TrySubString1(item, "", "层", ref flooreString))
                        {
                            PerDataExtracter.TryParseHouseFloor(flooreString, ref data);
                        }
                    }
                    else if (CrawlHelper.ContainsString(item, "朝向"))
                    {
                        data.HouseOri = item.Replace("朝向", "");
                    }
                    else if (CrawlHelper.ContainsString(item, "室"))
                    {
                         PerDataExtracter.TryParseHouseType1(item, ref data);
                    }
                }

            }



            //楼盘名称
            string blockString = string.Empty;

            // The estate line is split on '-' into AreaName, Wymc and CommName by position, e.g.
            // "A-B-C"; with fewer parts the later fields are left unchanged.
            if (CrawlHelper.TrySubString1(priceString, "盘：", "</dt>", ref blockString))
            {
                blockString = CrawlHelper.ClearHTML(blockString);
                string[] blockArray = blockString.Split(new char[] { '-' });
                // String.Split returns at least one element, so AreaName is set whenever the label
                // is found.
                if (blockArray.Length > 0)
                {
                    data.AreaName = blockArray[0];
                }

                if (blockArray.Length > 1)
                {
                    data.Wymc = blockArray[1];
                }

                if (blockArray.Length > 2)
                {
                    data.CommName = blockArray[2];
                }
            }

            // Reuses blockString; the address runs from the "址：" label to the next tag.
            if (CrawlHelper.TrySubString1(priceString, "址：", "<", ref blockString))
            {
                data.Address = blockString;
            }
            //取电话==>确保此处在<br>前的是数值。
            string telString = string.Empty;

            // The phone is either an image, whose src URL is stored, or plain text ending at
            // "<br", whose tags are stripped.
            if (CrawlHelper.TrySubString1(priceString, "\"telgr mt10\"", "</dd>", ref telString))
            {
                if (telString.Contains("src"))
                {
                    if (CrawlHelper.TrySubString1(telString, "src=\"", "\"", ref telString))
                    {
                        data.CustomerData.CustomerTelImgUrl = telString;
                    }
                }
                else
                {
                    if (CrawlHelper.TrySubString1(telString, ">", "<br", ref telString))
                    {
                        data.CustomerData.CustomerTel = CrawlHelper.ClearHTML(telString);
                    }
                }
            }

            //联系人的取值
            if (CrawlHelper.TrySubString1(context.Html, "\"mt8\"", "</p>", ref telString))
            {
                // The contact name is read from the whole page after the "mt8" element's first
                // '>', up to "</p>", reusing telString as scratch.
                if (CrawlHelper.TrySubString1(telString, ">", "", ref telString))
                {
                    data.CustomerData.Customer = CrawlHelper.ClearHTML(telString);
                }
            }

            #endregion

            #region 布局信息字段：描述/配套信息处理
            // Runs only in browser mode, as when SetData calls this method, because it needs the
            // parsed DOM from the context.
            if (context.IsBrowser)
            {

                HtmlElement describeHe = null;

                // 描述
                if (OpenlabHtmlHelper.TryGetHtmlElement(context.HtmlDocument, TryGetHEByTagEnum.byAttributes, "div", "describe mt10", ref describeHe))
                {
                    string haveString = string.Empty;

                    // Facilities come from the "配套：" row of the description block, split on ASCII
                    // commas only.
                    if (CrawlHelper.TrySubString1(describeHe.HTML, "配套：", "</dd>", ref haveString))
                    {
                        haveString = CrawlHelper.ClearHTML(haveString);

                        data.RentData.HouseHave.AddRange(haveString.Split(','));
                    }


                    // describeHe is passed by ref, so on success it now points to the inner div
                    // and Content gets that div's HTML.
                    if (OpenlabHtmlHelper.TryGetTopHtmlElement(describeHe, "div", ref describeHe))
                        data.Content = describeHe.HTML;
                }
            }
            #endregion


            #region 图片处理函数---浏览器模式下取多图数据

            if (context.IsBrowser)
            {
                string imgString = string.Empty;

                // Photo URLs are read from the script variable photoJsonTop, cut up to the first
                // ';'.
                if (CrawlHelper.TrySubString1(context.Html, "var photoJsonTop", ";", ref imgString))
                {

                    int fromIndex = 0;
                    int loopCount = 0;
                    string preString = "\"bimg\":\"";
                    string endString = "\"";
                    // Each pass searches from the end of the previous URL, so every "bimg" value
                    // is taken once in order; e.g. {"bimg":"a.jpg"},{"bimg":"b.jpg"} adds a.jpg
                    // then b.jpg, and the loop ends when IndexOf finds no further marker.
                    while (fromIndex > -1)
                    {
                        fromIndex = imgString.IndexOf(preString, loopCount);
                        if (fromIndex > 0)
                        {
                            // loopCount is reused as the index of the closing quote, which also
                            // becomes the start of the next search.
                            loopCount = imgString.IndexOf(endString, fromIndex + preString.Length);
                            if (loopCount > 0)
                            {
                                string img = imgString.Substring(fromIndex + preString.Length, loopCount - fromIndex - preString.Length);
                                // Empty values such as "bimg":"" are skipped, so no blank image is
                                // added.
                                if (!string.IsNullOrEmpty(img))
                                {
                                    HouseImage image = new HouseImage();
                                    image.Image = img;
                                    data.AddPictureByHouseImage(image);
                                }
                            }
                        }
                    }

                }
            }



            #endregion
        }
    }
}
