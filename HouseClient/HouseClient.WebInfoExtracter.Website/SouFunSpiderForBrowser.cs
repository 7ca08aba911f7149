/*
 * Extracts a sale or rental listing's details from a page shown in a WinForms WebBrowser and
 * stores them in the inherited HouseData fields. GetSellData and GetRentData each call TryAdapter
 * first. TryAdapter uses GetHouseType to classify the page from its guide links, re-reads the raw
 * page as code page 936 text and hands it to SouFunHouseBrowser. When that classification fails,
 * the method walks the div elements instead and dispatches on each div's class: header, info
 * blocks, description, community details and pictures. Label/value rows go through ParseHtmlColl,
 * which maps each label to a field, with GetAddress, GetHouseHave and the picture helpers filling
 * in details.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using HouseClient;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>
    /// Page adapter whose entry points are the GetSellData and GetRentData overrides; every parse
    /// writes into the same inherited fields, so later matches overwrite earlier ones unless a
    /// branch guards against it.
    /// </summary>
    public class SouFunSpiderForBrowser : HouseData
    {
        /// <summary>
        /// 从html属性，得到类名
        /// </summary>
        private const string ClassName = "classname";
        /// <summary>
        /// 获取销售数据
        /// </summary>
        /// <param name="browser"></param>
        public override void GetSellData(WebBrowser browser)
        {
            // When the text-based adapter recognises and dispatches the page, the DOM walk below
            // is skipped entirely.
            if (this.TryAdapter(browser))
            {
                return;
            }

            // Collected once up front; the loop further down dispatches on each div's class.
            HtmlElementCollection ayall = browser.Document.GetElementsByTagName("div");

            // The seller's phone is read from the value attribute of the element with id "mobile",
            // not from its text.
            HtmlElement dHidden = browser.Document.GetElementById("mobile");
            if (dHidden != null)
            {
                CustomerData.CustomerTel = dHidden.GetAttribute("value");
            }

            HtmlElementCollection colldl = browser.Document.GetElementsByTagName("dl");
            foreach (HtmlElement dl in colldl)
            {
                // Only the first dl with class "card" is used; its first dd supplies the contact
                // name, and the break stops the scan even when that dl has no dd.
                if (dl.GetAttribute(ClassName) == "card")
                {

                    HtmlElementCollection colldd = dl.GetElementsByTagName("dd");
                    if (colldd.Count > 0)
                    {
                        CustomerData.Customer = GetInfo(colldd[0].InnerText);
                    }

                    break;
                }
            }

            // Guards the "info" branch so that only the first div with that exact class is parsed,
            // keeping later info blocks from overwriting its fields.
            bool hasxiaoqu = false;

            foreach (HtmlElement ay in ayall)
            {
                string cname = ay.GetAttribute(ClassName);
                // Divs without a class can match none of the branches below, so they are skipped.
                if (string.IsNullOrEmpty(cname))
                {
                    continue;
                }

                // The guide text sets the sub-type to office or shop. If it names a rental (租房),
                // the whole page is re-parsed by GetRentData and this method returns without
                // collecting pictures here.
                if (cname.IndexOf("guide") > -1)
                {
                    if (ay.InnerText.Contains("写字楼"))
                    {
                        this.SubType = HouseDataSubType.OfficeRent;
                    }
                    else if (ay.InnerText.Contains("商铺"))
                    {
                        this.SubType = HouseDataSubType.ShopRent;
                    }
                    else if (ay.InnerText.Contains("租房"))
                    {
                        this.GetRentData(browser);
                        return;
                    }
                }
                else if (cname.Contains("title") && string.IsNullOrEmpty(this.Title))
                {
                    HtmlElementCollection h1all = ay.GetElementsByTagName("h1");
                    if (h1all.Count > 0)
                    {
                        this.Title = h1all[0].InnerText.Trim();
                    }
                }
                else if (!hasxiaoqu && cname == "info")
                {
                    hasxiaoqu = true;
                    // Labels in dt and values in dd are both passed through ParseHtmlColl, because
                    // either element can hold a complete "label：value" row.
                    ParseHtmlColl(ay.GetElementsByTagName("dt"));
                    ParseHtmlColl(ay.GetElementsByTagName("dd"));
                }
                else if (cname.StartsWith("describe") || cname.StartsWith("beizhu"))
                {
                    // With no child elements, the description is the markup before the first
                    // nested div. For example, "text<div…" has index 4, so Content becomes "text".
                    // An index of -1 (no div) or of 0 or 1 leaves Content unchanged.
                    if (ay.FirstChild == null)
                    {
                        string content = ay.InnerHtml;
                        int index = content.IndexOf("<div", StringComparison.InvariantCultureIgnoreCase);
                        if (index > 1)
                        {
                            this.Content = content.Substring(0, index);
                        }
                    }
                    else
                    {
                        // Otherwise the siblings are walked from the first child, and each one's
                        // outer HTML is appended to Content.
                        HtmlElement ele = ay.FirstChild;
                        while (true)
                        {
                            try
                            {
                                // The walk stops at the first null or untagged node, h2 heading,
                                // div with class "img", or div whose id starts with "esf".
                                if (ele == null ||
                                    ele.TagName == null ||
                                    ele.TagName.ToLower() == "h2" ||
                                  (ele.TagName.ToLower() == "div" &&
                                   ((!string.IsNullOrEmpty(ele.GetAttribute(ClassName)) && ele.GetAttribute(ClassName) == "img") ||
                                    (!string.IsNullOrEmpty(ele.Id) && ele.Id.StartsWith("esf")))))
                                {
                                    break;
                                }

                                // Siblings whose text contains the note or edit markers are
                                // skipped rather than stopping the walk.
                                if (ele.InnerText.Contains("我的备注") || ele.InnerText.Contains("编辑"))
                                {
                                    ele = ele.NextSibling;
                                    continue;
                                }

                                this.Content += ele.OuterHtml;
                                ele = ele.NextSibling;
                            }
                            catch (Exception ex)
                            {
                                // Any failure while reading an element is logged and ends the
                                // walk; whatever was appended to Content before it stays.
                                LogManager.Error("SunFunHouseData.GetSell", ex);
                                break;
                            }
                        }
                    }
                }
                else if (cname == "xiaoqu")
                {
                    // Each child of the community block is matched by the label that
                    // HouseData.GetTitle returns; this label keeps its inner spaces, unlike the
                    // normalised keys in ParseHtmlColl.
                    foreach (object ob in ay.Children)
                    {
                        HtmlElement dt = (HtmlElement)ob;
                        switch (HouseData.GetTitle(dt.InnerText))
                        {
                            case "物 业 费":
                                this.ServiceCharge = GetPrice(HouseData.GetInfo(dt.InnerText));
                                break;
                            case "交通状况":
                                this.Traffic = HouseData.GetInfo(dt.InnerText);
                                break;
                            case "物业类型":
                                this.BuildType = HouseData.GetInfo(dt.InnerText);
                                break;
                        }
                    }
                }
                else if (cname == "img")
                {
                    // On the sale path the whole "img" div is passed to AddPicture; the rental
                    // path passes the anchors inside it instead.
                    this.AddPicture(ay);
                }
            }
            // Runs after the DOM walk, but not after a TryAdapter success or a hand-off to
            // GetRentData.
            this.GetPictures(browser);
        }
        /// <summary>
        /// 得到租房信息
        /// </summary>
        /// <param name="browser"></param>
        public override void GetRentData(WebBrowser browser)
        {
            //解析并设置数据
            if (this.TryAdapter(browser))
            {
                // Same short-circuit as the sale path: a successful adapter dispatch ends the
                // method.
                return;
            }

            // Set before any DOM parsing, so fields filled below belong to a rental record.
            this.DataType = HouseDataType.Rent;

            HtmlElementCollection ayall = browser.Document.GetElementsByTagName("div");

            // On rental pages the phone is read from the element with id "Hidden1", and the
            // contact name from the first dd under id "login".
            HtmlElement dHidden = browser.Document.GetElementById("Hidden1");
            if (dHidden != null)
            {
                CustomerData.CustomerTel = dHidden.GetAttribute("value");
            }
            HtmlElement dLogin = browser.Document.GetElementById("login");
            if (dLogin != null)
            {
                HtmlElementCollection colldd = dLogin.GetElementsByTagName("dd");
                if (colldd.Count > 0)
                {
                    CustomerData.Customer = GetInfo(colldd[0].InnerText);
                }
            }
            foreach (HtmlElement ay in ayall)
            {
                string cname = ay.GetAttribute("className");
                // Unlike the sale path, a "租房" guide here only leaves the sub-type as it is; only
                // office and shop text change it.
                if (cname.IndexOf("guide") > -1)
                {
                    if (ay.InnerText.Contains("写字楼"))
                    {
                        this.SubType = HouseDataSubType.OfficeRent;
                    }
                    else if (ay.InnerText.Contains("商铺"))
                    {
                        this.SubType = HouseDataSubType.ShopRent;
                    }
                }
                else if (cname == "main_center" || cname == "info")
                {
                    // Every div with class "main_center" or "info" is processed, so the h1 of the
                    // last such div wins the title.
                    if (ay.GetElementsByTagName("h1").Count > 0)
                    {
                        Title = ay.GetElementsByTagName("h1")[0].InnerText.Trim();
                    }
                    HtmlElementCollection dllist = ay.GetElementsByTagName("dl");
                    foreach (HtmlElement dl in dllist)
                    {
                        cname = dl.GetAttribute(ClassName);
                        // Children of dl blocks with these classes are parsed first. The div's dt
                        // and dd elements are then parsed as well, so a row found both ways is
                        // applied twice and the later value stands.
                        if (cname == "borderb" ||
                            cname == "price" ||
                            cname == "house" || cname == "card")
                        {
                            ParseHtmlColl(dl.Children);
                        }
                    }
                    dllist = ay.GetElementsByTagName("dt");
                    ParseHtmlColl(dllist);
                    dllist = ay.GetElementsByTagName("dd");
                    ParseHtmlColl(dllist);
                }
                else if (cname.StartsWith("describe") || cname.StartsWith("beizhu"))
                {
                    // An empty first child is treated like no child, and the text before the first
                    // nested div is used instead.
                    if (ay.FirstChild == null || string.IsNullOrEmpty(ay.FirstChild.InnerHtml))
                    {
                        string content = ay.InnerHtml;
                        int index = content.IndexOf("<div", StringComparison.InvariantCultureIgnoreCase);
                        if (index > 1)
                        {
                            Content = content.Substring(0, index);
                        }
                    }
                    else
                    {
                        HtmlElement ele = ay.FirstChild;
                        while (true)
                        {
                            try
                            {
                                if (ele == null ||
                                    ele.TagName == null ||
                                    ele.TagName.ToLower() == "h2" ||
                                  (ele.TagName.ToLower() == "div" &&
                                   ((!string.IsNullOrEmpty(ele.GetAttribute(ClassName)) && ele.GetAttribute(ClassName) == "img") ||
                                    (!string.IsNullOrEmpty(ele.Id) && ele.Id.StartsWith("esf")))))
                                {
                                    break;
                                }

                                if (ele.InnerText.Contains("我的备注") || ele.InnerText.Contains("编辑"))
                                {
                                    ele = ele.NextSibling;
                                    continue;
                                }

                                Content += ele.OuterHtml;
                                ele = ele.NextSibling;
                            }
                            catch (Exception ex)
                            {
                                LogManager.Error("SunFunHouseData.GetSell", ex);
                                break;
                            }
                        }

                    }

                    // After the text walk, each anchor inside a div with class "img" in the
                    // description block is added as a picture.
                    HtmlElementCollection divbeizhu = ay.GetElementsByTagName("div");
                    foreach (HtmlElement divb in divbeizhu)
                    {
                        if (divb.GetAttribute(ClassName) == "img")
                        {
                            HtmlElementCollection alist = divb.GetElementsByTagName("a");
                            foreach (HtmlElement a in alist)
                            {
                                AddPicture(a);
                            }
                        }
                    }
                }
                else if (cname == "xiaoqu")
                {
                    // Same community fields as the sale path: the label chooses service charge,
                    // property type or traffic.
                    foreach (object ob in ay.Children)
                    {
                        HtmlElement dt = (HtmlElement)ob;
                        switch (HouseData.GetTitle(dt.InnerText))
                        {
                            case "物 业 费":
                                this.ServiceCharge = GetPrice(HouseData.GetInfo(dt.InnerText));
                                break;
                            case "物业类型":
                                this.BuildType = HouseData.GetInfo(dt.InnerText);
                                break;
                            case "交通状况":
                                this.Traffic = HouseData.GetInfo(dt.InnerText);
                                break;
                        }
                    }
                }
                else if (cname.Contains("pic"))
                {
                    //例子
                    //http://zu.soufun.com/shou_10_4173570_205_2448998489.htm
                    GetDivPictures(ay);
                }
            }

            // Runs on every rental parse that reaches the end of the DOM walk.
            this.GetPictures(browser);
        }
        /// <summary>
        /// Maps label/value rows to fields. Each element's text is split by GetTitle and GetInfo,
        /// and elements with no label are skipped.
        /// </summary>
        private void ParseHtmlColl(HtmlElementCollection coll)
        {
            string tc;
            foreach (HtmlElement dt in coll)
            {
                tc = GetTitle(dt.InnerText);
                if (string.IsNullOrEmpty(tc))
                {
                    continue;
                }
                string vinfo = GetInfo(dt.InnerText);
                string cname;
                // The key drops full-width (U+3000) and ASCII spaces, so "物 业 费" matches the "物业费"
                // case. Cases written with a full-width colon only match if GetTitle keeps it.
                switch (tc.Replace("　", "").Replace(" ", ""))
                {
                    case "总价":
                        // The total price is taken from a span whose class contains "red". A
                        // failed float.TryParse leaves Price at 0, and any result below 1 falls
                        // back to GetPrice on the row text.
                        foreach (HtmlElement span in dt.GetElementsByTagName("span"))
                        {
                            cname = span.GetAttribute(ClassName);
                            if (!string.IsNullOrEmpty(cname) && cname.IndexOf("red") > -1)
                            {
                                float.TryParse(span.InnerText, out this.Price);
                            }
                        }
                        if (this.Price < 1f)
                        {
                            this.Price = GetPrice(vinfo);
                        }
                        break;
                    case "租金":
                        this.Price = GetPrice(vinfo);
                        break;
                    case "建筑面积":
                        // A span inside the row holds the area number and is preferred; without
                        // one, GetAreaSize parses the row text.
                        if (dt.GetElementsByTagName("span").Count > 0)
                        {
                            float.TryParse(dt.GetElementsByTagName("span")[0].InnerText, out this.BuildArea);
                        }
                        else
                        {
                            this.BuildArea = GetAreaSize(vinfo);
                        }
                        break;
                    case "物业费":
                        this.ServiceCharge = GetPrice(vinfo);
                        break;
                    case "使用面积":
                        this.UseArea = GetAreaSize(vinfo);
                        break;
                    case "出租面积":
                    case "面积":
                        this.BuildArea = GetAreaSize(vinfo);
                        break;
                    case "地址":
                    case "楼盘地址":
                        GetAddress(dt);
                        break;
                    case "户型":
                        // The house layout is parsed by HouseType.ParseSouFun from the trimmed
                        // row.
                        this.HouseType.ParseSouFun(GetInfo(dt.InnerText.Trim()));
                        break;
                    case "建筑年代":
                    case "年代":
                        this.HouseAge = GetHouseYear(dt.InnerText);
                        break;
                    case "联系人："://租房
                        this.CustomerData.Customer = vinfo;
                        break;
                    case "手机：":
                        this.CustomerData.CustomerTel = vinfo;
                        break;
                    case "朝向":
                        // The "通透" wording is removed from the orientation value.
                        this.HouseOri = vinfo.Replace("通透", "");
                        break;
                    case "物业类型":
                        this.BuildType = vinfo;
                        break;
                    case "铺面类型":
                        this.ShopData.Type = vinfo;
                        break;
                    case "类型":
                        this.OfficeData.Type = vinfo;
                        break;
                    case "等级":
                        this.OfficeData.PropertyGrade = vinfo;
                        break;
                    case "楼盘":
                    case "楼盘名称":
                        // Splits "area(name rest)" in two steps. For example, "A(B C D)" gives
                        // AreaName "A", then "B C D)" splits once on a space into Wymc "B" and "C
                        // D)". CommName is "C D", the text before the last ')'. Without '(' or a
                        // space, none of the three fields is set.
                        string tv = vinfo;
                        string[] anames = tv.Split(new char[] { '(' }, 2);
                        if (anames.Length == 2)
                        {
                            this.AreaName = anames[0].Trim();
                            string dnames = anames[1].Trim();
                            string[] dnl = dnames.Split(new char[] { ' ' }, 2);
                            if (dnl.Length == 2)
                            {
                                this.Wymc = dnl[0].Trim();
                                this.CommName = dnl[1].Substring(0, dnl[1].LastIndexOf(')')).Trim();
                            }
                        }
                        break;
                    case "住宅类别":
                        this.BuildType = vinfo;
                        break;
                    case "楼层":
                        // The floor row is passed to GetFloor after trimming and taking its value
                        // part.
                        this.GetFloor(HouseData.GetInfo(dt.InnerText.Trim()));
                        break;
                    case "建筑类别"://是否在整栋楼中间建筑
                        this.JZWX = vinfo;
                        break;
                    case "装修":
                        this.FitmentType = vinfo;
                        break;
                    case "产权性质":
                        this.Privilege = vinfo;
                        break;
                    case "配套设施":
                    case "室内设施":
                    case "房屋配套":
                    case "配置":
                    case "设施":
                        // Every facility label shares one handler, which appends entries to
                        // RentData.HouseHave.
                        GetHouseHave(dt);
                        break;
                    case "支付方式":
                        this.RentData.Payment = HousePayment.Parse(vinfo);
                        break;
                    case "租赁方式":
                        // Only the exact value "合租" gives a shared rental; any other value,
                        // including empty, means a whole rental.
                        this.RentData.RentType = vinfo == "合租" ? RentType.Shared : RentType.WholeRent;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 从一个标签里面搜索地址
        /// </summary>
        /// <param name="dl">要搜索的元素</param>
        private void GetAddress(HtmlElement dl)
        {
            // Uses the first link's text if the row has any links, else the second child's value,
            // else the row's own value.
            HtmlElementCollection aColl = dl.GetElementsByTagName("a");
            if (aColl.Count > 0)//得到超级链接标签的地址
            {
                this.Address = aColl[0].InnerText.Trim();
            }
            else
            {
                if (dl.Children.Count > 1)//得标签后的数据
                {
                    this.Address = GetInfo(dl.Children[1].InnerText.Trim());
                }
                else
                {
                    this.Address = GetInfo(dl.InnerText.Trim());
                }
            }
            // If those leave an empty address, the row's outer text is tried as a last source.
            if (string.IsNullOrEmpty(this.Address))
            {
                this.Address = GetInfo(dl.OuterText.Trim());
            }

            // Cuts from the last '[' onwards, so "Road 12 [tag]" becomes "Road 12". A bracket-free
            // address is left as it is.
            int last = this.Address.LastIndexOf('[');//去掉楼盘地址中的[格调]
            if (last > -1)
            {
                this.Address = this.Address.Substring(0, last).Trim();
            }
        }
        /// <summary>
        /// 得到一个本级div中的所有图片
        /// </summary>
        /// <param name="div"></param>
        private void GetDivPictures(HtmlElement div)
        {
            // Every anchor anywhere under the div is passed to AddPicture, nested ones included.
            foreach (HtmlElement e in div.GetElementsByTagName("a"))
            {
                AddPicture(e);
            }
        }
        /// <summary>
        /// 查询楼盘图片
        /// </summary>
        /// <param name="browser">要查询的浏览器</param>
        private void GetPictures(WebBrowser browser)
        {
            // An element with id "xqpic0" acts as a gate. Only when it exists is every dd in the
            // whole document passed to AddPicture, not just the dd elements near it.
            HtmlElement ele = browser.Document.GetElementById("xqpic0");
            if (ele != null)
            {
                foreach (HtmlElement dd in browser.Document.GetElementsByTagName("dd"))
                {
                    AddPicture(dd);
                }
            }
        }
        /// <summary>
        /// 得到配套设施
        /// </summary>
        /// <param name="ele"></param>
        private void GetHouseHave(HtmlElement ele)
        {
            // When the value is not the "no data" marker, '/' and full-width commas are turned
            // into ',' before splitting. For example, "A/B，C" adds "A", "B" and "C". Empty pieces,
            // as from "A,,B", are added too.
            string eleinfo = HouseData.GetInfo(ele.InnerText);
            if (eleinfo != "暂无资料")
            {
                this.RentData.HouseHave.AddRange(eleinfo.Replace('/', ',').Replace('，', ',').Split(','));
            }
        }
        /// <summary>
        /// Adjusts the capture offsets from the image size. A 400×300 image (wide and over 320)
        /// gets x = -124. A 200×300 image gets y = -75. A 300×200 image leaves both offsets as
        /// passed in. Only one offset is changed per call.
        /// </summary>
        public override void GetCapturePostion(Image portrait, ref int x, ref int y)
        {
            if (portrait.Width > portrait.Height && portrait.Width > 320)//对于宽图
            {
                x = -124;
            }
            else if (portrait.Height > 210)
            {
                y = -75;
            }
        }
        /// <summary>
        /// 解析并设置数据
        /// </summary>
        /// <param name="browser"></param>
        /// <returns>解析成功返回True</returns>
        private bool TryAdapter(WebBrowser browser)
        {
            // Returns true only when one of the SouFunHouseBrowser setters was called. The
            // rentType result from GetHouseType is not used here.
            bool istryOk = false;

            HouseDataType dataType = HouseDataType.Rent;
            HouseDataSubType subType = HouseDataSubType.None;
            RentType rentType = RentType.WholeRent;
            if (GetHouseType(browser, out dataType, out subType, out rentType))
            {
                // The page is decoded as code page 936. DocumentStream is preferred; when it is
                // null, DocumentText is encoded into that code page and read back through the same
                // reader.
                string content = string.Empty;

                //解码数据，使用浏览器直接读取中文是乱码。
                using (StreamReader reader = new StreamReader(browser.DocumentStream ?? new MemoryStream(Encoding.GetEncoding(936).GetBytes(browser.DocumentText)), Encoding.GetEncoding(936)))
                {
                    content = reader.ReadToEnd();
                }

                //落实数据类型进行解析
                if (subType == HouseDataSubType.None)
                {
                    if (dataType == HouseDataType.Rent)
                    {
                        istryOk = true;
                        SouFunHouseBrowser.SetData(HouseDataType.Rent, this, content);
                    }
                    else if (dataType == HouseDataType.Sell)
                    {
                        istryOk = true;
                        SouFunHouseBrowser.SetData(HouseDataType.Sell, this, content);
                    }
                }
                else if (subType == HouseDataSubType.OfficeRent)
                {
                    if (dataType == HouseDataType.Rent)
                    {
                        istryOk = true;
                        SouFunHouseBrowser.SetOfficData(HouseDataType.Rent, this, content);
                    }
                    else if (dataType == HouseDataType.Sell)
                    {
                        istryOk = true;
                        SouFunHouseBrowser.SetOfficData(HouseDataType.Sell, this, content);
                    }
                }
                else if (subType == HouseDataSubType.ShopRent)
                {
                    if (dataType == HouseDataType.Rent)
                    {
                        istryOk = true;
                        SouFunHouseBrowser.SetShopData(HouseDataType.Rent, this, content);
                    }
                    else if (dataType == HouseDataType.Sell)
                    {
                        istryOk = true;
                        SouFunHouseBrowser.SetShopData(HouseDataType.Sell, this, content);
                    }
                }
            }

            return istryOk;
        }
        /// <summary>
        /// 判断房源类型
        /// </summary>
        /// <param name="browser"></param>
        /// <returns></returns>
        private bool GetHouseType(WebBrowser browser, out HouseDataType dataType, out HouseDataSubType subType, out RentType rentType)
        {
            // Fills the out values with defaults (whole rental, no sub-type) so that a false
            // return still leaves them set.
            bool istryOk = false;
            dataType = HouseDataType.Rent;
            subType = HouseDataSubType.None;
            rentType = RentType.WholeRent;
            HtmlElement guideElement = null;
            if (guideElement == null)
            {
                // Three class spellings of the guide div are tried in turn. The first that yields
                // an element is used and stops the later attempts.
                DotNetHtmlHelper.TryGetTopElementByClass(browser.Document, "div", "guide  mb10", ref guideElement);
            }
            if (guideElement == null)
            {
                DotNetHtmlHelper.TryGetTopElementByClass(browser.Document, "div", "guide mb10", ref guideElement);
            }
            if (guideElement == null)
            {
                DotNetHtmlHelper.TryGetTopElementByClass(browser.Document, "div", "guide mb10 blue", ref guideElement);
            }
            if (guideElement != null)
            {
                HtmlElementCollection collection = guideElement.GetElementsByTagName("a");
                if (collection != null && collection.Count > 0)
                {
                    // Links are checked in document order, and the first one containing a known
                    // keyword decides the result and ends the loop.
                    foreach (HtmlElement element in collection)
                    {
                        if (element.InnerText.ContainsString("商铺"))
                        {
                            HtmlElement cElemnet = null;
                            // Shop and office pages also need a dd with class "li_on": its text
                            // containing "出租" means rent, otherwise sell. If no such dd exists,
                            // the loop still stops and false is returned, even when a later link
                            // would have matched.
                            if (DotNetHtmlHelper.TryGetTopElementByClass(browser.Document, "dd", "li_on", ref cElemnet))
                            {
                                istryOk = true;
                                subType = HouseDataSubType.ShopRent;

                                if (cElemnet.InnerText.ContainsString("出租"))
                                {
                                    dataType = HouseDataType.Rent;
                                }
                                else
                                {
                                    dataType = HouseDataType.Sell;
                                }
                            }
                            break;
                        }
                        else if (element.InnerText.ContainsString("写字楼"))
                        {
                            HtmlElement cElemnet = null;
                            if (DotNetHtmlHelper.TryGetTopElementByClass(browser.Document, "dd", "li_on", ref cElemnet))
                            {
                                istryOk = true;
                                subType = HouseDataSubType.OfficeRent;

                                if (cElemnet.InnerText.ContainsString("出租"))
                                {
                                    dataType = HouseDataType.Rent;
                                }
                                else
                                {
                                    dataType = HouseDataType.Sell;
                                }
                            }
                            break;
                        }
                        else if (element.InnerText.ContainsString("租房"))
                        {
                            // Rental and second-hand sale links succeed without the "li_on" check
                            // and keep the sub-type None.
                            subType = HouseDataSubType.None;
                            dataType = HouseDataType.Rent;
                            rentType = RentType.WholeRent;
                            istryOk = true;
                            break;
                        }
                        else if (element.InnerText.ContainsString("二手房"))
                        {
                            subType = HouseDataSubType.None;
                            dataType = HouseDataType.Sell;
                            istryOk = true;
                            break;
                        }
                    }
                }
            }

            return istryOk;
        }
    }
}
