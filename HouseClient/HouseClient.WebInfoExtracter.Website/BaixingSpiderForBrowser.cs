/*
 * Scrapes one listing detail page shown in a WebBrowser into the HouseData fields this object
 * inherits. GetSellData and GetRentData take the same path. The page's DocumentText is parsed into
 * _htmlDocument, the sale or rent kind and the property subtype are read from the browser's live
 * DOM, and then the parsed copy is searched by CSS class for the title, location, description
 * facts, pictures and contact number. Each section looks up its own element, so a missing element
 * leaves only that section's fields untouched. GetCapturePostion supplies a vertical offset for
 * tall portrait images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Openlab.Utils;
using Openlab.Utils.Html;
using HtmlDocument = Openlab.Utils.Html.HtmlDocument;
using HtmlElement = Openlab.Utils.Html.HtmlElement;

namespace HouseClient.WebInfoExtracter.Website
{
    public class BaixingSpiderForBrowser : HouseData
    {
        #region 字段
        /// <summary>
        /// Parsed snapshot of the current page. It is assigned at the start of each
        /// GetHouseData(WebBrowser) call and read by the HouseData overload, so that overload must
        /// run after the assignment.
        /// </summary>
        HtmlDocument _htmlDocument;

        static HousePostData _postHelper = null;
        #endregion

        /// <summary>
        /// Runs once for the type and builds the single HousePostData shared by every instance,
        /// with UTF-8 encoding and its own HttpClient.
        /// </summary>
        static BaixingSpiderForBrowser()
        {
            _postHelper = new HousePostData(Encoding.UTF8, new HttpClient());
        }

        #region 接口函数
        /// <summary>
        /// Sale and rent pages go through the same routine. Whether the result counts as sale or
        /// rent comes from the page itself in GetHouseType, not from which override was called.
        /// </summary>
        public override void GetSellData(WebBrowser browser)
        {
            GetHouseData(browser);
        }

        public override void GetRentData(WebBrowser browser)
        {
            GetHouseData(browser);
        }
        /// <summary>
        /// Only y is ever changed. A portrait taller than 210 pixels gets y = -60, so height 300
        /// gives y = -60. Height 210 or less leaves both x and y as the caller passed them.
        /// </summary>
        public override void GetCapturePostion(Image portrait, ref int x, ref int y)
        {
            if (portrait.Height > 210)
            {
                y = -60;
            }
        }
        #endregion
        /// <summary>
        /// 获取房源详细信息
        /// </summary>
        /// <param name="browser">需要爬取信息的房源界面</param>
        private void GetHouseData(WebBrowser browser)
        {
            // GetHouseType reads browser.Document directly, while every later lookup works on this
            // parsed copy of the page text.
            _htmlDocument = HtmlDocument.Create(browser.DocumentText);

            // DataType and SubType are written on this object through the out parameters before
            // field extraction, which then receives this same object as its target.
            this.GetHouseType(browser, out this.DataType, out this.SubType);
            this.GetHouseData(this);
        }

        /// <summary>
        /// Defaults to a normal sale. Only the text of the last link inside the div found by class
        /// 'container' can change that. The checks run in order and the first hit wins: text
        /// containing '日租' becomes a normal rent, '商铺出售' a booth sale, and '写字楼出租' an office rent.
        /// With no div, no links or no matching keyword, the defaults stand.
        /// </summary>
        private void GetHouseType(WebBrowser browser, out HouseDataType dataType, out HouseDataSubType subType)
        {
            dataType = HouseDataType.SellHouse;
            subType = HouseDataSubType.NormalHouse;
            System.Windows.Forms.HtmlElement eCon;
            if (DotNetHtmlHelper.TryGetTopElementByClass(browser.Document, "div", "container", out eCon))
            {
                HtmlElementCollection eConChildren = eCon.GetElementsByTagName("a");
                if (eConChildren.Count > 0)
                {
                    System.Windows.Forms.HtmlElement eType = eConChildren[eConChildren.Count - 1];
                    if (CrawlHelper.ContainsString(eType.InnerText, "房屋出租") || CrawlHelper.ContainsString(eType.InnerText, "日租") || CrawlHelper.ContainsString(eType.InnerText, "短租"))
                    {
                        subType = HouseDataSubType.NormalHouse;
                        dataType = HouseDataType.RentHouse;
                    }
                    else if (CrawlHelper.ContainsString(eType.InnerText, "二手房出售"))
                    {
                        subType = HouseDataSubType.NormalHouse;
                        dataType = HouseDataType.SellHouse;
                    }
                    else if (CrawlHelper.ContainsString(eType.InnerText, "商铺出售"))
                    {
                        subType = HouseDataSubType.Booth;
                        dataType = HouseDataType.SellHouse;
                    }
                    else if (CrawlHelper.ContainsString(eType.InnerText, "店铺转让"))
                    {
                        subType = HouseDataSubType.Booth;
                        dataType = HouseDataType.RentHouse;
                    }
                    else if (CrawlHelper.ContainsString(eType.InnerText, "写字楼出售"))
                    {
                        subType = HouseDataSubType.Office;
                        dataType = HouseDataType.SellHouse;
                    }
                    else if (CrawlHelper.ContainsString(eType.InnerText, "写字楼出租"))
                    {
                        subType = HouseDataSubType.Office;
                        dataType = HouseDataType.RentHouse;
                    }
                }
            }
        }

        /// <summary>
        /// Fills houseData section by section from _htmlDocument. Each block looks up its own
        /// element and skips itself when that element is absent, so a page with no description
        /// still gets its title and contact.
        /// </summary>
        private void GetHouseData(HouseData houseData)
        {

            #region 标题
            {
                HtmlElement eTitle = null;

                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.OnlyCssClassName, "h2", "viewad-title", out eTitle))
                {
                    #region 只留文本
                    string tilte = string.Empty;
                    // Keeps only the part between '>' and the following '&'. For example, '<h2
                    // class=…>Sunny flat&nbsp;(new)</h2>' gives 'Sunny flat'. When that search
                    // fails, the element's plain text is used instead.
                    if (CrawlHelper.TrySubString1(eTitle.HTML, ">", "&", out tilte))
                    {
                        houseData.Title = tilte;
                    }
                    else
                    {
                        houseData.Title = eTitle.Text;
                    }
                    #endregion
                }
            }
            #endregion
            #region 小区+区域
            {
                HtmlElement ePart = null;

                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.OnlyCssClassName, "div", "viewad-info sep", out ePart))
                {
                    string txt = ePart.Text.Trim();
                    string[] arr;
                    // Anything from '[' onward is dropped. The rest is split on '-' and
                    // non-breaking spaces with empty pieces removed, and the first three pieces
                    // fill Wymc, CommName and AreaName in that order. For example, 'A-B-C[map]'
                    // becomes 'A-B-C' and gives Wymc 'A', CommName 'B' and AreaName 'C'. With only
                    // 'A', the other two keep their old values.
                    if (txt.Contains("[") == true)
                    {
                        CrawlHelper.TrySubString1(txt, "", "[", out txt);
                    }
                    arr = txt.Split(new Char[] { '-', '\u00A0' }, StringSplitOptions.RemoveEmptyEntries);
                    if (arr.Length > 0)
                    {
                        houseData.Wymc = arr[0];
                    }
                    if (arr.Length > 1)
                    {
                        houseData.CommName = arr[1];
                    }
                    if (arr.Length > 2)
                    {
                        houseData.AreaName = arr[2];
                    }
                }
            }
            #endregion
            #region 整间出售传入数据
            {
                HtmlElement eInfo = null;

                // Only divs whose class equals 'typo-p textwrap' are counted. The first supplies
                // the comma-separated facts, the second supplies the description HTML, and any
                // later ones are ignored.
                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.OnlyCssClassName, "div", "viewad-descript", out eInfo))
                {
                    int index = 0;
                    foreach (HtmlElement eIndex in eInfo.GetElementsByTagName("div"))
                    {
                        if (CrawlHelper.EqualsString(eIndex.CssClass, "typo-p textwrap"))
                        {
                            #region 第一个*typo-p textwrap
                            index++;
                            if (index == 1)
                            {
                                #region 信息
                                // Splits on the full-width comma '，' only, so an ASCII comma stays
                                // inside a piece.
                                string[] arr = eIndex.Text.Split(new char[] { '，' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string str in arr)
                                {
                                    #region 户型
                                    // Each piece is checked against the keywords in this order and
                                    // only the first match applies. A piece like '3室1厅2楼'
                                    // therefore goes to the room-type parser and never reaches the
                                    // floor branch.
                                    if (CrawlHelper.ContainsString(str, "整套"))
                                    {
                                        houseData.RentData.RentType = RentType.WholeRent;
                                    }
                                    else if (CrawlHelper.ContainsString(str, "单间"))
                                    {
                                        houseData.RentData.RentType = RentType.SingleRent;
                                    }
                                    else if (CrawlHelper.ContainsString(str, "室"))
                                    {
                                        PerDataExtracter.TryParseHouseType1(str, ref houseData);
                                    }
                                    #endregion
                                    #region 楼层
                                    else if (CrawlHelper.ContainsString(str, "楼"))
                                    {
                                        // Only a bare number plus '楼' parses, so '12楼' gives
                                        // ProFloor 12. A piece such as '高楼层' becomes '高层', fails
                                        // TryParse, and ProFloor keeps its old value.
                                        int i = 0;
                                        if (Int32.TryParse(str.Replace("楼", ""), out i))
                                        {
                                            houseData.HouseFloor.ProFloor = i;
                                        }
                                    }
                                    #endregion
                                    #region 金额
                                    else if (CrawlHelper.ContainsString(str, "元"))
                                    {
                                        PerDataExtracter.TryParsePrice(str, ref houseData);
                                    }
                                    #endregion
                                    #region 面积
                                    else if (CrawlHelper.ContainsString(str, "平米"))
                                    {
                                        PerDataExtracter.TryParseBuildArea(str, ref houseData);
                                    }
                                    #endregion
                                    #region 装修情况
                                    else if (CrawlHelper.ContainsString(str, "精装修"))
                                    {
                                        // Stores the whole piece, and only when it contains '精装修';
                                        // other fitment wording is not picked up here.
                                        houseData.FitmentType = str;
                                    }
                                    #endregion
                                }
                                #endregion
                            }
                            #endregion
                            #region 第二个*typo-p textwrap
                            else if (index == 2)
                            {
                                #region 描述
                                // The raw HTML, tags included, becomes the description.
                                houseData.Content = eIndex.HTML;

                                #endregion
                            }
                            #endregion
                        }
                    }
                }
            }
            #endregion
            #region 图片
            {
                HtmlElement ePart = null;

                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.OnlyCssClassName, "div", "img sep", out ePart))
                {
                    // Each img under the 'img sep' div is converted to a HouseImage and added as a
                    // picture.
                    List<HtmlElement> eParts = ePart.GetElementsByTagName("img");
                    foreach (HtmlElement e in eParts)
                    {
                        HouseImage houseImage = PerDataExtracter.ParseHouseImageByImageHtmlElement(e);//获取房源图片

                        houseData.AddPictureByHouseImage(houseImage);
                    }
                }
            }
            #endregion
            #region 联系方式
            {
                // The number element is looked up separately. Its masked text is completed only
                // when the 'show-contact button' link is found.
                HtmlElement eNum = _htmlDocument.GetElementById("num");
                HtmlElement eKey = null;
                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.OnlyCssClassName, "a", "show-contact button", out eKey))
                {
                    string strContactNum = eKey.GetAttributeString("data-contact", "");

                    houseData.CustomerData.Customer = "百姓网用户";//暂时取不到
                    // Replaces the '****' mask with the link's data-contact value. For example,
                    // text '138****5678' with data-contact '1234' gives '13812345678'. A missing
                    // attribute defaults to an empty string, so the mask is simply removed.
                    houseData.CustomerData.CustomerTel = eNum.Text.Replace("****", strContactNum);
                }
            }
            #endregion
        }
    }
}
