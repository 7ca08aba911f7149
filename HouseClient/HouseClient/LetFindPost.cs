using Openlab.Utils.Html;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace HouseClient
{
    /// <summary>
    /// Posts, refreshes and deletes listings on one site. Every page is read and posted as gb2312.
    /// </summary>
    public class LetFindPost : HousePostBase
    {
        private string Tag = "LetFindPost.";

        public LetFindPost()
            : base(Encoding.GetEncoding("gb2312"))
        { }
        private HousePostWebPage curPage = null;

        private string loginUrl = "http://user.letfind.com.cn/login.asp";

        protected override void LoginProc()
        {
            string html = PostHelper.DownloadString(this.loginUrl);
            CurUrl = loginUrl;
            if (!string.IsNullOrEmpty(html))
            {
                // Cookies are reset to the parent domain first. Then any cookie with an empty
                // value is expired so it is not sent with the login post.
                ReSetCookie(loginUrl, ".letfind.com.cn");
                foreach (Cookie c in PostHelper.BrowseModel.Cookies.GetCookies(new Uri(this.loginUrl)))
                {
                    if (string.IsNullOrEmpty(c.Value))
                    {
                        c.Expired = true;
                    }
                }
                this.curPage = HousePostWebPage.Create(html);
                this.curPage.SetValue("Account", this.CurrentSiteUser.UserName);
                this.curPage.SetValue("Password", this.CurrentSiteUser.Password);
                // The captcha prompt appears only when the login form has a CheckCode field.
                // Otherwise the form is submitted at once with an empty code, which SubmitLogin
                // leaves unset.
                TextField imgCodeField = this.curPage.GetFieldByName("CheckCode");
                if (imgCodeField != null)
                {
                    UserInputImageCode(new InputImageCodeArgs(this, ReGetImageCode(), "请输入登录验证码"));
                }
                else
                {
                    SubmitLogin(string.Empty);
                }
            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        private int _getImageCount = 0;
        /// <summary>
        /// A random query value makes every request fetch a new image. _getImageCount counts
        /// failures across calls and is not reset here. The first call makes at most 5 attempts
        /// (count 1 to 5) before returning null; once the count is 5 or more, each later call makes
        /// one attempt and returns null on failure.
        /// </summary>
        public override Image ReGetImageCode()
        {
            string imgUrl = GetContextUrl(CurUrl, "/extend/checkcode.asp?r=" + _ran.Next().ToString());
            Image tempImage = null;
            try
            {
                tempImage = PostHelper.GetImage(imgUrl, this.CurUrl);
            }
            catch 
            {
            }
            if (tempImage == null)
            {
                _getImageCount++;
                if (_getImageCount < 5)
                {
                    return ReGetImageCode();
                }
            }
            return tempImage;
        }

        public override void ReGetImageCode(Action<Image> callback)
        {
            callback(ReGetImageCode());
        }

        /// <summary>
        /// 用户输入登录验证码后返回数据，如果验证码正确，继续后面的操作，否则要求用户重新输入
        /// </summary>
        /// <param name="imageCode">验证码</param>
        /// <param name="callback">输入是否正确</param>
        public override void InputImageCodeCallback(string imageCode, Action<bool, string> callback)
        {
            this.InputImageCodeCallbackHandler = callback;
            // The code is only submitted while not logged in. The handler is still stored, so it
            // remains set if login already happened.
            if (!_isLogin)
            {
                SubmitLogin(imageCode);
            }
        }

        private void SubmitLogin(string imgCode)
        {
            if (!string.IsNullOrEmpty(imgCode))
            {
                // The code is sent in lower case whatever the user typed.
                curPage.SetValue("CheckCode", imgCode.ToLower());
            }

            string html = null;
            // Every branch below invokes InputImageCodeCallbackHandler at most once and then
            // clears it, so the captcha prompt always gets exactly one answer per submit.
            PostHelper.PostForm(this.loginUrl, this.loginUrl, curPage, null, ref html);
            if (!string.IsNullOrEmpty(html))
            {
                HtmlDocument doc = HtmlDocument.Create(html);
                if (html.Contains("登录成功"))
                {
                    if (InputImageCodeCallbackHandler != null)
                    {
                        InputImageCodeCallbackHandler(true, string.Empty);
                        InputImageCodeCallbackHandler = null;
                    }

                    // After a successful login, each external script is downloaded and its
                    // Set-Cookie values are copied into the jar. The copies are scoped to the
                    // whole parent domain so requests to the other subdomains used later carry
                    // them. A cookie that already exists is updated in place rather than
                    // duplicated.
                    foreach (HtmlElement element in doc.GetElementsByTagName("script"))
                    {
                        string src = element.GetAttributeString("src", string.Empty);
                        if (!string.IsNullOrEmpty(src))
                        {
                            string tempHtml = PostHelper.DownloadString(GetContextUrl(this.loginUrl, src));
                            CookieCollection cookieColl = PostHelper.GetCookiesFromReponseHead(PostHelper.BrowseModel.Response.Headers["Set-Cookie"], PostHelper.BrowseModel.Response.ResponseUri.Host);
                            foreach (Cookie c in cookieColl)
                            {
                                Cookie cc = PostHelper.FindCookie(loginUrl, c.Name);
                                if (cc == null)
                                {
                                    PostHelper.SetCookie(new Cookie(c.Name, c.Value, "/", ".letfind.com.cn"));
                                }
                                else
                                {
                                    cc.Value = c.Value;
                                }
                            }
                        }
                    }
                    // CheckLogin builds its URL from loginUrl, so from here on it works from this
                    // address instead of the login page.
                    this.loginUrl = "http://www.letfind.com.cn/user/";
                    LoginCallback(true, string.Empty);
                }
                else
                {
                    LogManager.Error(this.Tag + "SubmitLogin:" + html);
                    string postError = string.Empty;

                    foreach (HtmlElement element in doc.GetElementsByTagName("div"))
                    {
                        if (CrawlHelper.ContainsString(element.CssClass, "v_logmsg"))
                        {
                            postError = element.Text.Trim().Replace("\n"," ");
                            break;
                        }
                    }
                    if (string.IsNullOrEmpty(postError))
                    {
                        postError = StringResource.FormError;
                    }
                    // Only an error mentioning the captcha reports false, so the user is asked to
                    // type it again. Any other error answers true to close the prompt and reports
                    // the real failure through LoginCallback instead.
                    if (postError.Contains("验证码") && InputImageCodeCallbackHandler != null)
                    {
                        InputImageCodeCallbackHandler(false, postError);
                        InputImageCodeCallbackHandler = null;
                    }
                    else
                    {
                        if (InputImageCodeCallbackHandler != null)
                        {
                            InputImageCodeCallbackHandler(true, string.Empty);
                            InputImageCodeCallbackHandler = null;
                        }
                        LoginCallback(false, postError);
                    }
                }
            }
            else
            {
                if (InputImageCodeCallbackHandler != null)
                {
                    InputImageCodeCallbackHandler(true, string.Empty);
                    InputImageCodeCallbackHandler = null;
                }
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// The user counts as logged in when the posting page shows the title label.
        /// </summary>
        public override bool CheckLogin()
        {
            return CheckLogin(GetContextUrl(loginUrl, "/my/house/post.asp?type=3"), "标题：");
        }

        protected override void PostHouseData()
        {
            // Sales use type=3 and rentals use type=1 on the posting page.
            CurUrl = GetContextUrl("http://my.letfind.com.cn", CurrentHouseData.DataType == HouseDataType.Selling ? "/house/post.asp?type=3" : "/house/post.asp?type=1");
            string html = PostHelper.DownloadString(CurUrl);
            if (!string.IsNullOrEmpty(html))
            {
                // The title label only appears on the real form. Without it the page is treated as
                // an error page, and its alert text is reported.
                if (html.Contains("标题："))
                {
                    // cid is read from the first form page and kept for later posts. GetAreaInfo
                    // puts it in its search query.
                    if (string.IsNullOrEmpty(cid))
                    {
                        cid = HouseHelper.Instance.GetValueByParamName(html, "cid", "591");
                    }

                    curPage = HousePostWebPage.Create(html);
                    
                    // GetAreaInfo must run before FillForm, because FillForm reads the Address and
                    // AreaId it sets.
                    GetAreaInfo();
                    FillForm();

                    List<HouseImage> images = CurrentHouseData.AllImages;
                    // At most 6 photos are uploaded. With 9 images only the first 6 are sent.
                    if (images.Count > 6)
                    {
                        images = images.GetRange(0, 6);
                    }
                    Dictionary<string, string> headers = new Dictionary<string, string>();
                    // The header and form fields copy what the site's uploadify Flash uploader
                    // sends, matching the from=uploadify upload URL.
                    headers["User-Agent"] = "Shockwave Flash";
                    Dictionary<string, string> postData = new Dictionary<string, string>();
                    postData["fileext"] = "*.jpg;*.jpeg;*.gif;*.png;*.bmp";
                    postData["folder"] = "/my/house/";
                    postData["Upload"] = "Submit Query";
                    string postUrl = "http://upload.letfind.com.cn/extend/upload.asp?from=uploadify&type=Image&path=House";
                    foreach (HouseImage image in images)
                    {
                        // Photos whose local file is missing are skipped without a message.
                        if (File.Exists(image.LocalImage))
                        {
                            string fileName = Path.GetFileName(image.LocalImage);
                            string uploadImg = UploadImage(image, postData, headers, postUrl, CurUrl, "Filedata", "application/octet-stream");
                            if (!string.IsNullOrEmpty(uploadImg))
                            {
                                // A usable reply is JSON shaped as {"Filedata":{"file":path}}.
                                // Anything else is logged and that photo is skipped.
                                Hashtable jsonHash = JSON.JsonDecode(uploadImg) as Hashtable;
                                if (jsonHash != null && jsonHash.ContainsKey("Filedata"))
                                {
                                    Hashtable fileHash = jsonHash["Filedata"] as Hashtable;
                                    if (fileHash != null && fileHash.ContainsKey("file"))
                                    {
                                        string uploadPath = fileHash["file"].ToString();
                                        // The first uploaded path becomes the "Image" value unless
                                        // that field already holds one. Every path is also added
                                        // as a separate repeated UploadFiles field.
                                        TextField field = curPage.GetFieldByName("Image");
                                        if (field == null)
                                        {
                                            curPage.SetValue("Image", uploadPath);
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(field.FieldValue))
                                            {
                                                field.FieldValue = uploadPath;
                                            }
                                        }

                                        curPage.AddField(new TextField("UploadFiles", uploadPath));
                                    }
                                    else
                                    {
                                        LogManager.Error(Tag + "PostHouseData: uploadImg:" + uploadImg);
                                    }
                                }
                                else
                                {
                                    LogManager.Error(Tag + "PostHouseData: uploadImg 2:" + uploadImg);
                                }
                            }
                        }
                    }
                    
                    string postUrl2 = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));
                    PostHelper.PostForm(postUrl2, curPage, ref html);

                    if (!string.IsNullOrEmpty(html))
                    {
                        // The reply is converted before it is searched for the Chinese success
                        // text and alert message.
                        html = CrawlHelper.ConvertUnionToGB2312(html);
                        if (html.Contains("房源成功"))
                        {
                            string location = null;
                            // The success page redirects by script. Its location.href target is
                            // taken and resolved against the form page.
                            CrawlHelper.TrySubString(html, "location.href='", "'", ref location);
                            location = GetContextUrl(this.CurUrl, location);
                            PostSuccess(location);
                        }
                        else
                        {
                            LogManager.Error(Tag + "PostHouseData 2:" + html);
                            string postMessage = null;
                            CrawlHelper.TrySubString(html, "alert('", "'", ref postMessage);
                            // A duplicate-post page may carry no alert, so a fixed message is used
                            // for it.
                            if (string.IsNullOrEmpty(postMessage) && html.Contains("重复发布"))
                            {
                                postMessage = "请勿重复发布房源！如果您的房源信息填写错误，可以在房源管理处修改！";
                            }
                            PostNext(string.IsNullOrEmpty(postMessage) ? StringResource.FormError : postMessage);
                        }
                    }
                    else
                    {
                        PostNext("请确认网络连接是否正确，并且检查服务是否打开");
                    }
                }
                else
                {
                    LogManager.Error(Tag + "PostHouseData:" + html);
                    string postError = null;
                    CrawlHelper.TrySubString(html, "alert('", "'", ref postError);
                    if (!string.IsNullOrEmpty(postError))
                    {
                        postError = CrawlHelper.ConvertUnionToGB2312(postError);
                    }
                    else
                    {
                        postError = StringResource.FormError;
                    }
                    PostNext(postError);
                }
            }
            else
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// A listing detail link either ends like ".com/abc/def.html" or has the form
        /// "123/456.html". The first anchor matching either pattern is taken.
        /// </summary>
        Regex regUrl = new Regex(@"\.com/\w{1,}/\w{1,}\.html");
        Regex regUrl2 = new Regex(@"\d{1,}/\d{1,}\.html");

        private void PostSuccess(string location)
        {
            string housePostUrl = null;
            string pageHtml = PostHelper.DownloadString(location);
            if (!string.IsNullOrEmpty(pageHtml))
            {
                HtmlDocument doc = HtmlDocument.Create(pageHtml);
                foreach (HtmlElement element in doc.GetElementsByTagName("a"))
                {
                    string href = element.GetAttributeString("href", string.Empty);
                    if (!string.IsNullOrEmpty(href) && (regUrl.IsMatch(href) || regUrl2.IsMatch(href)))
                    {
                        housePostUrl = GetContextUrl(CurUrl, href);
                        break;
                    }
                }

                houseId = HouseIdHelper.Substring(housePostUrl, '/', '.');
                // If no link matches, housePostUrl stays null when it is passed on.
                ItemPostStop(HousePostStatus.Create(true, housePostUrl, houseId));
            }
            else
            {
                // The post itself already succeeded, so a failed follow-up download still reports
                // success, with an empty URL and id.
                ItemPostStop(HousePostStatus.Create(true, string.Empty, string.Empty));
            }
        }

        /// <summary>
        /// Rows are matched by their label text after plain and non-breaking spaces are removed.
        /// The else-if order decides which branch handles a row whose text contains more than one
        /// label. Each branch indexes the row's inputs or selects directly, so a row lacking them
        /// throws.
        /// </summary>
        private void FillForm()
        {
            foreach (HtmlElement element in this.curPage.Form.GetElementsByTagName("tr"))
            {
                string text = element.Text;
                if (!string.IsNullOrEmpty(text))
                {
                    text = text.Replace(" ", "").Replace("\u00A0", "");

                    if (text.Contains("房源类型："))
                    {
                        List<HtmlElement> radios = element.GetElementsByTagName("input");
                        string value = CurrentHouseData.SubTypeName;
                        if (value == "车位")
                        {
                            value = "车";
                        }
                        else if (value == "普通住宅")
                        {
                            // A plain residential home in a building of more than 8 floors is
                            // posted as high-rise. FloorNum 9 gives "高层" and 8 gives "普通公寓".
                            if (CurrentHouseData.HouseFloor.FloorNum > 8)
                            {
                                value = "高层";
                            }
                            else
                            {
                                value = "普通公寓";
                            }
                        }
                        this.curPage.SelectRadioByNextText(radios[0], value, 1);
                    }
                    else if (text.Contains("标题："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        this.curPage.SetFieldValue(inputs[0], CurrentHouseData.Title);
                    }
                    else if (text.Contains("内部编号："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        this.curPage.SetFieldValue(inputs[0], CurrentHouseData.UserDefineCode);
                    }
                    else if (text.Contains("区："))
                    {
                        List<HtmlElement> radios = element.GetElementsByTagName("input");
                        this.curPage.SelectRadioByNextText(radios[0], CurrentHouseData.Wymc, 0);
                    }
                    else if (text.Contains("小区名称："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        // The estate name is cut to 10 characters. BuildID is only set when
                        // GetAreaInfo found an exact match.
                        this.curPage.SetValue("Build", CrawlHelper.SubString(CurrentHouseData.AreaName, 10));
                        if (!string.IsNullOrEmpty(AreaId))
                        {
                            this.curPage.SetValue("BuildID", AreaId);
                        }
                    }
                    else if (text.Contains("地址："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        // The address returned by the estate search takes priority over the
                        // listing's own address.
                        this.curPage.SetFieldValue(inputs[0], string.IsNullOrEmpty(Address) ? CurrentHouseData.Address : Address);
                    }
                    else if (text.Contains("出租类型："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        this.curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.RentData.RentTypeString, 0);
                    }
                    else if (text.Contains("户型："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("select");
                        HouseType housetype = CurrentHouseData.HouseType;
                        this.curPage.SetSelectByValue(inputs[0], housetype.RoomCount.ToString(), -1);
                        this.curPage.SetSelectByValue(inputs[1], housetype.OfficeCount.ToString(), -1);
                        this.curPage.SetSelectByValue(inputs[2], housetype.ToiletCount.ToString(), -1);
                        this.curPage.SetSelectByValue(inputs[3], housetype.CookroomCount.ToString(), -1);
                        this.curPage.SetSelectByValue(inputs[4], housetype.BalconyCount.ToString(), -1);
                    }
                    else if (text.Contains("金：") || text.Contains("价："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        this.curPage.SetFieldValue(inputs[0], CurrentHouseData.Price.ToString());
                        inputs = element.GetElementsByTagName("select");
                        // For a sale the select is fixed to "均可". For a rental it takes the
                        // payment term.
                        if (CurrentHouseData.DataType == HouseDataType.Selling)
                        {
                            this.curPage.SetSelectByText(inputs[0], "均可", -1);
                        }
                        else
                        {
                            this.curPage.SetSelectByText(inputs[0], CurrentHouseData.RentData.Payment.To58String(), -1);
                        }
                    }
                    else if (text.Contains("装修程度："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        this.curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.ShortGanjiFitmentType, 2);
                    }
                    else if (text.Contains("联系电话："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        this.curPage.SetFieldValue(inputs[0], MobileNo);
                    }
                    else if (text.Contains("落户情况："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        this.curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.IsResidence ? "可落户" : "不可落户", 0);
                    }
                    else if (text.Contains("楼层："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        HouseFloor floor = CurrentHouseData.HouseFloor;
                        this.curPage.SetFieldValue(inputs[0], floor.ProFloor.ToString());
                        this.curPage.SetFieldValue(inputs[1], floor.FloorNum.ToString());
                        inputs = element.GetElementsByTagName("select");
                        this.curPage.SetSelectByText(inputs[0],CurrentHouseData.HouseOri, 9);
                    }
                    else if (text.Contains("建筑结构："))
                    {
                        List<HtmlElement> selects = element.GetElementsByTagName("select");
                        if (!string.IsNullOrEmpty(CurrentHouseData.Jzjg))
                        {
                            this.curPage.SetSelectByText(selects[0], CurrentHouseData.Jzjg, -1);
                        }
                        // House age is written into the second select of the structure row.
                        this.curPage.SetFieldValue(selects[1], CurrentHouseData.HouseAge.ToString());
                    }
                    else if (text.Contains("备："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        this.curPage.SelectedCheckboxByNextText(inputs[0], CurrentHouseData.RentData.HouseHave);
                    }
                    else if (text.Contains("面积："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        this.curPage.SetFieldValue(inputs[0], CurrentHouseData.BuildArea.ToString());
                    }
                    else if (text.Contains("物业费："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("input");
                        // A fee of zero or less leaves the field as the page served it.
                        if(CurrentHouseData.PropFee > 0)
                        {
                            this.curPage.SetFieldValue(inputs[0], CurrentHouseData.PropFee.ToString());
                        }
                    }
                    else if (text.Contains("注："))
                    {
                        List<HtmlElement> inputs = element.GetElementsByTagName("textarea");
                        // The description is cut to 490 characters.
                        this.curPage.SetFieldValue(inputs[0], CrawlHelper.SubString(CurrentHouseData.ContentText, 490));
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the current listing by its reference id, with ty chosen by data type. Success is
        /// decided only by an unescaped alert text containing "成功". Any other reply, or an empty
        /// one, is reported as a failed delete.
        /// </summary>
        protected override void DeleteHouseData()
        {
            string url = string.Empty;
            if (CurrentHouseData.DataType == HouseDataType.Selling)
                url = "http://my.letfind.com.cn/house/save.asp?pt=5&ty=3&id=" + CurDataRefId;
            else
                url = "http://my.letfind.com.cn/house/save.asp?pt=5&ty=1&id=" + CurDataRefId;

            string html = string.Empty;
            // An empty page object means the post carries no form fields.
            curPage = new HousePostWebPage();
            PostHelper.PostForm(url, url, curPage, null, ref html);
            if (!string.IsNullOrEmpty(html))
            {
                string alertMessage = string.Empty;
                CrawlHelper.TrySubString(html, "alert('", "'", ref alertMessage);
                alertMessage = Uri.UnescapeDataString(alertMessage);
                if (alertMessage.Contains("成功"))
                {
                    ItemPostStop(HousePostStatus.Create(true, "删除成功", string.Empty));
                }
                else
                {
                    PostNext("删除失败");
                }
            }
            else
            {
                PostNext("删除失败");
            }
        }

        /// <summary>
        /// Refreshes the current listing by its reference id. Success is judged the same way as for
        /// delete, from the unescaped alert text.
        /// </summary>
        protected override void RefreshHouseData()
        {
            string url = string.Empty;
            if (CurrentHouseData.DataType == HouseDataType.Selling)
                url = "http://my.letfind.com.cn/house/refresh.asp?id=" + CurDataRefId + "&type=3&pa=0";
            else
                url = "http://my.letfind.com.cn/house/refresh.asp?id=" + CurDataRefId + "&type=1&pa=0";


            string html = string.Empty;
            curPage = new HousePostWebPage();
            PostHelper.PostForm(url, url, curPage, null, ref html);
            if (!string.IsNullOrEmpty(html))
            {
                string alertMessage = string.Empty;
                CrawlHelper.TrySubString(html, "alert('", "'", ref alertMessage);
                alertMessage = Uri.UnescapeDataString(alertMessage);
                if (alertMessage.Contains("成功"))
                {
                    ItemPostStop(HousePostStatus.Create(true, "刷新成功", string.Empty));
                }
                else
                {
                    PostNext("刷新失败");
                }
            }
            else
            {
                PostNext("刷新失败");
            }
        }

        private string Address = null;
        private string AreaId = null;
        private string cid = null;

        /// <summary>
        /// Address and AreaId are cleared first so values from the previous listing are never
        /// reused. The estate name is URL-encoded with the system default code page, and a random
        /// sid defeats caching. Only an exact name match is taken. In each item the first child is
        /// the name, the second is the address and the last is the id.
        /// </summary>
        private void GetAreaInfo()
        {
            this.Address = null;
            this.AreaId = null;
            string html = PostHelper.DownloadString(GetContextUrl(CurUrl, "/house/buildsearch.asp?b=" + HttpUtility.UrlEncode(CurrentHouseData.AreaName, Encoding.Default) + "&cid="+cid+"&sid=" + _ran.Next()));
            if (!string.IsNullOrEmpty(html))
            {
                HtmlDocument doc = HtmlDocument.Create(html);
                foreach (HtmlElement element in doc.GetElementsByTagName("item"))
                {
                    string name = element.FirstChild.NodeText;
                    string address = element.FirstChild.Next.NodeText;
                    string areaId = element.LastChild.NodeText;
                    if (name == CurrentHouseData.AreaName)
                    {
                        this.Address = address;
                        this.AreaId = areaId;
                        break;
                    }
                }
            }
        }

        private string houseId = string.Empty;
    }
}
