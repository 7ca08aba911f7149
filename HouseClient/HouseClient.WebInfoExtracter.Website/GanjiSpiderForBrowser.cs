/*
 * Turns the HTML of a property-listing page into this object's fields: title, description, price,
 * area, location, contact and pictures. SetData is the single entry point; both browser overrides
 * hand it the page text. SetData parses the text into an HtmlDocument and reads the breadcrumb
 * links to decide the page kind. It then dispatches to one extractor: the rent or sell pipelines,
 * which walk the DOM and feed each list item to GetBasicInfo, or the static
 * GetStoreData/GetOfficData, which slice the raw HTML between text markers. Whenever a phone
 * number is shown as an image, every path that calls base.GetPhone passes the shared static
 * _postHelper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using HouseClient;
using Openlab.Utils.Html;

namespace HouseClient.WebInfoExtracter.Website {
    public class GanjiSpiderForBrowser : HouseData {

        /// <summary>
        /// Parses a residential sale page into this instance. It presets the type, then reads in
        /// order: the title, the div blocks, the description, the basic-info list items, the
        /// picture box and finally the contact block. Later steps can overwrite earlier ones; for
        /// example, GetBasicInfo resets DataType to Rent if an item is labelled with rent.
        /// </summary>
        private void GetSellDataV2(HtmlDocument htmlDocument) {
            SubType = HouseDataSubType.ZhengZu;
            DataType = HouseDataType.Sell;

            HtmlElement eTitle = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                "h1", "title-name", ref eTitle)) {
                    Title = eTitle.Text;
                }

            //内容.
            List<HtmlElement> divs = htmlDocument.GetElementsByTagName("div");
            if (divs != null) {
                foreach (HtmlElement div in divs) {
                    // The first p with class "text" inside an exact "detail_box" div becomes
                    // Content. The break stops later paragraphs in the same div from replacing it.
                    if (CrawlHelper.EqualsString(div.CssClass, "detail_box")){
                        List<HtmlElement> ps = div.GetElementsByTagName("p");
                        foreach (HtmlElement p in ps) {
                            if (CrawlHelper.EqualsString(p.CssClass, "text")) {
                                Content = GanjiSpiderCommon.ClearGanjiText(p.HTML);
                                break;
                            }
                        }
                    } else if (CrawlHelper.ContainsString(div.CssClass, "detail_mer")) {
                        GetPhone(div);
                    }
                    else if (CrawlHelper.ContainsString(div.CssClass, "summary-box")) {
                        // The first "summary-box" div fills an empty Content. Once Content is set,
                        // each further summary-box div is treated as a picture container instead.
                        if (string.IsNullOrEmpty(Content)) {
                            Content = GanjiSpiderCommon.ClearGanjiText(div.HTML);
                        }
                        else {
                            HouseImage image = PerDataExtracter.ParseHouseImageByImageHtmlElement(div);
                            AddPictureByHouseImage(image);
                        }
                    }
                }
            }

            HtmlElement eDes = htmlDocument.GetElementById("id_description");
            // When present, the description element overrides whatever Content the div scan
            // produced, because it runs afterwards.
            if (eDes != null) {
                Content = GanjiSpiderCommon.ClearGanjiText(eDes.Text);
            }

            //基本信息.
            List<HtmlElement> uls = htmlDocument.GetElementsByTagName("ul");
            if (uls != null) {
                foreach (HtmlElement ul in uls) {
                    // Two list layouts carry the key/value items: a class containing "detail-cont"
                    // or a class exactly equal to "basic-info-ul". Every li in them is handed to
                    // GetBasicInfo, which decides from the li's label which field it sets.
                    if (CrawlHelper.ContainsString(ul.CssClass, "detail-cont")
                        || CrawlHelper.EqualsString(ul.CssClass, "basic-info-ul")) {
                        List<HtmlElement> lis = ul.GetElementsByTagName("li");
                        if (lis != null) {
                            foreach (HtmlElement li in lis) {
                                GetBasicInfo(li);
                            }
                        }
                    }
                    else if (CrawlHelper.ContainsString(ul.CssClass, "detail_img")) {
                        GetHouseImages(ul);
                    }
                }
            }

            HtmlElement eImgs = null;
            // Pictures are also collected from the "cont-box pics" gallery, so a page that has
            // both a "detail_img" list and this gallery adds images from each.
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                "div", "cont-box pics", ref eImgs)) {
                    List<HtmlElement> imgs = eImgs.GetElementsByTagName("img");
                    foreach (HtmlElement eImg in imgs) {
                        HouseImage image = PerDataExtracter.ParseHouseImageByImageHtmlElement(eImg);
                        AddPictureByHouseImage(image);
                    }
                }

            // Contact details are read last, so they take precedence over any customer name that
            // GetPhone set during the div scan.
            GetSellDataOfCustomerData(htmlDocument);
        }

        /// <summary>
        /// Fills CustomerData for a sale page from one of two layouts. It tries the "contact-box
        /// line-top" block first; only when that block is absent does it fall back to the floating
        /// bottom button bar.
        /// </summary>
        private void GetSellDataOfCustomerData(HtmlDocument htmlDocument) {
            HtmlElement eInfo = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                "div", "contact-box line-top", ref eInfo)) {
                    HtmlElement eTel = null;
                    // The "tel" paragraph only gates the branch. The number is then taken from the
                    // first strong element anywhere inside the contact box.
                    if (OpenlabHtmlHelper.TryGetHtmlElement(eInfo, TryGetHEByTagEnum.LikeClass, "p", "tel", ref eTel)) {
                        List<HtmlElement> eStrongs = eInfo.GetElementsByTagName("strong");
                        if (eStrongs != null && eStrongs.Count > 0) {
                            string attValue = string.Empty;
                            // The strong element's HTML is lowercased before the src is cut out,
                            // so the image URL stored below is in lowercase.
                            string strongHtml = eStrongs[0].HTML.ToLower();
                            // If the strong element holds an image, the number is rendered as a
                            // picture. Its src is resolved against CurrentUrl, kept as
                            // CustomerTelImgUrl and passed to base.GetPhone with the shared post
                            // helper. Otherwise the element's plain text is the phone number.
                            if (CrawlHelper.TrySubString1(strongHtml, "src=\"", "\"", ref attValue)) {
                                attValue = HousePostBase.GetContextUrl(CurrentUrl, attValue);
                                this.CustomerData.CustomerTelImgUrl = attValue;
                                base.GetPhone("ganjiTel.cds", _postHelper, attValue, 0);
                            } else {
                                this.CustomerData.CustomerTel = eStrongs[0].Text;
                            }
                        }
                    }
                    string value = string.Empty;
                    // The contact name is the text between the full-width-colon label "联系人：" and
                    // the next tag.
                    if (CrawlHelper.TrySubString1(eInfo.HTML, "联系人：", "<", ref value)) {
                        this.CustomerData.Customer = value;
                    }
                } else {
                    if ((OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                        "div", "bot-floating-btn", ref eInfo))) {
                            string value = string.Empty;
                            // Two cuts extract the name. For example, `<span class="n">Name：`
                            // first yields ` class="n">Name`, and the text after ">" leaves
                            // "Name".
                            if (CrawlHelper.TrySubString1(eInfo.HTML, "<span", "：", ref value)) {
                                if (CrawlHelper.TrySubString1(value, ">", "", ref value)) {
                                    this.CustomerData.Customer = value;
                                }
                            }

                            // In the floating bar, any image src is taken as the phone image URL.
                            // Only when no src exists is the first b element's text used as the
                            // number.
                            if (CrawlHelper.TrySubString1(eInfo.HTML, "src=\"", "\"", ref value)) {
                                value = HousePostBase.GetContextUrl(CurrentUrl, value);
                                this.CustomerData.CustomerTelImgUrl = value;
                            } else {
                                List<HtmlElement> eStrongs = eInfo.GetElementsByTagName("b");
                                if (eStrongs != null && eStrongs.Count > 0) {
                                    this.CustomerData.CustomerTel = eStrongs[0].Text;
                                }
                            }
                        }
                }

        }

        /// <summary>
        /// Shared by every instance and created once in the static constructor. It uses UTF-8 and
        /// its own HttpClient, and it is the helper passed to base.GetPhone when a phone image is
        /// sent for recognition.
        /// </summary>
        static HousePostData _postHelper = null;

        static GanjiSpiderForBrowser() {
            _postHelper = new HousePostData(Encoding.UTF8, new HttpClient());
        }

        /// <summary>
        /// Ignores which override was called. SetData chooses rent, sale, office, store or
        /// warehouse handling from the page's own breadcrumbs, and its boolean result is discarded
        /// here.
        /// </summary>
        public override void GetRentData(System.Windows.Forms.WebBrowser browser) {
            if (SetData(browser.DocumentText)) {
            }
        }

        /// <summary>
        /// Same routing as GetRentData: the page content, not the method name, decides how the
        /// listing is parsed.
        /// </summary>
        public override void GetSellData(System.Windows.Forms.WebBrowser browser) {
            if (SetData(browser.DocumentText)) {
            }
        }

        /// <summary>
        /// Static extractor for warehouse, factory and land listings. It writes into the given data
        /// object, so SetData passes this. Most fields come from string slicing of the raw HTML
        /// inside the "basic-info" block, ending at the first "&lt;/ul&gt;". If that block is
        /// missing, sBasic stays empty and every lookup on it simply finds nothing.
        /// </summary>
        private static void GetStoreData(HtmlDocument htmlDocument, HouseData data) {
            string html = htmlDocument.HTML;
            string sTitle = null;
            if (CrawlHelper.TrySubString1(html, "\"title-name\"", "</h1>", ref sTitle)) {
                if (CrawlHelper.TrySubString1(sTitle, ">", "", ref sTitle)) {
                    data.Title = sTitle;
                }
            }

            string sBasic = string.Empty;
            CrawlHelper.TrySubString1(html, "\"basic-info\"", "</ul>", ref sBasic);
            string value = string.Empty;
            // The rent and sale labels are checked independently. If both are present the sale
            // check runs second, so DataType ends as Sell and the sale price is the one parsed
            // last.
            if (CrawlHelper.TrySubString1(sBasic, "租金：", "</li>", ref value)) {
                data.DataType = HouseDataType.Rent;
                PerDataExtracter.TryParsePrice(value, ref data);
            }

            if (CrawlHelper.TrySubString1(sBasic, "售价：", "</li>", ref value)) {
                data.DataType = HouseDataType.Sell;
                PerDataExtracter.TryParsePrice(value, ref data);
            }

            string s1 = string.Empty;
            if (CrawlHelper.TrySubString1(sBasic, "面积：", "</li>", ref s1)) {
                PerDataExtracter.TryParseBuildArea(s1, ref data);
            }


            string text = string.Empty;
            string sAddress = string.Empty;

            // The type label refines the Warehouse subtype that GetHouseType assigned. Factory
            // maps to IndustrialProperty, warehouse stays Warehouse, land maps to Land, and any
            // other text leaves SubType unchanged.
            if (CrawlHelper.TrySubString1(sBasic, "类型：", "</li>", ref text)) {
                text = CrawlHelper.ClearHTML(text);
                switch (text) {
                    case "厂房"://工业地产
                        data.SubType = HouseDataSubType.IndustrialProperty;
                        break;
                    case "仓库":
                        data.SubType = HouseDataSubType.Warehouse;
                        break;
                    case "土地":
                        data.SubType = HouseDataSubType.Land;
                        break;
                }
            }

            {
                string CommName = string.Empty;
                string region = string.Empty;
                // The region value runs from its label to the next "<span". After tags are removed
                // it is split on '-'. Here the first part becomes Wymc and the second becomes
                // CommName: "A-B" gives Wymc "A" and CommName "B".
                if (CrawlHelper.TrySubString1(sBasic, "区域：", "<span", ref text)) {
                    text = CrawlHelper.ClearHTML(text);
                    string[] arr = text.Split(new char[] { '-' });
                    if (arr.Length > 0) {
                        region = arr[0];
                        data.Wymc = arr[0];
                    }
                    if (arr.Length > 1) {
                        CommName = arr[1];
                        data.CommName = arr[1];
                    }
                }

                if (CrawlHelper.TrySubString1(sBasic, "地址：", "</li>", ref text)) {
                    sAddress = CrawlHelper.ClearHTML(text);
                    data.Address = sAddress;
                }
            }


            {
                string value1 = string.Empty;
                string value2 = string.Empty;
                if (CrawlHelper.TrySubString1(html, "在线联系：", "</i>", ref value1)) {
                    data.CustomerData.Customer = CrawlHelper.ClearHTML(value1);
                }
                if (CrawlHelper.TrySubString1(html, "联系方式：", "</em>", ref value2)) {
                    // When the contact-method value contains an img tag, the image src is made
                    // absolute against CurrentUrl and stored in CustomerTel itself. Otherwise the
                    // text after the first ">" is used with its spaces removed.
                    if (value2.Contains("img")) {
                        if (CrawlHelper.TrySubString1(value2, "src=\"", "\"", ref value2)) {
                            data.CustomerData.CustomerTel = ToolSet.GetAbsoluteUrl(value2, data.CurrentUrl);
                        }
                    } else {
                        if (CrawlHelper.TrySubString3(value2, ">", "", ref value2)) {
                            data.CustomerData.CustomerTel = CrawlHelper.ClearStrings(value2, new string[] { " " });
                        }
                    }
                }
            }

            HtmlElement eContent = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                "div", "summary-cont", ref eContent)) {
                // Description and gallery images are found through the DOM rather than string
                // slicing, using the same class names as the office extractor.
                data.Content = GanjiSpiderCommon.ClearGanjiText(eContent.HTML);
            }

            HtmlElement eImages = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                "div", "cont-box pics", ref eImages)) {
                    List<HtmlElement> imgEles = eImages.GetElementsByTagName("img");
                    foreach (HtmlElement eImg in imgEles) {
                        HouseImage image = PerDataExtracter.ParseHouseImageByImageHtmlElement(eImg);
                        data.AddPictureByHouseImage(image);
                    }
                }
        }

        /// <summary>
        /// Static extractor used for both office and shop listings; SetData calls it for each. Like
        /// GetStoreData, it slices the "basic-info" block of the raw HTML and writes into the
        /// passed data object, but several labels are matched by their trailing characters only.
        /// </summary>
        private static void GetOfficData(HtmlDocument htmlDocument, HouseData data) {
            string html = htmlDocument.HTML;
            string basicInfo = string.Empty;
            CrawlHelper.TrySubString1(html, "\"basic-info\"", "</ul>", ref basicInfo);

            string sTitle = null;
            if (CrawlHelper.TrySubString1(html, "\"title-name\"", "</h1>", ref sTitle)) {
                if (CrawlHelper.TrySubString1(sTitle, ">", "", ref sTitle)) {
                    data.Title = sTitle;
                }
            }

            string value = string.Empty;
            // "格：" matches the end of a price label. The value runs to the first "</b>", so a text
            // such as "3110元起/月(月租价)" is what TryParsePrice receives.
            if (CrawlHelper.TrySubString1(basicInfo, "格：", "</b>", ref value)) {
                //如<b>3110元起/月(月租价)</b>
                data.DataType = HouseDataType.Rent;
                PerDataExtracter.TryParsePrice(value, ref data);
            }

            if (CrawlHelper.TrySubString1(basicInfo, "售价：", "</li>", ref value)) {
                //如<b>3000万(条件可谈)</b>
                data.DataType = HouseDataType.Sell;
                PerDataExtracter.TryParsePrice(value, ref data);
            }

            string s1 = string.Empty;
            if (CrawlHelper.TrySubString1(basicInfo, "面积：", "</li>", ref s1)) {
                //如<b>98平米</b> 
                if (CrawlHelper.ContainsString(s1, "（")) {
                    CrawlHelper.TrySubString1(s1, "", "（", ref s1);
                }
                PerDataExtracter.TryParseBuildArea(s1, ref data);
            }

            string sFloor = string.Empty;
            if (CrawlHelper.TrySubString1(basicInfo, "概况：", "</li>", ref sFloor)) {
                sFloor = CrawlHelper.ClearHTML(sFloor);
                // The overview value is split on '-'. Part 0 is stored as the fitment text, and
                // part 1, such as "整层 13/28层", is handed to the floor parser.
                string[] arr = sFloor.Split(new char[] { '-' });
                if (arr.Length > 0) {
                    data.FitmentType = arr[0];
                }

                if (arr.Length > 1) {
                    //如 整层 13/28层 已有价位
                    PerDataExtracter.TryParseHouseFloor(arr[1], ref data);
                }
            }

            string name = string.Empty;
            string region = string.Empty;
            string CommName = string.Empty;
            string sAddress = string.Empty;

            if (CrawlHelper.TrySubString1(basicInfo, "名称：", "</li>", ref name)) {
                data.AreaName = CrawlHelper.ClearHTML(name);
            }

            // Unlike GetStoreData, this region split skips part 0. Any text from "(" onwards is
            // dropped first, so "X-Y-Z(…)" yields Wymc "Y" and CommName "Z". With only "X-Y",
            // CommName is not set.
            if (CrawlHelper.TrySubString1(basicInfo, "域：", "</li>", ref name)) {
                name = CrawlHelper.ClearHTML(name);
                if (name.Contains("(")) {
                    CrawlHelper.TrySubString1(name, "", "(", ref name);
                }
                string[] arr = name.Split(new char[] { '-' });
                if (arr.Length > 1) {
                    region = arr[1];
                    data.Wymc = arr[1];
                }
                if (arr.Length > 2) {
                    CommName = arr[2];
                    data.CommName = arr[2];
                }
            }

            {
                string text = string.Empty;
                if (CrawlHelper.TrySubString1(basicInfo, "址：", "</li>", ref text)) {
                    sAddress = CrawlHelper.ClearHTML(text);
                    data.Address = sAddress;
                }
            }



            string sContact = null;
            // The contact section runs from the "basic-info-contact" marker to the next "col-cont"
            // marker. The name and number labels are searched only inside that slice.
            if (CrawlHelper.TrySubString1(html, "\"basic-info-contact\"", "\"col-cont\"", ref sContact)) {
                string sSub = null;
                if (CrawlHelper.TrySubString1(sContact, "系：", "</i>", ref sSub)) {
                    data.CustomerData.Customer = CrawlHelper.ClearHTML(sSub);
                }
                if (CrawlHelper.TrySubString1(sContact, "式：", "</em>", ref sSub)) {
                    // An image-based number is stored as an absolute image URL in CustomerTel. A
                    // text number has its HTML and spaces removed.
                    if (sSub.Contains("img")) {
                        if (CrawlHelper.TrySubString1(sSub, "src=\"", "\"", ref sSub)) {
                            data.CustomerData.CustomerTel = ToolSet.GetAbsoluteUrl(sSub, data.CurrentUrl);
                        }
                    } else {
                        data.CustomerData.CustomerTel = CrawlHelper.ClearHtmlAndStrings(sSub, new string[] { " " });
                    }
                }
            }

            string sOffice = null;
            if (CrawlHelper.TrySubString1(html, "写字楼配置：", "</dl>", ref sOffice)) {
                // The HTML is lowercased, then each "</em>" becomes a comma before tags are
                // cleared, so "<em>A</em><em>B</em>" becomes "a,b,". Splitting on ',' then appends
                // "a", "b" and a trailing empty entry to HouseHave.
                sOffice = sOffice.ToLower().Replace("</em>", ",");
                sOffice = CrawlHelper.ClearHTML(sOffice);
                data.RentData.HouseHave.AddRange(sOffice.Split(new char[] { ',' }));
            }

            HtmlElement eContent = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                "div", "summary-cont", ref eContent)) {
                data.Content = GanjiSpiderCommon.ClearGanjiText(eContent.HTML);
            }

            HtmlElement eImages = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                "div", "cont-box pics", ref eImages)) {
                    List<HtmlElement> imgEles = eImages.GetElementsByTagName("img");
                    foreach (HtmlElement eImg in imgEles) {
                        HouseImage image = PerDataExtracter.ParseHouseImageByImageHtmlElement(eImg);
                        data.AddPictureByHouseImage(image);
                    }
                }
        }


        /// <summary>
        /// Parses a residential rental page, whole or shared, into this instance. rentType is
        /// stored on RentData before GetBasicInfo runs, because the room-type item reads
        /// RentData.RentType to decide how to split its value.
        /// </summary>
        private void GetRentDataV2(HtmlDocument htmlDocument, RentType rentType) {
            SubType = HouseDataSubType.ZhengZu;
            DataType = HouseDataType.Rent;
            this.RentData.RentType = rentType;

            //分租的题目信息在最上块位置.
            HtmlElement eTitle = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                "h1", "title-name", ref eTitle)) {
                Title = eTitle.Text;
            }

            //内容.
            List<HtmlElement> divs = htmlDocument.GetElementsByTagName("div");
            if (divs != null) {
                foreach (HtmlElement div in divs) {
                    string divClass = div.CssClass;
                    // Divs without a class are skipped. For the rest, order of checks matters: a
                    // class containing "detail_mer" is a contact block, "summary-box" is content
                    // or pictures, and any class merely containing "pics" is scanned for img
                    // elements.
                    if (!string.IsNullOrEmpty(divClass)) {
                        if (CrawlHelper.ContainsString(divClass, "detail_mer")) {
                            GetPhone(div);
                        } else if (CrawlHelper.ContainsString(divClass, "summary-box")) {
                            if (string.IsNullOrEmpty(Content)) {
                                Content = GanjiSpiderCommon.ClearGanjiText(div.HTML);
                            } else {
                                HouseImage image = PerDataExtracter.ParseHouseImageByImageHtmlElement(div);
                                AddPictureByHouseImage(image);
                            }
                        } else if (CrawlHelper.ContainsString(divClass, "pics")) {
                            List<HtmlElement> imgs = div.GetElementsByTagName("img");
                            foreach (HtmlElement img in imgs) {
                                HouseImage image = PerDataExtracter.ParseHouseImageByImageHtmlElement(img);
                                AddPictureByHouseImage(image);
                            }
                        }
                    }
                }
            }

            // When no h1 title was found, the first h2 on the page supplies the title, trimmed.
            if (string.IsNullOrEmpty(this.Title)) {
                //分租的题目信息在h2->text.
                List<HtmlElement> h2s = htmlDocument.GetElementsByTagName("h2");
                if (h2s.Count > 0) {
                    Title = h2s[0].Text.Trim();
                }
            }

            // The description element, if present, replaces any Content taken from summary boxes.
            // Otherwise every p with class "text" inside #content is used; there is no break, so
            // the last matching paragraph wins.
            HtmlElement eDes = htmlDocument.GetElementById("id_description");
            if (eDes != null) {
                Content = GanjiSpiderCommon.ClearGanjiText(eDes.Text);
            } else {
                HtmlElement eContent = htmlDocument.GetElementById("content");
                if (eContent != null) {
                    foreach (HtmlElement p in eContent.GetElementsByTagName("p")) {
                        if (CrawlHelper.EqualsString(p.CssClass, "text")) {
                            Content = GanjiSpiderCommon.ClearGanjiText(p.Text);
                        }
                    }
                }
            }

            //基本信息.
            List<HtmlElement> uls = htmlDocument.GetElementsByTagName("ul");
            if (uls != null) {
                foreach (HtmlElement ul in uls) {
                    // The accepted list classes here are exact matches: "d_i", "detail-cont" and
                    // "basic-info-ul". This differs from the sale path, which accepts any class
                    // containing "detail-cont".
                    if (CrawlHelper.EqualsString(ul.CssClass, "d_i")
                        || CrawlHelper.EqualsString(ul.CssClass, "detail-cont")
                        || CrawlHelper.EqualsString(ul.CssClass, "basic-info-ul")) {
                        List<HtmlElement> lis = ul.GetElementsByTagName("li");
                        if (lis != null) {
                            foreach (HtmlElement li in lis) {
                                GetBasicInfo(li);
                            }
                        }
                    } else if (CrawlHelper.ContainsString(ul.CssClass, "detail_img")) {
                        GetHouseImages(ul);
                    }
                }
            }

            string sRent2 = string.Empty;
            // Amenities are cut from the whole body HTML, after "房屋配置：" and up to "</dl>". The
            // em-to-comma conversion works as in GetOfficData and appends to HouseHave, keeping
            // whatever GetBasicInfo already put there.
            if (CrawlHelper.TrySubString1(htmlDocument.BodyElement.HTML, "房屋配置：", "</dl>", ref sRent2)) {
                sRent2 = sRent2.ToLower().Replace("</em>", ",");
                sRent2 = CrawlHelper.ClearHTML(sRent2);
                this.RentData.HouseHave.AddRange(sRent2.Split(new char[] { ',' }));
            }


            GetRentDataOfCustomerData(htmlDocument);
        }

        //可能包含img标签.
        private void GetRentDataOfCustomerData(HtmlDocument htmlDocument) {
            HtmlElement eInfo = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                "div", "contact", ref eInfo)) {
                string attValue = string.Empty;
                List<HtmlElement> eStrongs = eInfo.GetElementsByTagName("strong");
                if (eStrongs != null && eStrongs.Count > 0) {
                    string strongHtml = eStrongs[0].HTML.ToLower();
                    if (CrawlHelper.TrySubString1(strongHtml, "src=\"", "\"", ref attValue)) {
                        attValue = HousePostBase.GetContextUrl(CurrentUrl, attValue);
                        this.CustomerData.CustomerTelImgUrl = attValue;
                        base.GetPhone("ganjiTel.cds", _postHelper, attValue, 0);
                    } else {
                        this.CustomerData.CustomerTel = eStrongs[0].Text;
                    }
                }
                // attValue is reused here. If the contact-person label is missing, the call's
                // result is ignored and CustomerData.Customer is left untouched.
                if (CrawlHelper.TrySubString1(eInfo.HTML, "联系人：", "<", ref attValue)) {
                    this.CustomerData.Customer = attValue;
                }
            } 
            else if (OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                "div", "bot-floating-btn", ref eInfo)) {
                {
                    string value = string.Empty;
                    if (CrawlHelper.TrySubString1(eInfo.HTML, "<span", "：", ref value)) {
                        if (CrawlHelper.TrySubString1(value, ">", "", ref value)) {
                            this.CustomerData.Customer = value;
                        }
                    }

                    if (CrawlHelper.TrySubString1(eInfo.HTML, "src=\"", "\"", ref value)) {
                        value = HousePostBase.GetContextUrl(CurrentUrl, value);
                        this.CustomerData.CustomerTelImgUrl = value;
                    } else {
                        List<HtmlElement> eStrongs = eInfo.GetElementsByTagName("b");
                        if (eStrongs != null && eStrongs.Count > 0) {
                            this.CustomerData.CustomerTel = eStrongs[0].Text;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取出租类型.
        /// </summary>
        /// <param name="htmlDocument"></param>
        /// <param name="dataType"></param>
        /// <param name="subType"></param>
        /// <param name="rentType"></param>
        /// <returns></returns>
        private bool GetHouseType(HtmlDocument htmlDocument, out HouseDataType dataType, out HouseDataSubType subType, out RentType rentType) {
            // Classifies the page from its breadcrumb trail and returns whether any known category
            // was recognised. The out values start as whole-rent residential, so they stay at
            // those defaults when it returns false.
            bool hasValue = false;
            dataType = HouseDataType.Rent;
            subType = HouseDataSubType.ZhengZu;
            rentType = RentType.ZhengZu;

            int nType = 0;
            HtmlElement eItem = null;
            // Three breadcrumb layouts are tried in turn. nType records which layout matched (0, 2
            // or 3), and each later lookup runs only if the earlier ones failed.
            if (eItem == null) {
                OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                    "div", "detail-where", ref eItem);
            }
            if (eItem == null) {
                nType = 2;
                OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                    "div", "h-crumbs", ref eItem);
            }
            if (eItem == null) {
                nType = 3;
                OpenlabHtmlHelper.TryGetHtmlElement(htmlDocument, TryGetHEByTagEnum.LikeClass,
                    "div", "crumbs clearfix", ref eItem);
            }

            if (eItem != null) {
                List<HtmlElement> eTags = eItem.GetElementsByTagName("a");

                if (eTags != null && eTags.Count > 0) {
                    // Links are scanned from the last one backwards, and the loop breaks at the
                    // first link with non-empty text whether or not it matched. So only the
                    // deepest breadcrumb with text decides the type.
                    for (int i = eTags.Count - 1; i >= 0; i--) {
                        string cText = eTags[i].Text;
                        if (!string.IsNullOrEmpty(cText)) {
                            //相关链接 <span>
                            //所在位置 全城>南昌>经济技术开发区>综合开发区>「出租房」二手房
                            //出租房西湖商圈人行横道南昌市经济技术开发区-.-.<span></span>
                            if (CrawlHelper.ContainsString(cText, "合租房")) {
                                subType = HouseDataSubType.ZhengZu;
                                dataType = HouseDataType.Rent;
                                rentType = RentType.HeZu;
                                hasValue = true;
                            } else if (CrawlHelper.ContainsString(cText, "租房")) {
                                subType = HouseDataSubType.ZhengZu;
                                dataType = HouseDataType.Rent;
                                rentType = RentType.ZhengZu;
                                hasValue = true;
                            } else if (CrawlHelper.ContainsString(cText, "二手房")) {
                                if (nType == 2) {
                                    subType = HouseDataSubType.ZhengZu;
                                    dataType = HouseDataType.Sell;
                                    hasValue = true;
                                } else {
                                    subType = HouseDataSubType.ZhengZu;
                                    dataType = HouseDataType.Sell;
                                    hasValue = true;
                                }
                            } else if (CrawlHelper.ContainsString(cText, new string[] { "厂房", "仓库", "土地" })) {
                                subType = HouseDataSubType.Warehouse;
                                hasValue = true;
                            } else if (CrawlHelper.ContainsString(cText, "写字楼")) {
                                subType = HouseDataSubType.Office;
                                hasValue = true;
                            } else if (CrawlHelper.ContainsString(cText, "商铺")) {
                                subType = HouseDataSubType.Store;
                                hasValue = true;
                            }
                            break;
                        }
                    }
                }
            }
            return hasValue;
        }

        /// <summary>
        /// Splits an element's text into a label and a value. Normal and non-breaking spaces are
        /// removed first, HouseData.GetTitle supplies the label and GetInfo the value, and
        /// ideographic spaces are stripped from the label. It returns false, with both outputs
        /// empty, for null or empty input or when no label is found.
        /// </summary>
        private bool TryGetLabelAndText(string heText, out string label, out string text) {
            bool result = false;
            label = string.Empty;
            text = string.Empty;
            if (!string.IsNullOrEmpty(heText)) {
                string sHtml = heText.Replace(" ", "").Replace("\u00A0", "").Trim();
                string sTitle = HouseData.GetTitle(sHtml);
                if (!string.IsNullOrEmpty(sTitle)) {
                    label = sTitle.Replace("\u3000", "");
                    text = GetInfo(sHtml);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Adjusts the capture offsets from the image's shape. A landscape image wider than 320
        /// sets x to -162, and anything else taller than 150 sets y to -69. For example, 400×200
        /// changes x only, 200×300 changes y only, and 300×100 changes neither.
        /// </summary>
        public override void GetCapturePostion(Image portrait, ref int x, ref int y) {
            if (portrait.Width > portrait.Height && portrait.Width > 320) {
                x = -162;
            } else {
                if (portrait.Height > 150) {
                    y = -69;
                }
            }
        }


        /// <summary>
        /// Reads a contact block: the first span's text becomes the customer name. The first img
        /// whose src contains "/tel/" is taken as the phone image; it is resolved against
        /// CurrentUrl, stored, and sent to base.GetPhone. The break keeps later phone images from
        /// being processed.
        /// </summary>
        private void GetPhone(HtmlElement parentEle) {
            List<HtmlElement> names = parentEle.GetElementsByTagName("span");
            if (names.Count > 0) {
                CustomerData.Customer = names[0].Text;
            }
            List<HtmlElement> uls = parentEle.GetElementsByTagName("img");
            foreach (HtmlElement eUl in uls) {
                string value = eUl.GetAttributeString("src", string.Empty);
                if (!string.IsNullOrEmpty(value) && value.Contains("/tel/")) {
                    value = HousePostBase.GetContextUrl(CurrentUrl, value);
                    this.CustomerData.CustomerTelImgUrl = value;
                    base.GetPhone("ganjiTel.cds", _postHelper, value, 0);
                    break;
                }
            }
        }

        //详细信息.
        private void GetBasicInfo(HtmlElement eLi) {
            string title = GetTitle(eLi.Text);
            string info = GetInfo(eLi.Text);
            if (!string.IsNullOrEmpty(title)) {
                if (title.Contains("房型")) {
                    HouseType = new HouseType(info);
                }

                if (title.Contains("商圈")) {
                    CommName = info.Trim();
                } else if (title.Contains("区域")) {
                    // The region value is the tag-free text after the full-width colon, cut at "("
                    // when one is present. It is split on '-' with empty parts dropped. Three or
                    // more parts such as "A-B-C" give Wymc "B" and CommName "C"; two parts "A-B"
                    // give Wymc "A" and CommName "B".
                    string region = CrawlHelper.ClearHTML(eLi.Text);
                    if (CrawlHelper.ContainsString(region, "(")) {
                        CrawlHelper.TrySubString1(region, "：", "(", ref region);
                    } else {
                        CrawlHelper.TrySubString1(region, "：", "", ref region);
                    }
                    string[] arr = region.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                    if (arr.Length > 2) {
                        Wymc = arr[1];
                        CommName = arr[2];
                    } else {
                        if (arr.Length > 0) {
                            Wymc = arr[0];
                        }
                        if (arr.Length > 1) {
                            CommName = arr[1];
                        }
                    }
                } else if (title.Contains("楼盘名称")) {
                    AreaName = info.Trim();
                } else if (title.Contains("小区名称")) {
                    List<HtmlElement> eTags = eLi.GetElementsByTagName("a");
                    if (eTags.Count > 0) {
                        AreaName = eTags[0].Text.Trim();
                    } else {
                        AreaName = info.Trim();
                    }
                } else if (title.Contains("小区地址")) {
                    List<HtmlElement> eTags = eLi.GetElementsByTagName("a");
                    // For the estate-address item the links are positional: the second link is
                    // taken as Wymc and the third, if any, as CommName.
                    if (eTags.Count > 1) {
                        Wymc = eTags[1].Text.Trim();
                        if (eTags.Count > 2) {
                            CommName = eTags[2].Text.Trim();
                        }
                    }
                } else if (title.Contains("经营行业")) {
                    // The industry value is stored only when SubType is already Store, so it
                    // depends on an earlier shop-type item or on the breadcrumb classification.
                    if (SubType == HouseDataSubType.Store) {
                        this.ShopData.ShopType = info;
                    }
                } else if (title.Contains("商铺类型")) {
                    this.ShopData.Type = info;
                    SubType = HouseDataSubType.Store;
                } else if (title.Contains("写字楼名称")) {
                    AreaName = info;
                    SubType = HouseDataSubType.Office;
                } else if (title.Contains("写字楼类型")) {
                    this.OfficeData.Type = info;
                } else if (title.Contains("地址")) {
                    string text = string.Empty;
                    if (CrawlHelper.TrySubString1(eLi.Text, "(", ")", ref text)) {
                        Address = text;
                    }
                    // The final Address is the item's value with the "查看地图" link text removed and
                    // trimmed.
                    Address = info.Replace("查看地图", string.Empty).Trim();
                } else if (title.Contains("类型")) {
                    if (info.Contains("厂房")) {
                        SubType = HouseDataSubType.IndustrialProperty;
                    } else if (info.Contains("车库")) {
                        SubType = HouseDataSubType.Garage;
                    } else if (info.Contains("土地")) {
                        SubType = HouseDataSubType.Land;
                    } else if (info.Contains("仓库")) {
                        SubType = HouseDataSubType.Warehouse;
                    }
                }

                //售价.
                if (title.Contains("售价")) {
                    Price = GetPrice(info);
                    DataType = HouseDataType.Sell;
                }

                if (title.Contains("房龄")) {
                    // Age is server year minus the year GetHouseYear reads from the value. For
                    // example, if it returns 2010 and the server year is 2020, HouseAge is 10.
                    HouseAge = PerHouseGlobal.SrvDateTime.Year - GetHouseYear(info);
                }

                if (title.Contains("面积")) {
                    BuildArea = GetAreaSize(info);
                }

                //装修.
                if (title.Contains("装修")) {
                    FitmentType = info;
                }

                //价格.
                if (title.Contains("租金")) {
                    Price = GetPrice(info);

                    string text = string.Empty;
                    // The parenthesised part of a rent item, such as "押一付三" in "1500元/月(押一付三)", is
                    // parsed into RentData.Payment.
                    if (CrawlHelper.TrySubString1(eLi.Text, "(", ")", ref text)) {
                        this.RentData.Payment = HousePayment.Parse(text);
                    }
                    DataType = HouseDataType.Rent;
                }

                //租房类型包含--房型.
                if (title.Contains("房型")) {
                    // Room-type values are split on '-'. For whole rent, part 1 is parsed as the
                    // layout. For shared rent, part 1 is the room and part 2, if present, is the
                    // restriction, as in the comments' "写字楼_主卧_附加" pattern. A value without '-' is
                    // parsed whole as the layout.
                    string[] arr = info.Split(new char[] { '-' });
                    if (arr.Length > 1) {
                        //合租:写字楼_主卧_附加.
                        //整租:4室2厅_3卧_3室之间.
                        if (RentData.RentType == RentType.ZhengZu) {
                            HouseType = new HouseType(arr[1].Trim());
                        } else {
                            RentData.Room = arr[1].Trim();
                            if (arr.Length > 2) {
                                RentData.Restrict = arr[2].Trim();
                            }
                        }
                    } else {
                        HouseType = new HouseType(info);
                    }
                }

                //其它.
                if (title == "小区名称" || title == "小区") {
                    //<a href="http://zz.ganji.com/xiaoqu/209837/" target="_blank">红星科技城二期</a>
                    List<HtmlElement> eTags = eLi.GetElementsByTagName("a");
                    if (eTags.Count > 0) {
                        AreaName = eTags[0].Text.Trim();
                    } else {
                        AreaName = info.Trim();
                    }
                }

                if (title.Contains("户型")) {
                    // For a unit-type value carrying a square-metre sign, the text after the last
                    // '-' is parsed as the area. For "3室2厅-89㎡" that is "89㎡". The whole value is
                    // still parsed as HouseType afterwards.
                    if (info.Contains("㎡")) {
                        string size = null;
                        int idxSub = info.LastIndexOf('-');
                        if (idxSub > 0) {
                            size = info.Substring(idxSub + 1);
                            BuildArea = GetAreaSize(size);
                        }
                    }
                    HouseType = new HouseType(info);
                }

                if (title.Contains("楼层")) {
                    HouseFloor = HouseFloor.Create1(info);
                }

                if (title.Contains("朝向")) {
                    //如东南,南北1—2年 
                    HouseOri = info;
                }

                //房屋配置.
                if (title.Contains("配置") || title.Contains("配套设施")) {
                    //如 总台高空,单机柜口离,红外砼器,
                    if (info.Contains(",")) {
                        RentData.HouseHave = CrawlHelper.ConvertToStringList(info, ',');
                    } else {
                        RentData.HouseHave = CrawlHelper.ConvertToStringList(info, ' ');
                    }
                }

                if (title.Contains("房屋概况")) {
                    // The overview value is split on '-'. Part 0 is the fitment and part 1 the
                    // orientation, with parentheses and "朝向" removed; part 3, once "年房龄" is
                    // dropped, goes to GetHouseAge. For "精装修-(南北朝向)-X-5年房龄" this gives "精装修", "南北"
                    // and "5".
                    string[] t3 = info.Split(new char[] { '-' });
                    if (t3.Length > 1) {
                        FitmentType = t3[0].Trim();
                        HouseOri = CrawlHelper.ClearStrings(t3[1].Trim(), new string[] { "(", ")", "朝向" });

                        if (t3.Length > 3) {
                            string v2 = CrawlHelper.ClearStrings(t3[3], new string[] { "年房龄" });
                            HouseAge = PerDataExtracter.GetHouseAge(v2);
                        }
                    }
                }
            }
        }

        //相片.
        private void GetHouseImages(HtmlElement ul) {
            // Every li in the image list is passed to the image parser and added through
            // AddPictureByHouseImage.
            List<HtmlElement> lis = ul.GetElementsByTagName("li");
            foreach (HtmlElement li in lis) {
                HouseImage image = PerDataExtracter.ParseHouseImageByImageHtmlElement(li);
                AddPictureByHouseImage(image);
            }
        }

        /// <summary>
        /// Parses raw page HTML and fills this instance. It returns true only when the page is
        /// classified as a residential rent or sale. Warehouse, office and store pages are still
        /// parsed into this object, but result stays false for them. An unrecognised page changes
        /// nothing and returns false.
        /// </summary>
        public bool SetData(string html) {
            bool result = false;
            HouseDataType houseDataType = HouseDataType.Rent;
            HouseDataSubType houseSubType = HouseDataSubType.ZhengZu;
            RentType rentType = RentType.ZhengZu;

            HtmlDocument htmlDocument = HtmlDocument.Create(html);
            if (GetHouseType(htmlDocument, out houseDataType, out houseSubType, out rentType)) {
                // The detected types are stored before dispatch. Extractors such as GetBasicInfo
                // read SubType and RentData.RentType while parsing.
                this.SubType = houseSubType;
                this.DataType = houseDataType;
                this.RentData.RentType = rentType;

                if (houseSubType == HouseDataSubType.ZhengZu) {
                    if (houseDataType == HouseDataType.Rent) {
                        result = true;
                        GetRentDataV2(htmlDocument, rentType);
                    } else if (houseDataType == HouseDataType.Sell) {
                        result = true;
                        GetSellDataV2(htmlDocument);
                    }
                } else if (houseSubType == HouseDataSubType.Warehouse) {
                    GetStoreData(htmlDocument, this);
                } else if (houseSubType == HouseDataSubType.Office) {
                    GetOfficData(htmlDocument, this);
                } else if (houseSubType == HouseDataSubType.Store) {
                    // Shop pages are parsed with the office extractor, since both are read through
                    // the same basic-info labels.
                    GetOfficData(htmlDocument, this);
                }
            }

            return result;
        }
    }
}
