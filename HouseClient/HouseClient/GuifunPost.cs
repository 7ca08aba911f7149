/*
 * Logs in to a property-listing website and posts sale or rental listings by downloading the
 * site's own HTML forms, filling them from CurrentHouseData, uploading images and posting the
 * forms back; it also deletes and refreshes existing listings. The posting path runs
 * PostHouseData, then SubmitPost, which reads the new listing's link from the management page.
 * InputImageCodeCallback can resubmit the same form later. The curPage and CurUrl fields carry the
 * form and its page URL between these steps, so PostHouseData must run before SubmitPost. Results
 * go back to the base class through ItemPostStop, PostNext, DoNext and LoginCallback.
 */
using HouseCommon;
using HousePostCommon;
using Openlab.Utils;
using Openlab.Utils.Html;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;

namespace HouseClient
{
    /// <summary>
    /// Site-specific poster built on HousePostBase; the base class drives when login, post, refresh
    /// and delete run, and this class supplies the form handling for one site.
    /// </summary>
    public class GuifunPost : HousePostBase
    {
        /// <summary>
        /// Form currently being filled and submitted; each of login, delete, refresh and post
        /// replaces it, and SubmitPost posts whatever instance is here at the time.
        /// </summary>
        private HousePostWebPage curPage;
        private string loginUrl;
        private string rentUrl;
        private string sellUrl;

        private string villaUrl;
        /// <summary>
        /// Prefix for log entries, so errors logged by GetErrorMsg and GetErrorMessage can be
        /// traced to this poster.
        /// </summary>
        private string Tag;
        private string yzmName;
        private string CurManageType
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Deletes the listing whose site id is CurDataRefId by posting the management page's
        /// bulk-action form with only that id selected.
        /// </summary>
        protected override void DeleteHouseData()
        {
            string tbs = this.CurDataRefId;
            string manageHouseUrl = smanagehouse;

            // The downloaded page is used only to check that the site is reachable; its content is
            // discarded when the post response overwrites body.
            string body = this.PostHelper.DownloadString(manageHouseUrl);

            if (string.IsNullOrEmpty(body))
            {
                base.PostNext("请确认网络连接是否正确，并且检查服务是否打开");
                return;
            }

            curPage = new HousePostWebPage();
            // The id goes in both box[] and boxvalue, so the request reads as one checked row in
            // the bulk-delete form.
            curPage.SetValue("box[]", tbs);
            curPage.SetValue("act", "");
            curPage.SetValue("dovalue", "");
            curPage.SetValue("typr", "ba1");
            curPage.SetValue("boxvalue", tbs);
            string url = "http://www.guifun.com/sechouse/removeall/";
            PostHelper.PostForm(url, curPage, out body);
            // Success is recognised only by the exact deleted-successfully phrase in the response;
            // any other response is treated as a failure.
            if (body.Contains("删除房源成功"))
            {
                this.ItemPostStop(new HousePostStatus(true, string.Empty));
            }
            else
            {
                string text = null;
                // Takes the text of a script alert('...') from the response, which carries the
                // site's error message; when no alert is found the generic form error is reported
                // instead.
                CrawlHelper.TrySubString(body, "alert('", "'", out text);
                if (string.IsNullOrEmpty(text))
                {
                    text = StringResource.FormError;
                }
                base.PostNext(text);
            }
        }

        /// <summary>
        /// Refreshes a listing's timestamp the same way DeleteHouseData removes it: same
        /// reachability check, same single-id form, but a different endpoint and a looser success
        /// check.
        /// </summary>
        protected override void RefreshHouseData()
        {
            string cId = this.CurDataRefId;
            string manageHouseUrl = smanagehouse;
            string xmlString = this.PostHelper.DownloadString(manageHouseUrl);

            if (string.IsNullOrEmpty(xmlString))
            {
                base.PostNext("请确认网络连接是否正确，并且检查服务是否打开");
                return;
            }

            curPage = new HousePostWebPage();
            curPage.SetValue("box[]", cId);
            curPage.SetValue("act", "");
            curPage.SetValue("dovalue", "");
            curPage.SetValue("typr", "ba1");
            curPage.SetValue("boxvalue", cId);
            PostHelper.PostForm("http://www.guifun.com/sechouse/editorTime/", curPage, out xmlString);
            // Any response containing the bare "成功" (success) substring counts as refreshed.
            if (xmlString.Contains("成功"))
            {
                this.ItemPostStop(new HousePostStatus(true, string.Empty));
            }
            else
            {
                string text = null;
                CrawlHelper.TrySubString(xmlString, "alert('", "'", out text);
                if (string.IsNullOrEmpty(text))
                {
                    text = StringResource.FormError;
                }
                base.PostNext(text);
            }

        }

        private string agentId = null;

        /// <summary>
        /// Management list page; delete and refresh download it only to confirm the connection
        /// before posting.
        /// </summary>
        private string smanagehouse = "http://www.guifun.com/sechouse/index/";

        /// <summary>
        /// Listing page that SubmitPost reads after a successful post to find the link to the new
        /// listing.
        /// </summary>
        private string manageSellUrl = "http://www.guifun.com/sechouse/index";
        
        /// <summary>
        /// Sets the UTF-8 encoding for all requests and the default form URLs; PostHouseData swaps
        /// in other form URLs for shops, apartments and offices.
        /// </summary>
        public GuifunPost()
            : base(Encoding.UTF8)
        {
            loginUrl = "http://www.guifun.com/user/login";
            curPage = null;
            Tag = "GuifunPost.";
            sellUrl = "http://www.guifun.com/sechouse/sale/zz";
            rentUrl = "http://www.guifun.com/sechouse/zhu/zz";
            villaUrl = "http://house.guifun.com/ucenter.php?file=ersend&mod=house&action=shangpu";
            yzmName = null;
        }

        public override bool CheckLogin()
        {
            // The label passed here is the same title marker PostHouseData looks for to recognise
            // the listing form, so a logged-in check and a usable form page are judged the same
            // way.
            return base.CheckLogin(sellUrl, "标 题：");
        }

        /// <summary>
        /// The callback is stored before the login check, so SubmitPost can report to it later;
        /// when not logged in, nothing is submitted and the handler stays stored.
        /// </summary>
        public override void InputImageCodeCallback(string imageCode, Action<bool, string> callback)
        {
            this.InputImageCodeCallbackHandler = callback;

            if (!this._isLogin)
            {
                return;
            }

            // Resubmits the form already held in curPage, so PostHouseData must have built it
            // first.
            this.SubmitPost(imageCode);
        }

        /// <summary>
        /// Fills the site's login form with the current site user's credentials and posts it to the
        /// form's action, resolved against the login page URL, with the login page as referer.
        /// </summary>
        protected override void LoginProc()
        {
            string body = PostHelper.DownloadString(loginUrl);
            if (!string.IsNullOrEmpty(body))
            {
                curPage = HousePostWebPage.Create(body);
                curPage.SetValue("data[user][username]", CurrentSiteUser.UserName);
                curPage.SetValue("data[user][password]", CurrentSiteUser.Password);

                string postUrl = curPage.Form.GetAttributeString("action", string.Empty);
                postUrl = HousePostBase.GetContextUrl(loginUrl, postUrl);
                PostHelper.PostForm(postUrl, loginUrl, curPage, null, out body);

                string statusFlag = "";
                // The response is JSON. For example, for {"status":9,...} the text between
                // "\"status\"" and the next quote is ":9,", which contains 9 and takes the success
                // path.
                CrawlHelper.TrySubString(body, "\"status\"", "\"", out statusFlag);

                if (statusFlag.Contains("9"))
                {
                    // A successful login is accepted only if the user centre shows the
                    // manage-second-hand-housing entry; without it, the login is reported as
                    // failed with a message saying that the paid second-hand service is not
                    // enabled.
                    body = PostHelper.DownloadString("http://www.guifun.com/user/index", loginUrl);
                    if (!body.Contains("管理二手房"))
                    {
                        LoginCallback(false, "您的 [" + WebSite.SiteName + "] 还未 付费开通二手房");
                    }
                    else
                    {
                        LoginCallback(true, string.Empty);
                    }
                }
                else
                {
                    // On any other status the JSON message field is shown, percent-decoded because
                    // the site returns it escaped.
                    System.Collections.Hashtable json = JSON.JsonDecode(body) as System.Collections.Hashtable;
                    string errmsg = json["message"].ToString();
                    LoginCallback(false, Uri.UnescapeDataString(errmsg));
                }
            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Tries three places for an error message in order: a single-quoted alert, a double-quoted
        /// alert, then a JSON "message" string. It logs the full body under Tag plus tag and falls
        /// back to the generic form error.
        /// </summary>
        private string GetErrorMsg(string body, string tag)
        {
            string text = null;
            if (string.IsNullOrEmpty(text))
            {
                CrawlHelper.TrySubString(body, "alert('", "'", out text);
            }

            if (string.IsNullOrEmpty(text))
            {
                CrawlHelper.TrySubString(body, "alert(\"", "\"", out text);
            }

            if (string.IsNullOrEmpty(text))
            {
                CrawlHelper.TrySubString(body, "\"message\":\"", "\"", out text);
            }

            LogManager.Error(Tag + tag + body);

            if (string.IsNullOrEmpty(text))
            {
                text = StringResource.FormError;
            }

            return text;
        }

        /// <summary>
        /// Sums a '+'-separated list of integers, so "3 + 4" returns "7". Null or empty input
        /// returns empty, and int.Parse throws FormatException if any part is not an integer.
        /// </summary>
        private string ParseJsValue(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                string[] strs = text.Split('+');
                int result = 0;

                foreach (string s in strs)
                {
                    string temp = s;
                    result += int.Parse(temp.Trim());
                }

                return result.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Picks the form page for the listing type, fills each labelled table row from
        /// CurrentHouseData, uploads up to five images and submits the form. If the form is missing
        /// it reports the page's error, or logs in again and retries.
        /// </summary>
        protected override void PostHouseData()
        {
            if (CurrentHouseData.DataType == HouseDataType.SecondHandSell)
            {
                CurUrl = sellUrl;
            }
            else
            {
                CurUrl = rentUrl;
            }

            // The subtype URL replaces the sale or rent choice entirely, so shop, apartment and
            // office listings each use one form whatever their DataType.
            if (CurrentHouseData.SubType == HouseDataSubType.Shop)
            {
                CurUrl = GetContextUrl(loginUrl, "sp");
            }
            else if (CurrentHouseData.SubType == HouseDataSubType.Apartment)
            {
                CurUrl = GetContextUrl(loginUrl, "bs");
            }
            else if (CurrentHouseData.SubType == HouseDataSubType.Office)
            {
                CurUrl = GetContextUrl(loginUrl, "xzl");
            }

            // Cleared for each new post, so nothing carries over from the previous listing.
            yzmName = null;

            // CurUrl is used as both address and referer, and stays set for SubmitPost, which
            // resolves the form action against it.
            string body = PostHelper.DownloadString(CurUrl, CurUrl);
            if (!string.IsNullOrEmpty(body))
            {
                // The title label marks a real listing form; any other page, such as a login
                // prompt or a notice, goes to the error branch.
                if (body.Contains("标 题"))
                {
                    // The listing form is taken from index 1, or from index 2 when the first pick
                    // is not named myform, because the page layout can put another form first.
                    string formStr = HousePostWebPage.GetFormHtmlByIndex(body, 1);
                    if (!formStr.Contains("name=\"myform\""))
                        formStr = HousePostWebPage.GetFormHtmlByIndex(body, 2);
                    curPage = HousePostWebPage.Create(formStr);
                    // Ticks the data[ptype] checkbox whose value is "1" before the row-by-row
                    // fill.
                    curPage.SelectedCheckboxByValues(curPage.GetFieldByName("data[ptype]").Ele, new List<string>() { "1" }, true);

                    // Each row is identified by its label text, and the else-if chain runs in a
                    // fixed order, so a row whose label matches several keys is filled only by the
                    // first branch that matches.
                    List<HtmlElement> trs = curPage.Form.GetElementsByTagName("tr");
                    foreach (HtmlElement tr in trs)
                    {
                        string text = tr.Text;
                        // Removes ASCII spaces, no-break spaces (U+00A0) and ideographic spaces
                        // (U+3000), so a spaced label such as "标 题" matches "标题".
                        text = text.Replace(" ", "").Replace("\u00A0", "").Replace("\u3000", "");

                        if (text.Contains("标题"))
                        {
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.Title);
                        }
                        else if (text.Contains("区域"))
                        {
                            // Region select is chosen by the Wymc text. The second input in the
                            // row, not the first, takes the area name.
                            List<HtmlElement> inputs = tr.GetElementsByTagName("select");
                            string z = CurrentHouseData.Wymc;
                            curPage.SetSelectByText(inputs[0], z, 0);
                            inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[1], CurrentHouseData.AreaName);
                        }
                        else if (text.Contains("户型"))
                        {
                            // The three selects are matched by value to the room, hall and toilet
                            // counts. Apartments then put the balcony count in the first input,
                            // and other types get the floor and total floor count.
                            List<HtmlElement> inputs = tr.GetElementsByTagName("select");
                            HouseType h = CurrentHouseData.HouseType;
                            curPage.SetSelectByValue(inputs[0], h.RoomCount.ToString(), 1);
                            curPage.SetSelectByValue(inputs[1], h.OfficeCount.ToString(), 1);
                            curPage.SetSelectByValue(inputs[2], h.ToiletCount.ToString(), 1);
                            inputs = tr.GetElementsByTagName("input");
                            if (CurrentHouseData.SubType == HouseDataSubType.Apartment)
                            {
                                curPage.SetFieldValue(inputs[0], h.BalconyCount.ToString());
                            }
                            else
                            {
                                curPage.SetFieldValue(inputs[0], CurrentHouseData.HouseFloor.ProFloor.ToString());
                                curPage.SetFieldValue(inputs[1], CurrentHouseData.HouseFloor.FloorNum.ToString());
                            }
                        }
                        else if (text.Contains("物业费")) 
                        {
                            // In this row the floor values go into the second and third inputs.
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[1], CurrentHouseData.HouseFloor.ProFloor.ToString());
                            curPage.SetFieldValue(inputs[2], CurrentHouseData.HouseFloor.FloorNum.ToString());
                        }
                        else if (text.Contains("售价") || text.Contains("价格"))
                        {
                            // The row's layout decides the positions. With four or more inputs,
                            // area and expiry go to indexes 2 and 3; with exactly three, to 1 and
                            // 2. Expiry is today plus seven days in the current culture's short
                            // date format.
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.Price.ToString());

                            if (inputs.Count > 3)
                            {
                                curPage.SetFieldValue(inputs[2], CurrentHouseData.BuildArea.ToString());
                                curPage.SetFieldValue(inputs[3], DateTime.Now.AddDays(7).ToShortDateString());
                            }
                            else
                            {
                                curPage.SetFieldValue(inputs[1], CurrentHouseData.BuildArea.ToString());
                                curPage.SetFieldValue(inputs[2], DateTime.Now.AddDays(7).ToShortDateString());
                            }
                        }
                        else if (text.Contains("租金"))
                        {
                            // Rent rows use UseArea rather than the BuildArea used for sale
                            // prices.
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.Price.ToString());
                            curPage.SetFieldValue(inputs[1], CurrentHouseData.UseArea.ToString());
                            curPage.SetFieldValue(inputs[2], DateTime.Now.AddDays(7).ToShortDateString());
                        }
                        else if (text.Contains("租赁方式"))
                        {
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            curPage.SetSelectByText(inputs[0], CurrentHouseData.RentData.RentTypeString, 0);

                            inputs = tr.GetElementsByTagName("select");
                            string rentType = null;
                            // Payment period maps by threshold: 12 or more months gives yearly,
                            // 6–11 half-yearly, 3–5 quarterly, otherwise monthly. For example,
                            // PayNum 3 with DepositNum 1 selects the quarterly label followed by
                            // "/" and the converted deposit count.
                            int payNum = CurrentHouseData.RentData.Payment.PayNum;
                            if (payNum >= 12)
                                rentType = "年付";
                            else if (payNum >= 6)
                                rentType = "半年";
                            else if (payNum >= 3)
                                rentType = "季付";
                            else
                                rentType = "月付";

                            string payInfo = CrawlHelper.CovertIntToToUpper(CurrentHouseData.RentData.Payment.DepositNum);
                            curPage.SetSelectByText(inputs[0], rentType + "/" + payInfo, 1);
                        }
                        else if (text.Contains("描述"))
                        {
                            List<HtmlElement> inputs = tr.GetElementsByTagName("textarea");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.Content);
                        }
                        else if (text.Contains("地址"))
                        {
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            // The address is cut with CrawlHelper.SubString to a length of 80
                            // before it is filled in.
                            curPage.SetFieldValue(inputs[0], CrawlHelper.SubString(CurrentHouseData.Address, 80));
                        }
                        else if (text.Contains("装修"))
                        {
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            string typeDecoration = CurrentHouseData.ShortGanjiFitmentType;
                            // Selects the radio button whose following text matches the short
                            // fitment code.
                            curPage.SelectRadioByNextText(inputs[0], typeDecoration, 0);
                        }
                        else if (text.Contains("住宅类型"))
                        {
                            // Three selects in order: subtype name, orientation, and house age as
                            // text.
                            List<HtmlElement> inputs = tr.GetElementsByTagName("select");
                            curPage.SetSelectByText(inputs[0], CurrentHouseData.SubTypeName, 1);
                            string tempStr = CurrentHouseData.HouseOri;
                            curPage.SetSelectByText(inputs[1], tempStr, 1);
                            curPage.SetSelectByText(inputs[2], CurrentHouseData.HouseAge.ToString(), 1);
                        }
                        else if (text.Contains("房源特色"))
                        {
                            // Feature tags come from the data. For example, a listing with a key,
                            // two rooms and 6 total floors ticks has-key, practical-two-room and
                            // multi-storey; fine or luxury fitment adds fully-furnished.
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            List<string> sources = new List<string>();
                            if (CurrentHouseData.IsHaveKey)
                                sources.Add("有钥即看");
                            if (CurrentHouseData.ShortGanjiFitmentType == "精" || CurrentHouseData.ShortGanjiFitmentType == "豪")
                                sources.Add("精装全配");
                            if (CurrentHouseData.HouseType.RoomCount == 3)
                                sources.Add("精致三房");
                            else if (CurrentHouseData.HouseType.RoomCount == 2)
                                sources.Add("实用两房");
                            if (CurrentHouseData.HouseFloor.FloorNum < 8)
                                sources.Add("多层");

                            curPage.SelectedCheckboxByParentText(inputs[0], sources, false);
                        }
                        else if (text.Contains("房屋配置") || text.Contains("配套设施"))
                        {
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            // HouseHave items are always ticked here. Offices and shops also tick
                            // their BaseService items, matched by the text after each checkbox.
                            if (inputs.Count > 0)
                            {
                                curPage.SelectedCheckboxByNextText(inputs[1], CurrentHouseData.RentData.HouseHave, false);
                                if (CurrentHouseData.SubType == HouseDataSubType.Office)
                                {
                                    curPage.SelectedCheckboxByNextText(inputs[1], CurrentHouseData.OfficeData.BaseService, false);
                                }
                                else if (CurrentHouseData.SubType == HouseDataSubType.Shop)
                                {
                                    curPage.SelectedCheckboxByNextText(inputs[1], CurrentHouseData.ShopData.BaseService, false);
                                }
                            }
                        }
                        else if (text.Contains("商铺类型"))
                        {
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            // Translates the stored shop type into the site's own category labels.
                            // For example, street-front shop maps to the street-facing category,
                            // and any value not listed maps to other.
                            string res = CurrentHouseData.ShopData.Type;
                            List<string> lines = new List<string>();
                            if (res == "住宅底商")
                                lines.Add("社区商铺");
                            else if (res == "商业街")
                                lines.Add("集中式商业");
                            else if (res == "社区")
                                lines.Add("社区商铺");
                            else if (res == "沿街门脸")
                                lines.Add("临街商铺");
                            else if (res == "写字楼配套")
                                lines.Add("裙楼");
                            else if (res == "购物中心")
                                lines.Add("专业市场");
                            else if (res == "综合体")
                                lines.Add("集中式商业");
                            else if (res == "卖场")
                                lines.Add("地下商业");
                            else
                                lines.Add("其它");
                            curPage.SelectedCheckboxByNextText(inputs[0], lines, false);
                        }
                        else if (text.Contains("目标业态"))
                        {
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            curPage.SelectedCheckboxByNextText(inputs[0], CurrentHouseData.ShopData.AimOperastion, false);
                        }
                        else if (text.Contains("联系人"))
                        {
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            // Contact name always goes in the first input; the mobile number is
                            // added only when the row has a second input.
                            curPage.SetFieldValue(inputs[0], DisplayName);
                            if (inputs.Count > 1)
                                curPage.SetFieldValue(inputs[1], MobileNo);
                        }
                        else if (text.Contains("电话："))
                        {
                            List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], MobileNo);
                            // The phone row takes the mobile number and the current user's OICQ
                            // number.
                            curPage.SetFieldValue(inputs[1], HouseGlobal.CurrentUser.OICQ);
                        }
                    }

                    List<HouseImage> images = CurrentHouseData.AllImages;
                    // Only the first five images are uploaded; the rest are dropped.
                    if (images.Count > 5)
                    {
                        images = images.GetRange(0, 5);
                    }
                    string imageUrl = GetContextUrl(CurUrl, "/index.php/sechouse/swfupload");
                    string uid = null;
                    // The upload uid and pspidname are read from the form page's script text and
                    // sent with every image upload.
                    CrawlHelper.TrySubString(body, "upload_uid = '", "'", out uid);

                    string pspidname = string.Empty;
                    CrawlHelper.TrySubString(body, "idvalue':'", "'", out pspidname);

                    foreach (HouseImage image in images)
                    {
                        Dictionary<string, string> formData = new Dictionary<string, string>();
                        formData["Filename"] = Path.GetFileName(image.LocalImage);
                        formData["uid"] = uid;
                        formData["t"] = "";
                        formData["pspidname"] = pspidname;
                        formData["Upload"] = "Submit Query";
                        string ret = UploadImage(image, formData, null, imageUrl, CurUrl, "Filedata", "application/octet-stream");
                        // An upload counts only when the reply contains 'result':'e11'. Its aid is
                        // then added as an aid[] field, so the submitted form refers to the
                        // uploaded image. Other replies are skipped without reporting an error.
                        if (ret.Contains("'result':'e11'"))
                        {
                            string id = "";
                            CrawlHelper.TrySubString(ret, "'aid':'", "'", out id);
                            TextField tf = new TextField("aid[]", id);
                            curPage.AddField(tf);
                        }
                    }

                    // Submits without an image code; InputImageCodeCallback can resubmit later.
                    SubmitPost(string.Empty);
                }
                else
                {
                    Action<bool, string> loginHandler = null;
                    // No listing form means the site returned a message page; its text decides
                    // between logging in again and failing.
                    string errMsg = GetErrorMessage(body, "PostHouseData:");
                    if (errMsg.Contains("重新登录"))
                    {
                        // When the page asks for a new login, the login result is redirected. On
                        // success PostHouseData starts over from the form download; on failure the
                        // original error message is reported.
                        LoginCallback = loginHandler ?? delegate(bool ret, string msg)
                        {
                            if (ret)
                            {
                                this.PostHouseData();
                            }
                            else
                            {
                                base.PostNext(errMsg);
                            }
                        };
                        LoginProc();
                    }
                    else
                    {
                        base.PostNext(errMsg);
                    }
                }
            }
            else
            {
                base.PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Logs the full body, then tries single-quoted and double-quoted alerts. A body shorter
        /// than 50 characters is returned as it is (for example "error"). Otherwise the text of the
        /// first div's first paragraph is used, or the div's text with the system-message heading
        /// removed, or the generic form error.
        /// </summary>
        private string GetErrorMessage(string body, string flag)
        {
            string errMsg = null;
            LogManager.Error(this.Tag + flag + ":" + body);
            CrawlHelper.TrySubString(body, "alert('", "'", out errMsg);

            if (string.IsNullOrEmpty(errMsg))
            {
                CrawlHelper.TrySubString(body, "alert(\"", "\"", out errMsg);
            }
            if (string.IsNullOrEmpty(errMsg))
            {
                if (body.Length < 50)
                {
                    errMsg = body;
                }
                else
                {
                    HtmlDocument doc = HtmlDocument.Create(body);
                    List<HtmlElement> divs = doc.GetElementsByTagName("div");
                    foreach (HtmlElement div in divs)
                    {
                        List<HtmlElement> eles = div.GetElementsByTagName("p");
                        if (eles.Count > 0)
                        {
                            errMsg = eles[0].Text.Trim();
                        }
                        else
                        {
                            errMsg = div.Text.Trim().Replace("系统消息", "");
                        }
                        // Only the first div is examined, whatever its content.
                        break;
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
        /// Posts curPage to its form action resolved against CurUrl. On success it finds the new
        /// listing's URL and id on the management page.
        /// </summary>
        private void SubmitPost(string imgCode)
        {
            string postUrl = curPage.Form.GetAttributeString("action", string.Empty);
            postUrl = GetContextUrl(CurUrl, postUrl);

            string body = null;
            PostHelper.PostForm(postUrl, CurUrl, curPage, null, out body);

            if (!string.IsNullOrEmpty(body))
            {
                if (body.Contains("成功"))
                {
                    // The image-code handler is called once and cleared, so a later submit does
                    // not report to a stale callback.
                    if (this.InputImageCodeCallbackHandler != null)
                    {
                        this.InputImageCodeCallbackHandler(true, string.Empty);
                        this.InputImageCodeCallbackHandler = null;
                    }

                    body = PostHelper.DownloadString(manageSellUrl, CurUrl);
                    string id = null;
                    string cid = null;

                    // The listing table is read from the form at index 3 of the management page,
                    // and the first link carrying "?id=" is taken as the new listing.
                    string formHtml = HousePostWebPage.GetFormHtmlByIndex(body, 3);

                    HtmlDocument doc = HtmlDocument.Create(formHtml);
                    List<HtmlElement> aEles = doc.GetElementsByTagName("a");
                    foreach (HtmlElement a in aEles)
                    {
                        string url = a.GetAttributeString("href", string.Empty);
                        if (url.Contains("?id="))
                        {
                            id = GetContextUrl(CurUrl, url);
                            break;
                        }
                    }

                    // cid is the text after "?id=" in the resolved URL, taken with an empty end
                    // marker; both the URL and cid go into the success status.
                    CrawlHelper.TrySubString(id, "?id=", "", out cid);

                    this.ItemPostStop(HousePostStatus.Create(true, id, cid));
                }
                else
                {
                    string errMsg = GetErrorMessage(body, "SubmitPost:");

                    if (this.InputImageCodeCallbackHandler != null)
                    {
                        // On failure the handler is still called with true and cleared before the
                        // error goes to PostNext, the same as on success.
                        this.InputImageCodeCallbackHandler(true, string.Empty);
                        this.InputImageCodeCallbackHandler = null;
                    }

                    base.PostNext(errMsg);
                }
            }
            else
            {
                // An empty response moves on through DoNext, without any message.
                base.DoNext();
            }
        }
    }
}
