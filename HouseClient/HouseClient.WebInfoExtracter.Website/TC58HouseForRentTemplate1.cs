/*
 * Fills a TC58SpiderForBrowser record from one layout of rental detail page. SetHouseData is the
 * only way in. It wraps the document, rent type and target in a short-lived instance and calls
 * SetRentData. SetRentData marks the record as a house rental, then runs the whole-unit parser for
 * RentType.All or the shared-room parser for any other type. It then reads contact details and
 * finally asks the target to collect images. Both parsers walk the li rows of the summary block,
 * choose a field by a label substring, and skip rows that TryGetLabelAndText rejects. Blocks that
 * are not found are skipped, leaving their fields unchanged.
 */
using HouseClient;
using HouseCommon;
using Openlab.Utils;
using Openlab.Utils.Html;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Web;
using wex_Common;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>
    /// 租房详情页数据解析器（模板1）
    /// </summary>
    public class TC58HouseForRentTemplate1
    {
        /// <summary>
        /// The record every step writes into; it is owned by the caller and is filled in place.
        /// </summary>
        private TC58SpiderForBrowser _houseData;
        private HtmlDocument _htmlDocument;
        private HouseClient.RentType _rentType;
        /// <summary>
        /// Private, so instances exist only inside SetHouseData for the length of one call.
        /// </summary>
        private TC58HouseForRentTemplate1(HtmlDocument htmlDocument, HouseClient.RentType rentType, TC58SpiderForBrowser houseData)
        {
            _htmlDocument = htmlDocument;
            _rentType = rentType;
            _houseData = houseData;
        }

        /// <summary>
        /// Type flags are set first, then the layout-specific fields, then contact data, and the
        /// image pass runs last.
        /// </summary>
        private void SetRentData()
        {
            _houseData.SubType = HouseDataSubType.House;
            _houseData.DataType = HouseDataType.Rent;
            _houseData.RentData.RentType = _rentType;
            if (_rentType == RentType.All)
            {
                SetRentDataOfAll();
            }
            else
            {
                SetRentDataOfSeparate();
            }
            SetRentDataOfCustomerData();
            _houseData.GetImagePic(_htmlDocument);
        }

        /// <summary>
        /// Whole-unit layout: reads the title and the parenthesised text from the "bigtitle" block,
        /// the labelled summary rows, the furnishing list and the description.
        /// </summary>
        private void SetRentDataOfAll()
        {
            HtmlElement pEle = null;
            if(OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.Class, "div", "bigtitle", ref pEle))
            {
                List<HtmlElement> eles = pEle.GetElementsByTagName("h1");
                if (eles.Count > 0)
                {
                    // The first h1 in the title block is preferred as the title.
                    _houseData.Title = eles[0].Text;
                }
                else
                {
                    string title = string.Empty;
                    // Without an h1, the title is cut from the block text before the first ASCII
                    // '('. The result is assigned whether or not the cut succeeded.
                    CrawlHelper.TrySubString1(pEle.Text, string.Empty, "(", ref title);
                    _houseData.Title = title;
                }

                string yjh = string.Empty;
                // The text inside the first full-width parentheses of the title block's HTML
                // becomes YjhTitle.
                if (CrawlHelper.TrySubString1(pEle.HTML, "（", "）", ref yjh))
                {
                    _houseData.RentData.YjhTitle = yjh.Trim();
                }
            }

            pEle = null;
            if(OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.Class, "div", "col_sub sumary", ref pEle))
            {
                List<HtmlElement> eles = pEle.GetElementsByTagName("li");
                if (eles != null)
                {
                    // Labels are tested in order with Contains, so a row goes to the first branch
                    // whose substring its label holds.
                    foreach (HtmlElement ele in eles)
                    {
                        string label = string.Empty, text = string.Empty;
                        if (!_houseData.TryGetLabelAndText(ele.Text, out label, out text))
                        {
                            continue;
                        }

                        if(label.Contains("价格"))
                        {
                            List<HtmlElement> fs = ele.GetElementsByTagName("span");
                            // A price row needs at least two spans: the first is parsed as the
                            // price, and the second, if not empty, as the payment terms.
                            if (fs.Count > 1)
                            {
                                _houseData.Price = _houseData.GetPrice(fs[0].Text);
                                if (!string.IsNullOrEmpty(fs[1].Text))
                                {
                                    _houseData.RentData.Payment = HousePayment.Parse(fs[1].Text);
                                }
                            }
                        }
                        else if(label.Contains("房屋户型"))
                        {
                            string huxing = text;
                            int index = 0;
                            if ((index = huxing.IndexOf("　")) > 0)
                            {
                                _houseData.HouseType = new HouseType(huxing.Substring(0, index));
                                _houseData.BuildArea = _houseData.GetAreaSize(huxing.Substring(index + 1));
                            }
                            else
                            {
                                // With no split point, the whole text is the house type, and the
                                // area is the last number found before "㎡".
                                _houseData.HouseType = new HouseType(huxing);
                                string area = string.Empty;
                                if (CrawlHelper.TrySubString1(huxing, string.Empty, "㎡", ref area))
                                {
                                    _houseData.BuildArea = CrawlHelper.SubLastFloatFromString(area);
                                }
                            }
                        }
                        else if(label.Contains("房屋情况"))
                        {
                            string fit = string.Empty;
                            CrawlHelper.TrySubString1(ele.Text, "：", string.Empty, ref fit);
                            // Full-width and ASCII spaces both become '|' before the split. In "X
                            // Y 朝向Z", part 0 is ignored, Y becomes FitmentType and Z becomes the
                            // orientation once "朝向" is removed.
                            fit = fit.Replace("　", "|").Replace(" ", "|");
                            var pairs = fit.Split(new char[]{'|'}, StringSplitOptions.RemoveEmptyEntries);
                            if (pairs.Length > 1)
                            {
                                _houseData.FitmentType = pairs[1];
                                if (pairs.Length > 2)
                                {
                                    _houseData.HouseOri = CrawlHelper.ClearStrings(pairs[2], ("朝向"));
                                }
                            }
                        }
                        else if(label.Contains("楼层"))
                        {
                            // The floor text is passed to HouseFloor.Create1 with every "层"
                            // removed.
                            _houseData.HouseFloor = HouseFloor.Create1(text.Replace("层", ""));
                        }
                        else if(label.Contains("区域"))
                        {
                            string republicText = string.Empty;
                            if (CrawlHelper.TrySubString1(ele.Text, "：", string.Empty, ref republicText))
                            {
                                // The split keeps empty parts, so positions stay fixed: the first
                                // part goes to Wymc, the second to CommName, the third to
                                // AreaName. For example, "A - B - C（D）" gives AreaName "C" after
                                // the trim below.
                                var republics = republicText.Split(new char[] { '-' });
                                if (republics.Length > 0)
                                {
                                    _houseData.Wymc = republics[0].Trim();
                                    if (republics.Length > 1)
                                    {
                                        _houseData.CommName = republics[1].Trim();
                                        if (republics.Length > 2)
                                        {
                                            _houseData.AreaName = republics[2].Trim();
                                            if (_houseData.AreaName.Contains("（"))
                                            {
                                                CrawlHelper.TrySubString1(_houseData.AreaName, "", "（", ref _houseData.AreaName);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if(label.Contains("地址"))
                        {
                            // The "（交通地图）" link text is removed from the address.
                            text = CrawlHelper.ClearStrings(text, "（交通地图）");
                            _houseData.Address = text;
                        }
                    }
                }
            }

            //房屋配置
            pEle = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.Class, "div", "peizhi", ref pEle))
            {
                string pz = string.Empty;
                // The furnishing list is taken from between the first pair of single quotes in the
                // block's HTML and split on commas, empty items included. It is appended to
                // HouseHave, so existing entries stay.
                if (CrawlHelper.TrySubString1(pEle.HTML, "'", "'", ref pz))
                {
                    _houseData.RentData.HouseHave.AddRange(pz.Split(','));
                }
            }
            
            //描述
            List<HtmlElement> divs = _htmlDocument.GetElementsByTagName("article");
            if (divs.Count > 0)
            {
                // The HTML of the first article element is stored and then cleaned by
                // ClearContent.
                _houseData.Content = divs[0].HTML;
                _houseData.Content = TC58SpiderCommon.ClearContent(_houseData.Content);
            }
        }

        /// <summary>
        /// Shared-room layout: the title is cut only at the full-width "（", with no h1 lookup, and
        /// the description is read before the summary rows.
        /// </summary>
        private void SetRentDataOfSeparate()
        {
            HtmlElement pEle = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.Class, "div", "bigtitle", ref pEle))
            {
                string title = string.Empty;
                CrawlHelper.TrySubString1(pEle.Text, string.Empty, "（", ref title);
                _houseData.Title = title;

                string yjh = string.Empty;
                if (CrawlHelper.TrySubString1(pEle.HTML, "（", "）", ref yjh))
                {
                    _houseData.RentData.YjhTitle = yjh.Trim();
                }
            }

            List<HtmlElement> divs = _htmlDocument.GetElementsByTagName("article");
            if (divs.Count > 0)
            {
                _houseData.Content = divs[0].HTML;
                _houseData.Content = TC58SpiderCommon.ClearContent(_houseData.Content);
            }

            pEle = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.Class, "div", "col_sub sumary", ref pEle))
            {
                List<HtmlElement> eles = pEle.GetElementsByTagName("li");
                if (eles != null)
                {
                    foreach (HtmlElement ele in eles)
                    {
                        string label = string.Empty, text = string.Empty;
                        if (!_houseData.TryGetLabelAndText(ele.Text, out label, out text))
                        {
                            continue;
                        }
                        if (label.Contains("价格"))
                        {
                            List<HtmlElement> fs = ele.GetElementsByTagName("span");
                            if (fs.Count > 1)
                            {
                                _houseData.Price = _houseData.GetPrice(fs[0].Text);
                                if (!string.IsNullOrEmpty(fs[1].Text))
                                {
                                    _houseData.RentData.Payment = HousePayment.Parse(fs[1].Text);
                                }
                            }
                        }
                        else if (label.Contains("户型"))
                        {
                            // The first space-separated token of the room-layout row is the house
                            // type, and the second is FitmentType.
                            string huxing = string.Empty;
                            CrawlHelper.TrySubString1(ele.Text, "：", string.Empty, ref huxing);
                            huxing = huxing.Replace("　", "|").Replace(" ", "|");
                            var pairs = huxing.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            if (pairs.Length > 0)
                            {
                                _houseData.HouseType = new HouseType(pairs[0]);
                            }
                            if (pairs.Length > 1)
                            {
                                _houseData.FitmentType = pairs[1];
                            }
                        }
                        else if (label.Contains("楼层"))
                        {
                            _houseData.HouseFloor = HouseFloor.Create1(text.Replace("层", ""));
                        }
                        else if(label.Contains("出租间"))
                        {
                            // Every token of the room row is checked: one holding "朝向" sets the
                            // orientation, and one holding "㎡" sets the area. Later tokens
                            // overwrite earlier ones.
                            string fit = string.Empty;
                            CrawlHelper.TrySubString1(ele.Text, "：", string.Empty, ref fit);
                            fit = fit.Replace("　", "|").Replace(" ", "|");
                            var pairs = fit.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var t in pairs)
                            {
                                if (t.Contains("朝向"))
                                {
                                    _houseData.HouseOri = CrawlHelper.ClearStrings(t, ("朝向"));
                                }
                                else if (t.Contains("㎡"))
                                {
                                    _houseData.BuildArea = _houseData.GetAreaSize(t);
                                }
                            }
                        }
                        else if (label.Contains("区域"))
                        {
                            // This is the same three-part region split as the whole-unit layout,
                            // without trimming AreaName at "（".
                            string republicText = string.Empty;
                            if (CrawlHelper.TrySubString1(ele.Text, "：", string.Empty, ref republicText))
                            {
                                var republics = republicText.Split(new char[] { '-' });
                                if (republics.Length > 0)
                                {
                                    _houseData.Wymc = republics[0].Trim();
                                    if (republics.Length > 1)
                                    {
                                        _houseData.CommName = republics[1].Trim();
                                        if (republics.Length > 2)
                                        {
                                            _houseData.AreaName = republics[2].Trim();
                                        }
                                    }
                                }
                            }
                        }
                        else if (label.Contains("地址"))
                        {
                            text = CrawlHelper.ClearStrings(text, "（交通地图）");
                            _houseData.Address = text;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The phone number is read from the image whose src is single-quoted inside the element
        /// with id "t_phone"; GetPhone is given that src. The contact name is the text between the
        /// first "人：" anywhere in the page and the next "&lt;/em&gt;".
        /// </summary>
        private void SetRentDataOfCustomerData()
        {
            //联系人电话
            HtmlElement ele = _htmlDocument.GetElementById("t_phone");
            if (ele != null)
            {
                string imgSrc = null;
                CrawlHelper.TrySubString1(ele.HTML, "src='", "'", ref imgSrc);
                if (!string.IsNullOrEmpty(imgSrc))
                {
                    _houseData.GetPhone(imgSrc);
                }
            }

            //联系人 
            string name = string.Empty;
            if(CrawlHelper.TrySubString1(_htmlDocument.HTML, "人：", "</em>", ref name))
            {
                name = CrawlHelper.ClearHTML(name);
                // Names of 20 or more characters after tag removal are discarded, leaving Customer
                // as it was.
                if (name.Length < 20)
                {
                    _houseData.CustomerData.Customer = name;
                }
            }
        }

        /// <summary>
        /// Entry point: fills houseData from htmlDocument in one call; the target is modified in
        /// place and nothing is returned.
        /// </summary>
        public static void SetHouseData(HtmlDocument htmlDocument, HouseClient.RentType rentType,  TC58SpiderForBrowser houseData)
        {
            TC58HouseForRentTemplate1 template1 = new TC58HouseForRentTemplate1(htmlDocument, rentType, houseData);
            template1.SetRentData();
        }
    }
}
