/*
 * Posts listings to a site whose pages are read and written as gb2312. LoginProc fills the third
 * form on the login page, posts it with the form hash, and after the welcome text fetches every
 * external script and two home pages, calling ResetCookies after each response. PostHouseData
 * fills the sell or rent form by table row labels, attaches up to five images and posts everything
 * in one multipart request. On success it reads the management list for the view link and id; on
 * failure, GetErrorMessage pulls a readable message for LoginCallback or PostNext.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;

using Openlab.Utils.Html;
using Openlab.Utils.Crawl;


using HousePostCommon.Common;
using HousePostCommon.Helper;

namespace HouseClient
{
    public class WangjingPost : HousePostBase
    {
        #region VarableList
        private string sellUrl = @"http://esf.wangjing.cn/person/edit.php?type=sale";
        private string rentUrl = @"http://esf.wangjing.cn/person/edit.php?type=lease";

        private string sellManageUrl = @"http://esf.wangjing.cn/person/pub_info.php?type=sale";
        private string rentManageUrl = @"http://esf.wangjing.cn/person/pub_info.php?type=lease";

        private string loginUrl = @"http://bbs.wangjing.cn/member.php?mod=logging&action=login";

        private string Tag = "WangjingPost.";

       
        private HousePostWebPage curPage = null;
        #endregion


        public WangjingPost()
            : base(System.Text.Encoding.GetEncoding("gb2312"))
        {          
        }

        /// <summary>
        /// Re-scopes the cookies from the last response's Set-Cookie header. Any stored cookie of
        /// the same name for the listing host is expired, and a fresh copy with path "/" is added
        /// on the shared parent domain, so the forum, listing and home hosts all send it. Cookies
        /// whose value is "deleted" are only expired. It needs a prior response, so it is only
        /// called after a download.
        /// </summary>
        private void ResetCookies()
        {
            var setCookie = PostHelper.BrowseModel.Response.Headers["Set-Cookie"];
            var cooks = PostHelper.GetCookiesFromReponseHead(setCookie, PostHelper.BrowseModel.Response.ResponseUri.Host);
            
            foreach (Cookie cook in cooks)
            {
                Cookie findCooke = PostHelper.FindCookie(sellUrl, cook.Name);
                if (findCooke != null)
                {
                    findCooke.Expired = true;                
                }
                // The parsed cookie is marked expired; only the new Cookie built below is stored.
                cook.Expired = true;

                if (cook.Value != "deleted")
                {
                    PostHelper.SetCookie(new Cookie(cook.Name, cook.Value, "/", ".wangjing.cn"));
                }
            } 
        }
       
      
        protected override void LoginProc()
        {
            var loginstr = PostHelper.DownloadString(loginUrl);

            CurUrl = loginUrl;
            ResetCookies(); 

            CurUrl = loginUrl;

            // The login form is the third form on the page, which is index 2.
            string from = HousePostWebPage.GetFormHtmlByIndex(loginstr, 2);
            curPage = HousePostWebPage.Create(from);
            curPage.SetValue("username", CurrentSiteUser.UserName);
            curPage.SetValue("password", CurrentSiteUser.Password);

            // The post URL carries loginsubmit, the page's formhash as loginhash and inajax=1; the
            // form action is then resolved against it.
            var postUrl = GetContextUrl(loginUrl + "&loginsubmit=yes&loginhash=" + curPage.GetFieldByName("formhash").FieldValue + "&inajax=1", curPage.Form.GetAttributeString("action", string.Empty));
            PostHelper.PostForm(postUrl, loginUrl, curPage, null, ref loginstr);

          
            if (!string.IsNullOrEmpty(loginstr))
            {
                // Only the welcome text counts as a successful login; any other non-empty body is
                // turned into an error message for the callback.
                if (loginstr.Contains("欢迎您回来"))
                {
                    ResetCookies();

                    HtmlDocument htmlDoc = HtmlDocument.Create(loginstr);
                    List<HtmlElement> elms = htmlDoc.GetElementsByTagName("script");

                    // Each external script named in the reply is requested with the login page as
                    // referer, and the cookies it sets are re-scoped at once.
                    foreach (var item in elms)
                    {
                        string src = item.GetAttributeString("src", string.Empty);
                        if (!string.IsNullOrEmpty(src))
                        {
                            src = GetContextUrl(loginUrl, src);
                            PostHelper.DownloadString(src, loginUrl);

                            ResetCookies();
                        }
                    }

                    PostHelper.DownloadString("http://bbs.wangjing.cn/", loginUrl);
                    ResetCookies();

                    PostHelper.DownloadString("http://home.wangjing.cn/", loginUrl);
                    ResetCookies();




                    LoginCallback.Invoke(true, string.Empty);
                }
                else
                {
                    string errStr = GetErrorMessage(loginstr, "LoginProc");
                    LoginCallback.Invoke(false, errStr);
                }
            }
            else
            {
                LoginCallback.Invoke(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Logs the full body, then looks for a message in this order: alert('…'), alert("…"), and
        /// a div whose class contains alert_error. A #messagetext element replaces whatever the
        /// alert_error div gave. If nothing was found, the trimmed body is used when it is shorter
        /// than 100 characters, otherwise the generic form error.
        /// </summary>
        private string GetErrorMessage(string body, string flag)
        {
            string msg = null;
            LogManager.Error(Tag + flag + ":" + body);
            
            CrawlHelper.TrySubString(body, "alert('", "'", ref msg);
            if (string.IsNullOrEmpty(msg))
            {
                CrawlHelper.TrySubString(body, "alert(\"", "\"", ref msg);
            }
            
            if (string.IsNullOrEmpty(msg))
            {
                var html = HtmlDocument.Create(body);
                if (string.IsNullOrEmpty(msg))
                {
                    List<HtmlElement> divs = html.GetElementsByTagName("div");
                    foreach (var item in divs)
                    {
                        if (CrawlHelper.ContainsString(item.CssClass, "alert_error"))
                        {
                            msg = item.Text.Trim();
                            break;
                        }
                    }
                }

                var msgDiv = html.GetElementById("messagetext");
                if (msgDiv != null)
                {
                    msg = msgDiv.Text.Trim();
                }
      
                if (string.IsNullOrEmpty(msg))
                {
                    // For example, a bare 12-character reply is returned trimmed, while a full
                    // 5000-character page yields StringResource.FormError.
                    if (body.Length < 100)
                    {
                        msg = body.Trim();
                    }
                    else
                    {
                        msg = StringResource.FormError;
                    }
                }
            }

            return msg;
        }

        public override bool CheckLogin()
        {
            // The session counts as logged in when the sell form shows the estate label.
            return CheckLogin(sellUrl, "所在小区");
        }

        protected override void PostHouseData()
        {
            CurUrl = this.CurrentHouseData.DataType == HouseDataType.Sell ? sellUrl : rentUrl;
          
            var postbody = PostHelper.DownloadString(CurUrl);

            if (!string.IsNullOrEmpty(postbody))
            {
                if (postbody.Contains("所在小区"))
                {
                    curPage = HousePostWebPage.Create(postbody);
                    // Each row's label comes from its first th cell, or from the whole row text
                    // when it has no th. The else-if chain means only the first label that matches
                    // a row is used.
                    List<HtmlElement> tr_eles = curPage.Form.GetElementsByTagName("tr");
                    foreach (var item in tr_eles)
                    {
                        string text = null;
                        var ths = item.GetElementsByTagName("th");
                        if (ths.Count > 0)
                        {
                            text = ths[0].Text;
                        }
                        else 
                        {
                            text = item.Text;
                        }

                        if (text.Contains("所在小区"))
                        {
                            var inputs = item.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.AreaName);
                        }
                        else if (text.Contains("地址"))
                        {
                            var inputs = item.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.Address);
                        }
                        else if (text.Contains("类型与装修"))
                        {
                            // In the type row, the first input takes HouseAge, the first select
                            // the subtype name and the second select the fitment type.
                            var inputs = item.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.HouseAge.ToString());

                            inputs = item.GetElementsByTagName("select");
                            curPage.SetSelectByText(inputs[0], CurrentHouseData.SubTypeName, 0);
                            curPage.SetSelectByText(inputs[1], CurrentHouseData.ShortGanjiFitmentType, 1);
                        }
                        else if (text.Contains("价格") || text.Contains("租金"))
                        {
                            var inputs = item.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.Price.ToString());
                        }
                        else if (text.Contains("面积"))
                        {
                            var inputs = item.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.BuildArea.ToString());
                        }
                        else if (text.Contains("是否合租"))
                        { 
                            var inputs = item.GetElementsByTagName("input");
                            bool isChecked = CurrentHouseData.RentData.RentType == RentType.Joint;

                            // The joint-rent box is checked only for joint rentals and cleared
                            // otherwise.
                            curPage.GetFieldByHtmlElement(inputs[0]).Checked = isChecked;
                        }
                        else if (text.Contains("户型"))
                        {
                            var inputs = item.GetElementsByTagName("select");
                            HouseType roomType = CurrentHouseData.HouseType;

                            curPage.SetFieldValue(inputs[0], roomType.RoomCount.ToString());
                            curPage.SetFieldValue(inputs[1], roomType.OfficeCount.ToString());
                            curPage.SetFieldValue(inputs[2], roomType.ToiletCount.ToString());
                            // The fourth select in the layout row takes the orientation.
                            curPage.SetSelectByText(inputs[3], CurrentHouseData.ShortHouseOri, 1);
                        }
                        else if (text.Contains("楼层"))
                        {
                             var inputs = item.GetElementsByTagName("select");
                             HouseFloor hf = CurrentHouseData.HouseFloor;

                             curPage.SetFieldValue(inputs[0], hf.ProFloor.ToString());
                             curPage.SetFieldValue(inputs[1], hf.FloorNum.ToString());
                        }
                        else if (text.Contains("家具设备"))
                        {
                            var inputs = item.GetElementsByTagName("input");

                            // Checkboxes are matched by the text that follows them, starting from
                            // the second input. Office subtypes also tick their base services.
                            curPage.SelectedCheckboxByNextText(inputs[1], CurrentHouseData.RentData.HouseHave);

                            if (CurrentHouseData.SubType == HouseDataSubType.OfficeSell)
                            {
                                curPage.SelectedCheckboxByNextText(inputs[1], CurrentHouseData.OfficeData.BaseService);
                            }
                            else if (CurrentHouseData.SubType == HouseDataSubType.OfficeRent)
                            {
                                curPage.SelectedCheckboxByNextText(inputs[1], CurrentHouseData.OfficeData.BaseService);
                            }
                        }
                        else if (text.Contains("物业收费"))
                        {
                            var inputs = item.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.PropFee.ToString());
                        }
                        else if (text.Contains("供暖方式"))
                        {
                            var inputs = item.GetElementsByTagName("input");
                            // The heating radio is always set to municipal heating.
                            curPage.SelectRadioByNextText(inputs[0], "市政供暖", 0);
                            
                        }
                        else if (text.Contains("说明"))
                        {
                            var inputs = item.GetElementsByTagName("textarea");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.ContentText);
                        }
                        else if (text.Contains("联系人"))
                        {
                            var inputs = item.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], HouseGlobal.CurrentUser.DisplayName);
                        }
                        else if (text.Contains("电子邮件"))
                        {
                            var inputs = item.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], HouseGlobal.CurrentUser.Email);
                        }
                        else if (text.Contains("电话"))
                        {
                            var inputs = item.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], MobileNo);
                        }
                        
                       
                    }

                    List<HouseImage> allImage = CurrentHouseData.AllImages;
                    // GetRange keeps the first five images in their original order.
                    if (allImage.Count> 5)
                    {                
                       // 图片数量最多5张
                        allImage = allImage.GetRange(0, 5); 
                    }

                    foreach (var item in allImage)
                    {
                        // Each image becomes a file field named picupload[] with content type
                        // image/pjpeg and is sent together with the form fields.
                        curPage.AddField(new FileTextField(
                                null,
                                item, 
                                "picupload[]", 
                                "image/pjpeg"));
                    }

                    var postUrl = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));
                    PostHelper.UploadImages(postUrl, CurUrl, curPage, null, ref postbody);
                    if (!string.IsNullOrEmpty(postbody))
                    {
                        // After the success text, the management list is fetched. The first link
                        // with text "看" and an href containing "_id" gives the view URL and its
                        // sale_id or lease_id.
                        if (postbody.Contains("成功"))
                        {
                            CurUrl = CurrentHouseData.DataType == HouseDataType.Sell ? sellManageUrl : rentManageUrl;
                            postbody = PostHelper.DownloadString(CurUrl);
                            
                            string viewUrl = null;
                            string refreshId = null;

                            HtmlDocument htmlDoc = HtmlDocument.Create(postbody);

                            foreach (var a in htmlDoc.GetElementsByTagName("a"))
                            {
                                string href = a.GetAttributeString("href", string.Empty);
                                if (a.Text == "看" && href.Contains("_id"))
                                {
                                    viewUrl = GetContextUrl(CurUrl, href);

                                    string paramName = CurrentHouseData.DataType == HouseDataType.Sell ? "sale_id" : "lease_id";
                                    refreshId = HouseHelper.Instance.GetUrlParamByName(viewUrl, paramName); 

                                    break;
                                }
                            }
                            // refreshId stays null when no such link exists, and the item is still
                            // reported as a success.
                            ItemPostStop(HousePostStatus.Create(true, viewUrl, refreshId));
                        }
                        else
                        {
                            string errMsg = GetErrorMessage(postbody, "PostHouseData 1");
                            // A rejected post passes the extracted message to PostNext instead of
                            // ending the item.
                            PostNext(errMsg);
                        }
                    }
                    else
                    {
                        PostNext("请确认网络连接是否正确，并且检查服务是否打开");
                    }
                }
                else
                {
                    string errMsg = GetErrorMessage(postbody, "PostHouseData");
                    PostNext(errMsg);
                }
            }
            else 
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }
      
    }
}
