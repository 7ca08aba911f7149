/*
 * Fills a caller-supplied SouFunSpiderForBrowser record from the HTML of one for-sale listing
 * page. The constructor strips two broken style fragments, parses the page once into _htmlDocument
 * and marks the record as a general sale. SetData then chooses one of two page layouts: if a
 * "price" dl block is found it runs SetData1, and otherwise SetData2. Either way, SetVilla runs
 * last and can reclassify the record as a villa. Every method reads the same parsed document and
 * writes into the same _houseData object, so nothing is returned; the constructor must run before
 * SetData.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Openlab.Utils.Html;

namespace HouseClient.WebInfoExtracter.Website
{
    public class SouFunHouseSellBrowser
    {
        /// <summary>
        /// The caller's record, filled in place by every method below; this class creates no result
        /// object of its own apart from VillaData.
        /// </summary>
        SouFunSpiderForBrowser _houseData;

        /// <summary>
        /// Parsed once in the constructor and only read afterwards, so the layout probe in SetData
        /// and each extractor look at the same tree.
        /// </summary>
        HtmlDocument _htmlDocument;

        /// <summary>
        /// The HTML is cleaned and parsed here, so SetData can run without further arguments.
        /// </summary>
        public SouFunHouseSellBrowser(SouFunSpiderForBrowser houseData,string html)
        {
            _houseData = houseData;
            // Both literal fragments are removed from the raw text before parsing, so neither one
            // reaches the HtmlDocument parser.
            html = CrawlHelper.ClearStrings(html, new[] { "</style=\"margin:>", "<style=\"MARGIN: 0px 0px 0px 6px\">" });
            _htmlDocument = HtmlDocument.Create(html);

            // These are only defaults: SetVilla later replaces SubType with Villa when
            // CheckIsVilla succeeds, while DataType stays Sell.
            _houseData.SubType = HouseDataSubType.General;
            _houseData.DataType = HouseDataType.Sell;
        }

        public void SetData()
        {            
            HtmlElement xqxq = null;
            // The found element itself is not used. Its presence alone selects the layout, and
            // SetData1 looks the same block up again.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ElementIdStartsWith, "dl", "price",ref xqxq))
            {
                SetData1();
            }
            else
            {
                SetData2();
            }

            // SetVilla overwrites HouseOri only when the "进门朝向：" label is present. Otherwise the
            // orientation read by the "朝向" case in SetData1 or SetData2 is kept.
            SetVilla();// 应先前面，SetVilla中覆盖前面得到的朝向
        }
        /// <summary>
        /// Writes nothing unless CheckIsVilla is true. When it is true, a fresh VillaData is
        /// attached even if the "borderb mb10" block is missing, in which case its fields keep
        /// their defaults.
        /// </summary>
        void SetVilla()
        {
            bool isVilla = CheckIsVilla();

            if (isVilla)
            {
                _houseData.SubType = HouseDataSubType.Villa;

                VillaData villaData = new VillaData();

                HtmlElement xqBaseInfo = null;
                // Each villa field below is read as the text between its label and the following
                // "</dd>", with markup removed by ClearHTML.
                if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ElementIdStartsWith, "dl", "borderb mb10", ref xqBaseInfo))
                {
                    //                     <dd style="width: 115px;">建筑形式：独栋别墅</dd>
                    string buildeType = string.Empty;//建筑形式
                    if (CrawlHelper.TrySubString1(xqBaseInfo.HTML, "建筑形式：", "</dd>", ref buildeType))
                    {
                        villaData.BuildeType = CrawlHelper.ClearHTML(buildeType);
                    }

                    // 进门朝向：西北朝向
                    string passageOri = string.Empty;//进门朝向
                    if (CrawlHelper.TrySubString1(xqBaseInfo.HTML, "进门朝向：", "</dd>", ref passageOri))
                    {
                        _houseData.HouseOri = CrawlHelper.ClearHTML(passageOri);
                    }

                    string roomType = string.Empty;
                    if (CrawlHelper.TrySubString1(xqBaseInfo.HTML, "构：", "</dd>", ref roomType))//楼层结构，房间结构：
                    {
                        villaData.RoomType = CrawlHelper.ClearHTML(roomType);
                    }

                    string basementSize = string.Empty;//	地下室面积：150平米(半地下室)
                    if (CrawlHelper.TrySubString1(xqBaseInfo.HTML, "地下室面积：", "</dd>", ref basementSize))
                    {
                        basementSize = CrawlHelper.ClearHTML(basementSize);
                        // With an empty start marker, only the text before "平米" is kept. For
                        // example, "150平米(半地下室)" becomes "150", which parses to 150. If parsing
                        // fails, float.TryParse sets BasementSize to 0.
                        if (CrawlHelper.TrySubString1(basementSize, "", "平米", ref basementSize))
                        {
                            float.TryParse(basementSize, out villaData.BasementSize);
                        }
                    }
                    string basementType = string.Empty;//	地下室面积：150平米(半地下室)
                    // The same label is read a second time, and this pass keeps only the part in
                    // parentheses. In the example "150平米(半地下室)", BasementType becomes "半地下室".
                    // Without parentheses, BasementType is left unset.
                    if (CrawlHelper.TrySubString1(xqBaseInfo.HTML, "地下室面积：", "</dd>", ref basementType))
                    {
                        basementType = CrawlHelper.ClearHTML(basementType);
                        if (CrawlHelper.TrySubString1(basementType, "(", ")", ref basementType))
                        {
                            villaData.BasementType = basementType;
                        }
                    }

                    string gardenSize = string.Empty;//	花园面积：255平米
                    if (CrawlHelper.TrySubString1(xqBaseInfo.HTML, "花园面积：", "</dd>", ref gardenSize))
                    {
                        gardenSize = CrawlHelper.ClearHTML(gardenSize);
                        // This works like the basement size: "255平米" gives 255.
                        if (CrawlHelper.TrySubString1(gardenSize, "", "平米", ref gardenSize))
                        {
                            float.TryParse(gardenSize, out villaData.GardenSize);
                        }
                    }

                    string carStore = string.Empty;//	车库数量：1个
                    if (CrawlHelper.TrySubString1(xqBaseInfo.HTML, "车库数量：", "</dd>", ref carStore))
                    {
                        carStore = CrawlHelper.ClearHTML(carStore);
                        // The count is the number before "个", so "1个" gives 1. A value that is not
                        // numeric leaves CarStoreCount at 0.
                        if (CrawlHelper.TrySubString1(carStore, "", "个", ref carStore))
                        {
                            int.TryParse(carStore, out villaData.CarStoreCount);
                        }
                    }
                    string carParkingPlace = string.Empty;//	车位数量：3个
                    if (CrawlHelper.TrySubString1(xqBaseInfo.HTML, "车位数量：", "</dd>", ref carParkingPlace))
                    {
                        carParkingPlace = CrawlHelper.ClearHTML(carParkingPlace);
                        // This works the same way as the garage count: "3个" gives 3.
                        if (CrawlHelper.TrySubString1(carParkingPlace, "", "个", ref carParkingPlace))
                        {
                            int.TryParse(carParkingPlace, out villaData.CarParkingPlace);
                        }
                    }

                    //<dt>配套设施：水电齐全,集中供暖,管道燃气,光纤入户</dt>
                    string houseHave = string.Empty;//	配套设施：
                    if (CrawlHelper.TrySubString1(xqBaseInfo.HTML, "配套设施：", "</dt>", ref houseHave))
                    {
                        houseHave = CrawlHelper.ClearHTML(houseHave);
                        // The text is split only on the ASCII comma. "水电齐全,集中供暖" yields two
                        // entries, but a full-width comma leaves the items joined in one entry.
                        villaData.HaveList.AddRange(houseHave.Split(','));
                    }
                }

                _houseData.VillaData = villaData;
            }
        }

        //是否别墅
        private bool CheckIsVilla()
        {
            bool isVilla = false;

            HtmlElement maindiv = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ElementIdStartsWith, "div", "nav20120416", ref maindiv))
            {
                List<HtmlElement> elemens = maindiv.GetElementsByTagName("dd");
                foreach (HtmlElement aele in elemens)
                {
                    if (CrawlHelper.EqualsString(aele.CssClass, "li_on") && CrawlHelper.ContainsString(aele.Text, "别墅"))
                    {
                        isVilla = true;
                        break;
                    }
                }
            }
            if (_htmlDocument.HTML.Contains("地上层数：") || _htmlDocument.HTML.Contains("建筑形式：") || _htmlDocument.HTML.Contains("地上层数："))
            {
                isVilla = true;
            }

            return isVilla;
        }

        /// <summary>
        /// Extracts fields for the layout that has a "price" dl. The steps are title and
        /// description, then price and area, then the "house" detail list, then contact, then
        /// pictures. Each step is skipped when its block is absent.
        /// </summary>
        void SetData1()
        {
            #region common
            HtmlElement titlediv = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ElementIdStartsWith, "div", "title flc",
                ref titlediv))
            {
                HtmlElement tmph1 = null;
                if (OpenlabHtmlHelper.TryGetTopHtmlElement(titlediv, "h1", ref tmph1))
                {
                    _houseData.Title = tmph1.Text.Trim();
                }
            }

            HtmlElement beizhu = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ElementIdStartsWith, "div", "beizhu", ref beizhu))
            {
                // The raw inner HTML is stored, markup included, not the plain text.
                _houseData.Content = beizhu.HTML;
            }
            #endregion
            #region ddd
            HtmlElement xqxq = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ElementIdStartsWith, "dl", "price", ref xqxq))
            {
                List<HtmlElement> dds = xqxq.GetElementsByTagName("dd");
                foreach (HtmlElement ddele in dds)
                {
                    HtmlElement dd = ddele;

                    string title = HouseData.GetTitle(dd.Text);
                    string info = HouseData.GetInfo(dd.Text);
                    title = CrawlHelper.ClearStrings(title, new[] { "　", " " });
                    if (string.IsNullOrEmpty(title))
                        continue;

                    switch (title)
                    {
                        case "总价":
                            // Every span whose class contains "red" is parsed, so the last one
                            // wins. A failed parse sets Price to 0. Any result below 1, including
                            // a real price below 1, falls back to GetPrice on the label's value
                            // text.
                            List<HtmlElement> spans = dd.GetElementsByTagName("span");
                            foreach (HtmlElement aspanele in spans)
                            {
                                HtmlElement aspan = aspanele;
                                string classstr = aspan.GetAttributeString("class", "");
                                if (!string.IsNullOrEmpty(classstr) && classstr.IndexOf("red") > -1)
                                {
                                    float.TryParse(aspan.Text, out _houseData.Price);
                                }
                            }
                            if (_houseData.Price < 1)
                            {
                                _houseData.Price = _houseData.GetPrice(info);
                            }
                            break;
                        case "建筑面积":
                            // In this layout the first span's text is parsed directly as a float.
                            // The span-less case goes through GetAreaSize instead.
                            if (dd.GetElementsByTagName("span").Count > 0)
                                float.TryParse(dd.GetElementsByTagName("span")[0].Text, out _houseData.BuildArea);
                            else
                                _houseData.BuildArea = _houseData.GetAreaSize(info);
                            break;
                        case "使用面积":
                            _houseData.UseArea = _houseData.GetAreaSize(info);
                            break;
                    }
                }
            }
            #endregion

            #region detail
            HtmlElement detailele = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ElementIdStartsWith, "dl", "house", ref detailele))
            {
                // All dt elements are queued before all dd elements. If a label appears in both,
                // the dd value is written last and wins.
                List<HtmlElement> tmpdds = new List<HtmlElement>();

                List<HtmlElement> dts = detailele.GetElementsByTagName("dt");
                List<HtmlElement> ddds = detailele.GetElementsByTagName("dd");
                if (dts != null)
                {
                    foreach (HtmlElement ele in dts)
                    {
                        HtmlElement dt = ele;
                        tmpdds.Add(dt);
                    }
                }
                if (ddds != null)
                {
                    foreach (HtmlElement ele in ddds)
                    {
                        HtmlElement dt = ele;
                        tmpdds.Add(dt);
                    }
                }

                foreach (HtmlElement ddele in tmpdds)
                {
                    HtmlElement dd = ddele;

                    string title = HouseData.GetTitle(dd.Text);
                    string info = HouseData.GetInfo(dd.Text);
                    title = CrawlHelper.ClearStrings(title, new[] { "　", " " });
                    if (string.IsNullOrEmpty(title))
                        continue;

                    switch (title)
                    {
                        case "楼盘名称":
                            string str = info;
                            // The value is split only at the first '('. For "A (B C D)", AreaName
                            // is "A", Wymc is "B" and CommName is "C D". Without a '(', or without
                            // a space after it, none of the three fields is set.
                            string[] s = str.Split(new[] { '(' }, 2);
                            if (s.Length == 2)
                            {
                                _houseData.AreaName = s[0].Trim();
                                string str2 = s[1].Trim();
                                string[] s2 = str2.Split(new[] { ' ' }, 2);
                                if (s2.Length == 2)
                                {
                                    _houseData.Wymc = s2[0].Trim();
                                    // Expects "AreaName(Wymc CommName)"; the text up to the last
                                    // ')' becomes CommName. If s2[1] has no ')', the whole
                                    // remaining text is used.
                                    int commEnd = s2[1].LastIndexOf(')');
                                    _houseData.CommName = (commEnd >= 0 ? s2[1].Substring(0, commEnd) : s2[1]).Trim();
                                }
                            }
                            break;
                        case "地址":
                            _houseData.Address = info;
                            break;
                        case "户型":
                            // The trimmed full text is passed, and ParseSouFun fills the existing
                            // HouseType object rather than replacing it.
                            _houseData.HouseType.ParseSouFun(HouseData.GetInfo(dd.Text.Trim()));
                            break;
                        case "楼层":
                            // GetFloor is called for its effect on _houseData; its return value,
                            // if any, is ignored.
                            _houseData.GetFloor(HouseData.GetInfo(dd.Text.Trim()));
                            break;
                        case "朝向":
                            // For example, "南北通透" becomes "南北".
                            _houseData.HouseOri = info.Replace("通透", "");
                            break;
                        case "装修":
                            _houseData.FitmentType = info;
                            break;
                        case "建筑年代":
                            // The whole dd text is handed to GetHouseYear, not the split value.
                            _houseData.HouseAge = _houseData.GetHouseYear(dd.Text);
                            break;
                        case "产权性质":
                            _houseData.Privilege = info;
                            break;
                        case "配套设施":
                            string houseHave = HouseData.GetInfo(dd.Text);
                            // The "暂无资料" placeholder is skipped. Otherwise '/' and the full-width
                            // '，' are turned into ',' before splitting, so "煤气/暖气，电梯" gives three
                            // items. They are stored in RentData.HouseHave, not VillaData.
                            if (houseHave != "暂无资料")
                            {
                                _houseData.RentData.HouseHave.AddRange(houseHave.Replace('/', ',').Replace('，', ',').Split(','));
                            }
                            break;
                    }
                }
            }
            #endregion

            #region contact
            HtmlElement contactinfo = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ElementIdStartsWith, "dl", "card",
                ref contactinfo))
            {
                string contactStr = contactinfo.HTML;
                // Spaces are removed from the whole card HTML first, so the markers below match
                // without surrounding padding.
                contactStr = CrawlHelper.ClearStrings(contactStr, new[] { "　", " " });

                string contract = string.Empty;
                // The contact name is everything after "联系人：" up to the next tag.
                if (CrawlHelper.TrySubString1(contactStr, "联系人：", "<", ref contract))
                {
                    _houseData.CustomerData.Customer = contract;
                }
                string tel = string.Empty;
                if (CrawlHelper.TrySubString1(contactStr, "手机：", "</", ref tel))
                {
                    // The phone text first runs from "手机：" to the next closing tag. The part after
                    // the first '>' is then kept, which drops the opening tag, so "<b>X" leaves
                    // "X".
                    if (CrawlHelper.TrySubString1(tel, ">", "", ref tel))
                    {
                        _houseData.CustomerData.CustomerTel = tel;
                    }
                }
            }
            #endregion
            #region image
            HtmlElement picele = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ElementIdStartsWith, "dl", "xqpic", ref picele))
            {
                // Only img elements nested inside a elements of the "xqpic" block are collected
                // here.
                List<HtmlElement> divs = picele.GetElementsByTagName("a");
                foreach (HtmlElement aele in divs)
                {
                    List<HtmlElement> imgeles = aele.GetElementsByTagName("img");
                    if (imgeles != null)
                    {
                        foreach (HtmlElement ele in imgeles)
                        {
                            HtmlElement imgele = ele;
                            HouseImage hi = HouseDataHelper.GetHouseImageByImageHE(imgele);
                            _houseData.AddPictureByHouseImage(hi);
                        }
                    }
                }
            }

            // The "xqpic0" element only acts as a switch. When it exists, the img elements of
            // every dd in the whole document are added, not just those inside that element.
            HtmlElement picele2 = _htmlDocument.GetElementById("xqpic0");
            if (picele2 != null)
            {
                List<HtmlElement> divs = _htmlDocument.GetElementsByTagName("dd");
                foreach (HtmlElement aele in divs)
                {
                    List<HtmlElement> imgeles = aele.GetElementsByTagName("img");
                    if (imgeles != null)
                    {
                        foreach (HtmlElement ele in imgeles)
                        {
                            HtmlElement imgele = ele;
                            HouseImage hi = HouseDataHelper.GetHouseImageByImageHE(imgele);
                            _houseData.AddPictureByHouseImage(hi);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Extracts fields for the layout without a "price" dl. It follows the same order as
        /// SetData1, but its blocks are "title", "describe mt10" and "base_info", and contact
        /// details come from b elements.
        /// </summary>
        void SetData2()
        {
            #region common
            HtmlElement titlediv = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ElementIdStartsWith, "div", "title", ref titlediv))
            {
                HtmlElement tmph1 = null;
                if (OpenlabHtmlHelper.TryGetTopHtmlElement(titlediv, "h1", ref tmph1))
                {
                    _houseData.Title = tmph1.Text.Trim();
                }
            }

            HtmlElement beizhu = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ElementIdStartsWith, "div", "describe mt10", ref beizhu))
            {
                HtmlElement beizhu2 = null;
                // Only the first top-level div inside the description block is kept, again as raw
                // HTML.
                if (OpenlabHtmlHelper.TryGetTopHtmlElement(beizhu, "div", ref beizhu2))
                {
                    _houseData.Content = beizhu2.HTML;
                }
            }
            #endregion

            #region base
            HtmlElement xqxq = null;
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.ElementIdStartsWith, "div", "base_info", ref xqxq))
            {
                List<HtmlElement> dds = new List<HtmlElement>();

                List<HtmlElement> dts = xqxq.GetElementsByTagName("dt");
                List<HtmlElement> ddds = xqxq.GetElementsByTagName("dd");
                if (dts != null)
                {
                    foreach (HtmlElement ele in dts)
                    {
                        HtmlElement dt = ele;
                        dds.Add(dt);
                    }
                }
                if (ddds != null)
                {
                    foreach (HtmlElement ele in ddds)
                    {
                        HtmlElement dt = ele;
                        dds.Add(dt);
                    }
                }

                // As in SetData1, the dt labels are handled before the dd labels, so a dd with the
                // same label overwrites a dt.
                foreach (HtmlElement ddele in dds)
                {
                    HtmlElement dd = ddele;

                    string title = HouseData.GetTitle(dd.Text);
                    string info = HouseData.GetInfo(dd.Text);
                    title = CrawlHelper.ClearStrings(title, new[] { "　", " " });
                    if (string.IsNullOrEmpty(title))
                        continue;

                    switch (title)
                    {
                        case "总价":
                            List<HtmlElement> spans = dd.GetElementsByTagName("span");
                            foreach (HtmlElement aspanele in spans)
                            {
                                HtmlElement aspan = aspanele;
                                string classstr = aspan.GetAttributeString("class", "");
                                if (!string.IsNullOrEmpty(classstr) && classstr.IndexOf("red") > -1)
                                {
                                    // This is the same rule as SetData1: the last red span wins,
                                    // and a result below 1 falls back to GetPrice.
                                    float.TryParse(aspan.Text, out _houseData.Price);
                                }
                            }
                            if (_houseData.Price < 1)
                            {
                                _houseData.Price = _houseData.GetPrice(info);
                            }
                            break;
                        case "户型":
                            _houseData.HouseType.ParseSouFun(HouseData.GetInfo(dd.Text.Trim()));
                            break;
                        case "建筑面积":
                            if (dd.GetElementsByTagName("span").Count > 0)
                                _houseData.BuildArea = _houseData.GetAreaSize(dd.GetElementsByTagName("span")[0].Text);
                            else
                                _houseData.BuildArea = _houseData.GetAreaSize(info);
                            break;
                        case "使用面积":
                            _houseData.UseArea = _houseData.GetAreaSize(info);
                            break;
                        case "年代":
                            // This layout labels the build year "年代", not "建筑年代", and passes the
                            // whole dd text.
                            _houseData.HouseAge = _houseData.GetHouseYear(dd.Text);
                            break;
                        case "朝向":
                            _houseData.HouseOri = info.Replace("通透", "");
                            break;
                        case "楼层":
                            _houseData.GetFloor(HouseData.GetInfo(dd.Text.Trim()));
                            break;
                        case "装修":
                            _houseData.FitmentType = info;
                            break;
                        case "住宅类别":
                            // Only this layout fills BuildType.
                            _houseData.BuildType = info;
                            break;
                        case "楼盘名称":
                            string str = info;

                            // This split follows the same rule as in SetData1: "A (B C D)" gives
                            // AreaName "A", Wymc "B" and CommName "C D".
                            string[] s = str.Split(new[] { '(' }, 2);
                            if (s.Length == 2)
                            {
                                _houseData.AreaName = s[0].Trim();
                                string str2 = s[1].Trim();
                                string[] s2 = str2.Split(new[] { ' ' }, 2);

                                if (s2.Length == 2)
                                {
                                    _houseData.Wymc = s2[0].Trim();
                                    _houseData.CommName = s2[1].Substring(0, s2[1].LastIndexOf(')')).Trim();
                                }
                            }
                            break;
                    }
                }
            }
            #endregion

            #region contact
            HtmlElement contactinfo = null;
            // Both lookups use the StartTag mode on b elements and share the contactinfo variable.
            // Each prefix removed here uses an ASCII colon, unlike the full-width "：" markers in
            // SetData1.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.StartTag, "b", "agentname", ref contactinfo))
            {
                _houseData.CustomerData.Customer = CrawlHelper.ClearStrings(contactinfo.Text, new[] { "联系人:" });
            }
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.StartTag, "b", "phone", ref contactinfo))
            {
                _houseData.CustomerData.CustomerTel = CrawlHelper.ClearStrings(contactinfo.Text, new[] { "手机:" });
            }
            #endregion

            #region image
            // Every div in the page is scanned. Only those whose class attribute equals exactly
            // "img" contribute pictures, so a div with class "img big" is ignored.
            List<HtmlElement> divs = _htmlDocument.GetElementsByTagName("div");
            foreach (HtmlElement aele in divs)
            {
                string classstr = aele.GetAttributeString("class", string.Empty);
                if (classstr != "img")
                {
                    continue;
                }

                List<HtmlElement> imgeles = aele.GetElementsByTagName("img");
                if (imgeles != null)
                {
                    foreach (HtmlElement ele in imgeles)
                    {
                        HtmlElement imgele = ele;
                        // Each img element is converted to a HouseImage and handed to
                        // AddPictureByHouseImage, the same path used by both image sections of
                        // SetData1.
                        HouseImage hi = HouseDataHelper.GetHouseImageByImageHE(imgele);
                        _houseData.AddPictureByHouseImage(hi);
                    }
                }
            }
            #endregion

        }

    }
}
