using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;
using System.Drawing;

namespace HouseClient
{
    /// <summary>
    /// Publishes house listings to the site: it logs in through the login form, then fills the
    /// city's publish form, uploads photos and submits. Steps that wait for a captcha code resume
    /// in InputImageCodeCallback, so the fields below carry state between calls.
    /// </summary>
    public class Lou19Post : HousePostBase
    {
        /// <summary>
        /// Keys are the city name plus "_sell" or "_rent". A city without an entry makes SellUrl
        /// and RentUrl return null.
        /// </summary>
        Dictionary<string, string> _dictUrls = null;

        string loginUrl = "http://www.19lou.com/login";

        /// <summary>
        /// This is the form being filled. Login and publishing both replace it, so a captcha
        /// callback always submits the page loaded last.
        /// </summary>
        HousePostWebPage curPage = null;
        string Tag = "Lou19Post.";
        /// <summary>
        /// Set to the login captcha field name only when that field is visible. While empty, login
        /// is submitted without a code.
        /// </summary>
        string inputImgName = null;
        /// <summary>
        /// Raw publish-page HTML, kept so UploadImages can read the uploader settings from the page
        /// script.
        /// </summary>
        string curBody = null;

        /// <summary>
        /// Pages are read as gb2312. Only the publish submit switches to UTF-8, and only for that
        /// one request.
        /// </summary>
        public Lou19Post()
            : base(Encoding.GetEncoding("gb2312"))
        {

            _dictUrls = new Dictionary<string, string>();
            _dictUrls["杭州_sell"] = "http://www.19lou.com/thread/category/structure/publish?modelId=10003&fid=1638";
            _dictUrls["杭州_rent"] = "http://www.19lou.com/thread/category/structure/publish?modelId=10001&fid=1637";
            _dictUrls["金华_sell"] = "http://jinhua.19lou.com/thread/category/structure/publish?modelId=10041&fid=883";
            _dictUrls["金华_rent"] = "http://jinhua.19lou.com/thread/category/structure/publish?modelId=10039&fid=883";
            _dictUrls["宁波_sell"] = "http://ningbo.19lou.com/thread/category/structure/publish?modelId=10061&fid=1996";
            _dictUrls["宁波_rent"] = "http://ningbo.19lou.com/thread/category/structure/publish?modelId=10060&fid=1996";

        }

        /// <summary>
        /// Downloads the login form and fills in the credentials. It then either submits at once or
        /// asks the user for a captcha code; in that case the submit continues in
        /// InputImageCodeCallback.
        /// </summary>
        protected override void LoginProc()
        {
            CurUrl = loginUrl;
            string html = PostHelper.DownloadString(loginUrl);
            if (!string.IsNullOrEmpty(html))
            {
                curPage = HousePostWebPage.Create(html);

                curPage.SetValue("cityInfo", "");
                curPage.SetValue("userName", CurrentSiteUser.UserName);
                curPage.SetValue("userPass", CurrentSiteUser.Password);

                var capture = curPage.GetFieldByName("captcha");
                // 获取输入图片的隐藏区域的父级并且判断style是否为隐藏元素
                Openlab.Utils.Html.HtmlElement parentCaptcha;
                if (capture != null)
                {
                    
                    parentCaptcha = ((Openlab.Utils.Html.HtmlNode)capture.Ele).Parent;
                    // The captcha counts as shown unless the parent's style attribute contains
                    // "none". A missing or empty style also counts as shown.
                    if (!(!string.IsNullOrEmpty(parentCaptcha.GetAttributeString("style", string.Empty)) && parentCaptcha.GetAttributeString("style", string.Empty).Contains("none")))
                    {
                        //验证码区域显示的话，保存该信息
                        inputImgName = "captcha";
                    }

                }
                if (string.IsNullOrEmpty(inputImgName))
                {
                    SubmitLogin(string.Empty);
                }
                else
                {
                    // Login stops here until the user's code arrives through
                    // InputImageCodeCallback.
                    UserInputImageCode(new InputImageCodeArgs(this, ReGetImageCode(), "请输入登录验证码"));
                }
            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Sends a user-entered code to whichever step asked for it: login while _isLogin is false,
        /// publishing otherwise. The handler is stored first so that step can report whether the
        /// code was accepted.
        /// </summary>
        public override void InputImageCodeCallback(string imageCode, Action<bool, string> callback)
        {
            InputImageCodeCallbackHandler = callback;
            if (!_isLogin)
            {
                SubmitLogin(imageCode);
            }
            else
            {
                SubmitPostInfo(imageCode);
            }
        }

        void SubmitLogin(string imgCode)
        {
            // An empty code means no captcha was shown, so the field keeps the value the page
            // sent.
            if (!string.IsNullOrEmpty(imgCode))
            {
                curPage.SetValue(inputImgName, imgCode);
            }
            string body = null;

            // The form action may be relative, so it is resolved against the login URL.
            string url = GetContextUrl(loginUrl, curPage.Form.GetAttributeString("action", string.Empty));

            PostHelper.PostForm(url, curPage, ref body);

            if (!string.IsNullOrEmpty(body))
            {
                // Success is judged only by these page-text markers; any one of them is enough.
                if (body.Contains("我的空间") || body.Contains("修改密码") || body.Contains("容易被盗"))
                {
                    // The handler is called once and then cleared, so no later step reports to a
                    // stale caller. Every branch below follows the same rule.
                    if (InputImageCodeCallbackHandler != null)
                    {
                        InputImageCodeCallbackHandler(true, string.Empty);
                        InputImageCodeCallbackHandler = null;
                    }

                    // The response to this request is not used.
                    PostHelper.DownloadString("http://house.19lou.com/");

                    LoginCallback(true, string.Empty);
                }
                else
                {
                    Openlab.Utils.Html.HtmlDocument doc = Openlab.Utils.Html.HtmlDocument.Create(body);
                    Openlab.Utils.Html.HtmlElement ele = doc.GetElementById("showMessage");
                    string message = null;
                    if (ele != null)
                    {
                        message = ele.Text;
                    }
                    // When the page has no showMessage text, the generic form error is shown and
                    // the whole body is logged.
                    if (string.IsNullOrEmpty(message))
                    {
                        message = StringResource.FormError;
                        LogManager.Error(Tag + "LoginProc:" + body);
                    }
                    // A captcha-related message goes back to the prompt with false, so the user
                    // can retry, and LoginCallback is not called. Any other failure closes the
                    // prompt as accepted and ends the login with the message.
                    if (message.Contains("验证码") && InputImageCodeCallbackHandler != null)
                    {
                        InputImageCodeCallbackHandler(false, message);
                        InputImageCodeCallbackHandler = null;
                    }
                    else
                    {
                        if (InputImageCodeCallbackHandler != null)
                        {
                            InputImageCodeCallbackHandler(true, string.Empty);
                            InputImageCodeCallbackHandler = null;
                        }

                        LoginCallback(false, message);
                    }
                }
            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Publish URL for the current user's city, or null when the city has no entry.
        /// </summary>
        string SellUrl
        {
            get
            {
                string url = null;
                _dictUrls.TryGetValue(HouseGlobal.CurrentUser.City + "_sell", out url);

                return url;
            }
        }

        string RentUrl
        {
            get
            {
                string url = null;
                _dictUrls.TryGetValue(HouseGlobal.CurrentUser.City + "_rent", out url);

                return url;
            }
        }

        /// <summary>
        /// The login check looks for the "房型：" label on the sell form.
        /// </summary>
        public override bool CheckLogin()
        {
            return CheckLogin(SellUrl, "房型：");
        }

        protected override void PostHouseData()
        {
            // Rent data uses the rent form; every other data type uses the sell form.
            string url = CurrentHouseData.DataType == HouseDataType.Rent
                ? RentUrl : SellUrl;
            
            // CurUrl is later used as the referer and as the base for relative URLs when
            // submitting, fetching captchas and uploading.
            CurUrl = url;

            string body = PostHelper.DownloadString(url);
            if (!string.IsNullOrEmpty(body))
            {
                // The title label shows that the publish form was served. Otherwise the text of
                // the first h3 becomes the error, or the generic form error when there is none.
                if (body.Contains("标题："))
                {
                    curBody = body;

                    curPage = HousePostWebPage.Create(body);

                    // Each row is matched by the label in its text, and the first branch that
                    // matches wins. Order matters when a row contains more than one label. Most
                    // branches index [0] directly, so a labelled row without that element throws.
                    foreach (var row in curPage.Form.GetElementsByTagName("tr"))
                    {
                        string text = row.Text;
                        if (text.Contains("标题："))
                        {
                            var inputs = row.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CrawlHelper.SubString(CurrentHouseData.Title, 20));
                        }
                        else if (text.Contains("房型："))
                        {
                            var selectSQXQ = row.GetElementsByTagName("select");
                            string val = CurrentHouseData.SubTypeName;
                            // An unknown subtype is derived from the floor count. For example, 13
                            // gives 高层住宅, while 8 to 12 (e.g. 10) give 小高层住宅 and 7 or fewer give
                            // 多层住宅.
                            if (CurrentHouseData.SubType == HouseDataSubType.Unkown)
                            {
                                //判断是高层还是小高层还是多层
                                if (CurrentHouseData.HouseFloor.FloorNum > 12)
                                {
                                    val = "高层住宅";
                                }
                                else if (CurrentHouseData.HouseFloor.FloorNum > 7)
                                {
                                    val = "小高层住宅";
                                }
                                else
                                {
                                    val = "多层住宅";
                                }
                            }
                            // Checked after the floor rule, so ParkingSpace always ends as 车库.
                            if (CurrentHouseData.SubType == HouseDataSubType.ParkingSpace)
                            {
                                val = "车库";
                            }
                            curPage.SetSelectByText(selectSQXQ[0], val, 1);

                        }
                        else if (text.Contains("房屋产权："))
                        {
                            var select = row.GetElementsByTagName("select");

                            curPage.SetSelectByText(select[0], CurrentHouseData.Privilege, 1);
                        }
                        else if (text.Contains("区域："))
                        {
                            var select = row.GetElementsByTagName("select");

                            string wymc = CurrentHouseData.Wymc;
                            curPage.SetSelectByText(select[0], wymc, -1);
                        }
                        else if (text.Contains("户型："))
                        {
                            var selectHX = row.GetElementsByTagName("select");

                            HouseType houseType = CurrentHouseData.HouseType;
                            curPage.SetSelectByText(selectHX[0], houseType.RoomCount.ToString(), -1);
                            curPage.SetSelectByText(selectHX[1], houseType.OfficeCount.ToString(), -1);
                            curPage.SetSelectByText(selectHX[2], houseType.ToiletCount.ToString(), -1);
                            curPage.SetSelectByText(selectHX[3], houseType.BalconyCount.ToString(), -1);
                        }
                        else if (text.Contains("小区名称："))
                        {
                            // The community name may sit in a textarea or an input. A row with
                            // neither is skipped.
                            var inputs = row.GetElementsByTagName("textarea");

                            if (inputs.Count == 0)
                            {
                                inputs = row.GetElementsByTagName("input");
                            }

                            if (inputs.Count > 0)
                            {
                                curPage.SetFieldValue(inputs[0],
                                    CrawlHelper.SubString(CurrentHouseData.AreaName, 20));
                            }

                            
                        }
                        else if (text.Contains("地区："))
                        {
                            var selectSQXQ = row.GetElementsByTagName("select");
                            // Both area rows take Wymc: "区域：" selects by option text, "地区：" sets
                            // the value directly.
                            curPage.SetFieldValue(selectSQXQ[0], CurrentHouseData.Wymc);
                        }
                        else if (text.Contains("建筑面积："))
                        {
                            var txtJZMJ = row.GetElementsByTagName("input");
                            curPage.SetFieldValue(txtJZMJ[0], CurrentHouseData.BuildArea.ToString());
                        }
                        else if (text.Contains("使用面积："))
                        {
                            var txtTNMJ = row.GetElementsByTagName("input");
                            curPage.SetFieldValue(txtTNMJ[0], CurrentHouseData.UseArea.ToString());
                        }
                        else if (text.Contains("具体地址："))
                        {
                            var txtHouseAddress = row.GetElementsByTagName("input");
                            curPage.SetFieldValue(txtHouseAddress[0],
                                CrawlHelper.SubString(CurrentHouseData.Address, 50));
                        }
                        else if (text.Contains("楼层："))
                        {
                            var txtHouseAddress = row.GetElementsByTagName("input");
                            curPage.SetFieldValue(txtHouseAddress[0], CurrentHouseData.HouseFloor.ToString());
                        }
                        else if (text.Contains("地段补充："))
                        {
                            var inputArea = row.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputArea[0], CurrentHouseData.CommName);
                        }
                        else if (text.Contains("朝向："))
                        {
                            var selectOri = row.GetElementsByTagName("select");
                            curPage.SetSelectByText(selectOri[0], CurrentHouseData.HouseOri, 1);
                        }
                        else if (text.Contains("有效期："))
                        {
                            var selectovaldate = row.GetElementsByTagName("select");
                            // The validity period is always two weeks.
                            curPage.SetSelectByText(selectovaldate[0], "2周", 2);
                        }
                        else if (text.Contains("租赁方式："))
                        {
                            var rents = row.GetElementsByTagName("input");
                            curPage.SelectRadioByNextText(rents[0], CurrentHouseData.RentData.RentTypeString, 0);
                        }
                        else if (text.Contains("性别要求："))
                        {
                            var restrict = row.GetElementsByTagName("input");
                            curPage.SelectRadioByNextText(restrict[0], CurrentHouseData.RentData.Restrict, -1);
                        }
                        else if (text.Contains("最短租期："))
                        {
                            var times = row.GetElementsByTagName("input");
                            // The minimum lease is always half a year.
                            curPage.SelectRadioByNextText(times[0], "半年", 2);
                        }
                        else if (text.Contains("租金(元/月)：") || text.Contains("总价："))
                        {
                            var txtHouseAddress = row.GetElementsByTagName("input");
                            curPage.SetFieldValue(txtHouseAddress[0], CurrentHouseData.Price.ToString());
                        }
                        else if (text.Contains("价格条件："))
                        {
                            var select = row.GetElementsByTagName("select");
                            curPage.SetSelectByText(select[0], "净价", 1);
                        }
                        else if (text.Contains("价格描述："))
                        {
                            var txtspace = row.GetElementsByTagName("select");
                            // IsOverFiveYear picks the no-business-tax option; otherwise the taxed
                            // option is picked.
                            curPage.SetSelectByText(txtspace[0], CurrentHouseData.IsOverFiveYear ? "无营业税" : "有营业税", 1);
                        }
                        else if (text.Contains("付款要求："))
                        {
                            var rents = row.GetElementsByTagName("input");

                            string payType = null;
                            // Payment bands: 12 or more is yearly, 6–11 half-yearly and 3–5
                            // quarterly. Only 1 is monthly, so 2, 0 or a negative number ends as
                            // 面议.
                            int payNum = CurrentHouseData.RentData.Payment.PayNum;
                            if (payNum >= 12)
                            {
                                payType = "一年一付";
                            }
                            else if (payNum >= 6)
                            {
                                payType = "半年一付";
                            }
                            else if (payNum >= 3)
                            {
                                payType = "一季一付";
                            }
                            else if (payNum == 1)
                            {
                                payType = "一月一付";
                            }
                            else
                            {
                                payType = "面议";
                            }

                            curPage.SelectRadioByNextText(rents[0], payType, -1);
                        }
                        else if (text.Contains("押金要求："))
                        {
                            var rests = row.GetElementsByTagName("input");

                            string depType = null;
                            // Deposit bands: 3 or more is one quarter's rent, and 2 and 1 map
                            // exactly. A deposit of 0 or a negative number ends as 面议.
                            int depNum = CurrentHouseData.RentData.Payment.DepositNum;
                            if (depNum >= 3)
                            {
                                depType = "一季租金";
                            }
                            else if (depNum ==2)
                            {
                                depType = "两月租金";
                            }
                            else if (depNum == 1)
                            {
                                depType = "一月租金";
                            }
                            else
                            {
                                depType = "面议";
                            }

                            curPage.SelectRadioByNextText(rests[0], depType, -1);
                        }
                        else if (text.Contains("房屋来源："))
                        {
                            var brokert = row.GetElementsByTagName("input");
                            curPage.SelectRadioByNextText(brokert[0], "收费中介", -1);
                        }
                        else if (text.Contains("建筑年代："))
                        {
                            var select = row.GetElementsByTagName("select");
                            curPage.SetSelectByText(select[0], CurrentHouseData.HouseAge.ToString(), 1);
                        }
                        else if (text.Contains("装修程度："))
                        {
                            var rents = row.GetElementsByTagName("input");
                            curPage.SelectRadioByNextText(rents[0], CurrentHouseData.ShortGanjiFitmentType, 1);
                        }
                        else if (text.Contains("配套设施："))
                        {
                            var rents = row.GetElementsByTagName("input");
                            curPage.SelectedCheckboxByNextText(rents[0], CurrentHouseData.RentData.HouseHave);
                        }
                        else if (text.Contains("其他说明："))
                        {
                            var txtspace = row.GetElementsByTagName("textarea");
                            curPage.SetFieldValue(txtspace[0],
                                CrawlHelper.SubString(CurrentHouseData.ContentText, 790));
                        }
                        else if (text.Contains("联系人："))
                        {
                            var txtHouseAddress = row.GetElementsByTagName("input");
                            curPage.SetFieldValue(txtHouseAddress[0],
                                HouseGlobal.CurrentUser.DisplayName);
                        }
                        else if (text.Contains("手机："))
                        {
                            var txtHouseAddress = row.GetElementsByTagName("input");
                            curPage.SetFieldValue(txtHouseAddress[0], MobileNo);
                        }


                    }

                    // One summary string: the title is cut to 28 and the content to 290. Floor,
                    // address, area name, display name and mobile number follow, separated by ";",
                    // with ";;" before the mobile number.
                    curPage.SetValue("structurecontent",
                             "主题:" + CrawlHelper.SubString(CurrentHouseData.Title, 28) +
                             "内容:" + CrawlHelper.SubString(CurrentHouseData.ContentText, 290) + ";" +
                             CurrentHouseData.HouseFloor + ";" +
                             CurrentHouseData.Address + ";" +
                             CurrentHouseData.AreaName + ";" +
                             HouseGlobal.CurrentUser.DisplayName + ";;" +
                             MobileNo);

                    // Uploads run before the captcha check, so the fields they add are in the form
                    // whenever it is submitted.
                    UploadImages();

                    // The publish captcha field is named "capture", unlike "captcha" on the login
                    // form.
                    var capture = curPage.GetFieldByName("capture");
                    Openlab.Utils.Html.HtmlElement parentCapture = null;
                    if (capture != null)
                    {
                        parentCapture = ((Openlab.Utils.Html.HtmlNode)capture.Ele).Parent;
                    }
                    // The publish captcha counts as shown unless its parent's style contains
                    // "none". With no such field, the form is submitted without a code.
                    if (parentCapture != null && !(!string.IsNullOrEmpty(parentCapture.GetAttributeString("style", string.Empty)) && parentCapture.GetAttributeString("style", string.Empty).Contains("none")))
                    {
                        //验证码区域显示的话，保存该信息
                        UserInputImageCode(new InputImageCodeArgs(this, ReGetImageCode(), "请输入发布验证码"));
                    }
                    else
                    {
                        SubmitPostInfo(string.Empty);
                    }
 
                }
                else
                {
                    string error = StringResource.FormError;
                    Openlab.Utils.Html.HtmlDocument doc =
                        Openlab.Utils.Html.HtmlDocument.Create(body);
                    foreach (Openlab.Utils.Html.HtmlElement h3 in doc.GetElementsByTagName("h3"))
                    {
                        error = h3.Text.Trim();
                        break;
                    }

                    PostNext(error);
                }
            }
            else
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// 提交发布信息
        /// </summary>
        void SubmitPostInfo(string imgCode)
        {
            if (!string.IsNullOrEmpty(imgCode))
            {
                curPage.SetValue("capture", imgCode);
            }

            string body = null;

            // Sent as an AJAX request. The reply is read as JSON text and checked for
            // "success":true.
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["x-requested-with"] = "XMLHttpRequest";
            headers["Accept"] = "application/json, text/javascript, */*; q=0.01";
            headers["Content-Type"] = "application/x-www-form-urlencoded; charset=UTF-8";

            // The old encoding is restored right after the post, so later pages are read as gb2312
            // again.
            Encoding enc = PostHelper.HtmEncoding;
            PostHelper.HtmEncoding = Encoding.UTF8;

            string url = GetContextUrl(CurUrl,
                curPage.Form.GetAttributeString("action", string.Empty));

            // The query string is dropped from the action URL. For example,
            // ".../publish?modelId=1" becomes ".../publish".
            int queryIndex = url.IndexOf('?');
            PostHelper.PostForm(url.Substring(0, queryIndex >= 0 ? queryIndex : url.Length),
                CurUrl, curPage, headers, ref body);

            PostHelper.HtmEncoding = enc;

            if (!string.IsNullOrEmpty(body))
            {
                if (body.Contains("\"success\":true"))
                {
                    if (InputImageCodeCallbackHandler != null)
                    {
                        InputImageCodeCallbackHandler(true, string.Empty);
                        InputImageCodeCallbackHandler = null;
                    }
                    // 成功了
                    string url2 = null;
                    string totalUrl = null;
                    // The post URL is taken from "data", and the thread id from between "thread-"
                    // and "-1". For example, ".../thread-12345-1.html" gives "12345". If "data" is
                    // missing, both stay null.
                    if (CrawlHelper.TrySubString(body, "\"data\":\"", "\"", ref url2))
                    {
                        CrawlHelper.TrySubString(url2, "thread-", "-1", ref totalUrl);
                    }
                    ItemPostStop(HousePostStatus.Create(true, url2, totalUrl));
                }
                else
                {
                    // 失败了
                    string error = null;
                    // The code is the text between "\"code\":" and the next comma. Codes not
                    // listed keep the generic form error. Codes 119 and 219 map to captcha
                    // messages and so reopen the prompt.
                    CrawlHelper.TrySubString(body, "\"code\":", ",", ref error);

                    LogManager.Error(Tag + "SubmitPostInfo:" + body);
                    string message = StringResource.FormError;
                    if (error == "123")
                    {
                        message = "标题太长了";
                    }
                    else if (error == "126")
                    {
                        message = "你无权上传附件";
                    }
                    else if (error == "119")
                    {
                        message = "验证码输入错误，请重新输入";
                    }
                    else if (error == "219")
                    {
                        message = "验证码不能为空";
                    }
                    if (message.Contains("验证码")
                        && InputImageCodeCallbackHandler != null)
                    {
                        InputImageCodeCallbackHandler(false, message);
                        InputImageCodeCallbackHandler = null;
                    }
                    else
                    {
                        if (InputImageCodeCallbackHandler != null)
                        {
                            InputImageCodeCallbackHandler(true, string.Empty);
                            InputImageCodeCallbackHandler = null;
                        }

                        PostNext(message);
                    }

                }
            }
            else
            {
                // An empty reply moves on through DoNext and reports no message.
                DoNext();
            }
        }


        public override Image ReGetImageCode()
        {
            // The random number makes every captcha URL differ, so each call requests a new image.
            string url = GetContextUrl(CurUrl, "/util/capture?" + _ran.Next());
            return PostHelper.GetImage(url, CurUrl, null);
        }

        public override void ReGetImageCode(Action<Image> callback)
        {
            callback(ReGetImageCode());
        }

        /// <summary>
        /// Reads the uploader URL from the page script. Without upload_url nothing is uploaded, and
        /// the form is posted without photos.
        /// </summary>
        void UploadImages()
        {
            string flashAction = null;

            CrawlHelper.TrySubString(curBody, "upload_url:", ",", ref flashAction);

            if (!string.IsNullOrEmpty(flashAction))
            {
                // Quotes are stripped and the "+selectedFid+" concatenation is replaced by the id
                // from initSwfUpload('…'). For example, /upload?fid=+selectedFid+ becomes
                // /upload?fid=42.
                flashAction = flashAction.Replace("\"", "").Trim();

                string selectedFid = null;

                CrawlHelper.TrySubString(curBody, "initSwfUpload('", "'", ref selectedFid);
                flashAction = flashAction.Replace("+selectedFid+", selectedFid);

                // 上传图片
                List<HouseImage> images = CurrentHouseData.AllImages;
                // Only the first ten images are uploaded.
                if (images.Count > 10)
                {
                    images = images.GetRange(0, 10);
                }

                Dictionary<string, string> flashHeaders = new Dictionary<string, string>();
                // The uploader user agent and the Filename/Upload parameters are sent with every
                // image.
                flashHeaders["User-Agent"] = "Shockwave Flash";

                foreach (HouseImage image in images)
                {
                    Dictionary<string, string> parameters = new Dictionary<string, string>();
                    parameters["Filename"] = Path.GetFileName(image.LocalImage);
                    parameters["Upload"] = "Submit Query";

                    string json = UploadImage(image, parameters, flashHeaders, flashAction, CurUrl, "file", "application/octet-stream");

                    if (!string.IsNullOrEmpty(json))
                    {
                        // Each accepted upload adds the same nine field names again, one set per
                        // image. All nine keys must be present in "data", otherwise ToString on a
                        // null value throws.
                        Hashtable ht = JSON.JsonDecode(json) as Hashtable;
                        if (ht != null && ht.ContainsKey("data"))
                        {
                            Hashtable ht2 = ht["data"] as Hashtable;
                            if (ht2 != null)
                            {
                                ht = ht2;

                                curPage.AddField(new TextField("fileOrigName", ht["origName"].ToString()));
                                curPage.AddField(new TextField("fileDomain", ht["domain"].ToString()));
                                curPage.AddField(new TextField("filePath", ht["path"].ToString()));
                                curPage.AddField(new TextField("fileName", ht["name"].ToString()));
                                curPage.AddField(new TextField("source", ht["source"].ToString()));
                                curPage.AddField(new TextField("aid", ht["aid"].ToString()));
                                curPage.AddField(new TextField("isImage", ht["isImage"].ToString()));
                                curPage.AddField(new TextField("fileType", ht["fileType"].ToString()));
                                curPage.AddField(new TextField("fileSize", ht["fileSize"].ToString()));
                            }
                        }
                    }
                }
            }
        }

    }
}
