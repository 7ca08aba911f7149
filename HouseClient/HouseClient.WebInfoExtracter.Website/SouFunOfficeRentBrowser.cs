/*
 * Fills a caller-supplied SouFunSpiderForBrowser record with the details of an office-rent listing
 * scraped from one page of HTML. The constructor removes two style fragments from the raw text,
 * parses the rest into an HtmlDocument and marks the record as an office rent. SetData must then
 * be called to copy the fields across. It chooses between two page layouts by whether a dl with
 * class "price" exists. SetData1 reads the price and house lists, contact text and an image list;
 * SetData2 reads a base_info block, a phoner div and the img-class divs. Both write only into the
 * shared record, and any field whose markup is missing keeps its previous value.
 */
using System;
using System.Collections.Generic;
using HouseClient;
using Openlab.Utils.Html;
using HousePostCommon;

namespace HouseClient.WebInfoExtracter.Website
{
    public class SouFunOfficeRentBrowser
    {
        /// <summary>
        /// The record is owned by the caller: every extracted value is written into it rather than
        /// returned, so results are seen only through this shared object.
        /// </summary>
        SouFunSpiderForBrowser _houseData = null; //临时存储出租信息的数据类
        HtmlDocument _htmlDocument;   //房源详细信息源码文档

        public SouFunOfficeRentBrowser(SouFunSpiderForBrowser houseData, string html)
        {
            _houseData = houseData;
            // The two listed fragments are deleted from the raw text before parsing, so they never
            // reach the parsed document.
            html = CrawlHelper.ClearStrings(html, new string[] { "</style=\"margin:>", "<style=\"MARGIN: 0px 0px 0px 6px\">" });
            _htmlDocument = HtmlDocument.Create(html);

            // The type fields are set here rather than in SetData, so they hold even if SetData is
            // never called or finds nothing on the page.
            _houseData.SubType = HouseDataSubType.OfficeRent;
            _houseData.DataType = HouseDataType.Rent;
        }

        public void SetData()
        {
            HtmlElement dlhe = null;
            // The price list serves only as a layout marker here: dlhe is not used afterwards, and
            // SetData1 looks the same element up again itself.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.name_Class, "dl", "price", ref dlhe))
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

            #region title
            HtmlElement titlefl = null;
            // The title is the topmost h1 inside this div; if either lookup fails, Title is left
            // unchanged.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.name_Class, "div", "title flc", ref titlefl))
            {
                HtmlElement h1h = null;
                if (OpenlabHtmlHelper.TryGetTopHtmlElement(titlefl, "h1", ref h1h))
                {
                    _houseData.Title = h1h.Text.Trim();
                }
            }
            #endregion

            #region Content
            HtmlElement beizhu = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.name_Class, "div", "beizhu", ref beizhu))
            {
                // Content keeps the div's raw HTML, tags included, while SetData2 stores a cut-out
                // substring instead.
                _houseData.Content = beizhu.HTML;
            }
            #endregion

            #region price
            HtmlElement price = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.name_Class, "dl", "price", ref price))
            {
                // All dt elements are queued before all dd elements, so if two entries carry the
                // same label, the later one (a dd, if there is one) overwrites the value set by
                // the earlier one.
                List<HtmlElement> dthelist = new List<HtmlElement>();
                List<HtmlElement> dtlist = price.GetElementsByTagName("dt");
                List<HtmlElement> ddlist = price.GetElementsByTagName("dd");
                if (dtlist != null)
                {
                    foreach (HtmlElement idthe in dtlist)
                    {
                        HtmlElement dthe = idthe;
                        dthelist.Add(dthe);
                    }
                }
                if (ddlist != null)
                {
                    foreach (HtmlElement idthe in ddlist)
                    {
                        HtmlElement dthe = idthe;
                        dthelist.Add(dthe);
                    }
                }
                foreach (HtmlElement dthe in dthelist)
                {

                    //提取第一项信息
                    string potitle = HouseData.GetTitle(dthe.Text);
                    string poinfo = HouseData.GetInfo(dthe.Text);
                    // Full-width and ASCII spaces are stripped from the label, so a label written
                    // as "租 金" still matches the case "租金".
                    potitle = CrawlHelper.ClearStrings(potitle, new string[] { "　", " " });
                    // Entries with no label text carry nothing to match and are skipped.
                    if (string.IsNullOrEmpty(potitle))
                    {
                        continue;
                    }
                    // Only the rent and the rented area are read from the price list; every other
                    // label falls through to default.
                    switch (potitle)
                    {
                        case "租金":
                            _houseData.Price = _houseData.GetPrice(poinfo);
                            break;
                        case "出租面积":
                            _houseData.BuildArea = _houseData.GetAreaSize(poinfo);
                            break;
                        default:
                            break;
                    }
                }
            }
            #endregion

            #region house
            HtmlElement house = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.name_Class, "dl", "house", ref house))
            {
                // Same dt-then-dd queue as the price list, so later entries win here too.
                List<HtmlElement> dthelist = new List<HtmlElement>();
                List<HtmlElement> dtlist = house.GetElementsByTagName("dt");
                List<HtmlElement> ddlist = house.GetElementsByTagName("dd");
                if (dtlist != null)
                {
                    foreach (HtmlElement idthe in dtlist)
                    {
                        HtmlElement dthe = idthe;
                        dthelist.Add(dthe);
                    }
                }
                if (ddlist != null)
                {
                    foreach (HtmlElement idthe in ddlist)
                    {
                        HtmlElement dthe = idthe;
                        dthelist.Add(dthe);
                    }
                }
                foreach (HtmlElement dthe in dthelist)
                {
                    //提取第一项信息
                    string potitle = HouseData.GetTitle(dthe.Text);
                    string poinfo = HouseData.GetInfo(dthe.Text);
                    potitle = CrawlHelper.ClearStrings(potitle, new string[] { "　", " " });
                    if (string.IsNullOrEmpty(potitle))
                    {
                        continue;
                    }
                    switch (potitle)
                    {
                        case "写字楼名称":
                            // The value is split as "A (B C)", which gives AreaName "A", Wymc "B"
                            // and CommName "C". If there is no "(", nothing is set. If there is no
                            // space after it, only AreaName is set.
                            string[] comminfo = poinfo.Split(new char[] { '(' }, 2);
                            if (comminfo.Length == 2)
                            {
                                _houseData.AreaName = comminfo[0].Trim();
                                string[] comminfo2 = comminfo[1].Trim().Split(new char[] { ' ' }, 2);
                                if (comminfo2.Length == 2)
                                {
                                    _houseData.Wymc = comminfo2[0].Trim();
                                    // When no closing parenthesis is present, the whole trimmed
                                    // remainder becomes CommName.
                                    int closeIndex = comminfo2[1].LastIndexOf(')');
                                    _houseData.CommName = closeIndex >= 0 ? comminfo2[1].Substring(0, closeIndex).Trim() : comminfo2[1].Trim();
                                }

                            }
                            break;
                        case "地址":
                            _houseData.Address = poinfo;
                            break;
                        case "楼层":
                            // Unlike the other cases, the value from the trimmed text is handed to
                            // GetFloor, and nothing is assigned here.
                            _houseData.GetFloor(HouseData.GetInfo(dthe.Text.Trim()));
                            break;
                        case "装修":
                            _houseData.FitmentType = poinfo;
                            break;
                        default:
                            break;
                    }
                }

            }

            #endregion

            #region 联系人

            string PhoneChar = string.Empty;
            // The contact name is the raw page text between the label "联 系 人：" (with full-width
            // colon) and the next "<", with no tag stripping.
            if (CrawlHelper.TrySubString1(_htmlDocument.HTML, "联 系 人：", "<", ref PhoneChar))
            {
                _houseData.CustomerData.Customer = PhoneChar;

            }

            HtmlElement onetelhe = null;
            // The phone number comes from the value attribute of the matched input element; it
            // falls back to an empty string when that attribute is absent.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.name_All, "input", "mobile", ref onetelhe))
            {
                _houseData.CustomerData.CustomerTel = onetelhe.GetAttributeString("value", string.Empty);
            }

            #endregion

            #region piclist
            HtmlElement ispichtml = null;
            // Each img inside the xqpic list is turned into a HouseImage and added to the record
            // in document order.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.name_Class, "dl", "xqpic", ref ispichtml))
            {
                List<HtmlElement> tmphtmllist = ispichtml.GetElementsByTagName("img");
                foreach (HtmlElement tmphtml in tmphtmllist)
                {
                    HouseImage imgdata = HouseDataHelper.GetHouseImageByImageHE(tmphtml);
                    _houseData.AddPictureByHouseImage(imgdata);
                }
            }

            #endregion
        }

        private void SetData2()
        {

            #region title
            HtmlElement titlefl = null;
            // This layout is matched on class "title" rather than on "title flc" as in SetData1.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.name_Class, "div", "title", ref titlefl))
            {
                HtmlElement h1h = null;
                if (OpenlabHtmlHelper.TryGetTopHtmlElement(titlefl, "h1", ref h1h))
                {
                    _houseData.Title = h1h.Text.Trim();
                }
            }
            #endregion

            #region Content
            HtmlElement ishasdesc = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.name_Class, "div", "describe mt10", ref ishasdesc))
            {
                string conctml = string.Empty;
                // Content is the div's HTML between the first ">" and the "<h2>" marker. It is set
                // only when that cut succeeds.
                if (CrawlHelper.TrySubString1(ishasdesc.HTML, ">", "<h2>", ref conctml))
                {
                    _houseData.Content = conctml;
                }
            }
            #endregion

            #region TryGetBase_info
            HtmlElement base_info = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.name_Class, "div", "base_info", ref base_info))
            {
                // Same dt-then-dd queue as in SetData1, so a dd overwrites a dt that has the same
                // label.
                List<HtmlElement> dthelist = new List<HtmlElement>();
                List<HtmlElement> dtlist = base_info.GetElementsByTagName("dt");
                List<HtmlElement> ddlist = base_info.GetElementsByTagName("dd");
                if (dtlist != null)
                {
                    foreach (HtmlElement idthe in dtlist)
                    {
                        HtmlElement dthe = idthe;
                        dthelist.Add(dthe);
                    }
                }
                if (ddlist != null)
                {
                    foreach (HtmlElement idthe in ddlist)
                    {
                        HtmlElement dthe = idthe;
                        dthelist.Add(dthe);
                    }
                }
                foreach (HtmlElement p in dthelist)
                {
                    //提取第一项信息
                    string potitle = HouseData.GetTitle(p.Text);
                    string poinfo = HouseData.GetInfo(p.Text);
                    potitle = CrawlHelper.ClearStrings(potitle, new string[] { "　", " " });
                    if (string.IsNullOrEmpty(potitle))
                    {
                        continue;
                    }
                    switch (potitle)
                    {
                        case "租金":
                            _houseData.Price = _houseData.GetPrice(poinfo);
                            break;
                        case "建筑面积":
                            _houseData.BuildArea = _houseData.GetAreaSize(poinfo);
                            break;
                        case "户型":
                            // The layout text is parsed into the record's existing HouseType
                            // object rather than into a new one.
                            _houseData.HouseType.ParseSouFun(HouseData.GetInfo(p.Text.Trim()));
                            break;
                        case "装修":
                            _houseData.FitmentType = poinfo;
                            break;
                        case "所在楼层":
                            // Floor parsing writes into a scratch HouseData that is given the
                            // whole entry text, label included. Only HouseFloor is copied from it
                            // to the record.
                            HouseData hd = new HouseData();
                            PerDataExtracter.TryParseHouseFloor(p.Text, ref hd);
                            _houseData.HouseFloor = hd.HouseFloor;
                            break;
                        case "朝向":
                            // The word "通透" is dropped from the orientation, so "南北通透" is stored
                            // as "南北".
                            _houseData.HouseOri = poinfo.Replace("通透", "");
                            break;
                        case "建筑年代":
                            // The year parser is given the full entry text, label included, not
                            // just the value part.
                            _houseData.HouseAge = _houseData.GetHouseYear(p.Text);
                            break;
                        case "楼盘名称":
                            // Same "A (B C)" split as the office-name label in SetData1.
                            string[] comminfo = poinfo.Split(new char[] { '(' }, 2);
                            if (comminfo.Length == 2)
                            {
                                _houseData.AreaName = comminfo[0].Trim();
                                string[] comminfo2 = comminfo[1].Trim().Split(new char[] { ' ' }, 2);
                                if (comminfo2.Length == 2)
                                {
                                    _houseData.Wymc = comminfo2[0].Trim();
                                    int closeIndex = comminfo2[1].LastIndexOf(')');
                                    _houseData.CommName = closeIndex >= 0 ? comminfo2[1].Substring(0, closeIndex).Trim() : comminfo2[1].Trim();
                                }

                            }
                            break;
                        case "配置":
                        case "设施":
                            string co = HouseData.GetInfo(p.Text);
                            // The "暂无资料" placeholder adds nothing. Otherwise "空调/电话，网络" becomes
                            // "空调,电话,网络" and appends three items. Both labels append without
                            // removing duplicates.
                            if (co != "暂无资料")
                                _houseData.RentData.HouseHave.AddRange(co.Replace('/', ',').Replace('，', ',').Split(','));
                            break;
                        default:
                            break;
                    }


                }

            }
            #endregion

            #region contacter
            HtmlElement phoneDiv = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.name_Class, "div", "phoner", ref phoneDiv))
            {
                string tmp = string.Empty;
                // The contact name lies between "联系人:" and "</b>" inside the phoner div, with any
                // tags removed by ClearHTML.
                if (CrawlHelper.TrySubString1(phoneDiv.HTML, "联系人:", "</b>", ref tmp))
                {
                    _houseData.CustomerData.Customer = CrawlHelper.ClearHTML(tmp);
                }
                string phone = string.Empty;
                // The phone number lies between "手机:" and the next "</div>", with the tags
                // stripped the same way.
                if (CrawlHelper.TrySubString1(phoneDiv.HTML, "手机:", "</div>", ref phone))
                {
                    _houseData.CustomerData.CustomerTel = CrawlHelper.ClearHTML(phone);
                }
            }
            #endregion

            #region 房产大图
            // Every div in the document is scanned, and only those whose class attribute equals
            // "img" exactly supply images; a div with class "img big" would not match.
            foreach (HtmlElement div in _htmlDocument.GetElementsByTagName("div"))
            {
                if (div.GetAttributeString("class", string.Empty) == "img")
                {
                    foreach (HtmlElement img in div.GetElementsByTagName("img"))
                    {
                        HouseImage imgdata = HouseDataHelper.GetHouseImageByImageHE(img);
                        _houseData.AddPictureByHouseImage(imgdata);
                    }
                }
            }
            #endregion
        }

    }

}
