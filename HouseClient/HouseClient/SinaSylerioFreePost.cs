/*
 * Automates posting a property listing through a real-estate site's web forms. LoginProc loads the
 * login page and either asks the user for a captcha or submits at once, and SubmitLogin judges
 * from the returned page whether posting is possible. For each listing, PostHouseData loads the
 * add-house form for the listing's sub type and trade type. GetAreaInfo then fills the community
 * fields from an AJAX lookup, and WriteForm fills the other fields by matching each form-item
 * div's label text before saving. If the save reply is the picture page, UploadImages and
 * UploadImage call each other to send up to eight images, each one adding picture fields to
 * curPage. PostImageInfo then submits that page and reports the new listing's link and id, with
 * curPage, CurUrl, the image queue, userId and uploadPath carrying state between these steps in
 * this order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Drawing;
using System.Net;
using System.Collections;
using System.IO;

using Openlab.Utils;
using Openlab.Utils.Html;

using HouseCommon;

namespace HouseClient
{
    /// <summary>
    /// 新浪房地产-发布房源
    /// </summary>
    public class SinaSylerioFreePost : HousePostBase
    {
        /// <summary>
        /// Stores the listing's area name in curAreaName and looks it up. PostHouseData calls this
        /// right after parsing the add-house form into curPage.
        /// </summary>
        private void GetAreaInfo()
        {
            this.curAreaName = this.CurrentHouseData.AreaName;
            this.GetAreaInfo(this.curAreaName);
        }

        private void GetAreaInfo(string areaName)
        {
            // The random _ parameter makes every lookup URL different. The area name is appended
            // exactly as it stands.
            string url = GetContextUrl(this.CurUrl, "/ajax/ajaxgetcommunity?_=" + this._ran.Next().ToString() + "&key=" + areaName);
            string result = this.PostHelper.DownloadString(url, this.CurUrl);

            bool resultFlag = false;
            if (!string.IsNullOrEmpty(result))
            {
                try
                {
                    result = CrawlHelper.ConvertUnionToGB2312(result);
                    HtmlDocument html = HtmlDocument.Create(result);
                    // If the decoded text is not a JSON object, htable is null and the ContainsKey
                    // call throws. That lands in the catch below and ends this listing with the
                    // area error.
                    Hashtable htable = Openlab.Utils.JSON.JsonDecode(result) as Hashtable;
                    ArrayList datalist = null;
                    if (htable.ContainsKey("data"))
                    {
                        datalist = htable["data"] as ArrayList;
                    }
                    if (datalist != null && datalist.Count > 0)
                    {
                        // Only the first row of data is used. Its positions map to community name
                        // (1), district (3), block (4), house site (2) and community id (0), in
                        // the order WriteAreaInfo expects.
                        ArrayList firstArea = datalist[0] as ArrayList;
                        WriteAreaInfo(firstArea[1].ToString(), firstArea[3].ToString(),
                            firstArea[4].ToString(), firstArea[2].ToString(), firstArea[0].ToString());
                        resultFlag = true;
                    }
                }
                catch (Exception ex)
                {
                    // A parse failure logs the raw reply and moves to the next listing through
                    // PostNext, so WriteForm is not reached on this path.
                    LogManager.Error("SinaSylerioAreaInfo.GetArea", ex, result);
                    this.PostNext(StringResource.AreaError);
                    return;
                }
            }

            // With an empty reply or no rows, the fields fall back to the listing's own data: the
            // area name cut to 25 by CrawlHelper.SubString, Wymc as district, CommName as block,
            // Address as house site and community id 0.
            if (!resultFlag)
            {
                WriteAreaInfo(CrawlHelper.SubString(this.CurrentHouseData.AreaName, 25),
                    this.CurrentHouseData.Wymc, this.CurrentHouseData.CommName, this.CurrentHouseData.Address, "0");
            }

            // Both the lookup path and the fallback path continue into WriteForm, which fills and
            // saves the rest of the form.
            WriteForm();
        }

        /// <summary>
        /// Writes the five community inputs of curPage by field name. The parameter order differs
        /// from the JSON row order, so callers map positions explicitly.
        /// </summary>
        private void WriteAreaInfo(string communityname, string viewdistrict,
            string viewblock, string housesite, string communityid)
        {
            this.curPage.SetValue("communityname", communityname);
            this.curPage.SetValue("district", viewdistrict);
            this.curPage.SetValue("block", viewblock);
            this.curPage.SetValue("housesite", housesite);
            this.curPage.SetValue("communityid", communityid);
        }

        /// <summary>
        /// Area name of the listing being posted, set by GetAreaInfo().
        /// </summary>
        private string curAreaName = null;
        /// <summary>
        /// Images still waiting to be uploaded for the current listing. Null means the queue has
        /// not been built yet, and PostHouseData resets it to null for every listing.
        /// </summary>
        private Queue<HouseImage> houseAllImages = null;
        /// <summary>
        /// Account id read from the picture page and sent as uid with each image upload. Once set,
        /// it is kept for later listings.
        /// </summary>
        private string userId = null;
        /// <summary>
        /// Drives the image loop. Each call uploads one queued image, and UploadImage calls back
        /// here when done, so the queue shrinks by one per round trip until PostImageInfo submits
        /// the page.
        /// </summary>
        private void UploadImages()
        {
            if (this.houseAllImages == null)
            {
                List<HouseImage> imageInfoList = this.CurrentHouseData.AllImages;
                // At most the first eight images are sent; for example, a listing with twelve
                // images uploads only images 0 to 7.
                if (imageInfoList.Count > 8) imageInfoList = imageInfoList.GetRange(0, 8);

                this.houseAllImages = HouseHelper.Instance.ListToQueue<HouseImage>(imageInfoList);
            }

            // The cuid field is preferred over agentid. If the page has neither, userId stays
            // empty.
            if (string.IsNullOrEmpty(this.userId))
            {
                TextField cuidField = this.curPage.GetFieldByName("cuid");
                if (cuidField != null) this.userId = cuidField.FieldValue;
                else
                {
                    TextField agentIdField = this.curPage.GetFieldByName("agentid");
                    if (agentIdField != null) this.userId = agentIdField.FieldValue;
                }
            }
            if (this.houseAllImages.Count > 0)
            {
                this.UploadImage(this.houseAllImages.Dequeue());
            }
            else
            {
                this.PostImageInfo();
            }
        }

        /// <summary>
        /// Uploads one image as a multipart form. When the reply reports status 200, it appends the
        /// returned picture id, md5 and extension as array-style fields of curPage, so that
        /// PostImageInfo submits them all together.
        /// </summary>
        private void UploadImage(HouseImage img)
        {
            string uploadImgUrl = HousePostBase.GetContextUrl(this.CurUrl, this.uploadPath);

            string imgType = null;
            // Frame, Model and Real map to the codes xq, fx and sn. The code names both the
            // pictype parameter and the pixdata_ field group. Any other image type leaves imgType
            // null.
            switch (img.ImageType)
            {
                case HouseImageEnum.Frame:
                    imgType = "xq";
                    break;
                case HouseImageEnum.Model:
                    imgType = "fx";
                    break;
                case HouseImageEnum.Real:
                    imgType = "sn";
                    break;
                default:
                    break;
            }

            // These text parts go with the file part named Filedata. CityId is the client_citycode
            // value that WriteForm parsed from the picture page.
            Dictionary<string, string> textPara = new Dictionary<string, string>();
            textPara["Filename"] = Path.GetFileName(img.LocalImage);
            textPara["act"] = "1";
            textPara["fromtype"] = this.CityId;
            textPara["pictype"] = imgType;
            textPara["uid"] = this.userId;
            textPara["fileext"] = "*.jpg;*.png";
            textPara["folder"] = "/uploadimg/iframe/";
            textPara["Upload"] = "Submit Query"; 

            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["User-Agent"] = "Shockwave Flash";

            // uploadPath stops just before &pictype= (see WriteForm), so the type is appended here
            // to rebuild the full upload URL.
            uploadImgUrl = uploadImgUrl + "&pictype=" + imgType; 

            string result = base.UploadImage(img, textPara, headers, uploadImgUrl, uploadImgUrl, "Filedata", "image/pjpeg");

            if (!string.IsNullOrEmpty(result))
            {
                try
                {
                    // Success is recognised by the literal text "status":"200" before decoding.
                    // Any other reply is ignored, and the loop goes on with the next image.
                    if (result.Contains("\"status\":\"200\""))
                    {
                        Hashtable htable = Openlab.Utils.JSON.JsonDecode(result) as Hashtable;
                        // The picture details may sit inside a file member. Without one, id, md5
                        // and type are read from the top-level object.
                        if (htable.ContainsKey("file"))
                        {
                            htable = htable["file"] as Hashtable;
                        }

                        // The first successful upload sets pixcover to 0| plus its type code, for
                        // example 0|sn. Later uploads find it filled and leave it alone.
                        TextField coverField = this.curPage.GetFieldByName("pixcover");
                        if (coverField == null || string.IsNullOrEmpty(coverField.FieldValue))
                        {
                            this.curPage.SetValue("pixcover", "0|" + imgType);
                        }

                        // Fields are added, not set, so each image adds one more entry to the []
                        // arrays of its type group; for example, two sn images produce two
                        // pixdata_sn[picid][] fields.
                        TextField picIdField = new TextField("pixdata_" + imgType + "[picid][]", htable["id"].ToString());
                        this.curPage.AddField(picIdField);

                        TextField fromApyField = new TextField("pixdata_" + imgType + "[fromtype][]", "2");
                        this.curPage.AddField(fromApyField);

                        TextField picTypeField = new TextField("pixdata_" + imgType + "[pictype][]", imgType);
                        this.curPage.AddField(picTypeField);

                        TextField picmd5 = new TextField("pixdata_" + imgType + "[picmd5][]", htable["md5"].ToString());
                        this.curPage.AddField(picmd5);

                        TextField picExtField = new TextField("pixdata_" + imgType + "[picext][]", htable["type"].ToString());
                        this.curPage.AddField(picExtField);
                    }
                }
                catch(Exception ex)
                {
                    // Errors are only logged. The loop still continues with the call below.
                    LogManager.Error("SinaSylerioFreePost.error", ex, result);
                }
            }
            // Calling back into UploadImages advances the queue, so each image adds one nested
            // call before PostImageInfo runs.
            this.UploadImages();
        }

        #region 发布
        /// <summary>
        /// Login page address. It is also the base against which links found after login are
        /// resolved.
        /// </summary>
        private readonly string _loginUrl = "http://j.esf.sina.com.cn/login?ver=4.0";
        /// <summary>
        /// Parsed success page from PostImageInfo, searched for the new listing's link.
        /// </summary>
        private HtmlDocument curDoc = null;
        /// <summary>
        /// The form currently being filled: first the login form, then the add-house form, then the
        /// picture page. Each stage replaces it.
        /// </summary>
        private HousePostWebPage curPage = null;

        /// <summary>
        /// The base class is given the GB2312 encoding for the pages it reads and posts.
        /// </summary>
        public SinaSylerioFreePost():base(Encoding.GetEncoding("gb2312"))
        {
        }

        /// <summary>
        /// Separate sell and rent form links, collected after login when the page has no single
        /// publish link. Finding both sets isNewPost.
        /// </summary>
        private string sellUrl = null;
        private string rentUrl = null;
        private string Tag = "SinaSylerioFreePost.";
        /// <summary>
        /// Loads the login page, copies its cookies onto the parent domain and fills in the user
        /// name and password. It then either shows a captcha to the user or submits right away; the
        /// outcome reaches LoginCallback through SubmitLogin.
        /// </summary>
        protected override void LoginProc()
        {
            string loginPage = base.PostHelper.DownloadString(this._loginUrl);
            this.CurUrl = this._loginUrl;
            if (!string.IsNullOrEmpty(loginPage))
            {
                // Cookies from this response are re-added with the parent domain, so requests to
                // other hosts under that domain also carry them.
                this.GetUserCookie(this._loginUrl, ".sina.com.cn");

                this.curPage = HousePostWebPage.Create(loginPage);
                this.curPage.SetValue("username", this.CurrentSiteUser.UserName);
                this.curPage.SetValue("password", this.CurrentSiteUser.Password);
                TextField textField = curPage.GetFieldByName("authcode");
                // When a captcha field is present, login waits for the user.
                // InputImageCodeCallback checks the code and then calls SubmitLogin.
                if (textField != null)
                {
                    this.UserInputImageCode(new InputImageCodeArgs(this, this.ReGetImageCode(), "请输入登录验证码"));
                }
                else
                {
                    this.SubmitLogin(string.Empty);
                }
            }
            else
            {
                this.LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Set when login found separate sell and rent links instead of a single publish link.
        /// </summary>
        private bool isNewPost = false;
        /// <summary>
        /// Image upload path, parsed once from the first picture page and reused for later
        /// listings.
        /// </summary>
        private string uploadPath = null;
        private Regex regNumber = new Regex("\\d{4}");
        /// <summary>
        /// Reads the Set-Cookie header of the latest response. For each cookie, it updates an
        /// existing cookie of that name for url, or else adds a new one with path / and the given
        /// domain.
        /// </summary>
        private void GetUserCookie(string url, string domain)
        {
            CookieCollection cookies = base.PostHelper.GetCookiesFromReponseHeadEx(
                base.PostHelper.BrowseModel.Response.Headers["Set-Cookie"],
                base.PostHelper.BrowseModel.Response.ResponseUri.Host);
            foreach (Cookie cookie in cookies)
            {
                Cookie subCookie = base.PostHelper.FindCookie(url, cookie.Name);
                if (subCookie == null)
                {
                    base.PostHelper.SetCookie(new Cookie(cookie.Name, cookie.Value, "/", domain));
                }
                else
                {
                    subCookie.Value = cookie.Value;
                }
            }
        }

        /// <summary>
        /// Fetches a fresh captcha image. It serves both the first prompt and any later request for
        /// another image.
        /// </summary>
        public override Image ReGetImageCode()
        {
            string url = "http://j.esf.sina.com.cn/login/authlogin";
            return base.PostHelper.GetImage(url, url, null);
        }

        public override void ReGetImageCode(Action<Image> callback)
        {
            callback(this.ReGetImageCode());
        }

        /// <summary>
        /// Posts the login form and judges the outcome. Landing on the user center, or a page
        /// containing the logout text, counts as signed in. After that, the menu links decide
        /// whether listings can be posted.
        /// </summary>
        private void SubmitLogin(string imgCode)
        {
            if (!string.IsNullOrEmpty(imgCode))
            {
                curPage.SetValue("authcode", imgCode);
            }

            string result = null;
            
            string url = GetContextUrl(base.CurUrl, curPage.Form.GetAttributeString("action", string.Empty));
            // Redirects are switched off only for the login post and switched back on right after
            // it, so later requests follow redirects as usual.
            base.PostHelper.BrowseModel.Redirect = false;
            base.PostHelper.PostForm(url, base.CurUrl, curPage, null, ref result);
            base.PostHelper.BrowseModel.Redirect = true;

            if (!string.IsNullOrEmpty(result) || base.PostHelper.Url.Contains("/center/index"))
            {
                // When the post ended on the user center, its cookies are copied and the center
                // page is downloaded, so the checks below have a body to search.
                if (base.PostHelper.Url.Contains("/center/index"))
                {
                    this.GetUserCookie(this._loginUrl, ".sina.com.cn");
                    result = base.PostHelper.DownloadString(base.PostHelper.Url);
                }

                if (result.Contains("退出"))
                {
                    bool loginFlag = false;
                    // errMsg starts as a region-not-supported message and is replaced by the first
                    // h3 text, if any. It is cleared only when a publish link pointing to addhouse
                    // is found.
                    string errMsg = "您的易居网暂时不支持该地区。";
                    HtmlDocument html = HtmlDocument.Create(result);
                    List<HtmlElement> h3List = html.GetElementsByTagName("h3");
                    if (h3List.Count > 0)
                    {
                        errMsg = h3List[0].Text.Trim();
                    }

                    // Only the first link with the publish label is examined. The loop stops there
                    // whether or not its href contains addhouse.
                    foreach(HtmlElement ele in html.GetElementsByTagName("a"))
                    {
                        if (ele.Text == "发布房源")
                        {
                            string url1 = ele.GetAttributeString("href", string.Empty);
                            if(url1.Contains("addhouse"))
                            {
                                loginFlag = true;
                                errMsg = string.Empty;
                            }
                            break;
                        }
                    }

                    // Fallback check: both the sell link and the rent link must exist for login to
                    // count. With only one of them, login fails with errMsg.
                    if (!loginFlag)
                    {
                        foreach (HtmlElement ele in html.GetElementsByTagName("a"))
                        {
                            if (ele.Text == "发布出售")
                            {
                                string url1 = ele.GetAttributeString("href", string.Empty);
                                this.sellUrl = HousePostBase.GetContextUrl(this._loginUrl, url1);

                            }
                            else if (ele.Text == "发布出租")
                            {
                                string url1 = ele.GetAttributeString("href", string.Empty);
                                this.rentUrl = HousePostBase.GetContextUrl(this._loginUrl, url1);
                            }
                        }

                        if (!string.IsNullOrEmpty(this.sellUrl) && !string.IsNullOrEmpty(this.rentUrl))
                        {
                            this.isNewPost = true;
                            loginFlag = true;
                        }
                    }
                    this.LoginCallback(loginFlag, errMsg);
                }
                else
                {
                    // Not signed in. The message comes from a login_btn_error div, or else from an
                    // err_msg parameter in the body. Failing both, the page is logged and a
                    // generic form error is shown.
                    string errMsg = null;
                    HtmlDocument html = HtmlDocument.Create(result);
                    foreach(HtmlElement ele in html.GetElementsByTagName("div"))
                    {
                        if(ele.CssClass== "login_btn_error")
                        {
                            errMsg = ele.Text.Trim();
                            break;
                        }
                    }
                    if (string.IsNullOrEmpty(errMsg))
                    {
                        errMsg = HouseHelper.Instance.GetValueByParamName(result, "err_msg", string.Empty);
                        if (string.IsNullOrEmpty(errMsg))
                        {
                            LogManager.Error(this.Tag + "LoginProc:" + result);
                            errMsg = StringResource.FormError;
                        }
                    }

                    this.LoginCallback(false, errMsg);
                }
            }
            else
            {
                this.LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Builds the add-house URL. Office gives propertype 5, Shop gives 4 and every other sub
        /// type gives 1; for example, a shop yields /housereal/addhouse?propertype=4, resolved
        /// against CurUrl.
        /// </summary>
        private string GetUrlByType(HouseDataSubType type)
        {
            string typeStr = null;
            switch (type)
            {
                case HouseDataSubType.Office:
                    typeStr = "5";
                    break;
                case HouseDataSubType.Shop:
                    typeStr = "4";
                    break;
                default:
                    typeStr = "1";
                    break;
            }
            return HousePostBase.GetContextUrl(this.CurUrl, "/housereal/addhouse?propertype=" + typeStr);
        }

        /// <summary>
        /// Starts one listing. It clears the image queue left by the previous listing, loads the
        /// form for this listing's type and trade type, and recognises a real form by its title
        /// label.
        /// </summary>
        protected override void PostHouseData()
        {
            this.houseAllImages = null;
            string url = this.GetUrlByType(this.CurrentHouseData.SubType);
            // A sell listing adds tradetype=1, and every other data type adds 2; for example, an
            // office for rent requests propertype=5&tradetype=2.
            url += "&tradetype=" + ((this.CurrentHouseData.DataType == HouseDataType.SellHouse) ? "1" : "2");
            string sellPage = base.PostHelper.DownloadString(url, url);
            this.CurUrl = url;

            if (!string.IsNullOrEmpty(sellPage))
            {
                if (sellPage.Contains("房源标题"))
                {
                    this.curPage = HousePostWebPage.Create(sellPage);
                    GetAreaInfo();
                }
                else
                {
                    LogManager.Error(this.Tag+"PostHouseData:" + sellPage);
                    // A page without the form is logged and matched against known notices (storage
                    // limit reached, city not opened, profile incomplete) to give the user a
                    // message. Anything else moves on with DoNext.
                    if (sellPage.Contains("房源总量") && sellPage.Contains("最高限度"))
                    {
                        base.PostNext("您库存的房源已满400套，请删除您库存中的过期和已售出房源");
                    }
                    else if (sellPage.Contains("尚未开通") || sellPage.Contains("暂未开通"))
                    {
                        base.PostNext("抱歉！您目前所在城市尚未开通，二手房相关功能暂时不能使用!");
                    }
                    else if(sellPage.Contains("资料补填"))
                    {
                        base.PostNext("请您登录易居网完善资料");
                    }
                    else
                    {
                        base.DoNext();
                    }
                }
            }
            else
            {
                base.DoNext();
            }
        }

        /// <summary>
        /// The session counts as valid if the residential add-house page contains the community
        /// label text.
        /// </summary>
        public override bool CheckLogin()
        {
            return base.CheckLogin(this.GetUrlByType(HouseDataSubType.Normal), "小区：");
        }

        /// <summary>
        /// Walks every div with class form-item and chooses the inputs to fill from substrings of
        /// the div's text. The order of the else-if checks matters: when a div's text contains
        /// several labels, the earlier branch wins.
        /// </summary>
        private void WriteForm()
        {
            string labelText;
            List<HtmlElement> eleList;
            foreach (HtmlElement div in this.curPage.Form.GetElementsByTagName("div"))
            {
                if (!CrawlHelper.ContainsString(div.CssClass, "form-item")) continue;

                labelText = div.Text;
                if (string.IsNullOrEmpty(labelText)) continue;

                // A div that mentions both the community and the building age is skipped, so the
                // age branch below fills only divs that do not also name the community.
                if (labelText.Contains("小区") && labelText.Contains("房龄"))
                {
                    continue;
                }
                if (labelText.Contains("销售方式"))
                {
                    eleList = div.GetElementsByTagName("input");
                    // The sell or rent radio is chosen from the listing's data type.
                    this.curPage.SelectedRadioByParentText(eleList[0], CurrentHouseData.DataType == HouseDataType.SellHouse ? "出售" : "出租");
                }
                else if (labelText.Contains("房龄") || labelText.Contains("建造年代："))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SetFieldValue(eleList[0], CurrentHouseData.HouseAge.ToString());
                }
                else if (labelText.Contains("房型："))
                {
                    eleList = div.GetElementsByTagName("input");
                    // The three inputs are expected in the order rooms, halls, toilets.
                    this.curPage.SetFieldValue(eleList[0], CurrentHouseData.HouseType.RoomCount.ToString());
                    this.curPage.SetFieldValue(eleList[1], CurrentHouseData.HouseType.OfficeCount.ToString());
                    this.curPage.SetFieldValue(eleList[2], CurrentHouseData.HouseType.ToiletCount.ToString());
                }
                else if (labelText.Contains("房屋情况："))
                {
                    eleList = div.GetElementsByTagName("select");
                    string subType = null;
                    // Normal listings choose the residential option; other sub types use their own
                    // name.
                    if (CurrentHouseData.SubType == HouseDataSubType.Normal)
                    {
                        subType = "住宅";
                    }
                    else
                    {
                        subType = CurrentHouseData.SubTypeName;
                    }
                    this.curPage.SetSelectByText(eleList[0], subType, 0);
                    this.curPage.SetSelectByText(eleList[1], CurrentHouseData.ShortGanjiFitmentType, 3);
                    // The orientation select exists only on some forms, hence the count check.
                    if (eleList.Count > 2)
                    {
                        this.curPage.SetSelectByText(eleList[2], CurrentHouseData.HouseOri, 1);
                    }
                }
                else if (labelText.Contains("写字楼情况：") || labelText.Contains("商铺情况："))
                {
                    eleList = div.GetElementsByTagName("select");
                    this.curPage.SetSelectByText(eleList[0], CurrentHouseData.ShortGanjiFitmentType, 3);
                    this.curPage.SetSelectByText(eleList[1], CurrentHouseData.HouseOri, 1);
                }
                else if (labelText.Contains("是否可注册："))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SelectRadioByNextText(eleList[0], "是", 0);
                }
                else if (labelText.Contains("分割："))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SelectRadioByNextText(eleList[0], CurrentHouseData.IsDivisi ? "是" : "否", 0);
                }
                else if (labelText.Contains("物业类型"))
                {
                    eleList = div.GetElementsByTagName("input");
                    string projType = null;
                    if (CurrentHouseData.SubType == HouseDataSubType.Normal)
                    {
                        projType = "住宅";
                    }
                    else
                    {
                        projType = CurrentHouseData.SubTypeName;
                    }
                    this.curPage.SelectedRadioByParentText(eleList[0], projType, 0);
                }
                else if (labelText.Contains("产权面积") || labelText.Contains("面积："))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SetFieldValue(eleList[0], CurrentHouseData.BuildArea.ToString());
                }
                else if (labelText.Contains("写字楼等级"))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SelectedRadioByParentText(eleList[0], this.CurrentHouseData.OfficeData.PropertyGrade);
                }
                else if (labelText.Contains("物业费"))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SelectedRadioByParentText(eleList[0], CurrentHouseData.PropFee.ToString());
                }
                else if (labelText.Contains("可注册"))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SelectedRadioByParentText(eleList[0], "是");
                }
                else if (labelText.Contains("楼层"))
                {
                    eleList = div.GetElementsByTagName("input");
                    // Floor inputs are expected in the order current floor, then total floors.
                    this.curPage.SetFieldValue(eleList[0], CurrentHouseData.HouseFloor.ProFloor.ToString());
                    this.curPage.SetFieldValue(eleList[1], CurrentHouseData.HouseFloor.FloorNum.ToString());
                }
                else if (labelText.Contains("朝向："))
                {
                    eleList = div.GetElementsByTagName("input");
                    if (eleList.Count > 0)
                    {
                        this.curPage.SelectedRadioByParentText(eleList[0], CurrentHouseData.ShortHouseOri);
                    }
                }
                else if (labelText.Contains("装修情况"))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SelectedRadioByParentText(eleList[0], CurrentHouseData.ShortFitmentType);
                }
                else if (labelText.Contains("推荐行业："))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SelectedCheckboxByNextText(eleList[0], CurrentHouseData.ShopData.AimOperastion);
                }
                else if (labelText.Contains("房屋配套") || labelText.Contains("基础设施"))
                {
                    eleList = div.GetElementsByTagName("input");
                    // Rent facilities are ticked for every type. Offices and shops then also tick
                    // their base services in the same group.
                    this.curPage.SelectedCheckboxByParentText(eleList[0], CurrentHouseData.RentData.HouseHave);

                    if (this.CurrentHouseData.SubType == HouseDataSubType.Office)
                    {
                        this.curPage.SelectedCheckboxByParentText(eleList[0], CurrentHouseData.OfficeData.BaseService);
                    }
                    else if (this.CurrentHouseData.SubType == HouseDataSubType.Shop)
                    {
                        this.curPage.SelectedCheckboxByParentText(eleList[0], CurrentHouseData.ShopData.BaseService);
                    }
                }
                else if (labelText.Contains("租贷方式") || labelText.Contains("出租方式："))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SelectedRadioByParentText(eleList[0], CurrentHouseData.RentData.RentTypeString);
                }
                else if (labelText.Contains("付款方式"))
                {
                    eleList = div.GetElementsByTagName("select");
                    // Payment and deposit are picked by value from two selects; for example,
                    // PayNum 3 picks the option whose value is 3.
                    this.curPage.SelectedRadioByValue(eleList[0], this.CurrentHouseData.RentData.Payment.PayNum.ToString(), 0);
                    this.curPage.SelectedRadioByValue(eleList[1], this.CurrentHouseData.RentData.Payment.DepositNum.ToString(), 0);
                }
                else if (labelText.Contains("性别要求"))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SelectedRadioByParentText(eleList[0], CurrentHouseData.RentData.Restrict);
                }
                else if (labelText.Contains("租金：") || labelText.Contains("价格：") || labelText.Contains("总价："))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SetFieldValue(eleList[0], this.CurrentHouseData.Price.ToString());
                }
                else if (labelText.Contains("内部编号"))
                {
                    eleList = div.GetElementsByTagName("input");
                    this.curPage.SetFieldValue(eleList[0], this.CurrentHouseData.UserDefineCode);
                }
                else if (labelText.Contains("房源标题"))
                {
                    eleList = div.GetElementsByTagName("input");
                    // The title input receives the title cut to 35 by HouseHelper.SubString.
                    this.curPage.SetFieldValue(eleList[0], HouseHelper.SubString(this.CurrentHouseData.Title, 35));
                }
                else if (labelText.Contains("房源描述"))
                {
                    eleList = div.GetElementsByTagName("textarea");
                    this.curPage.SetFieldValue(eleList[0], this.CurrentHouseData.Content);
                }
            }

            // These fields are set by name after the loop, whatever labels were found. housetitle
            // receives the full, uncut title.
            this.curPage.SetValue("housetitle", this.CurrentHouseData.Title);
            this.curPage.SetValue("check_title", "on");
            this.curPage.SetValue("third_flag", "2");
            TextField tagsField = this.curPage.GetFieldByName("tags[]");
            if (tagsField != null)
            {
                // When the page offers tags[] checkboxes, the two fixed tag values are ticked.
                List<string> tags = new List<string>(new string[] { "有钥即看", "黄金地段" });
                this.curPage.SelectedCheckboxByValues(tagsField.Ele, tags);
            }

            // The save endpoint is resolved against the form page URL.
            string saveUrl = "/housereal/save?pro=1&toupload=1";
            if(string.IsNullOrEmpty(saveUrl) || saveUrl=="?")
            {
                saveUrl = this.CurUrl;
            }
            else
            {
                saveUrl = HousePostBase.GetContextUrl(this.CurUrl, saveUrl);
            }

            string result = null;
            // Blocks the calling thread for 30 seconds before the save sequence.
            Thread.Sleep(30000);

            // Two posts come before the save: an empty form to the gen endpoint, then the title
            // with houseid 0 to checktitle. Their replies are overwritten in result and never
            // examined.
            string htUrl = "http://j.esf.sina.com.cn/housereal/gen";
            HousePostWebPage htPage = new HousePostWebPage();
            base.PostHelper.PostForm(htUrl, this.CurUrl, htPage, null, ref result);

            HousePostWebPage titlePage = new HousePostWebPage();
            titlePage.SetValue("housetitle", this.CurrentHouseData.Title);
            titlePage.SetValue("houseid", "0");
            htUrl = "http://j.esf.sina.com.cn/housereal/checktitle";
            base.PostHelper.PostForm(htUrl, this.CurUrl, titlePage, null, ref result);

            // The filled form is sent with UploadData, and the reply decides the next step.
            base.PostHelper.UploadData(saveUrl, this.CurUrl, curPage, null, ref result);

            if (!string.IsNullOrEmpty(result))
            {
                if (result.Contains("发布房源图片"))
                {
                    // Reaching the picture page moves CurUrl and curPage onto it, so later image
                    // fields are added to this page.
                    this.CurUrl = base.PostHelper.Url;
                    this.curPage = HousePostWebPage.Create(result);
                    if (string.IsNullOrEmpty(this.uploadPath))
                    {
                        // The text between 'action':'/ and &pictype= becomes the upload path; for
                        // example, 'action':'/up?client_citycode=12&pictype= gives uploadPath
                        // /up?client_citycode=12 and CityId 12.
                        if (CrawlHelper.TrySubString(result, "'action':'/", "&pictype=", ref this.uploadPath))
                        {
                            this.uploadPath = "/" + this.uploadPath.Replace("'", "").Trim();
                            this.CityId = HouseHelper.Instance.GetUrlParamByName(this.uploadPath, "client_citycode");
                        }
                    }
                    this.UploadImages();
                }
                else
                {
                    // Any other reply is turned into a user message by PostNextHouse.
                    this.PostNextHouse(result, "WriteForm");
                }
            }
            else
            {
                base.DoNext();
            }
        }

        /// <summary>
        /// Submits the picture page, with all pixdata fields added during the uploads, to its form
        /// action. Success is recognised by the published text in the reply.
        /// </summary>
        private void PostImageInfo()
        {
            string result = null;
            string url = curPage.Form.GetAttributeString("action", string.Empty);
            url = GetContextUrl(this.CurUrl, url);
            
            base.PostHelper.PostForm(url, this.curPage, ref result);
            if (!string.IsNullOrEmpty(result))
            {
                if (result.Contains("房源发布成功"))
                {
                    this.curDoc = HtmlDocument.Create(result);
                    string itemLink = null;
                    string itemId = null;
                    foreach (HtmlElement item in this.curDoc.GetElementsByTagName("a"))
                    {
                        string href = item.GetAttributeString("href", string.Empty);
                        // The first link that either points at a view page or carries the view
                        // label is taken as the new listing.
                        if ((!string.IsNullOrEmpty(href) && href.IndexOf(".eju.com/view/", StringComparison.InvariantCultureIgnoreCase) > -1)
                            || item.Text.Contains("查看房源"))
                        {
                            itemLink = href;
                            // The id is whatever follows the last slash; for example, a href
                            // ending in /view/123 gives 123.
                            itemId = href.Substring(href.LastIndexOf('/') + 1);
                            break;
                        }
                    }
                    base.ItemPostStop(HousePostStatus.Create(true, itemLink, itemId));
                }
                else
                {
                    this.PostNextHouse(result, "PostImageInfo");
                }
            }
            else
            {
                base.PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Extracts a user-facing message from a failed reply. It uses the msg parameter; if that
        /// is missing or refers to editing personal details, it takes the text of the first p.p1,
        /// or else the first div.info. The whole body is logged, and PostNext ends the listing with
        /// that message.
        /// </summary>
        private void PostNextHouse(string body,string index)
        {
            string msg = HouseHelper.Instance.GetValueByParamName(body, "msg", string.Empty);
            if (string.IsNullOrEmpty(msg) || msg.Contains("修改个人"))
            {
                HtmlDocument html = HtmlDocument.Create(body);
                foreach(HtmlElement ele in html.GetElementsByTagName("p"))
                {
                    if(ele.CssClass=="p1")
                    {
                        msg = ele.Text.Trim();
                        break;
                    }
                }

                if (string.IsNullOrEmpty(msg))
                {
                    foreach (HtmlElement ele in html.GetElementsByTagName("div"))
                    {
                        if (ele.CssClass == "info")
                        {
                            msg = ele.Text.Trim();
                            break;
                        }
                    }
                }
            }
            LogManager.Error(this.Tag + "WriteForm " + index + ":" + body);
            base.PostNext(msg);
        }

        /// <summary>
        /// Checks the captcha with the server first. Only the exact reply true reports success and
        /// continues with SubmitLogin; any other reply reports the code as wrong and does not
        /// submit.
        /// </summary>
        public override void InputImageCodeCallback(string imageCode, Action<bool, string> callback)
        {
            string url = GetContextUrl(this.CurUrl, "/login/checkImgcode?code=" + imageCode);
            string str = base.PostHelper.DownloadString(url, this.CurUrl);
            if (str == "true")
            {
                callback(true, string.Empty);
                SubmitLogin(imageCode);
            }
            else
            {
                callback(false, "验证码错误");
            }
        }

        protected override void DeleteHouseData()
        {
            string resultHtml = null;
            if (!string.IsNullOrEmpty(resultHtml))
            {
                this.curPage = HousePostWebPage.Create(resultHtml);
                this.curPage.SetValue("act", "del");
                this.curPage.SetValue("idlist", this.CurDataRefId);
                
                string url = this.curPage.Form.GetAttributeString("action", string.Empty);
                resultHtml = null;
                base.PostHelper.PostForm(url, this.curPage, ref resultHtml);
                base.ItemPostStop(HousePostStatus.Create(true, string.Empty, string.Empty));
            }
            else
            {
                base.PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        protected override void RefreshHouseData()
        {

        }
        #endregion 发布
    }
}
