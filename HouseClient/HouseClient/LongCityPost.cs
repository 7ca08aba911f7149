/*
 * Logs a broker account into a property listing site, fills its sale or rent form from
 * CurrentHouseData and submits it, sharing curPage across every step. LoginProc fills the login
 * form and then either asks for an image code or calls SubmitLogin at once. InputImageCodeCallback
 * checks a typed code with the site first, then resumes SubmitLogin or SubmitPost depending on
 * _isLogin. PostHouseData parses the listing form, fills fields row by row from their labels,
 * uploads up to five images and records the form's code field in yzmName. SubmitPost posts the
 * form, follows the redirect and reads the new listing's id, reporting through ItemPostStop,
 * PostNext or DoNext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Drawing;
using System.IO;
using System.ComponentModel;

using Openlab.Common;
using Openlab.Utils;
using Openlab.Utils.Html;

namespace HouseClient
{
    public class LongCityPost : HousePostBase
    {
        /// <summary>
        /// Holds the login form, then the listing form, and after a successful post the result
        /// page's form. Each step overwrites it, so calls must follow the login-then-post order.
        /// </summary>
        private HousePostWebPage curPage;
        private string loginUrl;
        private string rentUrl;
        private string sellUrl;
        private string Tag;
        /// <summary>
        /// Name of the code input found on the listing form. Null or empty means SubmitPost runs
        /// without asking the user for a code.
        /// </summary>
        private string yzmName;


        public LongCityPost()
            : base(Encoding.UTF8)
        {
            this.loginUrl = "http://fdc.longcity.net/login";
            this.curPage = null;
            this.Tag = "LongCityPost.";
            this.sellUrl = "http://fdc.longcity.net/account/broker/fyadd/esf/";
            this.rentUrl = "http://fdc.longcity.net/account/broker/fyadd/zf/";
            this.yzmName = null;
        }

        public override bool CheckLogin()
        {
            return base.CheckLogin(this.sellUrl, "房源标题：");
        }

        /// <summary>
        /// The typed code is sent in the query of a check URL first, and only a reply of exactly
        /// OK! counts as correct. The caller's callback gets true before the form is submitted, so
        /// it reports the check and not the login or post result. A wrong code posts nothing.
        /// </summary>
        public override void InputImageCodeCallback(string imageCode, Action<bool, string> callback)
        {
            string url = "http://fdc.longcity.net/verifycheck/?" + imageCode;
            string body = base.PostHelper.DownloadString(url, base.CurUrl);
            if (body == "OK!")
            {
                callback(true, string.Empty);
                if (!this._isLogin)
                {
                    this.SubmitLogin(imageCode);
                }
                else
                {
                    this.SubmitPost(imageCode);
                }
            }
            else
            {
                callback(false, "验证码错误");
            }
        }

        protected override void LoginProc()
        {
            string body = base.PostHelper.DownloadString(this.loginUrl);
            if (!string.IsNullOrEmpty(body))
            {
                this.curPage = HousePostWebPage.Create(body);
                this.curPage.SetValue("username", base.CurrentSiteUser.UserName);
                this.curPage.SetValue("password", base.CurrentSiteUser.Password);
                // A verify field on the login form is what triggers the code prompt, and
                // ReGetImageCode fetches its first image.
                if (this.curPage.GetFieldByName("verify") != null)
                {
                    base.UserInputImageCode(new InputImageCodeArgs(this, this.ReGetImageCode(), "请输入登录验证码"));
                }
                else
                {
                    this.SubmitLogin(string.Empty);
                }
            }
            else
            {
                base.LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        protected override void PostHouseData()
        {
            // Cleared first so that a code field left over from an earlier listing does not make
            // this post ask for a code.
            this.yzmName = null;
            // A sale selects the sale form. Any other value uses the rent form.
            base.CurUrl = (base.CurrentHouseData.DataType == HouseDataType.Sell) ? this.sellUrl : this.rentUrl;
            string body = base.PostHelper.DownloadString(base.CurUrl);
            if (!string.IsNullOrEmpty(body))
            {
                // If the broker panel message contains the cannot-continue marker, this item stops
                // before any field is filled.
                string loginErrorMsg = this.GetLoginErrorMsg(body, "PostHouseData:");
                if (!string.IsNullOrEmpty(loginErrorMsg) && loginErrorMsg.Contains("无法继续"))
                {
                    base.PostNext(loginErrorMsg);
                }
                else if (body.Contains("房源标题："))
                {
                    List<HtmlElement> controls;
                    this.curPage = HousePostWebPage.Create(body);
                    // Must run after curPage is rebuilt, because it writes the community fields
                    // into the new form.
                    this.GetAreaInfo();
                    foreach (HtmlElement row in this.curPage.Form.GetElementsByTagName("tr"))
                    {
                        string label = null;
                        List<HtmlElement> cells = row.GetElementsByTagName("td");
                        if (cells.Count > 0)
                        {
                            // The label comes from the first cell, and rows without cells use the
                            // whole row text.
                            label = cells[0].Text;
                        }
                        else
                        {
                            label = row.Text;
                        }
                        // Ordinary, no-break (U+00A0) and ideographic (U+3000) spaces are removed
                        // so that labels padded for layout still match the keys below. The checks
                        // run top to bottom and each match ends with continue, so a row fills only
                        // its first matching field.
                        label = label.Replace(" ", "").Replace("\u00A0", "").Replace("\u3000", "");
                        if (label.Contains("房源标题："))
                        {
                            // These branches index controls[0] (and controls[1]) without a count check. A
                            // matched row must contain the expected control, or the index throws.
                            controls = row.GetElementsByTagName("input");
                            this.curPage.SetFieldValue(controls[0], base.CurrentHouseData.Title);
                            continue;
                        }
                        if (label.Contains("区域："))
                        {
                            controls = row.GetElementsByTagName("select");
                            this.curPage.SetFieldValue(controls[0], base.CurrentHouseData.Wymc);
                            continue;
                        }
                        if (label.Contains("类型："))
                        {
                            controls = row.GetElementsByTagName("input");
                            // The type radio button is chosen by the text that follows it, matched
                            // against SubTypeName.
                            this.curPage.SelectRadioByNextText(controls[0], base.CurrentHouseData.SubTypeName, -1);
                            continue;
                        }
                        if (label.Contains("户型："))
                        {
                            controls = row.GetElementsByTagName("select");
                            this.curPage.SetSelectByText(controls[0], this.GetHouseType(), -1);
                            continue;
                        }
                        if (label.Contains("建筑面积："))
                        {
                            controls = row.GetElementsByTagName("input");
                            this.curPage.SetFieldValue(controls[0], base.CurrentHouseData.BuildArea.ToString());
                            continue;
                        }
                        if (label.Contains("楼层："))
                        {
                            controls = row.GetElementsByTagName("input");
                            // The first input takes ProFloor and the second takes FloorNum.
                            this.curPage.SetFieldValue(controls[0], base.CurrentHouseData.HouseFloor.ProFloor.ToString());
                            this.curPage.SetFieldValue(controls[1], base.CurrentHouseData.HouseFloor.FloorNum.ToString());
                            continue;
                        }
                        if (label.Contains("楼型："))
                        {
                            controls = row.GetElementsByTagName("select");
                            string buildingClass = null;
                            // The building class comes from the total floor count. Above 20 picks
                            // the high-rise label, 8 to 20 the small high-rise label, and 7 or
                            // fewer the multi-storey label; for example, FloorNum 18 picks 小高层.
                            if (base.CurrentHouseData.HouseFloor.FloorNum > 20)
                            {
                                buildingClass = "高层";
                            }
                            else if (base.CurrentHouseData.HouseFloor.FloorNum > 7)
                            {
                                buildingClass = "小高层";
                            }
                            else
                            {
                                buildingClass = "多层";
                            }
                            this.curPage.SetFieldValue(controls[0], buildingClass);
                            continue;
                        }
                        if (label.Contains("建筑结构："))
                        {
                            controls = row.GetElementsByTagName("select");
                            this.curPage.SetSelectByText(controls[0], base.CurrentHouseData.Jzjg, 2);
                            continue;
                        }
                        if (label.Contains("物业费："))
                        {
                            controls = row.GetElementsByTagName("input");
                            this.curPage.SetFieldValue(controls[0], base.CurrentHouseData.PropFee.ToString());
                            continue;
                        }
                        if (label.Contains("朝向："))
                        {
                            controls = row.GetElementsByTagName("select");
                            this.curPage.SetSelectByText(controls[0], base.CurrentHouseData.HouseOri, 1);
                            continue;
                        }
                        if (label.Contains("建成年份："))
                        {
                            controls = row.GetElementsByTagName("input");
                            this.curPage.SetFieldValue(controls[0], base.CurrentHouseData.HouseAge.ToString());
                            continue;
                        }
                        if (label.Contains("装修情况："))
                        {
                            controls = row.GetElementsByTagName("select");
                            // Single-character fitment codes are mapped to the site's option text:
                            // 毛 to 无, 简 to 一, 精 to 高 and 豪 to 顶. Other values and null pass
                            // through unchanged.
                            string shortGanjiFitmentType = base.CurrentHouseData.ShortGanjiFitmentType;
                            if (shortGanjiFitmentType != null)
                            {
                                if (!(shortGanjiFitmentType == "毛"))
                                {
                                    if (shortGanjiFitmentType == "简")
                                    {
                                        shortGanjiFitmentType = "一";
                                    }
                                    else if (shortGanjiFitmentType == "精")
                                    {
                                        shortGanjiFitmentType = "高";
                                    }
                                    else if (shortGanjiFitmentType == "豪")
                                    {
                                        shortGanjiFitmentType = "顶";
                                    }
                                }
                                else
                                {
                                    shortGanjiFitmentType = "无";
                                }
                            }
                            this.curPage.SetSelectByText(controls[0], shortGanjiFitmentType, 2);
                            continue;
                        }
                        if (label.Contains("价格："))
                        {
                            controls = row.GetElementsByTagName("input");
                            this.curPage.SetFieldValue(controls[0], base.CurrentHouseData.Price.ToString());
                            continue;
                        }
                        if (label.Contains("配套：") || label.Contains("周边环境："))
                        {
                            controls = row.GetElementsByTagName("input");
                            // Checkboxes are ticked by the text that follows them, starting from
                            // the second input. Office and store listings also tick the services
                            // listed in OfficeData.BaseService.
                            this.curPage.SelectedCheckboxByNextText(controls[1], base.CurrentHouseData.RentData.HouseHave);
                            if (base.CurrentHouseData.SubType == HouseDataSubType.Office)
                            {
                                this.curPage.SelectedCheckboxByNextText(controls[1], base.CurrentHouseData.OfficeData.BaseService);
                            }
                            else if (base.CurrentHouseData.SubType == HouseDataSubType.Store)
                            {
                                this.curPage.SelectedCheckboxByNextText(controls[1], base.CurrentHouseData.OfficeData.BaseService);
                            }
                            continue;
                        }
                        if (label.Contains("描述：") || label.Contains("备注："))
                        {
                            controls = row.GetElementsByTagName("textarea");
                            this.curPage.SetFieldValue(controls[0], base.CurrentHouseData.ContentText);
                            continue;
                        }
                        if (label.Contains("电话："))
                        {
                            controls = row.GetElementsByTagName("input");
                            this.curPage.SetFieldValue(controls[0], base.MobileNo);
                            continue;
                        }
                        if (label.Contains("联系人：："))
                        {
                            controls = row.GetElementsByTagName("input");
                            this.curPage.SetFieldValue(controls[0], base.DisplayName);
                            continue;
                        }
                        if (label.Contains("验证码："))
                        {
                            controls = row.GetElementsByTagName("input");
                            // Only the field name is kept here; the code prompt is raised after
                            // the images are uploaded.
                            TextField codeField = this.curPage.GetFieldByHtmlElement(controls[0]);
                            if (codeField != null)
                            {
                                this.yzmName = codeField.FieldName;
                            }
                        }
                    }
                    List<HouseImage> allImages = base.CurrentHouseData.AllImages;
                    // Only the first five images are uploaded, and the rest are dropped.
                    if (allImages.Count > 5)
                    {
                        allImages = allImages.GetRange(0, 5);
                    }
                    // The upload type follows the same sale-or-rent split as the form URL.
                    string uploadType = (base.CurrentHouseData.DataType == HouseDataType.Sell) ? "esf" : "zf";
                    foreach (HouseImage image in allImages)
                    {
                        string uploadImageUrl = HousePostBase.GetContextUrl(base.CurUrl, "/account/broker/upfile/?type=" + uploadType + "&str=最大上传");
                        string uploadReply = base.UploadImage(image, null, null, uploadImageUrl, base.CurUrl, "file", "image/pjpeg");
                        string finishCall = null;
                        // The reply holds a script call, and the text between upfile.finish( and
                        // ;} is its argument list with the closing bracket. Prefixing aaa(
                        // rebuilds a full call for ParseJsParam; for example, a tail 'x','y')
                        // becomes aaa('x','y'). The argument at index 1 is added as a new fy_pic
                        // field, one per uploaded image, and a reply without the marker adds
                        // nothing.
                        if (uploadReply.TrySubString("upfile.finish(", ";}", out finishCall))
                        {
                            finishCall = "aaa(" + finishCall;
                            string[] finishArgs = HouseHelper.Instance.ParseJsParam(finishCall, '\'');
                            this.curPage.AddField(new TextField("fy_pic", finishArgs[1]));
                        }
                    }
                    // Without a code field the form is posted now. Otherwise
                    // InputImageCodeCallback posts it once the user's code passes the site check.
                    if (string.IsNullOrEmpty(this.yzmName))
                    {
                        this.SubmitPost(string.Empty);
                    }
                    else
                    {
                        base.UserInputImageCode(new InputImageCodeArgs(this, this.ReGetImageCode(), "请输入发布验证码"));
                    }
                }
                else
                {
                    LogManager.Error(this.Tag + "PostHouseData:" + body);
                    string errorMessage = null;
                    // A page without the form label is logged in full, and its alert text, or
                    // FormError if there is none, ends the item.
                    body.TrySubString("alert('", "'", out errorMessage);
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = StringResource.FormError;
                    }

                    base.PostNext(errorMessage);
                }
            }
            else
            {
                base.PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Adds the integers in a plus-separated expression, so "3 + 4" gives "7", and null or
        /// empty input gives an empty string. A term that is not an integer makes int.Parse throw.
        /// </summary>
        private string ParseJsValue(string expression)
        {
            if (!string.IsNullOrEmpty(expression))
            {
                string[] terms = expression.Split(new char[] { '+' });
                int sum = 0;
                foreach (string term in terms)
                {
                    sum += int.Parse(term.Trim());
                }
                return sum.ToString();
            }
            return string.Empty;
        }

        public override Image ReGetImageCode()
        {
            string imgUrl = "http://fdc.longcity.net/verifyimg/";
            // The same image source serves both the login code prompt and the listing code prompt.
            return base.PostHelper.GetImage(imgUrl, this.loginUrl, null);
        }

        public override void ReGetImageCode(Action<Image> callback)
        {
            callback(this.ReGetImageCode());
        }

        

        /// <summary>
        /// Returns the text of the first div with class broker_info_welcome, else the first p
        /// element. If both are empty, it logs the body under tag and returns
        /// StringResource.FormError. The body is parsed separately for each of the two searches.
        /// </summary>
        private string GetLoginErrorMsg(string body, string tag)
        {
            string message = null;
            foreach (HtmlElement element in HtmlDocument.Create(body).GetElementsByTagName("div"))
            {
                if ((element.CssClass == "broker_info_welcome"))
                {
                    message = element.Text.Trim();
                    break;
                }
            }
            if (string.IsNullOrEmpty(message))
            {
                List<HtmlElement> paragraphs = HtmlDocument.Create(body).GetElementsByTagName("p");
                if (paragraphs.Count > 0)
                {
                    message = paragraphs[0].Text.Trim();
                }
            }
            if (string.IsNullOrEmpty(message))
            {
                LogManager.Error(this.Tag + tag + body);
                message = StringResource.FormError;
            }
            return message;
        }

        private void SubmitLogin(string imgCode)
        {
            if (!string.IsNullOrEmpty(imgCode))
            {
                this.curPage.SetValue("verify", imgCode);
            }
            string body = null;
            string actionUrl = HousePostBase.GetContextUrl(this.loginUrl, this.curPage.Form.GetAttributeString("action", string.Empty));
            // The login URL is passed along with the form, and the success test below reads
            // PostHelper.Url after the post.
            base.PostHelper.PostForm(actionUrl, this.loginUrl, this.curPage, null, out body);
            if (!string.IsNullOrEmpty(body))
            {
                // Success means the broker panel address or the publish-sale marker in the body.
                // Even then, a final address ending in account/user/ marks a personal account,
                // which fails the login with its own message.
                if (CrawlHelper.EqualsString(base.PostHelper.Url, "/account/broker/") || body.Contains("发布出售"))
                {
                    if (this.InputImageCodeCallbackHandler != null)
                    {
                        this.InputImageCodeCallbackHandler(true, string.Empty);
                        this.InputImageCodeCallbackHandler = null;
                    }
                    if (base.PostHelper.Url.EndsWith("account/user/"))
                    {
                        base.LoginCallback(false, "您是龙城个人用户，不能使用该功能，请注册经纪人类型");
                    }
                    else
                    {
                        base.LoginCallback(true, string.Empty);
                    }
                }
                else
                {
                    string errorMessage = this.GetLoginErrorMsg(body, "SubmitLogin:");
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = StringResource.FormError;
                    }
                    // A code-related message goes back to the pending code prompt with false and
                    // leaves the login unresolved. Other failures answer the prompt with true and
                    // fail the login.
                    if (errorMessage.Contains("验证码") && (this.InputImageCodeCallbackHandler != null))
                    {
                        this.InputImageCodeCallbackHandler(false, errorMessage);
                        this.InputImageCodeCallbackHandler = null;
                    }
                    else
                    {
                        if (this.InputImageCodeCallbackHandler != null)
                        {
                            this.InputImageCodeCallbackHandler(true, string.Empty);
                            this.InputImageCodeCallbackHandler = null;
                        }
                        base.LoginCallback(false, errorMessage);
                    }
                }
            }
            else
            {
                // An empty reply moves on through DoNext without calling LoginCallback.
                base.DoNext();
            }
        }

        /// <summary>
        /// Looks up the listing's AreaName on the site. For the first li with an onclick handler,
        /// it copies the handler's first five quoted arguments into fy_xq, fy_qy, fy_dz, fy_jt and
        /// fy_xxyy, so that handler needs at least five or the indexing throws. With no match, only
        /// fy_xq, fy_qy and fy_dz are set, from AreaName, Wymc and Address.
        /// </summary>
        private void GetAreaInfo()
        {
            bool found = false;
            string url = "http://fdc.longcity.net/get/xq/?text=" + base.CurrentHouseData.AreaName;
            string body = base.PostHelper.DownloadString(url);
            foreach (HtmlElement element in HtmlDocument.Create(body).GetElementsByTagName("li"))
            {
                string onclick = element.GetAttributeString("onclick", string.Empty);
                if (!string.IsNullOrEmpty(onclick))
                {
                    string[] areaArgs = HouseHelper.Instance.ParseJsParam(onclick, '\'');
                    this.curPage.SetValue("fy_xq", areaArgs[0]);
                    this.curPage.SetValue("fy_qy", areaArgs[1]);
                    this.curPage.SetValue("fy_dz", areaArgs[2]);
                    this.curPage.SetValue("fy_jt", areaArgs[3]);
                    this.curPage.SetValue("fy_xxyy", areaArgs[4]);
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                this.curPage.SetValue("fy_xq", base.CurrentHouseData.AreaName);
                this.curPage.SetValue("fy_qy", base.CurrentHouseData.Wymc);
                this.curPage.SetValue("fy_dz", base.CurrentHouseData.Address);
            }
        }


        /// <summary>
        /// Only new-house listings get a label built from the room counts; other subtypes return
        /// SubTypeName. One room gives 一室一厅 whatever the hall count. Two, three, or more than three
        /// rooms give the two-, three- or four-room label, with two halls when OfficeCount is 2 or
        /// more; for example, 5 rooms with 1 hall give 四室一厅. A RoomCount of 0 or less keeps
        /// SubTypeName.
        /// </summary>
        private string GetHouseType()
        {
            string subTypeName = base.CurrentHouseData.SubTypeName;
            HouseType houseType = base.CurrentHouseData.HouseType;
            if (base.CurrentHouseData.SubType == HouseDataSubType.NewHouse)
            {
                if (houseType.RoomCount == 1)
                {
                    subTypeName = "一室一厅";
                }
                else if (houseType.RoomCount == 2)
                {
                    if (houseType.OfficeCount < 2)
                    {
                        subTypeName = "二室一厅";
                    }
                    else
                    {
                        subTypeName = "二室二厅";
                    }
                }
                else if (houseType.RoomCount == 3)
                {
                    if (houseType.OfficeCount < 2)
                    {
                        subTypeName = "三室一厅";
                    }
                    else
                    {
                        subTypeName = "三室二厅";
                    }
                }
                else if (houseType.RoomCount > 3)
                {
                    if (houseType.OfficeCount < 2)
                    {
                        subTypeName = "四室一厅";
                    }
                    else
                    {
                        subTypeName = "四室二厅";
                    }
                }
            }
            return subTypeName;
        }

        

        /// <summary>
        /// Posts the filled listing form to its action, resolved against CurUrl, putting the code
        /// into the yzmName field when one was given. Just before sending, fy_name is set to
        /// DisplayName and fy_cq is cleared.
        /// </summary>
        private void SubmitPost(string imgCode)
        {
            if (!string.IsNullOrEmpty(imgCode))
            {
                this.curPage.SetValue(this.yzmName, imgCode);
            }
            string actionUrl = this.curPage.Form.GetAttributeString("action", string.Empty);
            actionUrl = HousePostBase.GetContextUrl(base.CurUrl, actionUrl);
            string html = null;
            this.curPage.SetValue("fy_name", base.DisplayName);
            this.curPage.SetValue("fy_cq", string.Empty);
            base.PostHelper.UploadImages(actionUrl, base.CurUrl, this.curPage, null, out html);
            if (!string.IsNullOrEmpty(html))
            {
                string redirectUrl = null;
                html.TrySubString("location.href='", "'", out redirectUrl);
                string errorMessage = null;
                html.TrySubString("alert('", "'", out errorMessage);
                // Success means the published marker, or a reply that has a location.href redirect
                // and no alert.
                if (html.Contains("'发布成功") || (string.IsNullOrEmpty(errorMessage) && !string.IsNullOrEmpty(redirectUrl)))
                {
                    if (this.InputImageCodeCallbackHandler != null)
                    {
                        this.InputImageCodeCallbackHandler(true, string.Empty);
                        this.InputImageCodeCallbackHandler = null;
                    }
                    html = base.PostHelper.DownloadString(HousePostBase.GetContextUrl(actionUrl, redirectUrl));
                    string postUrl = null;
                    string tgzOutId = null;
                    // On the redirect target, the second form (index 1) is parsed, and the id
                    // parameter of its first 详细 link becomes the listing id. For example, id 123
                    // on a sale resolves /sale/123.html against the action URL. If no such link
                    // exists, success is still reported with a null URL and id.
                    string changeForm = HousePostWebPage.GetFormHtmlByIndex(html, 1);
                    this.curPage = HousePostWebPage.Create(changeForm);
                    foreach (HtmlElement element in this.curPage.Form.GetElementsByTagName("a"))
                    {
                        if (element.Text == "详细")
                        {
                            string inputHref = element.GetAttributeString("href", string.Empty);
                            tgzOutId = HouseHelper.Instance.GetUrlParamByName(inputHref, "id");
                            string listingKind = (base.CurrentHouseData.DataType == HouseDataType.Sell) ? "sale" : "rent";
                            postUrl = HousePostBase.GetContextUrl(actionUrl, "/" + listingKind + "/" + tgzOutId + ".html");
                            break;
                        }
                    }
                    base.ItemPostStop(HousePostStatus.Create(true, postUrl, tgzOutId));
                }
                else
                {
                    // Failure text comes from an alert, else GetLoginErrorMsg, else FormError. As
                    // in SubmitLogin, a code-related message goes back to the pending prompt with
                    // false instead of ending the item.
                    html.TrySubString("alert('", "'", out errorMessage);
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = this.GetLoginErrorMsg(html, "SumitPost:");
                    }
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = StringResource.FormError;
                    }
                    if (errorMessage.Contains("验证码") && (this.InputImageCodeCallbackHandler != null))
                    {
                        this.InputImageCodeCallbackHandler(false, errorMessage);
                        this.InputImageCodeCallbackHandler = null;
                    }
                    else
                    {
                        if (this.InputImageCodeCallbackHandler != null)
                        {
                            this.InputImageCodeCallbackHandler(true, string.Empty);
                            this.InputImageCodeCallbackHandler = null;
                        }
                        base.PostNext(errorMessage);
                    }
                }
            }
            else
            {
                // An empty reply moves on through DoNext without reporting a post status.
                base.DoNext();
            }
        }
    }
}
