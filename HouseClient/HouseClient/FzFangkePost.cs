using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using HouseClient.Common;
using Openlab.Utils.Html;

namespace HouseClient
{
    /// <summary>
    /// Posts sale and rental listings to the fangke.cc member area. Login uses UTF-8, but after a
    /// successful login the helper switches to gb2312 for all later pages.
    /// </summary>
    public class FzFangkePost : HousePostBase
    {
        private const string baseUrl = "http://zs.fangke.cc/";
        private string Tag = "FzFangkePost.";
        private HousePostWebPage curPage = null;
        private string loginUrl = "http://passport.fangke.cc/login?flag=4";
        private string imgCodeName = null;
        private string sellUrl = "http://zs.fangke.cc/member/houseSale.php";
        private string rentUrl = "http://zs.fangke.cc/member/houseRent.php";
        private string curAreaId = null;
        private string curAddress = null;
        private string curAreaName = null;
        private string curAreaErrorMsg = null;

        public FzFangkePost()
            : base(Encoding.UTF8)
        { 
        }

        /// <summary>
        /// Loads the login form and fills in the user name and password. It then submits at once,
        /// or first asks the user for an image code when imgCodeName is set.
        /// </summary>
        protected override void LoginProc()
        {            
            var loginBody = PostHelper.DownloadString(loginUrl);
            CurUrl = loginUrl;            
            if (!string.IsNullOrEmpty(loginBody))
            {
                curPage = HousePostWebPage.Create(loginBody);                
                curPage.SetValue("username", CurrentSiteUser.UserName);
                curPage.SetValue("passwd", CurrentSiteUser.Password);
                // imgCodeName is never assigned in this class, so this path submits without an
                // image code unless a subclass sets the field name.
                if (string.IsNullOrEmpty(imgCodeName))
                {
                    SubmitLogin(string.Empty);
                }
                else
                {
                    UserInputImageCode(new InputImageCodeArgs(this, ReGetImageCode(), "请输入登录验证码"));
                }
            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Submits the login form. A failed image code is reported through
        /// InputImageCodeCallbackHandler so the user can retry, and LoginCallback is not called in
        /// that case. Every other outcome ends in LoginCallback.
        /// </summary>
        private void SubmitLogin(string imgCode)
        {
            if (!string.IsNullOrEmpty(imgCode))
            {
                curPage.SetValue(imgCodeName, imgCode);
            }

            // The form's action attribute is resolved against the login page URL, so a relative
            // action posts to the passport host.
            var postUrl = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));
            string body = null;
            // The helper's encoding is saved and restored around this one post so the login form
            // goes out as UTF-8 without changing other requests.
            var hEnc = PostHelper.HtmEncoding;
            PostHelper.HtmEncoding = Encoding.UTF8;            
            PostHelper.PostForm(postUrl, CurUrl, curPage, null, ref body);
            PostHelper.HtmEncoding = hEnc;
            if (!string.IsNullOrEmpty(body))
            {
                string nikeName = null;
                // A login result page carries the nickname in parentheses. If there is no "(...)"
                // pair, the page is treated as an unknown form and the body is logged.
                CrawlHelper.TrySubString(body, "(",")", ref nikeName);
                if (!string.IsNullOrEmpty(nikeName))
                {
                    // "正在跳转" marks the success page. Anything else with a nickname is treated as
                    // an error page and its message is extracted.
                    if (body.Contains("正在跳转"))
                    {
                        // The handler is invoked at most once and then cleared, so a later result
                        // cannot report to a stale image code dialog.
                        if (InputImageCodeCallbackHandler != null)
                        {
                            InputImageCodeCallbackHandler(true, string.Empty);
                            InputImageCodeCallbackHandler = null;                            
                        }
                        // The success page lists siteUrl[...] lines, one per site. Each quoted URL
                        // is fetched so that site can set its cookies. After each fetch, those
                        // cookies are copied onto the shared .fangke.cc domain.
                        string[] bodySplit = body.Split('\n');
                        foreach (var item in bodySplit)
                        {
                            string temp = item.Trim();
                            if (temp.StartsWith("siteUrl["))
                            {
                                string turl = null;
                                if (CrawlHelper.TrySubString(temp, "\"", "\"", ref turl))
                                {
                                    PostHelper.DownloadString(turl, CurUrl);
                                    GetLoginCookie(".fangke.cc");                                    
                                }
                            }
                        }
                        // Set only on successful login. Member pages fetched after this are
                        // decoded as gb2312, while the login post above forced UTF-8.
                        PostHelper.HtmEncoding = Encoding.GetEncoding("gb2312");
                        LoginCallback(true, string.Empty);
                    }
                    else
                    {
                        var errMsg = GetErrorMessage(body, "SubmitLogin:");
                        // Only an error text containing "验证码" while a dialog is waiting goes back
                        // to the dialog as a failure. Login itself stays open for another attempt.
                        if (errMsg.Contains("验证码") && InputImageCodeCallbackHandler != null)
                        {
                            InputImageCodeCallbackHandler(false, "验证码错误");
                            InputImageCodeCallbackHandler = null;
                        }
                        else
                        {
                            if (InputImageCodeCallbackHandler != null)
                            {
                                InputImageCodeCallbackHandler(true, string.Empty);
                                InputImageCodeCallbackHandler = null;
                            }
                            LoginCallback(false, errMsg);
                        }
                    }
                }
                else
                {
                    LogManager.Error(Tag + "SubmitLogin:" + body);
                    LoginCallback(false, StringResource.FormError);
                }
            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        protected void GetLoginCookie(string domain)
        { 
            
            foreach (System.Net.Cookie item in this.PostHelper.GetCookiesFromReponseHead(PostHelper.BrowseModel.Response.Headers["Set-Cookie"], PostHelper.BrowseModel.Response.ResponseUri.Host))
            {
                if(string.IsNullOrEmpty(item.Domain) || item.Domain.Contains(domain))
                {
                    item.Domain=domain;
                    var tmp = PostHelper.FindCookie("http://www" + domain, item.Name);
                    if (tmp == null)
                    {                       
                        PostHelper.SetCookie(new System.Net.Cookie(item.Name, item.Value, "/", domain));
                    }
                    else
                    {
                        tmp.Value = item.Value;
                    }
                }
            }
        }

        /// <summary>
        /// The sale form shows "房屋类型：" only to a logged-in member. PostHouseData uses the same
        /// marker.
        /// </summary>
        public override bool CheckLogin()
        {
            return CheckLogin(sellUrl, "房屋类型：");
        }

        /// <summary>
        /// Always logs the full body. It then tries, in order: a single-quoted alert, a
        /// double-quoted alert, the whole body when shorter than 50 characters, and the text of a
        /// div whose class contains "content guery". If several such divs exist, the last one wins.
        /// FormError is the final fallback.
        /// </summary>
        private string GetErrorMessage(string body,string flag)
        {
            string errMsg = null;
            LogManager.Error(Tag + flag + ":" + body);
            CrawlHelper.TrySubString(body, "alert('", "'", ref errMsg);
            if (string.IsNullOrEmpty(errMsg))
            {
                CrawlHelper.TrySubString(body, "alert(\"", "\"", ref errMsg);
            }                            
            if(string.IsNullOrEmpty(errMsg))
            {
                if (body.Length < 50)
                {
                    errMsg = body;
                }
                else
                {
                    var doc = HtmlDocument.Create(body);
                    var eles = doc.GetElementsByTagName("div");
                    foreach (var ele in eles)
                    {
                        if (CrawlHelper.ContainsString(ele.CssClass, "content guery"))
                        {
                            errMsg = ele.Text.Trim();
                        }
                    }
                    if (string.IsNullOrEmpty(errMsg))
                    {
                        errMsg = StringResource.FormError;
                    }
                }
            }
            return errMsg;
        }

        /// <summary>
        /// The callback is stored first because SubmitLogin reports the image code result through
        /// it. A new login attempt is made only while not logged in.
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
            }
        }

        /// <summary>
        /// Fetches the sale or rent form (always sending the sale URL as referrer) and confirms it
        /// is the member form. It resolves the housing estate, fills each table row by its label
        /// text, then hands off to UploadImage, which posts the form.
        /// </summary>
        protected override void PostHouseData()
        {
            var postUrl = CurrentHouseData.DataType == HouseDataType.Sell ? sellUrl : rentUrl;
            var body = PostHelper.DownloadString(postUrl, sellUrl);
            CurUrl = postUrl;
            if (!string.IsNullOrEmpty(body))
            {
                if (body.Contains("房屋类型："))
                {
                    // The estate must be resolved before the form is parsed, because the estate
                    // row needs curAreaId. If it fails, nothing is posted and the estate error is
                    // reported.
                    if (GetAreaInfo())
                    {
                        curPage = HousePostWebPage.Create(body);
                        foreach (HtmlElement trEle in curPage.Form.GetElementsByTagName("tr"))
                        {
                            var textContent = trEle.Text;
                            if (!string.IsNullOrEmpty(textContent))
                            {
                                // The branches are tested in order, and the first label found in a
                                // row wins. "使用面积：" must stay before "面积：" because the shorter
                                // label is contained in the longer one.
                                if (textContent.Contains("出租类型："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("select");
                                    curPage.SetSelectByText(nextElements[0], CurrentHouseData.RentData.RentTypeString, 0);
                                    if (CurrentHouseData.RentData.RentType == RentType.Sharing)
                                    {
                                        // The second select in this row is filled only for shared
                                        // rentals.
                                        curPage.SetSelectByText(nextElements[1], CurrentHouseData.RentData.Restrict, 0);
                                    }
                                }
                                else if (textContent.Contains("房屋类型："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("input");
                                    curPage.SelectRadioByNextText(nextElements[0], CurrentHouseData.SubTypeName, 0);
                                }
                                else if (textContent.Contains("小区名称："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("input");
                                    curPage.SetFieldValue(nextElements[0], curAreaId);
                                    // When the estate was newly added, curAreaName stays null, so
                                    // the listing's own estate name is sent with the new id.
                                    curPage.SetFieldValue(nextElements[1], string.IsNullOrEmpty(curAreaName) ? CurrentHouseData.AreaName : curAreaName);
                                }
                                else if (textContent.Contains("小区地址："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("input");
                                    // A found estate supplies its stored address. Otherwise the
                                    // listing address is passed through CrawlHelper.SubString with
                                    // 30.
                                    curPage.SetFieldValue(nextElements[0], string.IsNullOrEmpty(curAddress) ? CrawlHelper.SubString(CurrentHouseData.Address, 30) : curAddress);
                                }
                                else if (textContent.Contains("租金：") || textContent.Contains("售价："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("input");
                                    curPage.SetFieldValue(nextElements[0], CurrentHouseData.Price.ToString());
                                }
                                else if (textContent.Contains("价格条件："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("select");
                                    // The price condition is always set to "房东实收", whatever the
                                    // listing says.
                                    curPage.SetSelectByText(nextElements[0], "房东实收", -1);
                                }
                                else if (textContent.Contains("付押方式："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("select");
                                    // Built as "付" + PayNum + "押" + DepositNum, each number
                                    // written through CrawlHelper.CovertIntToToUpper, and matched
                                    // against the option text.
                                    var payStr = "付" + CrawlHelper.CovertIntToToUpper(CurrentHouseData.RentData.Payment.PayNum) + "押" + CrawlHelper.CovertIntToToUpper(CurrentHouseData.RentData.Payment.DepositNum);
                                    curPage.SetSelectByText(nextElements[0], payStr, -1);
                                }
                                else if (textContent.Contains("使用面积："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("input");
                                    curPage.SetFieldValue(nextElements[0], CurrentHouseData.UseArea.ToString());
                                }
                                else if (textContent.Contains("面积："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("input");
                                    curPage.SetFieldValue(nextElements[0], CurrentHouseData.BuildArea.ToString());
                                }
                                else if (textContent.Contains("户型："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("select");
                                    var t = CurrentHouseData.HouseType;
                                    // The four selects are matched by value, so 3 rooms selects
                                    // the option whose value is "3".
                                    curPage.SetSelectByValue(nextElements[0], t.RoomCount.ToString(), -1);
                                    curPage.SetSelectByValue(nextElements[1], t.OfficeCount.ToString(), -1);
                                    curPage.SetSelectByValue(nextElements[2], t.ToiletCount.ToString(), -1);
                                    curPage.SetSelectByValue(nextElements[3], t.BalconyCount.ToString(), -1);
                                }
                                else if (textContent.Contains("楼层："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("input");
                                    curPage.SetFieldValue(nextElements[0], CurrentHouseData.HouseFloor.ProFloor.ToString());
                                    curPage.SetFieldValue(nextElements[1], CurrentHouseData.HouseFloor.FloorNum.ToString());
                                }
                                else if (textContent.Contains("房龄："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("select");
                                    curPage.SetSelectByValue(nextElements[0], CurrentHouseData.HouseAge.ToString(), 1);
                                }
                                else if (textContent.Contains("朝向："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("input");
                                    curPage.SelectRadioByNextText(nextElements[0], CurrentHouseData.ShortHouseOri, 1);
                                }
                                else if (textContent.Contains("房源配套："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("input");
                                    if (CurrentHouseData.SubType == HouseDataSubType.Villa)
                                    {
                                        if (CurrentHouseData.VillaData.CarParkingPlace > 0)
                                        {
                                            var carParking = new List<string>();
                                            carParking.Add("车库");
                                            curPage.SelectedCheckboxByNextText(nextElements[0], carParking);
                                        }
                                    }
                                    else if (CurrentHouseData.SubType == HouseDataSubType.Office)
                                    {
                                        curPage.SelectedCheckboxByNextText(nextElements[0], CurrentHouseData.OfficeData.BaseService);
                                    }
                                    else if (CurrentHouseData.SubType == HouseDataSubType.Shop)
                                    {
                                        curPage.SelectedCheckboxByNextText(nextElements[0], CurrentHouseData.ShopData.BaseService);
                                    }
                                    // FloorNum above 7 (8 or more floors) also ticks "电梯", in
                                    // addition to any boxes ticked above.
                                    if (CurrentHouseData.HouseFloor.FloorNum > 7)
                                    {
                                        var txt = new List<string>();
                                        txt.Add("电梯");
                                        curPage.SelectedCheckboxByNextText(nextElements[0], txt);
                                    }

                                    // RentData.HouseHave is applied for every listing type, sale
                                    // listings included.
                                    curPage.SelectedCheckboxByNextText(nextElements[0], CurrentHouseData.RentData.HouseHave);
                                }   
                                else if (textContent.Contains("装修情况："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("input");
                                    curPage.SelectRadioByNextText(nextElements[0], CurrentHouseData.ShortGanjiFitmentType, 1);
                                }
                                else if (textContent.Contains("房源特色："))
                                {
                                    var nextElements = trEle.GetElementsByTagName("input");
                                    var con = new List<string>();
                                    // These three feature boxes are ticked for every listing.
                                    con.AddRange(new string[] { "交通便利", "高尚社区", "繁华商圈" });
                                    curPage.SelectedCheckboxByNextText(nextElements[0], con);
                                }  
                            }
                        }
                        curPage.SetValue("house_title", CrawlHelper.SubString(CurrentHouseData.Title, 20));
                        curPage.SetValue("house_desc", CurrentHouseData.Content);     
                        UploadImage();
                    }
                    else
                    {
                        // AreaError is used when neither lookup nor add produced a message, for
                        // example when the add page came back empty.
                        if (string.IsNullOrEmpty(curAreaErrorMsg))
                        {
                            curAreaErrorMsg = StringResource.AreaError;
                        }
                        PostNext(curAreaErrorMsg);
                    }
                }
                else
                {
                    LogManager.Error(Tag + "PostHouseData:" + body);
                    string errMsg = null;
                    CrawlHelper.TrySubString(body, "alert(\"", "\"", ref errMsg);
                    if (string.IsNullOrEmpty(errMsg))
                    {
                        errMsg = StringResource.FormError;
                    }
                    PostNext(errMsg);
                }
            }
            else
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Uploads images in this order: the first floor plan only, then every photo, and the
        /// default image only when the list is empty. Each accepted image adds its fields to
        /// curPage, and then the listing form is posted.
        /// </summary>
        private void UploadImage()
        {
            var imgLst = new List<HouseImage>();
            if (CurrentHouseData.HouseTypeImages != null && CurrentHouseData.HouseTypeImages.Count > 0)
            {
                imgLst.Add(CurrentHouseData.HouseTypeImages[0]);
            }
            if (CurrentHouseData.Images != null)
            {
                imgLst.AddRange(CurrentHouseData.Images);
            }
            if (imgLst.Count == 0 && HouseUserHelper.DefaultImage != null)
            {
                imgLst.Add(HouseUserHelper.DefaultImage);
            }
            var otherparm = new Dictionary<string, string>();
            otherparm["submit"] = "上传";
            string toUrl = null;
            foreach (var item in imgLst)
            {
                string picType = null;
                // Design images fill the single house_drawing field, so a later design image
                // replaces an earlier one.
                if (item.ImageType == HouseImageEnum.Design)
                {
                    toUrl = "/upload.php?action=doupload&to=uploadHouseDrawing|sell|drawing";
                    picType = "uploadHouseDrawing";
                }
                else
                {
                    toUrl = "/upload.php?action=doupload&to=uploadHousePicture|sell|picture";
                    picType = "uploadHousePicture";
                }
                toUrl = GetContextUrl(CurUrl, toUrl);
                var result = UploadImage(item, otherparm, null, toUrl, CurUrl, "uploadfile", "image/pjpeg");
                if (!string.IsNullOrEmpty(result))
                {
                    string resultVal = null;
                    // The upload reply holds picType followed by quoted parameters up to ';'. At
                    // least three values are needed: [0] is the image URL and [2] is its
                    // thumbnail.
                    if (CrawlHelper.TrySubString(result, picType, ";", ref resultVal))
                    {
                        var vals = HouseHelper.Instance.ParseJsParam(resultVal, '\'');
                        if (vals.Length > 2)
                        {
                            if (item.ImageType == HouseImageEnum.Design)
                            {
                                curPage.SetValue("house_drawing", vals[0]);
                            }
                            else
                            {
                                // These three fields are added together for each photo so the
                                // parallel [] arrays stay index-aligned. An upload that fails to
                                // parse adds none of them and is skipped without an error.
                                curPage.AddField(new TextField("house_picture_desc[]", item.Title));
                                curPage.AddField(new TextField("house_picture_url[]", vals[0]));
                                curPage.AddField(new TextField("house_picture_thumb[]", vals[2]));
                            }
                        }
                    }
                }
            }
            var action = curPage.Form.GetAttributeString("action", string.Empty);
            // An action that is only a query string is appended to the current page, so "?a=b"
            // posts to ".../houseSale.php?a=b" or ".../houseRent.php?a=b".
            if (!string.IsNullOrEmpty(action) && action.StartsWith("?"))
            {
                action = CurUrl + action;
            }
            var url = GetContextUrl(CurUrl, action);
            string postResult = null;
            PostHelper.PostForm(url, curPage, ref postResult);
            if (!string.IsNullOrEmpty(postResult))
            {
                if (postResult.Contains("成功"))
                {
                    string tmpMsg = null;
                    CrawlHelper.TrySubString(postResult, "alert(\"", "\"", ref tmpMsg);
                    // A success text that also mentions "实名认证" is reported as not posted, using
                    // the alert text.
                    if (postResult.Contains("实名认证"))
                    {
                        PostNext(tmpMsg);
                    }
                    else
                    {
                        string curHref = null;
                        CrawlHelper.TrySubString(postResult, "location=\"", "\"", ref curHref);
                        if (string.IsNullOrEmpty(curHref))
                        {
                            // Without a redirect target, the sale or rent management page is
                            // opened to find the new listing.
                            curHref = CurrentHouseData.DataType == HouseDataType.Sell ? "manageSale.php" : "manageRent.php";
                        }
                        curHref = GetContextUrl(CurUrl, curHref);
                        postResult = PostHelper.DownloadString(curHref);
                        var doc = HtmlDocument.Create(postResult);
                        var retHref = string.Empty;
                        CurUrl = curHref;
                        // The first link whose href ends in ".html" and whose title contains
                        // "详细信息" is taken as the new listing's page.
                        foreach (var item in doc.GetElementsByTagName("a"))
                        {
                            var href = item.GetAttributeString("href", string.Empty);
                            var title = item.GetAttributeString("title", string.Empty);
                            if (!string.IsNullOrEmpty(href) && !string.IsNullOrEmpty(title) && href.EndsWith(".html") && title.Contains("详细信息"))
                            {
                                retHref = GetContextUrl(CurUrl, href);
                                break;                              
                            }
                        } 
                        string dealNum = null;
                        if (!string.IsNullOrEmpty(retHref))
                        {
                            // The listing number is the text between a '-' and the '.' after it in
                            // that link. If no link is found, success is still reported with an
                            // empty link and number, and the page is logged.
                            CrawlHelper.TrySubString(retHref, "-", ".", ref dealNum);
                        }
                        else
                        {
                            LogManager.Error(Tag + "UploadImage 1:" + postResult);                           
                        }
                        ItemPostStop(HousePostStatus.Create(true, retHref, dealNum));
                    }
                }
                else
                {
                    string tmpMsg = null;
                    CrawlHelper.TrySubString(postResult, "alert(\"", "\"", ref tmpMsg);
                    if (string.IsNullOrEmpty(tmpMsg))
                    {
                        tmpMsg = StringResource.FormError;
                        LogManager.Error(Tag + "UploadImage:" + postResult);                        
                    }
                    PostNext(tmpMsg);         
                }
            }
            else
            {                
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        public override Image ReGetImageCode()
        {
            // A random query value makes each request return a fresh image rather than a cached
            // one.
            return this.PostHelper.GetImage("http://zs.fangke.cc/valid.php?ran=" + _ran.Next(), loginUrl, null);
        }

        public override void ReGetImageCode(Action<Image> callback)
        {
            callback(ReGetImageCode());
        }

        /// <summary>
        /// Takes down the listing with id CurDataRefId by posting ids[] to the management page with
        /// action=notSell. Any reply containing "成功" counts as success.
        /// </summary>
        protected override void DeleteHouseData()
        {
            string deletePostUrl = string.Empty;
            string toUrl = string.Empty;
            if (CurrentHouseData.DataType == HouseDataType.Sell)
                toUrl = "/member/manageSale.php";
            else
                toUrl = "/member/manageRent.php";

            deletePostUrl = GetContextUrl(baseUrl, toUrl) + "?action=notSell";
            string ret = string.Empty;

            curPage = new HousePostWebPage();
            curPage.SetValue("to_url", toUrl);
            curPage.SetValue("ids[]", CurDataRefId);
            PostHelper.PostForm(deletePostUrl, deletePostUrl, curPage, null, ref ret);
            if (ret.Contains("成功"))
            {
                ItemPostStop(HousePostStatus.Create(true, "下架成功", string.Empty));
            }
            else
            {
                PostNext("下架失败");                
            }
        }

        protected override void RefreshHouseData()
        {
            string refreshPostUrl = string.Empty;
            string toUrl = string.Empty;
            if (CurrentHouseData.DataType == HouseDataType.Sell)
                toUrl = "/member/manageSale.php";
            else
                toUrl = "/member/manageRent.php";
            refreshPostUrl = GetContextUrl(baseUrl, toUrl) + "?action=refresh";
            string ret = string.Empty;
            curPage = new HousePostWebPage();
            curPage.SetValue("to_url", toUrl);
            curPage.SetValue("ids[]", CurDataRefId);
            PostHelper.PostForm(refreshPostUrl, refreshPostUrl, curPage, null, ref ret);
            // Only the exact text "刷新房源成功" counts as refreshed. Otherwise the alert text, or
            // "刷新失败", is reported.
            if (ret.Contains("刷新房源成功"))
            {
                ItemPostStop(HousePostStatus.Create(true, "刷新成功", string.Empty));
            }
            else
            {
                string retMsg = string.Empty;
                CrawlHelper.TrySubString(ret, "alert(\"", "\"", ref retMsg);
                if (retMsg == "")
                    retMsg = "刷新失败";
                PostNext(retMsg);
            }
        }       

        #region 小区相关方法
        /// <summary>
        /// Finds the listing's estate through the site's search. If there is no exact match, it
        /// tries to add the estate. The cur* fields are cleared first so values from the previous
        /// listing cannot leak into this one.
        /// </summary>
        private bool GetAreaInfo()
        {
            curAddress = null;
            curAreaId = null;
            curAreaName = null;
            curAreaErrorMsg = null;
            var ret = false;
            var chgUrl = GetContextUrl(CurUrl, "/member/ajax.php?action=getBoroughList&q=" + CurrentHouseData.AreaName + "&limit=150");
            var body = PostHelper.DownloadString(chgUrl);
            var bodyVals = body.Split('\n');
            // Each reply line is "name|id|address", and only an exact name match is accepted. The
            // first match wins, and the last piece of the split is not examined.
            for (int index = 0; index < bodyVals.Length - 1; index++)
            {
                var vals = bodyVals[index].Split('|');
                if (CurrentHouseData.AreaName == vals[0])
                {
                    ret = true;
                    curAreaName = CurrentHouseData.AreaName;
                    curAreaId = vals[1];
                    curAddress = vals[2];                    
                    break;
                }
            }
            if (!ret)
            {
                ret = AddAreaInfo();
            }
            return ret;
        }

        /// <summary>
        /// Registers the estate through the add dialog's form. On success, it sets only curAreaId.
        /// On failure, it leaves curAreaErrorMsg for PostHouseData to report.
        /// </summary>
        private bool AddAreaInfo()
        {
            var addUrl = GetContextUrl(CurUrl, "/member/addBorough.php?height=170&width=400&modal=true&rnd=" + _ran.Next());
            var body = PostHelper.DownloadString(addUrl,CurUrl);
            var ret = false;
            if (!string.IsNullOrEmpty(body))
            { 
                var pg=HousePostWebPage.Create(body);
                pg.SetValue("borough_name", CurrentHouseData.AreaName);
                var selectfd = pg.GetFieldByName("addBoroughCityarea");
                // The district is picked by Wymc first, then by the current user's city. If the
                // select is still empty or shows "请选择", the estate is not added.
                pg.SetSelectByText(selectfd.Ele, CurrentHouseData.Wymc, 0);
                if (string.IsNullOrEmpty(selectfd.FieldValue) ||selectfd.FieldValue.Contains("请选择"))
                {
                    pg.SetSelectByText(selectfd.Ele, HouseGlobal.CurrentUser.City, 0);
                }
                if (string.IsNullOrEmpty(selectfd.FieldValue) || selectfd.FieldValue.Contains("请选择"))
                {
                    curAreaErrorMsg = "行政区域[" + CurrentHouseData.Wymc + "]不存在";
                    return ret;
                }
                pg.SetValue("cityarea_id", selectfd.FieldValue);
                pg.SetValue("borough_address",CurrentHouseData.Address);
                var sfd = pg.GetFieldByName("addBoroughType");
                pg.SetSelectByText(sfd.Ele, CurrentHouseData.SubTypeName, 0);
                pg.SetValue("borough_type", sfd.FieldValue);
                var postUrl = GetContextUrl(CurUrl, "ajax.php?action=saveBorough");
                PostHelper.PostForm(postUrl, pg, ref body);
                if (!string.IsNullOrEmpty(body))
                {
                    // Preset so that an empty or "0" reply, or a first field that is not a
                    // positive integer, leaves this message. The message is ignored when ret is
                    // true.
                    curAreaErrorMsg = "添加小区失败";
                    if (body != "0")
                    { 
                        var vals=body.Split('|');
                        if (vals.Length > 0)
                        {
                            int id = 0;
                            int.TryParse(vals[0], out id);
                            if (id > 0)
                            {
                                curAreaId = vals[0];
                                ret = true;
                            }
                        }
                    }
                }                
                else
                {
                    curAreaErrorMsg = "添加小区失败，请确认网络是否连接";
                }
            }               
            return ret;
        }
        #endregion
    }
}
