/*
 * Fills a shared listing record from the HTML of one office-for-sale detail page. The constructor
 * removes two malformed style tags, parses the page and marks the record as an office building for
 * sale. SetData must then be called to copy the page's fields into the record. Pages that contain
 * a dl with class price go through SetData1, and all others through SetData2, each reading a
 * different page layout. Both walk labelled dt/dd rows, split each row into a label and a value,
 * switch on the label and write the values straight into the record passed to the constructor.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Web;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using HouseClient;
using Openlab.Utils;
using Openlab.Utils.Collections;
using Openlab.Utils.Html;

namespace HouseClient.WebInfoExtracter.Website
{
	/// <summary>
	/// SouFun办公室出售
	/// </summary>
	public class SouFunOfficeSellBrowser
    {
        /// <summary>
        /// Record supplied by the caller; every extracted value is written into it rather than
        /// returned.
        /// </summary>
        SouFunSpiderForBrowser _houseData;
        /// <summary>
        /// Parsed page, built once in the constructor and read by both layout parsers.
        /// </summary>
        Openlab.Utils.Html.HtmlDocument _htmlDocument;

        public SouFunOfficeSellBrowser(SouFunSpiderForBrowser houseData, string html)
        {

            _houseData = houseData;

            // Only these two exact tag strings are removed before parsing; all other markup is
            // left as it is.
            html = CrawlHelper.ClearStrings(html, new string[] { "</style=\"margin:>", "<style=\"MARGIN: 0px 0px 0px 6px\">" });

            _htmlDocument = Openlab.Utils.Html.HtmlDocument.Create(html);

            //部分情况\n</style="margin:>

            _houseData.SubType = HouseDataSubType.OfficeBuilding;
            _houseData.DataType = HouseDataType.Sell;
        }

        /// <summary>
        /// The layout is chosen by one probe: a dl with class price means the first layout. The
        /// probed element serves only as the test, and SetData1 looks it up again.
        /// </summary>
        public void SetData()
        {
            HtmlElement tempIE1 = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "dl", "price", out tempIE1))
            {
                SetData1();

            }
            else
            {
                SetData2();
            }
        }

        private void SetData1()
        {
            //base
            HtmlElement tempIE1 = null;
            // Title is the first h1 under the div with class 'title flc'. If either element is
            // missing, Title keeps its earlier value.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "div", "title flc", out tempIE1))
            {
                HtmlElement tempIE2 = null;
                if (OpenlabHtmlHelper.TryGetTopHtmlElement(tempIE1, "h1", out tempIE2))
                {
                    _houseData.Title = tempIE2.Text.Trim();
                }   

            }
            HtmlElement tempIE3 = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "div", "beizhu", out tempIE3))
            {
                // Content keeps the remark div's raw HTML, markup included, not just its text.
                _houseData.Content = tempIE3.HTML;
            }
            
            //price
            HtmlElement tempIE4 = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "dl", "price", out tempIE4))
            {
                List<HtmlElement> dds = tempIE4.GetElementsByTagName("dd");
                foreach (HtmlElement priceDd in dds)
                {
                    HtmlElement dd = priceDd;
                    // Each dd's text is split into a label and a value. Full-width and ASCII
                    // spaces are removed from the label so it matches the case strings below, and
                    // rows with no label are skipped.
                    string title = HouseData.GetTitle(dd.Text);
                    string info = HouseData.GetInfo(dd.Text);
                    title = CrawlHelper.ClearStrings(title, new string[] { "　", " " });
                    if (string.IsNullOrEmpty(title))
                        continue;
                    switch (title)
                    {
                        case "总价":
                            // Total price: every span whose class contains 'red' is parsed into
                            // Price, so the last such span wins, and a failed parse sets Price to
                            // 0. If Price ends below 1, for example when the span holds a word
                            // instead of a number, GetPrice parses the row's value instead.
                            foreach (HtmlElement htmltag in dd.GetElementsByTagName("span"))
                            {
                                string classstr = htmltag.GetAttributeString("class", "");
                                if (string.IsNullOrEmpty(classstr))
                                    continue;
                                if (classstr.IndexOf("red") > -1)
                                {
                                    float.TryParse(htmltag.Text, out _houseData.Price);
                                }
                            }
                            if (_houseData.Price < 1)
                            {
                                _houseData.Price = _houseData.GetPrice(info);
                            }
                            break;                  
                        case "建筑面积":
                            // Built area prefers the first span's number. The break inside the if
                            // skips the fallback, so the row's value is parsed only when the row
                            // has no span.
                            if (dd.GetElementsByTagName("span").Count > 0)
                            {
                                float.TryParse(dd.GetElementsByTagName("span")[0].Text, out _houseData.BuildArea);
                                break;
                            }
                            _houseData.BuildArea = _houseData.GetAreaSize(info);
                            break;
                        default:
                            break;
                    }
                }
            }
            //house
            HtmlElement tempIE5 = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "dl", "house", out tempIE5))
            {
                // dt rows are queued before dd rows. If both carry the same label, the dd value is
                // written last and wins.
                List<HtmlElement> tempdds = new List<HtmlElement>();

                List<HtmlElement> tempdts = tempIE5.GetElementsByTagName("dt");
                List<HtmlElement> tempdds2 = tempIE5.GetElementsByTagName("dd");

                if (tempdts != null)
                {
                    foreach (HtmlElement tempIE6 in tempdts)
                    {
                        HtmlElement dd = tempIE6;
                        tempdds.Add(dd);
                    }
                }
                if (tempdds2 != null)
                {
                    foreach (HtmlElement tempIE7 in tempdds2)
                    {
                        HtmlElement dd = tempIE7;
                        tempdds.Add(dd);
                    }
                }

                foreach (HtmlElement tempIE8 in tempdds)
                {

                    HtmlElement dd = tempIE8;
                    string title = HouseData.GetTitle(dd.Text);
                    string info = HouseData.GetInfo(dd.Text);
                    title = CrawlHelper.ClearStrings(title, new string[] { "　", " " });

                    if (string.IsNullOrEmpty(title))
                        continue;
                    switch (title)
                    {
                        case "写字楼名称":
                            // The office name value is read as 'X(Y Z)': X, before the first '(',
                            // goes to AreaName; Y, up to the first space, goes to Wymc; and the
                            // rest, up to the last ')', goes to CommName. With no '(' nothing is
                            // set, and with no space after it only AreaName is set.
                            string[] tempInfo = info.Split(new char[] { '(' }, 2);
                            if (tempInfo.Length == 2)
                            {
                                _houseData.AreaName = tempInfo[0].Trim();
                                string[] tempInfo2 = tempInfo[1].Trim().Split(new char[] { ' ' }, 2);
                                if (tempInfo2.Length == 2)
                                {
                                    _houseData.Wymc = tempInfo2[0].Trim();
                                    _houseData.CommName = tempInfo2[1].Substring(0, tempInfo2[1].LastIndexOf(')')).Trim();
                                }
                            }
                            break;
                        case "地址":
                            _houseData.Address = info;
                            break;
                        case "楼层":
                            // GetFloor takes the value of the trimmed row text and is called for
                            // its effect on the record; no return value is used.
                            _houseData.GetFloor(HouseData.GetInfo(dd.Text.Trim()));
                            break;
                        case "装修":
                            _houseData.FitmentType = info;
                            break;
                        case "建筑年代":
                            // The year is read from the whole row text, label included, not from
                            // the value alone.
                            _houseData.HouseAge = _houseData.GetHouseYear(dd.Text);
                            break;
                        case "配套设施":
                            string tempPeitao = HouseData.GetInfo(dd.Text);
                            // The no-data placeholder is skipped. Otherwise '/' and full-width
                            // commas become ',' and each piece is added, so 'a/b，c' adds three
                            // entries to the rent data's facility list.
                            if (tempPeitao != "暂无资料")
                            {
                                _houseData.RentData.HouseHave.AddRange(tempPeitao.Replace('/', ',').Replace('，', ',').Split(','));
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            //card
            HtmlElement tempIE9 = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "dl", "card", out tempIE9))
            {
                string tempcard = tempIE9.HTML;
                // Spaces of both widths are removed from the card HTML first. The contact name is
                // then taken as the text between the contact label with its full-width colon and
                // the next '<'.
                string tempcard2 = CrawlHelper.ClearStrings(tempcard, new string[] { "　", " " });
                string customer = string.Empty;
                if (CrawlHelper.TrySubString1(tempcard2, "联系人：", "<", out customer))
                {
                    _houseData.CustomerData.Customer = customer;
                }
            }

            //电话
            HtmlElement tempIE10 = null;
            // The phone comes from the value attribute of the input with id mobile, and is empty
            // if that attribute is absent.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameId, "input", "mobile", out tempIE10))
            {
                _houseData.CustomerData.CustomerTel = tempIE10.GetAttributeString("value", string.Empty);
            }
            //pic
            HtmlElement tempIE11 = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "dl", "xqpic", out tempIE11))
            {
                //-------------------------------------------ImageData
                foreach (HtmlElement tempIE12 in tempIE11.GetElementsByTagName("a"))
                {
                    // Every img inside every anchor of the xqpic list becomes one picture on the
                    // record.
                    List<HtmlElement> imgs = tempIE12.GetElementsByTagName("img");
                    if (imgs != null)
                    {
                        foreach (HtmlElement tempIE13 in imgs)
                        {
                            HtmlElement img = tempIE13;

                            HouseImage houseImage = HouseDataHelper.GetHouseImageByImageHE(img);
                            _houseData.AddPictureByHouseImage(houseImage);
                        }
                    }
                }
            }

            // When an element with id xqpic0 exists, images in every dd of the whole page are
            // added, not only those under that element.
            HtmlElement tempIE14 = _htmlDocument.GetElementById("xqpic0");
            if (tempIE14 != null)
            {
                foreach (HtmlElement tempIE15 in _htmlDocument.GetElementsByTagName("dd"))
                {
                    List<HtmlElement> imgs = tempIE15.GetElementsByTagName("img");
                    if (imgs != null)
                    {
                        foreach (HtmlElement img in imgs)
                        {
                            HouseImage houseImage = HouseDataHelper.GetHouseImageByImageHE(img);
                            _houseData.AddPictureByHouseImage(houseImage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Second layout: it uses the same label-switch approach as SetData1, but with different
        /// container classes. It also handles a wider set of labels, including house type, usable
        /// area, orientation and building category.
        /// </summary>
        private void SetData2()
        {
            HtmlElement tempIE1 = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "div", "title", out tempIE1))
            {
                HtmlElement tempIE2 = null;
                if (OpenlabHtmlHelper.TryGetTopHtmlElement(tempIE1, "h1", out tempIE2))
                {
                    _houseData.Title = tempIE2.Text.Trim();
                }

            }
            HtmlElement tempIE3 = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "div", "describe mt10", out tempIE3))
            {
                HtmlElement tempIE4 = null;

                // Content is the first div inside the description block, stored as raw HTML.
                if (OpenlabHtmlHelper.TryGetTopHtmlElement(tempIE3, "div", out tempIE4))
                {
                    _houseData.Content = tempIE4.HTML;
                }
            }

            HtmlElement tempIE5 = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "div", "base_info", out tempIE5))
            {
                List<HtmlElement> tempt = new List<HtmlElement>();
                List<HtmlElement> tempdts = tempIE5.GetElementsByTagName("dt");
                List<HtmlElement> tempdds = tempIE5.GetElementsByTagName("dd");
                if (tempdts != null)
                {
                    foreach (HtmlElement dtHe in tempdts)
                    {
                        HtmlElement dd = dtHe;
                        tempt.Add(dd);
                    }
                }
                if (tempdds != null)
                {
                    foreach (HtmlElement ddHe in tempdds)
                    {
                        HtmlElement dd = ddHe;
                        tempt.Add(dd);
                    }
                }


                foreach (HtmlElement dt in tempt)
                {
                    string title = HouseData.GetTitle(dt.Text);
                    string info = HouseData.GetInfo(dt.Text);
                    title = CrawlHelper.ClearStrings(title, new string[] { "　", " " });

                    if (string.IsNullOrEmpty(title))
                        continue;
                    switch (title)
                    {
                        case "总价":
                            foreach (HtmlElement htmltag in dt.GetElementsByTagName("span"))
                            {
                                string classstr = htmltag.GetAttributeString("class", "");
                                if (string.IsNullOrEmpty(classstr))
                                    continue;
                                if (classstr.IndexOf("red") > -1)
                                {
                                    float.TryParse(htmltag.Text, out _houseData.Price);
                                }
                            }
                            if (_houseData.Price < 1)
                            {
                                _houseData.Price = _houseData.GetPrice(info);
                            }
                            break;
                        case "户型":
                            _houseData.HouseType.ParseSouFun(HouseData.GetInfo(dt.Text.Trim()));
                            break;
                        case "建筑面积":
                            if (dt.GetElementsByTagName("span").Count > 0)
                            {
                                // Unlike SetData1, the span text here goes through GetAreaSize
                                // rather than a plain float parse.
                                _houseData.BuildArea = _houseData.GetAreaSize(dt.GetElementsByTagName("span")[0].Text);
                                break;
                            }
                            _houseData.BuildArea = _houseData.GetAreaSize(info);
                            break;

                        case "使用面积":
                            _houseData.UseArea = _houseData.GetAreaSize(info);
                            break;
                        case "年代":
                            _houseData.HouseAge = _houseData.GetHouseYear(dt.Text);
                            break;
                        case "朝向":
                            // The orientation value has the word for 'through-ventilated' removed,
                            // keeping just the direction.
                            _houseData.HouseOri = info.Replace("通透", "");
                            break;
                        case "楼层":
                            _houseData.GetFloor(HouseData.GetInfo(dt.Text.Trim()));
                            break;
                        case "装修":
                            _houseData.FitmentType = info;
                            break;
                        case "住宅类别":
                            _houseData.BuildType = info;
                            break;
                        case "楼盘名称":
                            // This uses the same 'X(Y Z)' split as the office-name row in
                            // SetData1, keyed here by the building-name label.
                            string[] tempInfo = info.Split(new char[] { '(' }, 2);
                            if (tempInfo.Length == 2)
                            {
                                _houseData.AreaName = tempInfo[0].Trim();
                                string[] tempInfo2 = tempInfo[1].Trim().Split(new char[] { ' ' }, 2);
                                if (tempInfo2.Length == 2)
                                {
                                    _houseData.Wymc = tempInfo2[0].Trim();
                                    _houseData.CommName = tempInfo2[1].Substring(0, tempInfo2[1].LastIndexOf(')')).Trim();
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            HtmlElement tempIE6 = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameId, "b", "agentname", out tempIE6))
            {
                // The contact name and phone are the texts of the b elements with ids agentname
                // and phone, with their ASCII-colon label prefixes cut off.
                _houseData.CustomerData.Customer = CrawlHelper.ClearStrings(tempIE6.Text, new string[] { "联系人:" });
            }
            HtmlElement tempIE7 = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameId, "b", "phone", out tempIE7))
            {
                _houseData.CustomerData.CustomerTel = CrawlHelper.ClearStrings(tempIE7.Text, new string[] { "手机:" });
            }
            //pic
            foreach (HtmlElement div in _htmlDocument.GetElementsByTagName("div"))
            {
                // Only divs whose class attribute is exactly 'img' count; a div with 'img' plus
                // another class is not matched.
                if (div.GetAttributeString("class", string.Empty) == "img")
                {
                    List<HtmlElement> tempimgs = div.GetElementsByTagName("img");
                    if (tempimgs != null)
                    {
                        foreach (HtmlElement tempIE9 in tempimgs)
                        {
                            HouseImage houseImage = HouseDataHelper.GetHouseImageByImageHE(tempIE9);
                            _houseData.AddPictureByHouseImage(houseImage);
                        }
                    }
                }
            }
        }
	}
}
