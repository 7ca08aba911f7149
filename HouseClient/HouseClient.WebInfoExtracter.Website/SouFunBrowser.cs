/*
 * Reads a shop rental listing's detail page and writes what it finds into a SouFunSpiderForBrowser
 * passed in by the caller. The constructor cleans and parses the HTML once and tags the object as
 * a shop rent record. SetData then chooses one of two page layouts by checking for a dl.price
 * block. Each layout reads the title, the description, labelled dt/dd rows, the contact details
 * and the images in a fixed order. Each field is written only when its markup is found, so fields
 * missing from the page keep the values they already had. SouFunHouseBrowser is a static
 * dispatcher that chooses a rent or a non-rent browser for house, office or shop pages.
 */
using System;
using System.Collections.Generic;
using HouseClient;
using Openlab.Utils.Html;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>
    /// Fills a SouFunSpiderForBrowser from the HTML of a detail page. The constructor sets SubType
    /// and DataType on the passed object before any field is read.
    /// </summary>
    public class SouFunShopRentBrowser
    {
        /// <summary>
        /// The caller owns this object and keeps using it after parsing, so every write in SetData1
        /// and SetData2 is visible to the caller.
        /// </summary>
        SouFunSpiderForBrowser _houseData;
        /// <summary>
        /// Built once in the constructor and shared by both layouts. SetData1 also reads its raw
        /// HTML text directly to find the contact name.
        /// </summary>
        HtmlDocument _htmlDocument;

        public SouFunShopRentBrowser(SouFunSpiderForBrowser houseData, string html)
        {
            _houseData = houseData;

            // These malformed tag fragments are removed from the raw HTML before it is parsed.
            html = CrawlHelper.ClearStrings(html, new string[] { "</style=\"margin:>",
            "<style=\"MARGIN: 0px 0px 0px 6px\">"});

            _htmlDocument = HtmlDocument.Create(html);

            // These tags are set after parsing. If HtmlDocument.Create throws, the passed object
            // keeps its earlier SubType and DataType.
            _houseData.SubType = HouseDataSubType.ShopRent;
            _houseData.DataType = HouseDataType.Rent;
        }

        /// <summary>
        /// The layout is chosen by whether a dl.price block exists: with it, SetData1 runs; without
        /// it, SetData2.
        /// </summary>
        public void SetData()
        {
            // head is only used to test whether the element exists. SetData1 looks up dl.price
            // again on its own.
            HtmlElement head = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ByClassAttribute, "dl", "price", out head))
            {
                this.SetData1();
            }
            else
            {
                this.SetData2();
            }
        }

        /// <summary>
        /// Used for pages that have a dl.price block. It fills the title from div.title flc and
        /// Content from div.beizhu, then rent and area from dl.price and shop details from
        /// dl.house. It then reads the contact name, the phone and the images in dl.xqpic. Each
        /// lookup is independent, so a missing block only skips its own fields.
        /// </summary>
        private void SetData1()
        {
            HtmlElement htitle = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ByClassAttribute, "div", "title flc", out htitle))
            {
                HtmlElement htitletop = null;
                if (OpenlabHtmlHelper.TryGetTopHtmlElement(htitle, "h1", out htitletop))
                {
                    _houseData.Title = htitletop.Text.Trim();
                }

            }

            HtmlElement hconetent = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ByClassAttribute, "div", "beizhu", out hconetent))
            {
                // Content takes the element's HTML markup as stored, not its plain text. The tags
                // inside the block are kept.
                _houseData.Content = hconetent.HTML;
            }

            HtmlElement head = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ByClassAttribute, "dl", "price", out head))
            {
                // All dt elements are queued first, then all dd elements. If the same label
                // appears twice, the later element overwrites the earlier value.
                List<HtmlElement> newheads = new List<HtmlElement>();
                List<HtmlElement> tempheads = head.GetElementsByTagName("dt");
                List<HtmlElement> tempheads1 = head.GetElementsByTagName("dd");
                if (tempheads != null)
                {
                    foreach (HtmlElement he in tempheads)
                    {
                        newheads.Add(he);
                    }
                }
                if (tempheads1 != null)
                {
                    foreach (HtmlElement he in tempheads1)
                    {
                        newheads.Add(he);
                    }
                }
                foreach (HtmlElement he in newheads)
                {
                    string infotitle = HouseData.GetTitle(he.Text);
                    string infostr = HouseData.GetInfo(he.Text);
                    infotitle = CrawlHelper.ClearStrings(infotitle, new string[] { "　", " " });
                    // Elements that produce no label, for example bare values, are skipped.
                    if (string.IsNullOrEmpty(infotitle))
                    {
                        continue;
                    }
                    else
                    {
                        // Only these two labels are used. Any other label in dl.price is ignored.
                        switch (infotitle)
                        {
                            case "租金":
                                _houseData.Price = _houseData.GetPrice(infostr);
                                break;
                            case "出租面积":
                                _houseData.BuildArea = _houseData.GetAreaSize(infostr);
                                break;
                        }
                    }
                }
            }

            HtmlElement houseInfo = null;
            // dl.house rows are gathered in the same order, all dt elements first and then all dd
            // elements, and are matched by label in the same way.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ByClassAttribute, "dl", "house", out houseInfo)) 
            {
                List<HtmlElement> newheads = new List<HtmlElement>();
                List<HtmlElement> tempheads = houseInfo.GetElementsByTagName("dt");
                List<HtmlElement> tempheads1 = houseInfo.GetElementsByTagName("dd");
                if (tempheads != null)
                {
                    foreach (HtmlElement he in tempheads)
                    {
                        newheads.Add(he);
                    }
                }
                if (tempheads1 != null)
                {
                    foreach (HtmlElement he in tempheads1)
                    {
                        newheads.Add(he);
                    }
                }
                foreach (HtmlElement he in newheads)
                {

                    string infotitle = HouseData.GetTitle(he.Text);
                    string infostr = HouseData.GetInfo(he.Text);
                    infotitle = CrawlHelper.ClearStrings(infotitle, new string[] { "　", " " });
                    if (string.IsNullOrEmpty(infotitle))
                    {
                        continue;
                    }
                    else
                    {
                        switch (infotitle)
                        {
                            case "商铺名称":
                                // The value is expected as "Area(Wymc Comm)". The text before '('
                                // becomes AreaName, the first word inside the brackets Wymc, and
                                // the rest up to the last ')' CommName. Values without '(' or
                                // without a space inside the brackets leave these fields unset.
                                string[] wymcs = infostr.Split(new char[] { '(' }, 2);
                                if (wymcs.Length == 2)
                                {
                                    _houseData.AreaName = wymcs[0].Trim();
                                    string[] wymcs1 = wymcs[1].Trim().Split(new char[] { ' ' }, 2);
                                    if (wymcs1.Length == 2)
                                    {
                                        // Example: "X(Y Z)" splits into "X" and "Y Z)". AreaName
                                        // becomes "X". The second part splits at its first space
                                        // into "Y" and "Z)", so Wymc is "Y" and CommName is "Z".
                                        _houseData.Wymc = wymcs1[0].Trim();
                                        _houseData.CommName = wymcs1[1].Substring(0, wymcs1[1].LastIndexOf(')')).Trim();
                                    }
                                }

                                break;
                            case "地址":
                                _houseData.Address = infostr;
                                break;
                            case "楼层":
                                // No value is assigned here. The call is made on _houseData with
                                // the value read again from the trimmed element text.
                                _houseData.GetFloor(HouseData.GetInfo(he.Text.Trim()));
                                break;
                            case "装修":
                                _houseData.FitmentType = infostr;
                                break;
                            case "配套设施":
                                string infoStr = HouseData.GetInfo(he.Text);
                                    // "暂无资料" (no data) adds nothing. Otherwise '/' and full-width
                                    // commas are turned into ',' before splitting, so all three
                                    // separators give separate entries.
                                    if (infoStr != "暂无资料")
                                    {
                                        // Example: "水/电，暖气" becomes "水,电,暖气" and adds three
                                        // entries. Split keeps empty entries, so doubled
                                        // separators add empty strings as well.
                                        _houseData.RentData.HouseHave.AddRange(infoStr.Replace('/', ',').Replace('，', ',').Split(','));
                                    }
                                break;
                        }
                    }
                }
            }

            string tempTelNo = string.Empty;
            // The contact name is cut from the raw page HTML, between the spaced label and the
            // next '<'.
            if (CrawlHelper.TrySubString1(_htmlDocument.HTML, "联 系 人：", "<", out tempTelNo)) 
            {
                // The text between the label and the next '<' is stored as it is, without
                // trimming.
                _houseData.CustomerData.Customer = tempTelNo;
            }
            HtmlElement inp=null;
            // The input is found by its id attribute. The class lookups used elsewhere are not
            // involved.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ByIdAttribute, "input", "mobile", out inp))
            {
                // The phone number is the value attribute of input#mobile. A missing attribute
                // gives an empty string.
                _houseData.CustomerData.CustomerTel = inp.GetAttributeString("value", string.Empty);
            }
            HtmlElement imageInfoHE = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ByClassAttribute, "dl", "xqpic", out imageInfoHE)) 
            {
                // Each img element in the block becomes a HouseImage through HouseDataHelper and
                // is added in document order.
                List<HtmlElement> hecimages = imageInfoHE.GetElementsByTagName("img");
                foreach (HtmlElement he in hecimages)
                {
                    HouseImage tempimage = HouseDataHelper.GetHouseImageByImageHE(he);
                    _houseData.AddPictureByHouseImage(tempimage);
                }
            }
        }

        /// <summary>
        /// Used for pages without dl.price. It reads the title, the description between markers,
        /// and a wider set of labelled rows from div.info floatr. It then reads the contact name
        /// and phone from div.phoner, and images from every div whose class is exactly "img".
        /// </summary>
        private void SetData2()
        {
            HtmlElement htitle = null;
            // Here the class match is "title" rather than "title flc", which is the layout of
            // pages without dl.price.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ByClassAttribute, "div", "title", out htitle))
            {
                HtmlElement htitletop = null;
                if (OpenlabHtmlHelper.TryGetTopHtmlElement(htitle, "h1", out htitletop))
                {
                    _houseData.Title = htitletop.Text.Trim();
                }

            }

            HtmlElement hconetent = null;
            // Receives the substring from TrySubString1. It is used only when the call succeeds.
            string sss;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ByClassAttribute, "div", "describe mt10", out hconetent))
            {
                // The description is the HTML between the first '>' and the first "<h2>" inside
                // the block. When either marker is missing, Content is not set.
                if (CrawlHelper.TrySubString1(hconetent.HTML, ">", "<h2>", out sss))
                {
                    _houseData.Content = sss;
                }
            }

            HtmlElement head = null;
            // The rows here are gathered in the same way as in SetData1, all dt elements first and
            // then all dd elements. This layout handles more labels, and a label that appears
            // again later overwrites the earlier value.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ByClassAttribute, "div", "info floatr", out head))
            {
                List<HtmlElement> newheads = new List<HtmlElement>();
                List<HtmlElement> tempheads = head.GetElementsByTagName("dt");
                List<HtmlElement> tempheads1 = head.GetElementsByTagName("dd");
                if (tempheads != null)
                {
                    foreach (HtmlElement he in tempheads)
                    {
                        newheads.Add(he);
                    }
                }
                if (tempheads1 != null)
                {
                    foreach (HtmlElement he in tempheads1)
                    {
                        newheads.Add(he);
                    }
                }
                foreach (HtmlElement he in newheads)
                {
                    string infotitle = HouseData.GetTitle(he.Text);
                    string infostr = HouseData.GetInfo(he.Text);
                    infotitle = CrawlHelper.ClearStrings(infotitle, new string[] { "　", " " });
                    if (string.IsNullOrEmpty(infotitle))
                    {
                        continue;
                    }
                    else
                    {
                        switch (infotitle)
                        {
                            case "租金":
                                _houseData.Price = _houseData.GetPrice(infostr);
                                break;
                            case "面积":
                                _houseData.BuildArea = _houseData.GetAreaSize(infostr);
                                break;
                            case "户型":
                                // The room layout is parsed from the value read again from the
                                // trimmed text, and HouseType is updated in place.
                                _houseData.HouseType.ParseSouFun(HouseData.GetInfo(he.Text.Trim()));
                                break;
                            case "装修":
                                _houseData.FitmentType = infostr;
                                break;
                            case "楼层":
                                _houseData.GetFloor(HouseData.GetInfo(he.Text.Trim()));
                                break;
                            case "朝向":
                                // "通透" is removed from the orientation, so "南北通透" is stored as
                                // "南北".
                                _houseData.HouseOri = infostr.Replace("通透", "");
                                break;
                            case "建筑年代":
                                // GetHouseYear receives the whole element text, label included,
                                // not just the value part.
                                _houseData.HouseAge = _houseData.GetHouseYear(he.Text);
                                break;
                            case "楼盘":
                                // The same bracket split as "商铺名称" in SetData1. Here it applies to
                                // the "楼盘" label.
                                string[] wymcs = infostr.Split(new char[] { '(' }, 2);
                                if (wymcs.Length == 2)
                                {
                                    _houseData.AreaName = wymcs[0].Trim();
                                    string[] wymcs1 = wymcs[1].Trim().Split(new char[] { ' ' }, 2);
                                    if (wymcs1.Length == 2)
                                    {
                                        _houseData.Wymc = wymcs1[0].Trim();
                                        _houseData.CommName = wymcs1[1].Substring(0, wymcs1[1].LastIndexOf(')')).Trim();
                                    }
                                }
                                break;
                            case "设施":
                            // Both labels share one handling and append to the same HouseHave
                            // list, so a page that has both adds both sets of entries.
                            case "配置":
                                string infoStr = HouseData.GetInfo(he.Text);
                                if (infoStr != "暂无资料")
                                {
                                    _houseData.RentData.HouseHave.AddRange(infoStr.Replace('/', ',').Replace('，', ',').Split(','));
                                }
                                break;
                        }
                    }
                }
            }

            HtmlElement hphoner = null;
            // Customer and CustomerTel come from this block here, while SetData1 uses the raw page
            // text and input#mobile.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ByClassAttribute, "div", "phoner", out hphoner))
            {
                string ss = hphoner.HTML;
                // Ideographic and ASCII spaces are removed first, so the labels below match with
                // no spaces and a half-width colon.
                ss=CrawlHelper.ClearStrings(ss,new string[]{"\u3000"," "});
                string titlestr = string.Empty;
                if (CrawlHelper.TrySubString1(ss, "联系人:", "<", out titlestr)) 
                {
                        _houseData.CustomerData.Customer = titlestr;
                }
                string titlestr2 = string.Empty;
                // The end marker is "</" rather than "<", so a number wrapped in a tag is captured
                // together with its opening tag. Example: "手机:<b>N</b>" gives "<b>N", and the next
                // step keeps "N".
                if (CrawlHelper.TrySubString1(ss, "手机:", "</", out titlestr2))
                {
                    // The phone match can still start with a tag. Taking only the text after its
                    // '>' drops that tag and leaves just the number.
                    if (CrawlHelper.TrySubString1(titlestr2, ">", "", out titlestr2)) 
                    {
                        _houseData.CustomerData.CustomerTel = titlestr2;
                    }
                }
            }

            // Every div in the document is scanned, not one container, so images from all matching
            // divs end up in the picture list.
            foreach (HtmlElement Heletemp in this._htmlDocument.GetElementsByTagName("div"))
            {
                // The class must be exactly "img". Images from every such div on the page are
                // added in document order.
                if (Heletemp.GetAttributeString("class",string.Empty)=="img") 
                {
                   foreach(HtmlElement he in Heletemp.GetElementsByTagName("img"))
                   {
                        HouseImage tempimage = HouseDataHelper.GetHouseImageByImageHE(he);
                        _houseData.AddPictureByHouseImage(tempimage);   
                   }
                }
            }
        }
    }

    /// <summary>
    /// Store SouFun Browser Data
    /// </summary>
    public class SouFunHouseBrowser
    {
        /// <summary>
        /// Picks the parser by type. Rent goes to the rent browser, and every other HouseDataType
        /// goes to the sell browser. Each call builds a new browser over the given HTML and writes
        /// into houseData.
        /// </summary>
        public static void SetData(HouseDataType type, SouFunSpiderForBrowser houseData, string html)
        {
            // Only Rent is tested. Sale and any other HouseDataType value go to the sell browser.
            if (type == HouseDataType.Rent)
            {
                SouFunHouseRentBrowser newor = new SouFunHouseRentBrowser(houseData, html);
                newor.SetData();
            }
            else
            {
                SouFunHouseSellBrowser newor = new SouFunHouseSellBrowser(houseData, html);
                    newor.SetData();
            }
        }
        /// <summary>
        /// Office pages use the same rent versus non-rent split, with the office browser classes.
        /// </summary>
        public static void SetOfficData(HouseDataType type, SouFunSpiderForBrowser houseData, string html)
        {
            if (type == HouseDataType.Rent)
            {
                SouFunOfficeRentBrowser newor = new SouFunOfficeRentBrowser(houseData, html);
                newor.SetData();
            }
            else
            {
                SouFunOfficeSellBrowser newor = new SouFunOfficeSellBrowser(houseData, html);
                newor.SetData();
            }
        }
        /// <summary>
        /// Shop pages use the same split. The rent branch uses the class above, which sets SubType
        /// and DataType on houseData itself.
        /// </summary>
        public static void SetShopData(HouseDataType type, SouFunSpiderForBrowser houseData, string html)
        {
            if (type == HouseDataType.Rent)
            {
                // This branch is reached only when type is Rent, which matches the DataType the
                // constructor assigns.
                SouFunShopRentBrowser newor = new SouFunShopRentBrowser(houseData, html);
                newor.SetData();
            }
            else
            {
                SouFunShopSellBrowser newor = new SouFunShopSellBrowser(houseData, html);
                newor.SetData();
            }
        }
    }
    
}
