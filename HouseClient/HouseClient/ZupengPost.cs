/*
 * Logs a user into a property-listing site and submits sale or rental listings through its ASP.NET
 * web forms. The base class supplies the HTTP helper, the current account and the current house
 * data. LoginProc submits the login form, visits the cross-site login links in the reply, then
 * checks member pages to reject accounts that cannot post and to find the sell and rent form URLs.
 * PostHouseData loads the right form and replays the site and house-type postbacks, then calls
 * FillForm, which matches table rows by label text, fills fields, uploads images and submits. The
 * parsed page, its raw HTML, the control-name prefix and siteId are shared, so a form must be
 * loaded before filling or uploading.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Openlab.Common; 
using Openlab.Common.Model;
using Common.Logging;
using Openlab.Common.Interface;
using HouseCommon.Model;
using System.IO;
using Openlab.Utils.Html;



namespace HouseClient
{
    /// <summary>
    /// Every outcome is reported through LoginCallback, PostNext or ItemPostStop, never by a return
    /// value, so each branch of the login and posting flows must end in exactly one of those calls.
    /// </summary>
    public class ZupengPost : HousePostBase
    {
        /// <summary>
        /// Prefix for error log entries, so each entry names this class and the step that failed,
        /// such as "ZupengPost.LoginProc:".
        /// </summary>
        private string Tag = "ZupengPost.";

        /// <summary>
        /// Login page whose form is downloaded, filled and posted back; CurUrl is set to it so the
        /// relative form action resolves correctly.
        /// </summary>
        string loginUrl = "http://my.zp365.com/public/loginZPGY.aspx";
        /// <summary>
        /// Default sell form address, replaced after login from the member menu; FillForm and
        /// GetAreaInfo treat a sellUrl containing "myesf" as the older form layout and anything
        /// else as the newer one.
        /// </summary>
        string sellUrl = "http://my.zp365.com/myesf/sellhouse.aspx";
        /// <summary>
        /// Default rent form address, replaced together with sellUrl when login finds the listing
        /// management link.
        /// </summary>
        string rentUrl = "http://my.zp365.com/myesf/RentHouse.aspx"; 

        /// <summary>
        /// The form being filled; replaced after every postback or upload so later steps work on
        /// the fields the server last returned.
        /// </summary>
        HousePostWebPage curPage = null;

        /// <summary>
        /// Naming prefix of the page's server controls, derived in PostHouseData and put before
        /// names such as "Room" or "bt_issue"; it is empty when no element id is found.
        /// </summary>
        private string controlHeader = null;

        /// <summary>
        /// Raw HTML of the latest form page; UploadImage reads the uploader settings from its
        /// script text, so it must track curPage.
        /// </summary>
        private string curBody = null;

        /// <summary>
        /// Id of the selected site option, starting at "1" and overwritten from the site dropdown;
        /// it is sent as the pid or website parameter of every area and community lookup.
        /// </summary>
        private string siteId = "1";

        /// <summary>
        /// Address returned by GetAreaInfo's community lookup; when set, FillForm uses it instead
        /// of CurrentHouseData.Address.
        /// </summary>
        private string address = null;

        /// <summary>
        /// Community text returned by GetAreaInfo; when set, it takes the place of AreaName in the
        /// name row and also fills the surroundings textarea.
        /// </summary>
        private string common = null;

        /// <summary>
        /// Community id from the newer-layout lookup, also copied into the hfCommunityID field when
        /// that field exists.
        /// </summary>
        private string xqId = null;

        /// <summary>
        /// Passes UTF-8 as the page encoding to the base class; GetAreaInfo switches to gb2312 only
        /// for one request and then restores it.
        /// </summary>
        public ZupengPost() : base(System.Text.Encoding.UTF8) { }
       
        /// <summary>
        /// Runs the whole login sequence: login form post, follow-up login URLs, forum login, then
        /// account checks. Each path that does not throw ends in one LoginCallback.
        /// </summary>
        protected override void LoginProc()
        {
            // An empty reply here is treated as a network or service failure rather than a bad
            // password.
            String body = PostHelper.DownloadString(loginUrl);
            CurUrl = loginUrl;

            if (!string.IsNullOrEmpty(body))
            {
                // Kept in curPage because GetContextUrl below resolves the form action from it.
                curPage = HousePostWebPage.Create(body);

                // The username and password inputs are found by the label text of their list item,
                // ending in "名：" or "码：", not by field name. The first input in each matching item
                // receives the value.
                foreach (HtmlElement ele in curPage.Form.GetElementsByTagName("li"))
                {
                    string html = ele.Text;
                    if (html.Contains("名："))
                    {
                        var inputs = ele.GetElementsByTagName("input");
                        curPage.SetFieldValue(inputs[0], CurrentSiteUser.UserName);
                    }
                    else if (html.Contains("码："))
                    {
                        var inputs = ele.GetElementsByTagName("input");
                        curPage.SetFieldValue(inputs[0], CurrentSiteUser.Password);
                    }

                }

                // The form's action attribute may be relative; it is resolved against the login
                // page address. An empty action resolves to the login page itself.
                var url = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));

                // ASP.NET image buttons submit their click position as a name.x and name.y pair;
                // without this pair the server does not see the login button as clicked.
                curPage.SetValue("ctl00$ContentPage$ImageButtonOwner1.x", "67");
                curPage.SetValue("ctl00$ContentPage$ImageButtonOwner1.y", "10"); 
                 
                // body is reused to hold the reply, so the outer empty check and this inner one
                // test different responses.
                PostHelper.PostForm(url, curPage, out body);


                if (!string.IsNullOrEmpty(body))
                {
                 
                    // A successful login reply carries script that references "postUrl" and
                    // "uc1.aspx". Any other non-empty reply is treated as a failure page and
                    // searched for an alert message.
                    if (body.Contains("postUrl") && body.Contains("uc1.aspx"))
                    {
                        string content;
                        int postion = 0, end=0;
                        string value = null ; 
                        // Each "postUrl" occurrence is cut out up to the next "<". The address
                        // inside encodeURI('...') is resolved and fetched, so the session also
                        // visits every linked login URL. The search then resumes at that "<" to
                        // find the next occurrence.
                        while ((postion = body.IndexOf("postUrl", postion)) != -1)
                        {
                            end = body.IndexOf("<", postion);
                            content =  body.Substring(postion, end - postion);
                            value = null; 
                            if (CrawlHelper.TrySubString(content, "encodeURI('", "'", ref value))
                            {
                                value = GetContextUrl(CurUrl, value);
                                PostHelper.DownloadString(value); 
                            }
                            postion = end; 
                        }



                        // A second login on the forum host with the same account, sent as a GET
                        // with the credentials in the query string.
                        string phpLoginUrl = "http://bbs.zp365.com/member.php?mod=logging&action=login&loginsubmit=yes&infloat=yes&username=" + CurrentSiteUser.UserName 
                            + "&password=" + CurrentSiteUser.Password + "&quickforward=yes&handlekey=ls";
                        body = PostHelper.DownloadString(phpLoginUrl);

                        // The member main page is used to decide whether this account may publish
                        // listings at all.
                        string checkUrl = "http://my.zp365.com/mainpage.aspx";

                        body = PostHelper.DownloadString(checkUrl);

                        // The text "申请为经纪人" (apply to become an agent) appears only for personal
                        // accounts, which have no publishing feature, so login is reported as
                        // failed.
                        if (body.Contains("申请为经纪人"))
                        {
                            LoginCallback(false, "您的账号是个人账号，没有发布功能");
                            return;
                        }

                        // Searches the member page for the link labelled "房源信息管理". Its href
                        // becomes the base for SellHouse.aspx and RentHouse.aspx. If the link is
                        // missing, the default URLs stay in place.
                        HtmlDocument doc = HtmlDocument.Create(body);

                        foreach (HtmlElement ele in doc.GetElementsByTagName("a"))
                        {
                            if (ele.Text == "房源信息管理")
                            {
                                url = GetContextUrl(checkUrl, ele.GetAttributeString("href", string.Empty));

                                sellUrl = GetContextUrl(url, "SellHouse.aspx");
                                rentUrl = GetContextUrl(url, "RentHouse.aspx"); 
                                break;
                            }
                        }

                        //验证

                        body = PostHelper.DownloadString("http://wo.zp365.com/member/default.aspx");
                        // "没有审核" means the agent application has not been reviewed yet, so posting
                        // is refused even though login succeeded.
                        if (body.Contains("没有审核"))
                        {
                            LoginCallback(false, "您申请注册的经纪人用户还没有审核，现在还不能发布房源");
                            return;
                        }

                        // Three cookies are set by hand on the site's parent domain before success
                        // is reported, so later form requests carry them too.
                        PostHelper.SetCookie("/", ".zp365.com", "myZp365ContentNav", "%3Cspan%20style%3D%27color%3A%23a7a7a7%27%3E%u53D1%u5E03%u51FA%u552E%u623F%u6E90%3C/span%3E");
                        PostHelper.SetCookie("/", ".zp365.com", "pgv_info", "ssi=s2663974960");
                        PostHelper.SetCookie("/", ".zp365.com", "pgv_pvi", "3514952688");

                        LoginCallback(true, string.Empty);
                    }

                    else
                    {
                        // Also writes the whole failed reply to the log through GetErrorMsg.
                        string msg = GetErrorMsg(body, "LoginProc");
                        LoginCallback(false, msg);
                    }
                }
                else
                {
                    // Reached when the login form post returns nothing.
                    LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开"); 
                }
            }
            else
            {
                // Reached when the login page itself cannot be downloaded.
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// 写入日志记录
        /// </summary>
        /// <param name="body"></param>
        private string GetErrorMsg(string body, string tag)
        {
            // Shared by login and form loading. It logs the full body, then takes the text between
            // "alert('" and the next quote from the last script block. If there is no script or no
            // alert, StringResource.LoginErrorUser is returned.
            var doc = HtmlDocument.Create(body);

            var js = SuperUploadImage.GetLastJs(doc);
            string msg = null;

            // Logged before parsing, so the full reply is kept even when a message is extracted.
            LogManager.Error(Tag + tag + ":" + body);

            if (!string.IsNullOrEmpty(js))
            {
                CrawlHelper.TrySubString(js, "alert('", "'", ref msg);
            }

            if (string.IsNullOrEmpty(msg))
            {
                msg = StringResource.LoginErrorUser;
            }

            return msg; 
        }

        /// <summary>
        /// 操作图片的部分
        /// </summary> 
        private void UploadImages()
        {
            // Builds a multipart post with six interior-image slots, saleImgRoom1 to saleImgRoom6,
            // plus copies of the current fields. For example, with two images, slots 1 and 2 carry
            // the files as image/pjpeg with their titles, and slots 3 to 6 carry a null image as
            // application/octet-stream with empty descriptions.
            string url = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));

            if (CurrentHouseData.Images != null && CurrentHouseData.Images.Count > 0)
            {
                HousePostWebPage form = new HousePostWebPage();
                // A full copy of the image list; only the first six entries are ever used by the
                // loop below.
                List<HouseImage> images = CurrentHouseData.Images.GetRange(0, CurrentHouseData.Images.Count);

                foreach (TextField field in curPage.Fields)
                {
                    form.AddField(field);
                }
                // Names the interior-image upload button as the submitting control, so the server
                // handles this post as that upload.
                form.SetValue("upsaleImgRoom", "上传室内图");

                // i runs from 1 to 6 to match the 1-based slot and description field names; image
                // i-1 goes into slot i.
                for (int i = 1; i < 7; i++)
                {
                    HouseImage image = null;
                    string type = null; 
                    if (images.Count > i - 1)
                    {
                        type = "image/pjpeg";
                        image = images[i - 1];
                        curPage.SetValue("txt_ImgRoomDescription" + i.ToString(), image.Title);
                    }
                    else
                    {
                        type = "application/octet-stream";
                        curPage.SetValue("txt_ImgRoomDescription" + i.ToString(), string.Empty);
                    }
                    FileTextField file = new FileTextField(null, image, "saleImgRoom" + i.ToString(), type); 
                    form.AddField(file); 
                } 

                string body = null; 
                // The other upload button is removed, and saleimg is cleared, so only one submit
                // control is posted.
                form.SetValue("saleimg", string.Empty);
                form.Remove("upImgSale");

                PostHelper.UploadImages(url, CurUrl, form, null, out body);

                if (!string.IsNullOrEmpty(body))
                {
                    // The reply page replaces curPage so later steps see the uploaded state; an
                    // empty reply keeps the old page.
                    curPage = HousePostWebPage.Create(body);
                } 
            } 
        }

        /// <summary>
        /// Treats the session as logged in when the sell form can be loaded and contains the "房源类型"
        /// label, which only the listing form shows.
        /// </summary>
        public override bool CheckLogin()
        {
            return CheckLogin(sellUrl, "房源类型"); 
        }

        /// <summary>
        /// Loads the sell or rent form, handles the site's notice dialog, replays the postbacks
        /// that reshape the form, then hands off to FillForm.
        /// </summary>
        protected override void PostHouseData()
        {
            // CurUrl is set to the form address so every relative URL in the form, the uploaders
            // and the result links resolves against it.
            string postUrl = CurrentHouseData.DataType == HouseDataType.Sell ? sellUrl : rentUrl;
            CurUrl = postUrl; 

            string body = PostHelper.DownloadString(postUrl, postUrl); 

            if (!string.IsNullOrEmpty(body))
            {
                var doc = HtmlDocument.Create(body);
                var scripts = doc.GetElementsByTagName("script");

                // The last script block decides whether the site answered with a notice dialog
                // instead of the form, for example a refusal to post.
                var lastString = scripts[scripts.Count - 1];

                if (lastString.Text.Contains("'提示'") || lastString.Text.Contains("\"提示\""))
                {
                    string msg = null;
                    // The notice text is cut from after "content:" up to "',"; if that pattern is
                    // absent, the whole script is passed to PostNext.
                    if (!CrawlHelper.TrySubString(lastString.Text, "content:", "',", ref msg))
                    {
                        msg = lastString.Text;
                    }
                    PostNext(msg); 
                }

                else if (body.Contains("房源类型"))
                {                    
                    curPage = HousePostWebPage.Create(body);
                    curBody = body;

                    controlHeader = null;

                    // Derives the control prefix from the first getElementById id in the page. For
                    // example, "ctl00_ContentPage_Room" loses everything after its last
                    // underscore, giving "ctl00_ContentPage_", and then becomes
                    // "ctl00$ContentPage$".
                    if (CrawlHelper.TrySubString(curBody, "document.getElementById(\"", "\"", ref controlHeader))
                    {
                        var tag = controlHeader.LastIndexOf("_");
                        controlHeader = controlHeader.Substring(0, tag+1).Replace("_", "$"); 
                    }
                    else
                    {
                        controlHeader = string.Empty; 
                    }

                    // For any city other than 南宁, the site dropdown is set to the user's city and
                    // posted back. __EVENTTARGET names it, as an ASP.NET auto-postback would, and
                    // the server returns the form for that site.
                    if (HouseGlobal.CurrentUser.City != "南宁")
                    {
                        TextField field = curPage.GetFieldByName(controlHeader + "webSite");

                        if (field != null)
                        {
                            curPage.SetSelectByText(field.Ele, HouseGlobal.CurrentUser.City, 0);

                            curPage.SetValue("__EVENTTARGET", controlHeader + "webSite"); 
                       
                            string url = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));

                            // Read after the selection, so siteId holds the chosen city's option
                            // value even if the postback fails.
                            siteId = field.FieldValue; 

                            PostHelper.PostForm(url, CurUrl, curPage, null, out body);
                            

                            if (!string.IsNullOrEmpty(body))
                            {
                                curPage = HousePostWebPage.Create(body);
                                curBody = body;
                            }
                        }
                    }

                    // When the listing has a subtype, the house-type dropdown is posted back the
                    // same way, so the rows for that type (office, shop, villa) appear before
                    // filling.
                    if (CurrentHouseData.SubType != HouseDataSubType.None)
                    {
                        TextField field = curPage.GetFieldByName(controlHeader + "HouseType");

                        if (field != null)
                        {
                            curPage.SetSelectByText(field.Ele, CurrentHouseData.SubTypeName, -1);

                            curPage.SetValue("__EVENTTARGET", controlHeader + "HouseType");

                            string url = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));

                            PostHelper.PostForm(url, CurUrl, curPage, null, out body);

                            if (!string.IsNullOrEmpty(body))
                            {
                                curPage = HousePostWebPage.Create(body);
                                curBody = body; 
                            }
                        }
                    }

                    // FillForm always works on the latest page; a failed postback leaves the
                    // previous curPage in use.
                    FillForm(); 
                }
                else
                {
                    string msg = GetErrorMsg(body, "PostHouseData"); 
                    PostNext(msg);
                }
            }
            else
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开"); 
            }
        }

        private void FillForm()
        {
            // The newer form layout is recognised by a sellUrl, taken from the member menu, that
            // lacks "myesf". It changes how area, images and house-type pictures are sent.
            bool isNew = !(sellUrl.Contains("myesf"));

            // Each table row is matched by its label text. Ordinary, no-break and ideographic
            // spaces are removed first, so "面 积：" still matches "面积：". The else-if order matters:
            // "房源类型：" must be tested before "类型：", which it contains.
            foreach (HtmlElement ele in curPage.Form.GetElementsByTagName("tr"))
            {
                string html = ele.Text;
                if (!string.IsNullOrEmpty(html))
                {
                    html = html.Replace(" ", "").Replace("\u00A0", "").Replace("\u3000", "");

                    // The site row selects the user's city and refreshes siteId, which the area
                    // lookups below depend on, so rows are handled in page order.
                    if (html.Contains("站点："))
                    {
                        var inputs = ele.GetElementsByTagName("select");

                        curPage.SetSelectByText(inputs[0], HouseGlobal.CurrentUser.City, 0);
                        var siteField = curPage.GetFieldByHtmlElement(inputs[0]);
                        siteId = siteField.FieldValue; 

                    } 
                    else if (html.Contains("房源类型："))
                    {
                        // More than four inputs in the type row means a radio group; otherwise the
                        // row holds a dropdown, and the first select is used.
                        var inputs = ele.GetElementsByTagName("input");

                        if (inputs.Count > 4)
                        {
                            curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.SubTypeName, 0);
                        }
                        else
                        {
                            inputs = ele.GetElementsByTagName("select");
                            curPage.SetSelectByText(inputs[0], CurrentHouseData.SubTypeName, 0); 

                        }
                    }
                    else if (html.Contains("房源名称：") || html.Contains("小区名称："))
                    {
                        var inputs = ele.GetElementsByTagName("input");
                        // Uses the community text from GetAreaInfo when present, otherwise the
                        // listing's AreaName.
                        if (!string.IsNullOrEmpty(common))
                        {
                            curPage.SetFieldValue(inputs[0], common);
                        }
                        else
                        {
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.AreaName);
                        }
                    }
                    else if (html.Contains("地址："))
                    {
                        var inputs = ele.GetElementsByTagName("select");

                        // Two or more selects mean a cascading area picker. The first list is
                        // fetched by siteId with a trailing "|", the option matching Wymc is
                        // chosen, and its id fetches the sub-list, where CommName is matched. The
                        // hidden first input then gets "areaId,subId", such as "12,57".
                        if (inputs.Count > 1)
                        {
                            string result = PostHelper.DownloadString("http://my.zp365.com/newesf/servers/server.ashx?fn=GetAreas&pid=" + siteId + "|"); 
                            inputs = ele.GetElementsByTagName("input");

                            if (!string.IsNullOrEmpty(result))
                            {             
                                string xq = SelectListByDoc(result, CurrentHouseData.Wymc );
                                result = PostHelper.DownloadString("http://my.zp365.com/newesf/servers/server.ashx?fn=GetAreas&pid=" + xq);
                                string xqarea = SelectListByDoc(result, CurrentHouseData.CommName);

                                curPage.SetFieldValue(inputs[0], xq + "," + xqarea);
                            }

                            // The second input gets the address, whether or not the area lookup
                            // returned anything.
                            curPage.SetFieldValue(inputs[1], string.IsNullOrEmpty(address) ? CurrentHouseData.Address : address);
                        }
                        else
                        {
                            inputs = ele.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], string.IsNullOrEmpty(address) ? CurrentHouseData.Address : address);
                        }
                    }                   
                    else if (html.Contains("区域："))
                    {
                        if (isNew)
                        {
                            // Same two-step lookup as the address row, for newer-layout forms
                            // whose area sits in its own row.
                            string result = PostHelper.DownloadString("http://my.zp365.com/newesf/servers/server.ashx?fn=GetAreas&pid=" + siteId + "|");

                            if (!string.IsNullOrEmpty(result))
                            {
                                string area = SelectListByDoc(result, CurrentHouseData.Wymc);

                                result = PostHelper.DownloadString("http://my.zp365.com/newesf/servers/server.ashx?fn=GetAreas&pid=" + area);
                                string xqarea = SelectListByDoc(result, CurrentHouseData.CommName);

                                var inputs = ele.GetElementsByTagName("input");
                                curPage.SetFieldValue(inputs[0], area + "," + xqarea);
                            }
                        } 
                        else
                        {
                            HousePostWebPage p = new HousePostWebPage();

                            string siteIdFieldName = null;
                            // The older layout takes the root id from the page script between
                            // `.getElementById("AreaRoot"),` and `)`. If it is not there, the
                            // webSite field's value is used. The id is sent as a JSON body such as
                            // {"strID":5} with a JSON content type.
                            if (!CrawlHelper.TrySubString(html, ".getElementById(\"AreaRoot\"),", ")", ref siteIdFieldName))
                            {
                                siteIdFieldName = curPage.GetFieldByName("webSite").FieldValue;
                            }

                            p.AddField(new TextField("a", "{\"strID\":" + siteIdFieldName + "}", TextFieldType.Image));
                            string result = null;

                            Dictionary<string, string> arg = new Dictionary<string, string>();
                            arg["Content-Type"] = "application/json; charset=utf-8";

                            PostHelper.PostForm("http://my.zp365.com/myesf/AreaList.asmx/getList", CurUrl, p, arg, out result);

                            if (!string.IsNullOrEmpty(result))
                            {
                                // The service wraps its answer in quotes; removing the first and
                                // last character turns "\"12|A@13|B\"" into "12|A@13|B" for
                                // SelectListByText.
                                if (result.StartsWith("\""))
                                {
                                    result = result.Substring(1, result.Length - 2);
                                }

                                string area = SelectListByText(result, CurrentHouseData.Wymc);

                                HousePostWebPage p1 = new HousePostWebPage();
                                p1.AddField(new TextField("11", "{\"rootID\":\"" + area + "\"}", TextFieldType.Image));
                                PostHelper.PostForm("http://my.zp365.com/myesf/AreaList.asmx/getCity", CurUrl, p1, arg, out result);

                                if (!string.IsNullOrEmpty(result) && result.StartsWith("\""))
                                {
                                    result = result.Substring(1, result.Length - 2);
                                }

                                // The sub-area id stays "0" when the second answer is empty or
                                // cannot be parsed; the catch keeps a bad sub-list from stopping
                                // the whole posting.
                                string xqarea = "0";
                                if (!string.IsNullOrEmpty(result))
                                {
                                    try
                                    {
                                        xqarea = SelectListByText(result, CurrentHouseData.CommName);
                                    }
                                    catch { }  
                                }
                                // HidArea always gets "rootId,subId", for example "12,0" when no
                                // sub-area matched.
                                curPage.SetValue("HidArea", area + "," + xqarea);
                            }
                        }
                    }
                    else if (html.Contains("户型："))
                    {
                        // The room-layout counts are set by prefixed control name, not by position
                        // in the row, so the row's markup order does not matter.
                        HouseType type = CurrentHouseData.HouseType;
                        curPage.SetValue(controlHeader + "Room", type.RoomCount.ToString());

                        curPage.SetValue(controlHeader + "Parlor", type.OfficeCount.ToString());

                        curPage.SetValue(controlHeader + "Toilet", type.ToiletCount.ToString());

                        curPage.SetValue(controlHeader + "Kitchen", type.CookroomCount.ToString());

                        curPage.SetValue(controlHeader + "Balcony", type.BalconyCount.ToString());

                    }
                    else if (html.Contains("面积："))
                    {
                        var inputs = ele.GetElementsByTagName("input");
                        curPage.SetFieldValue(inputs[0], CurrentHouseData.BuildArea.ToString());
                    }
                    else if (html.Contains("租金："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        // The first input is the rent amount; the second, when present, is a
                        // checkbox that is cleared.
                        curPage.SetFieldValue(inputs[0], CurrentHouseData.Price.ToString());
                        if (inputs.Count > 1)
                        { 
                            curPage.GetFieldByHtmlElement(inputs[1]).Checked = false; 
                        }

                        // Rows with more than four inputs also take a deposit, equal to DepositNum
                        // times Price (2 × 1500 gives 3000), and the pay count.
                        if (inputs.Count > 4)
                        {
                            curPage.SetFieldValue(inputs[2], (CurrentHouseData.RentData.Payment.DepositNum * CurrentHouseData.Price).ToString());
                            curPage.SetFieldValue(inputs[3], CurrentHouseData.RentData.Payment.PayNum.ToString());
                        }

                        inputs = ele.GetElementsByTagName("select"); 
                        curPage.SetSelectByText(inputs[0], CurrentHouseData.RentData.Payment.ToGanjiVipString(), 2); 
                    }
                    else if (html.Contains("售价："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        curPage.SetFieldValue(inputs[0], CurrentHouseData.Price.ToString());
                        if (inputs.Count > 1)
                        {
                            curPage.GetFieldByHtmlElement(inputs[1]).Checked = false;
                        }
                    }
                    else if (html.Contains("单价："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        // For rent, the unit price is Price / BuildArea. For sale, Price is
                        // multiplied by 10000 first, so Price 80 on 100 m² gives 8000.00, with two
                        // decimals from "F2".
                        curPage.SetFieldValue(inputs[0], ((CurrentHouseData.DataType == HouseDataType.Rent ? CurrentHouseData.Price : CurrentHouseData.Price * 10000) / CurrentHouseData.BuildArea).ToString("F2"));
                    }
                    else if (html.Contains("物业费：") && !html.Contains("是否包含"))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        curPage.SetFieldValue(inputs[0], CurrentHouseData.PropFee.ToString());
                    }
                    else if (html.Contains("物业费：") && html.Contains("是否包含")) 
                    {
                        var inputs = ele.GetElementsByTagName("input");
                        curPage.SelectRadioByNextText(inputs[0], "否", -1);
                    }
                    else if (html.Contains("楼层："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        // The first input is the floor the property is on, and the second is the
                        // building's floor count.
                        curPage.SetFieldValue(inputs[0], CurrentHouseData.HouseFloor.ProFloor.ToString());
                        curPage.SetFieldValue(inputs[1], CurrentHouseData.HouseFloor.FloorNum.ToString());
                    }
                    else if (html.Contains("物业公司："))
                    {
                        var inputs = ele.GetElementsByTagName("input");
                        curPage.SetFieldValue(inputs[0], CurrentHouseData.PropCompany);
                    } 
                    else if (html.Contains("可分割："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.IsDivisi ? "可分割" : "不可分割", -1);
                    }
                    else if (html.Contains("房屋情况："))
                    {
                        var inputs = ele.GetElementsByTagName("select");

                        // The first two selects get orientation and fitment. Sale forms also have
                        // third and fourth selects, which always get the fixed choices "商品房" and
                        // "收后".
                        curPage.SetSelectByText(inputs[0], CurrentHouseData.ShortHouseOri, 1);
                        curPage.SetSelectByText(inputs[1], CurrentHouseData.ShortGanjiFitmentType, 1);

                        if (CurrentHouseData.DataType == HouseDataType.Sell)
                        {
                            curPage.SetSelectByText(inputs[2], "商品房", 1);
                            curPage.SetSelectByText(inputs[3], "收后", 1);
                        }
                    
                    }
                    else if (html.Contains("建筑年代："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        // Some layouts render the building year as a dropdown instead of a text
                        // box, so the first select is used when no input exists.
                        if (inputs.Count == 0)
                        {
                            inputs = ele.GetElementsByTagName("select");
                        }

                        curPage.SetFieldValue(inputs[0], CurrentHouseData.HouseAge.ToString());
                    }
                    else if (html.Contains("朝向："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.ShortHouseOri, 0);
                    }
                    else if (html.Contains("出租方式："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.RentData.RentTypeString, 1);
                    }
                    else if (html.Contains("税费："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        curPage.SelectRadioByNextText(inputs[0], "税收后", 1);
                    }
                    else if (html.Contains("中介费："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        curPage.SelectRadioByNextText(inputs[0], "有", 1);
                    }
                    else if (html.Contains("支付方式："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.RentData.Payment.ToGanjiVipString(), 0);
                    }
                    else if (html.Contains("付租方式："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        curPage.SetFieldValue(inputs[0], CurrentHouseData.Price.ToString());
                        curPage.SetFieldValue(inputs[1], CurrentHouseData.RentData.Payment.PayNum.ToString());
                    }
                    else if (html.Contains("租赁方式："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.RentData.RentTypeString, 0);
                    }

                    else if (html.Contains("装修程度："))
                    {

                        var inputs = ele.GetElementsByTagName("input");

                        curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.ShortGanjiFitmentType, 0);
                    }
                    else if (html.Contains("产权："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.Privilege, 0);
                    }
                    else if (html.Contains("类型："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        if (CurrentHouseData.SubType == HouseDataSubType.Office)
                        {
                            curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.OfficeData.Type, 0);
                        }
                        else if (CurrentHouseData.SubType == HouseDataSubType.Shop)
                        {
                            curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.ShopData.Type, 0);
                        }

                    }
                    else if (html.Contains("级别："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        if (CurrentHouseData.SubType == HouseDataSubType.Office)
                        {
                            curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.OfficeData.PropertyGrade, 0);
                        }
                        else if (CurrentHouseData.SubType == HouseDataSubType.Shop)
                        {
                            curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.ShopData.ShopType, 0);
                        }
                    }
                    else if (html.Contains("周边设施："))
                    {
                        // The surroundings textarea is filled only when GetAreaInfo found
                        // community text; otherwise the site's default stays.
                        if (!string.IsNullOrEmpty(common))
                        {
                            var inputs = ele.GetElementsByTagName("textarea");
                            curPage.SetFieldValue(inputs[0], common);
                        }
                    }

                    else if (html.Contains("房源标题："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        // The title is cut to 20 characters and the description to 280, matching
                        // the limits the page enforces before submit.
                        curPage.SetFieldValue(inputs[0], CrawlHelper.SubString(CurrentHouseData.Title, 20));
                    }
                    else if (html.Contains("房源描述："))
                    {
                        var inputs = ele.GetElementsByTagName("textarea");

                        curPage.SetFieldValue(inputs[0], CrawlHelper.SubString(CurrentHouseData.ContentText, 280));
                    }
                    else if (html.Contains("房屋配套：") || html.Contains("配置："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        // RentData.HouseHave is always ticked, and then the office, shop or villa
                        // list is added for those subtypes, in the same checkbox group.
                        curPage.SelectedCheckboxByNextText(inputs[0], CurrentHouseData.RentData.HouseHave, false);

                        if (CurrentHouseData.SubType == HouseDataSubType.Office)
                        {
                            curPage.SelectedCheckboxByNextText(inputs[0], CurrentHouseData.OfficeData.BaseService, false);
                        }
                        else if (CurrentHouseData.SubType == HouseDataSubType.Shop)
                        {
                            curPage.SelectedCheckboxByNextText(inputs[0], CurrentHouseData.ShopData.BaseService, false);
                        }
                        //附加配套
                        else if (CurrentHouseData.SubType == HouseDataSubType.Villa)
                        {
                            curPage.SelectedCheckboxByNextText(inputs[0], CurrentHouseData.VillaData.HaveList, false);
                        }  
                    }
                    else if (html.Contains("房源特色："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        List<string> trafficList = null; 

                        // Two features are picked at random from the comma-separated Traffic list,
                        // or from four fixed phrases when Traffic is empty.
                        if (string.IsNullOrEmpty(CurrentHouseData.Traffic))
                        {
                            trafficList = new List<string>(new string[] { "环境优雅", "交通便利", "价格低廉", "升值潜力" } ); 
                        }
                        else
                        {
                            trafficList = new List<string>(CurrentHouseData.Traffic.Split(','));
                        }

                        List<string> selects = new List<string>(2);

                        for (int i = 0; i < 2; i++)
                        {
                            int id = _ran.Next(0, trafficList.Count);

                            if (!selects.Contains(trafficList[id]))
                            {
                                selects.Add(trafficList[id]); 
                            }
                            else 
                            {
                                // A repeated pick moves to the next index, wrapping the last index
                                // to 0. With four entries and picks 3 then 3, the second becomes
                                // index 0.
                                if (id == trafficList.Count - 1)
                                {
                                    id = 0;
                                }
                                else
                                {
                                    id++; 
                                }
                                selects.Add(trafficList[id]); ; 
                            }
                        }
                        curPage.SelectedCheckboxByNextText(inputs[0], selects, false); 
                    }
                    else if (html.Contains("房源关键词："))
                    {
                        var inputs = ele.GetElementsByTagName("input");

                        string roomStr = string.Empty;
                        // The room words are added only for subtypes up to Villa, and the floor
                        // words only below Showroom. RoomCount 3 adds ",3居室,3居,3室", and the
                        // keyword string joins area, age, whole square metres, type, fitment,
                        // orientation and the user's display name.
                        if (CurrentHouseData.SubType <= HouseDataSubType.Villa)
                        {
                            roomStr = string.Format(",{0}居室,{0}居,{0}室", CurrentHouseData.HouseType.RoomCount.ToString());
                        }

                        string floor = string.Empty;
                        if (CurrentHouseData.SubType < HouseDataSubType.Showroom)
                        {
                            floor = string.Format(",{0}层,{0}楼", CurrentHouseData.HouseFloor.ProFloor.ToString());
                        }
                        curPage.SetFieldValue(inputs[0], CurrentHouseData.AreaName + roomStr + floor
                                                        + "," + CurrentHouseData.HouseAge + "," + ((int)CurrentHouseData.BuildArea).ToString()
                                                        + "平米," + CurrentHouseData.SubTypeName + "," + CurrentHouseData.FitmentType + "," + CurrentHouseData.HouseOri + ","
                                                        + HouseGlobal.CurrentUser.DisplayName);
                    }


                }
            }

            #region 随机字段


            //保证清除这些参数来让网站本身去判断

            curPage.Remove(controlHeader + "bt_issue");
            // The upload buttons and the store button are removed so they are not posted as
            // submitting controls; only the publish button's coordinates are added below.
            curPage.Remove(controlHeader + "upImgSale");
            curPage.Remove("upsaleImgRoom");
            //其他类型，不需要
            curPage.Remove("bt_StoreZP");
             
            // The agreement checkbox is ticked if the page has it; otherwise a protocol value is
            // added so the server still sees the agreement.
            TextField field = curPage.GetFieldByName("protocol");

            if (field != null)
            {
                field.Checked = true;
            }
            else
            {
                curPage.SetValue("protocol", "protocol"); 
            }

            //经过实验，网页会首先计算对应房源描述的长度，如果大于280就不能提交
            curPage.SetValue("Description", CrawlHelper.SubString(CurrentHouseData.ContentText, 280));
            // The action is resolved once here and used for the house-type upload on the older
            // layout and for the final submit.
            string url = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));
            #endregion

            if (isNew)
            {
                //上传图片的部分
                if (CurrentHouseData.Images != null && CurrentHouseData.Images.Count > 0)
                {
                    // The newer layout uploads at most the first six images, one request each,
                    // through the uploader settings in curBody.
                    List<HouseImage> images = new List<HouseImage>(CurrentHouseData.Images);
                    if (images.Count > 6)
                    {
                        images = images.GetRange(0, 6);
                    }
                    foreach (HouseImage image in images)
                    {
                        UploadImage(image);
                    }
                }
            }

            //上传户型图（必须在大图之后）
            if (CurrentHouseData.HouseTypeImages != null && CurrentHouseData.HouseTypeImages.Count > 0)
            {
                //处理新版，而且先上传
                if (isNew)
                {
                    // Only the first house-type image is sent on either layout.
                    UploadImage(CurrentHouseData.HouseTypeImages[0]);
                }
                else
                {
                    // The older layout posts the whole form as a dictionary with upImgSale marking
                    // the upload button, and the file goes in the saleImg field.
                    Dictionary<string, string> dic = new Dictionary<string, string>(curPage.Fields.Count);
                    foreach (TextField f in curPage.Fields)
                    {
                        TextField f1 = f;
                        dic[f1.FieldName] = f1.FieldValue;
                    }
                    dic["upImgSale"] = "上传户型图";

                    var body2 = UploadImage(CurrentHouseData.HouseTypeImages[0], dic, null, url, CurUrl, "saleImg", "image/pjpeg");

                    if (!string.IsNullOrEmpty(body2))
                    {
                        HousePostWebPage p = HousePostWebPage.Create(body2);
                        // The stored file name is read from the returned page and copied into both
                        // the filename field and ImgUrl, so the final submit refers to the
                        // uploaded picture.
                        TextField f = p.GetFieldByName("dl_saleImg$ctl00$Filename");
                        if (f != null)
                        {
                            curPage.SetValue("dl_saleImg$ctl00$Filename", f.FieldValue);
                            curPage.SetValue("ImgUrl", f.FieldValue);
                        }
                    }
                }
            }

            //发布的部分
            string ret = null;
            // Publish-button click coordinates are added under the plain name and, when a field
            // containing "bt_issue" exists, under the prefixed name as well.
            curPage.SetValue("bt_issue.x", "109");
            curPage.SetValue("bt_issue.y", "31");

            TextField issueField = FindField("bt_issue");
            if (issueField != null)
            {
                curPage.SetValue(controlHeader + "bt_issue.x", "109");
                curPage.SetValue(controlHeader + "bt_issue.y", "31");
            }

            // The form is sent multipart, so earlier image references and all fields go in one
            // submit; the action URL is also passed as the second argument.
            PostHelper.UploadImages(url, url, curPage, null, out ret);

            if (!string.IsNullOrEmpty(ret))
            {
                if (ret.Contains("成功发布") || ret.Contains("发布成功"))
                {
                    string getUrl = null;
                    string resultId = string.Empty;
                    // After success, a location='...' redirect in the reply is followed; without
                    // one, the user's sell or rent list page is loaded instead.
                    if (!CrawlHelper.TrySubString(ret, "location='", "'", ref getUrl))
                    {
                        getUrl = CurrentHouseData.DataType == HouseDataType.Sell ? "myStoreHouse.aspx" : "myStoreHouseRent.aspx";
                        getUrl = GetContextUrl(CurUrl, getUrl);
                    }

                    ret = PostHelper.DownloadString(GetContextUrl(CurUrl, getUrl));
                    var doc = HtmlDocument.Create(ret);
                    // The first link whose href contains "ID=" is taken as the new listing. Its
                    // saleid or rentid parameter, or else "id", becomes the result id. Without
                    // such a link, the list page URL and an empty id are reported.
                    foreach (var e in doc.GetElementsByTagName("a"))
                    {
                        if (CrawlHelper.ContainsString(e.GetAttributeString("href", string.Empty), "ID="))
                        {
                            getUrl = e.GetAttributeString("href", string.Empty);
                            resultId = HouseHelper.Instance.GetUrlParamByName(getUrl, CurrentHouseData.DataType == HouseDataType.Sell ? "saleid" : "rentid");
                            getUrl = GetContextUrl(CurUrl, getUrl);
                            if (string.IsNullOrEmpty(resultId))
                            {
                                resultId = HouseHelper.Instance.GetUrlParamByName(getUrl, "id");
                            }
                            break;
                        }
                    }

                    // Success carries the listing URL and the id taken from it.
                    ItemPostStop(HousePostStatus.Create(true, getUrl, resultId));
                }
                else
                {
                    LogManager.Error(Tag + "FillForm:" + ret);
                    string msg = string.Empty;

                    // "库存已满" (inventory full) gets its own message; other failures use the last
                    // script text or StringResource.FormError.
                    if (ret.Contains("库存已满"))
                    {
                        msg = "库存已满，不能发布!";
                    }
                    else
                    {
                        var doc = HtmlDocument.Create(ret);
                        msg = SuperUploadImage.GetLastJs(doc);
                        if (string.IsNullOrEmpty(msg))
                        {
                            msg = StringResource.FormError;
                        }
                    }
                    PostNext(msg);
                }
            }
            else
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开"); 
            }
        }

        private void UploadImage(HouseImage img)
        {
            // Sends one image the way the page's own uploader does. The fields come from curBody's
            // uploader settings through TryGetValue, with the defaults shown.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["Upload"] = "Submit Query";
            dic["WebsiteID"] = TryGetValue(curBody, "WebsiteID", "2");
            dic["SaleID"] = TryGetValue(curBody, "SaleID", "-1");

            // Images of type HouseImage go to the "sale/hx" folder with type id "1"; every other
            // image goes to "sale/ShiNeiTu" with "2".
            string imgType = img.ImageType == HouseImageEnum.HouseImage ? "1" : "2";
            string path = img.ImageType == HouseImageEnum.HouseImage ? "sale/hx" : "sale/ShiNeiTu";
            dic["updir"] = "/newesf/" + path + "/";
            dic["ImageTypeID"] = imgType;
            dic["fileKey"] = TryGetValue(curBody, "fileKey", "Filedata");
            dic["DataTable"] = TryGetValue(curBody, "DataTable", "1");
            dic["UID"] = TryGetValue(curBody, "UID", string.Empty);
            dic["Filename"] = Path.GetFileName(img.LocalImage);
            if (CurrentHouseData.DataType == HouseDataType.Sell)
            {
                // The totable value is sent only for sale listings.
                dic["totable"] = TryGetValue(curBody, "ToTable", "0");
            }

            string url = null;
            // The upload handler address is read from the script setting "uploader: " up to the
            // next comma, with quotes stripped; otherwise a fixed handler for the data type is
            // used.
            if (CrawlHelper.TrySubString(curBody, "uploader: ", ",", ref url))
            {
                url = url.Replace("'", "").Replace("\"", "");
            }
            else
            {
                url = CurrentHouseData.DataType == HouseDataType.Sell ? "servers/up_pic.ashx" : "servers/rentup_pic.ashx"; 
            }

            url = GetContextUrl(CurUrl, url);
            Dictionary<string, string> dic2 = new Dictionary<string, string>();
            // This upload request carries "Shockwave Flash" as its User-Agent, and the file goes
            // in the Filedata field as application/octet-stream.
            dic2["User-Agent"] = "Shockwave Flash";

            var body = UploadImage(img, dic, dic2, url, CurUrl, "Filedata", "application/octet-stream");

            if (!string.IsNullOrEmpty(body))
            {
                var doc = HtmlDocument.Create(body);
                // The first non-empty img src in the reply is the stored image. It goes into
                // Hidden_ImgUrl only while that field is empty, so the first uploaded image wins.
                foreach (var ele in doc.GetElementsByTagName("img"))
                {
                    var value = ele.GetAttributeString("src", string.Empty);
                    if (!string.IsNullOrEmpty(value))
                    {
                        TextField field = FindField("Hidden_ImgUrl");
                        if (string.IsNullOrEmpty(field.FieldValue))
                        {
                            field.FieldValue = value;
                        }
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the first field whose name contains fieldName, ignoring case, so "bt_issue" also
        /// finds "ctl00$ContentPage$bt_issue". Returns null when nothing matches.
        /// </summary>
        private TextField FindField(string fieldName)
        {
            foreach (TextField f in curPage.Fields)
            {
                if (f.FieldName.IndexOf(fieldName, StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    return f;
                }
            }
            return null;
        }

        /// <summary>
        /// 尝试从一段文本中，获取键值对
        /// Excample:
        ///    "WebsiteID": '2',
        /// 将得到 2
        /// 注意自动将html的双引号去掉
        /// </summary>
        private string TryGetValue(string body, string start, string defValue)
        {
            // Four quote styles are tried with a space after the colon. `"WebsiteID": '2'` yields
            // "2" on the first try, and the first pattern that matches wins.
            string value = null;
            if (!CrawlHelper.TrySubString(body, "\"" + start + "\": '", "'", ref value))
            {
                if (!CrawlHelper.TrySubString(body, "\"" + start + "\": \"", "\"", ref value))
                {
                    if (!CrawlHelper.TrySubString(body, "'" + start + "': '", "'", ref value))
                    {
                        CrawlHelper.TrySubString(body, "'" + start + "': \"", "\"", ref value);
                    }
                }
            }

            // Only if the spaced forms found nothing or an empty value are the same four styles
            // tried without the space, such as `'UID':"abc"`.
            if (string.IsNullOrEmpty(value))
            {
                if (!CrawlHelper.TrySubString(body, "\"" + start + "\":'", "'", ref value))
                {
                    if (!CrawlHelper.TrySubString(body, "\"" + start + "\":\"", "\"", ref value))
                    {
                        if (!CrawlHelper.TrySubString(body, "'" + start + "':'", "'", ref value))
                        {
                            CrawlHelper.TrySubString(body, "'" + start + "':\"", "\"", ref value);
                        }
                    }
                }
            }

            // An empty result counts as missing, so a setting written as '' falls back to
            // defValue.
            if (string.IsNullOrEmpty(value))
            {
                value = defValue;
            }

            return value;
        }

        /// <summary>
        /// 获取网页的第一个列表
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string SelectListByDoc(string body, string text)
        {
            // The lookup service returns bare option tags. Wrapping them in a form and a select
            // named "sel" lets the page parser read them as a dropdown. The value of the option
            // matched to text is returned, e.g. "5" for <option value='5'>X</option> with text X.
            body = "<form name=''><select name='sel'>" + body + "</select></form>";

            HousePostWebPage p = HousePostWebPage.Create(body);
            TextField field = p.GetFieldByName("sel");
            p.SetSelectByText(field.Ele, text, 1);

            return field.FieldValue;
        }

        /// <summary>
        /// 获取区域列表
        /// </summary>
        /// <param name="body"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        private string SelectListByText(string body, string text)
        {
            // Parses '@'-separated records of "id|name", as in "12|A@13|B". An exact name match
            // wins ("B" gives "13"), then a containing match in a second pass, and otherwise the
            // first record's id.
            string[] buff = body.Split('@');

            List<string[]> items = new List<string[]>(buff.Length);

            foreach (string str in buff)
            {
                string[] values = str.Split('|');

                items.Add(values);

                // Each record needs a '|'; a record without one throws here, which is why FillForm
                // wraps the second lookup in a catch.
                if (values[1] == text)
                {
                    return values[0];
                }

            }
            foreach (var item in items)
            {
                string[] values = item;

                if (CrawlHelper.ContainsString(values[1], text))
                {
                    return values[0];
                }
            }

            //选出第一个值
            return items[0][0]; ;
        }

        /// <summary>
        /// Resets and then refills address, common and xqId from a community search by AreaName and
        /// siteId, using a different endpoint for each form layout.
        /// </summary>
        private void GetAreaInfo()
        {
            address = null;
            common = null;
            xqId = null;
            bool isNew = !(sellUrl.Contains("myesf"));

            if (isNew)
            {
                var newEncoding = PostHelper.HtmEncoding;
                // This search is decoded as gb2312. The previous encoding is put back right after
                // the download so other requests are not affected.
                PostHelper.HtmEncoding = Encoding.GetEncoding("gb2312");

                // The random timestamp makes each query URL different; the limit asks for at most
                // ten matches, and only the first is used.
                string body = PostHelper.DownloadString("http://my.zp365.com/newesf/HouseList.ashx?q=" + CurrentHouseData.AreaName + "&limit=10&timestamp=" + _ran.Next().ToString() + "&websiteId=" + siteId + "");
                PostHelper.HtmEncoding = newEncoding;
                if (!string.IsNullOrEmpty(body))
                {
                    var records = body.Split('\n');

                    if (records.Length > 0 && !string.IsNullOrEmpty(records[0]))
                    {
                        // The first line is read as "community,address,id"; fewer than three
                        // fields leaves all three values null.
                        var items = records[0].Trim().Split(',');

                        if (items.Length > 2)
                        {
                            common = items[0];
                            address = items[1];
                            xqId = items[2];

                            // The found community id is also put into the form's hfCommunityID
                            // field, when that field exists.
                            var field = FindField("hfCommunityID");
                            if (field != null)
                            {
                                field.FieldValue = xqId; 
                            }
                        }
                    }
                }
            }
            else
            {
                string body = PostHelper.DownloadString("http://my.zp365.com/esf/GetCommunityaddress.aspx?webside=" + siteId + "&name=" + CurrentHouseData.AreaName);
                if (!string.IsNullOrEmpty(body))
                {
                    // The older endpoint answers "address|community"; a reply without '|' is taken
                    // as community text only.
                    var items = body.Split('|');

                    if (items.Length == 1)
                    {
                        common = items[0];
                    }
                    else
                    {
                        address = items[0];
                        common = items[1];
                    }
                }
            }
        }
    }
}
