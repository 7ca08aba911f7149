/*
 * Fills a TC58SpiderForBrowser from a rental detail page. The static SetHouseData is the entry
 * point. It wraps the parsed page, the rent type and the target object in a short-lived instance
 * and runs SetRentData. SetRentData forces the target to a normal rental, extracts the listing
 * fields with either the whole-rent or the shared-rent parser, then reads the contact details,
 * then the pictures. Both parsers read the same title, description and labelled list items, and
 * differ only in how the layout and room rows are split. Every result is written straight onto the
 * target object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Openlab.Utils;
using Openlab.Utils.Html;
using Openlab.Utils.Http;

namespace HouseClient.WebInfoExtracter.Website
{
    public class TC58HouseForRentTemplate2
    {
        /// <summary>
        /// Target that receives every extracted value; its TryGetLabelAndText and GetPhone are also
        /// used during parsing.
        /// </summary>
        private TC58SpiderForBrowser _houseData;
        HtmlDocument _htmlDocument;
        /// <summary>
        /// Chooses the whole-rent or shared-rent parser and is copied into RentData.RentType.
        /// </summary>
        RentType _rentType;

        /// <summary>
        /// Private, so instances exist only inside SetHouseData, one per page.
        /// </summary>
        private TC58HouseForRentTemplate2(HtmlDocument htmlDocument, RentType rentType, TC58SpiderForBrowser houseData)
        {
            _htmlDocument = htmlDocument;
            _rentType = rentType;
            _houseData = houseData;
        }

        /// <summary>
        /// The type fields are set before any parsing. Even a page where no element is found is
        /// therefore recorded as a normal rental of the given rent type.
        /// </summary>
        private void SetRentData()
        {
            //重设一些信息
            _houseData.SubType = HouseDataSubType.NormalHouse;
            _houseData.DataType = HouseDataType.RentHouse;
            _houseData.RentData.RentType = _rentType;
            // Any rent type other than WholeRent takes the shared-rent parser.
            if (_rentType == RentType.WholeRent)
            {
                SetRentDataOfAll();
            }
            else
            {
                SetRentDataOfSeparate();
            }
            SetRentDataOfCustomerData();
            SetImage();
        }

        #region 整租
        /// <summary>
        /// Whole-rent layout: the '户型' row carries layout and area, and the '类型' row carries
        /// building type, fitment, orientation and floor.
        /// </summary>
        private void SetRentDataOfAll()
        {
            #region 标题
            {
                HtmlElement ePart = null;
                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameAndCssClassName, "div", "w headline", out ePart))
                {
                    string s = string.Empty;
                    // The title is the text between '<h1>' and '</h1>' in the headline div, so any
                    // markup inside the h1 is kept.
                    CrawlHelper.TrySubString1(ePart.HTML, "<h1>", "</h1>", out s);
                    _houseData.Title = s;
                }
            }
            #endregion

            #region 传入其他信息
            {
                HtmlElement ePart = null;
                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameAndCssClassName, "div", "maincon", out ePart))
                {
                    _houseData.Content = ePart.HTML;
                    // The description is stored as HTML after ClearContent removes the site's
                    // fixed contact sentence.
                    _houseData.Content = TC58SpiderCommon.ClearContent(_houseData.Content);
                }
                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameAndCssClassName, "div", "infotxt", out ePart))
                {
                    List<HtmlElement> lis = ePart.GetElementsByTagName("li");
                    if (lis != null)
                    {
                        foreach (HtmlElement li in lis)
                        {
                            string name = string.Empty;
                            string text = string.Empty;
                            // TryGetLabelAndText splits each list item into a label and its value,
                            // and items it rejects are skipped. Labels are then matched with
                            // Contains in a fixed order, and the first match wins.
                            if (!_houseData.TryGetLabelAndText(li.Text, out name, out text)) continue;
                            if (name.Contains("租金"))
                            {
                                #region 价格
                                List<HtmlElement> es = li.GetElementsByTagName("span");
                                // The price is taken from the first span, but only when the row
                                // has at least two spans. For example, spans '2500' and '元/月' give
                                // 2500. If the first span is not a number, float.TryParse yields 0
                                // and Price is set to 0.
                                if (es.Count > 1)
                                {
                                    float price = 0;
                                    float.TryParse(es[0].Text, out price);
                                    _houseData.Price = price;
                                }
                                #endregion
                            }
                            else if (name.Contains("户型"))
                            {
                                #region 户型
                                string[] arr = text.Split(new char[] { '　' });
                                if (arr.Length < 0) continue;
                                _houseData.HouseType = new HouseType(arr[0]);
                                if (arr.Length <= 1) continue;
                                float buildArea = 0;
                                float.TryParse(arr[1].Replace("㎡", ""), out buildArea);
                                _houseData.BuildArea = buildArea;
                                #endregion
                            }
                            else if (name.Contains("类型"))
                            {
                                #region 建筑、装潢、楼层
                                string text_ = text;
                                // Splits on the full-width space. Part one is BuildType, part two
                                // is FitmentType, and an optional third part is the orientation
                                // with '朝向' removed. HouseFloor is then built from the whole row
                                // text, but only when at least two parts exist, because the
                                // earlier continue skips it otherwise.
                                string[] types = text_.Split(new char[] { '　' });
                                if (types.Length <= 0) continue;
                                _houseData.BuildType = types[0];
                                if (types.Length <= 1) continue;
                                _houseData.FitmentType = types[1];
                                if (types.Length > 2)
                                {
                                    _houseData.HouseOri = types[2].Replace("朝向", "");
                                }
                                _houseData.HouseFloor = HouseFloor.Create1(text);
                                #endregion
                            }
                            else if (name.Contains("配置"))
                            {
                                #region 配置
                                // The facilities list is built from the value with '/' as the
                                // separator.
                                _houseData.RentData.HouseHave = CrawlHelper.ConvertToStringList(text, '/');
                                #endregion
                            }
                            else if (name.Contains("区域"))
                            {
                                #region 区域
                                // The '区域' value goes to Wymc, while the '小区' value below goes to
                                // AreaName.
                                _houseData.Wymc = text;
                                #endregion
                            }
                            else if (name.Contains("小区"))
                            {
                                #region 小区

                                string tt = string.Empty;
                                // Uses the first link's text if the row has a link. Without one,
                                // the value is cut before an ASCII '(' so a trailing note is
                                // dropped; for example, 'Garden Court(east)' gives 'Garden Court'.
                                List<HtmlElement> es = li.GetElementsByTagName("a");
                                if (es.Count > 0)
                                {
                                    tt = es[0].Text;
                                }
                                else
                                {
                                    if (text.Contains("("))
                                    {
                                        CrawlHelper.TrySubString1(text, string.Empty, "(", out tt);
                                    }
                                    else
                                    {
                                        tt = text;
                                    }
                                }
                                _houseData.AreaName = tt;
                                #endregion
                            }
                            else if (name.Contains("地址"))
                            {
                                #region 地址

                                _houseData.Address = text;

                                #endregion
                            }
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region 合租
        /// <summary>
        /// Shared-rent layout: the '户型' row carries layout and fitment, and a '房间' row carries the
        /// room, area and orientation.
        /// </summary>
        private void SetRentDataOfSeparate()
        {
            #region 标题
            {
                HtmlElement ePart = null;
                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameAndCssClassName, "div", "w headline", out ePart))
                {
                    string s = string.Empty;
                    CrawlHelper.TrySubString1(ePart.HTML, "<h1>", "</h1>", out s);
                    _houseData.Title = s;
                }
            }
            #endregion

            #region 传入其他信息
            {
                HtmlElement ePart = null;
                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameAndCssClassName, "div", "maincon", out ePart))
                {
                    _houseData.Content = ePart.HTML;
                    _houseData.Content = TC58SpiderCommon.ClearContent(_houseData.Content);
                }
                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameAndCssClassName, "div", "infotxt", out ePart))
                {
                    List<HtmlElement> lis = ePart.GetElementsByTagName("li");
                    if (lis != null)
                    {
                        foreach (HtmlElement li in lis)
                        {
                            string name = string.Empty;
                            string text = string.Empty;
                            if (!_houseData.TryGetLabelAndText(li.Text, out name, out text)) continue;
                            if (name.Contains("租金"))
                            {
                                #region 月租
                                List<HtmlElement> es = li.GetElementsByTagName("span");
                                if (es.Count > 1)
                                {
                                    float price = 0;
                                    float.TryParse(es[0].Text, out price);
                                    _houseData.Price = price;
                                }
                                #endregion
                            }
                            else if (name.Contains("户型"))
                            {
                                #region 户型

                                // Unlike the whole-rent parser, the second full-width-space part
                                // here is the fitment, and the area comes from the '房间' row
                                // instead.
                                string[] arr = text.Split(new char[] { '　' });
                                if (arr.Length < 0) continue;
                                _houseData.HouseType = new HouseType(arr[0]);
                                if (arr.Length <= 1) continue;
                                _houseData.FitmentType = arr[1];
                                #endregion
                            }
                            else if (name.Contains("房间"))
                            {
                                #region 卧室 装潢　建筑面积　朝向
                                string text_ = text;
                                string[] types = text_.Split(new char[] { '　' });
                                if (types.Length <= 0) continue;
                                for (int i = 0; i < types.Length; i++)
                                {
                                    if (i == 0)
                                    {
                                        _houseData.RentData.Room = types[0];
                                    }
                                    else if (types[i].Contains("㎡"))
                                    {
                                        float buildArea = 0;
                                        float.TryParse(types[i].Replace("㎡", ""), out buildArea);
                                        _houseData.BuildArea = buildArea;
                                    }
                                    else if (types[i].Contains("朝向"))
                                    {
                                        _houseData.RentData.Orientation = types[i].Replace("朝向", "");
                                    }
                                }
                                // Unlike the whole-rent parser, the floor is built from the full
                                // row text whenever this row exists.
                                _houseData.HouseFloor = HouseFloor.Create1(text);//楼层

                                #endregion
                            }
                            else if (name.Contains("配置"))
                            {
                                #region 配置
                                _houseData.RentData.HouseHave = CrawlHelper.ConvertToStringList(text, '/');
                                #endregion
                            }
                            else if (name.Contains("区域"))
                            {
                                #region 区域
                                _houseData.Wymc = text;
                                #endregion
                            }
                            else if (name.Contains("小区"))
                            {
                                #region 小区

                                string tt = string.Empty;
                                List<HtmlElement> es = li.GetElementsByTagName("a");
                                if (es.Count > 0)
                                {
                                    tt = es[0].Text;
                                }
                                else
                                {
                                    if (text.Contains("("))
                                    {
                                        CrawlHelper.TrySubString1(text, string.Empty, "(", out tt);
                                    }
                                    else
                                    {
                                        tt = text;
                                    }
                                }
                                _houseData.AreaName = tt;
                                #endregion
                            }
                            else if (name.Contains("地址"))
                            {
                                #region 地址

                                _houseData.Address = text;

                                #endregion
                            }
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region 出租联系方式
        /// <summary>
        /// The phone and the contact name are searched independently, so either can be set without
        /// the other.
        /// </summary>
        private void SetRentDataOfCustomerData()
        {
            //联系方式
            {
                HtmlElement ePart = _htmlDocument.GetElementById("t_phone");
                if (ePart != null)
                {
                    // Quotes are normalised first so the src value is found whichever quote style
                    // the page used. That value is then handed to GetPhone on the target.
                    string s = ePart.HTML.Replace("'", "\"");
                    if (CrawlHelper.TrySubString1(s, "src=\"", "\"", out s))
                    {
                        _houseData.GetPhone(s);
                    }
                }
            }

            //联系人
            {
                string s = string.Empty;
                // The contact name comes from page text of the form username:'…', ending at the
                // next single quote.
                if (CrawlHelper.TrySubString1(_htmlDocument.Text, "username:'", "'", out s))
                {
                    _houseData.CustomerData.Customer = s;
                }
            }
        }
        #endregion

        #region 租赁图片
        private void SetImage()
        {
            //img_list.push({'tiny':'
            //http://image72.58.com/porescms/images/1308783549,16500323
            ///big_1308783549,16500323_0.jpg';'big':'http://image72.58.com/porescms/images/1308783549,16500323/1308783549,16500323_0.jpg';});
            string s = string.Empty;
            // Only the text from the first 'img_list.push' up to the next '<' is examined.
            if (CrawlHelper.TrySubString1(_htmlDocument.Text, "img_list.push", "<", out s))
            {
                // Single quotes become double quotes, then each ";"-separated chunk is searched for
                // its first quoted string that starts with "http", and "tiny" is rewritten to "big"
                // so the full-size image is stored.
                s = s.Replace("'", "\"");
                string[] arr = s.Split(new char[]{';'});
                foreach (string sm in arr)
                {
                    string smm = string.Empty;
                    if (CrawlHelper.TrySubString1(sm, "\"http", "\"", out smm))
                    {
                        smm = "http" + smm;
                        // Every occurrence of 'tiny' anywhere in the URL is replaced, not only the
                        // one in the file name.
                        smm = smm.Replace("tiny", "big");
                        HouseImage image = new HouseImage();
                        image.Image = smm;
                        _houseData.AddPictureByHouseImage(image);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Each call builds a fresh instance, so nothing carries over between pages except what is
        /// written into houseData.
        /// </summary>
        public static void SetHouseData(HtmlDocument htmlDocument, RentType rentType, TC58SpiderForBrowser houseData)
        {
            TC58HouseForRentTemplate2 td = new TC58HouseForRentTemplate2(htmlDocument, rentType, houseData);
            td.SetRentData();
        }
    }
}
