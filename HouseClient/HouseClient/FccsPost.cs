using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Openlab.Utils;
using HouseClient;
using System.IO;
using System.Threading;
using System.Web;
using Openlab.Utils.Html;
using System.Net;

namespace HouseClient
{
    public class FccsPost:HousePostBase
    {
        private HousePostWebPage curPage = null;
        private string Tag = "FccsPost.";
        private string watermarkWords = string.Empty;
        
        /// <summary>
        /// The site uses gb2312, so the base class is given that encoding for page text and form
        /// posts.
        /// </summary>
        public FccsPost()
            : base(Encoding.GetEncoding("gb2312"))
        {

        }
        protected override void LoginProc()
        {
            CurUrl = "http://" + CityId + ".fccs.com/userv2/login.jhtml";
            string html = PostHelper.DownloadString(CurUrl);
            if (!string.IsNullOrEmpty(html))
            { 
                // Copies the login page's cookies onto the shared domain before the login post, so
                // the post carries the session the form was issued under.
                GetCookie();
                curPage = HousePostWebPage.Create(html);
                curPage.SetValue("username", CurrentSiteUser.UserName);
                curPage.SetValue("password",CurrentSiteUser.Password);

                string loginUrl = HousePostBase.GetContextUrl(CurUrl, "/userv2/UserLoginAction.do?method=userLogin");
                // Redirects are turned off only for the login post and turned back on right after.
                // The check below reads PostHelper.Url as left by this post.
                PostHelper.BrowseModel.Redirect = false;
                // randNumber is always sent as "1", whatever value the form holds.
                curPage.SetValue("randNumber", "1");
                PostHelper.PostForm(loginUrl, CurUrl, curPage, null, out html);
                PostHelper.BrowseModel.Redirect = true;
                // Login counts as reached when the URL contains either the user index path or the
                // agency index action, compared case-insensitively.
                if (PostHelper.Url.IndexOf("user/index.jsp", StringComparison.InvariantCultureIgnoreCase) > -1 || PostHelper.Url.IndexOf("agency.do?method=agencyIndex", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    PostHelper.ChangeCookieUrl("http://" + CityId + ".fccs.com", "fccs.com");
                    html = PostHelper.DownloadString(HousePostBase.GetContextUrl(PostHelper.Url, "/user/index.jsp"), CurUrl);

                    // Even after the right URL, the index page must show one of the two
                    // management-page markers, or the login is treated as a bad user.
                    if (html.Contains("经纪人管理中心") || html.Contains("修改密码"))
                    {

                        string tagDomain = ".fccs.com";


                        // Cookies from the index page response whose domain contains ".fccs.com"
                        // are narrowed to exactly that domain. A cookie already stored under that
                        // name only has its value replaced, so no duplicates are added.
                        foreach (Cookie cookie in PostHelper.GetCookiesFromReponseHead(PostHelper.BrowseModel.Response.Headers["Set-Cookie"], PostHelper.BrowseModel.Response.ResponseUri.Host))
                        {
                            if (!string.IsNullOrEmpty(cookie.Domain) && cookie.Domain.Contains(tagDomain))
                            {

                                cookie.Domain = tagDomain;
                                Cookie resultCookie = PostHelper.FindCookie("http://www"+tagDomain, cookie.Name);
                                if (resultCookie == null)
                                {
                                    PostHelper.SetCookie(new Cookie(cookie.Name , cookie.Value , "/" , tagDomain));
                                }
                                else
                                {
                                    resultCookie.Value = cookie.Value;
                                }
                            }  
                        }

                        // A non-empty "days" parameter on the index page means the account has
                        // expired. Login succeeds only when it is absent or empty.
                        string daysResult = HouseHelper.Instance.GetValueByParamName(html, "days", string.Empty);
                        if (string.IsNullOrEmpty(daysResult))
                        {
                            LoginCallback(true, string.Empty);
                        }
                        else
                        {
                            LoginCallback(false, "您的账号已经过期，不能发布，请联系 房产超市 管理员");
                            
                        }
                    
                    }
                    else
                    {
                        LogManager.Error(Tag+"LoginProc:" + html);
                        LoginCallback(false, StringResource.LoginErrorUser);
                    }
                   
                    
                }
                else
                {
                    // Failure reasons are checked in order: personal-user page, then empty
                    // response, then activation text, then a generic retry message.
                    if (html.Contains("编辑个人资料"))
                    {
                        LoginCallback(false, "你是个人用户，请注册经纪人，个人不允许使用该功能。");
                    }
                    else if (string.IsNullOrEmpty(html))
                    { 
                        // An empty login response is retried as a plain GET of the current URL. A
                        // page under 1500 characters is short enough to show its body text as the
                        // reason.
                        html = PostHelper.DownloadString(PostHelper.Url, CurUrl);
                        if (html.Length<1500)
                        {
                            HtmlDocument doc = HtmlDocument.Create(html);
                            LoginCallback(false, doc.BodyElement.Text.Trim());
                        }
                        else
                        {
                            LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
                        }
                    }
                    else
                    {
                        LogManager.Error(Tag + "LoginProc 2:" + html);
                        if (html.Contains("激活"))
                        {
                            LoginCallback(false, "您的帐号还没有被激活");
                        }
                        else
                        { 
                            LoginCallback(false,StringResource.LoginErrorUser+" 登录失败，可多试几次");
                        }
                    }
                }

                
            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Each ';'-separated piece of the header is parsed on its own. Every cookie found is
        /// stored under ".fccs.com" with path "/", whatever its own domain and path. Existing
        /// cookies with the same name only get their value updated.
        /// </summary>
        private void GetCookie()
        {
            List<Cookie> lcs = new List<Cookie>();
            string setCookie = PostHelper.BrowseModel.Response.Headers["Set-Cookie"];
            if (!string.IsNullOrEmpty(setCookie))
            {
                string[] cookies = setCookie.Split(';');
                foreach (string cookie in cookies)
                {
                    CookieCollection ccs = PostHelper.GetCookiesFromReponseHead(cookie, CurUrl);
                    foreach (Cookie cs in ccs)
                    {
                        lcs.Add(cs);
                    }
                }
            }

            foreach (Cookie cookie in lcs)
            {
                Cookie resultCookie = PostHelper.FindCookie(CurUrl, cookie.Name);
                if (resultCookie == null)
                {
                    PostHelper.SetCookie(new Cookie(cookie.Name, cookie.Value, "/", ".fccs.com"));
                }
                else
                {
                    resultCookie.Value = cookie.Value;
                }
            }
        
        }

        string sellUrl
        {
            get
            {
                return "http://" + CityId + ".fccs.com/userAgency/saleQuery.ftl";
            }
        }

        string rentUrl
        {
            get
            {
                return "http://" + CityId + ".fccs.com/userAgency/leaseQuery.ftl";
            }
        }
        /// <summary>
        /// The sale list page serves as the login probe. The session is live only if the page shows
        /// the compound-name label.
        /// </summary>
        public override bool CheckLogin()
        {
            return CheckLogin(sellUrl, "小区名称：");
        }
        /// <summary>
        /// Sends the buffer as a raw octet-stream body with 10-second timeouts. The Referer and
        /// Accept headers match those of the site's Flash uploader.
        /// </summary>
        public WebResponse doPost(string url, byte[] buffer,string referer,CookieContainer cookie)
        {
            WebResponse result = null;
            try
            {
                Uri uri = new Uri(url);
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(uri);
                request.Method = "POST";
                request.ReadWriteTimeout = 10000;
                request.Timeout = 10000;
                request.ContentType = "application/octet-stream";
                // With Expect100Continue off, the body goes out at once instead of waiting for a
                // 100 Continue reply.
                request.ServicePoint.Expect100Continue = false;

                request.Referer = "http://wz.fccs.com/ftl/templates/userAgency/YUploadImgAgency.swf";
                request.Accept = "application/x-shockwave-flash, image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-silverlight, */*";
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1; .NET CLR 2.0.50727; CIBA)";
                if (cookie != null)
                {
                    request.CookieContainer = cookie;
                }

                Stream myRequestStream = request.GetRequestStream();
                myRequestStream.Write(buffer, 0, buffer.Length);
                myRequestStream.Close();
                result = request.GetResponse();
            }
            catch (Exception ex)
            {
                // Any failure, including a timeout, is only logged. The method then returns null.
                LogManager.Error("HouseHelper.DoPost Error" + url, ex);
            }
            return result;
            
        }
        /// <summary>
        /// Loads the sale or rental edit page, resolves the compound, fills rows by their labels,
        /// pauses and submits, uploads photos on the page that follows, then pauses and submits
        /// again. Each outcome ends in exactly one of ItemPostStop, PostNext or DoNext.
        /// </summary>
        protected override void PostHouseData()
        {
            string editUrl = CurrentHouseData.DataType == HouseDataType.Sell ? sellUrl : rentUrl;
            CurUrl = editUrl;
            string pageHtml = this.PostHelper.DownloadString(editUrl, editUrl);

            if (!string.IsNullOrEmpty(pageHtml))
            {
                if (pageHtml.Contains("小区名称："))
                {
                    curPage = HousePostWebPage.Create(pageHtml);

                    if (GetAreaInfo())
                    {

                        // Rows are matched by label substrings, so the order of this chain
                        // matters. The short labels "金：", "价：", "向：", "龄：" and "年代：" would also
                        // match longer labels, so the specific tests must stay ahead of them. A
                        // matched row must contain the inputs it indexes, or the indexer throws.
                        foreach (HtmlElement tr in curPage.Form.GetElementsByTagName("tr"))
                        {
                            string tag = tr.Text;
                            if (!string.IsNullOrEmpty(tag))
                            {
                                if (tag.Contains("房屋类型："))
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.SubTypeName, 1);
                                    // "houseUse" sends "住宅" for "普通住宅" and the subtype name
                                    // unchanged for every other subtype.
                                    curPage.SetValue("houseUse", CurrentHouseData.SubTypeName == "普通住宅" ? "住宅" : CurrentHouseData.SubTypeName);
                                }
                                else if (tag.Contains("建筑面积："))
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    curPage.SetFieldValue(inputs[0], CurrentHouseData.BuildArea.ToString());
                                }
                                else if (tag.Contains("编号："))
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    curPage.SetFieldValue(inputs[0], CurrentHouseData.UserDefineCode);
                                }
                                else if (tag.Contains("户型结构："))
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("select");
                                    curPage.SetFieldValue(inputs[0], CurrentHouseData.HouseType.RoomCount.ToString());
                                    curPage.SetFieldValue(inputs[1], CurrentHouseData.HouseType.OfficeCount.ToString());
                                    curPage.SetFieldValue(inputs[2], CurrentHouseData.HouseType.ToiletCount.ToString());
                                }
                                else if ((tag.Contains("租金：") || tag.Contains("租价：")) && CurrentHouseData.SubType == HouseDataSubType.Office)
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    curPage.SetFieldValue(inputs[0], CurrentHouseData.Price.ToString());
                                    curPage.SetValue("price", CurrentHouseData.Price.ToString());
                                    if (CurrentHouseData.DataType == HouseDataType.Rent)
                                    {
                                        curPage.SelectRadioByNextText(inputs[1], "元/月", 0);
                                    }
                                    else
                                    {
                                        if (CurrentHouseData.IsOverFiveYear)
                                        {
                                            curPage.SetValue("characterID", "1252");
                                        }
                                    }
                                    
                                }
                                else if ((tag.Contains("金：") || tag.Contains("价：")) && CurrentHouseData.SubType == HouseDataSubType.Shop)
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    curPage.SetFieldValue(inputs[0], CurrentHouseData.Price.ToString());
                                    curPage.SetValue("price", CurrentHouseData.Price.ToString());
                                    if (CurrentHouseData.DataType == HouseDataType.Rent)
                                    {
                                        curPage.SelectRadioByNextText(inputs[1], "元/月", 0);
                                    }
                                }
                                else if (tag.Contains("租赁方式：") && CurrentHouseData.DataType == HouseDataType.Rent)
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.RentData.RentTypeString, 0);

                                }
                                else if (tag.Contains("建造年代：") && CurrentHouseData.DataType == HouseDataType.Rent)
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("select");
                                    curPage.SetSelectByText(inputs[0], CurrentHouseData.HouseAge.ToString(), -1);

                                }
                                else if (tag.Contains("最短租期：") && CurrentHouseData.DataType == HouseDataType.Rent)
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    curPage.SelectRadioByNextText(inputs[0], "半年", 0);

                                }
                                else if (tag.Contains("付款方式：") && CurrentHouseData.DataType == HouseDataType.Rent)
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    curPage.SetFieldValue(inputs[0], CurrentHouseData.RentData.Payment.PayNum.ToString());
                                    curPage.SetFieldValue(inputs[1], CurrentHouseData.RentData.Payment.DepositNum.ToString());
                                }
                                else if (tag.Contains("楼层：") && CurrentHouseData.DataType == HouseDataType.Sell)
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    // Both of the first two floor inputs get ProFloor. The third
                                    // gets the total floor count.
                                    curPage.SetFieldValue(inputs[0], CurrentHouseData.HouseFloor.ProFloor.ToString());
                                    curPage.SetFieldValue(inputs[1], CurrentHouseData.HouseFloor.ProFloor.ToString());
                                    curPage.SetFieldValue(inputs[2], CurrentHouseData.HouseFloor.FloorNum.ToString());

                                }

                                else if (tag.Contains("装修程度：") && CurrentHouseData.DataType == HouseDataType.Sell)
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.ShortFitmentType, 1);
                                    // After the radio is chosen, the first checked radio's title
                                    // is copied into "decorationDegree", because the site reads
                                    // the text there as well.
                                    foreach (TextField tf in curPage.GetFieldsByName(inputs[0].GetAttributeString("name", string.Empty)))
                                    {
                                        if (tf.Checked)
                                        {
                                            curPage.SetValue("decorationDegree", tf.Ele.GetAttributeString("title", string.Empty));
                                            break;
                                        }
                                    }
                                    
                                }
                               
                                
                                else if (tag.Contains("写字楼级别：") && CurrentHouseData.SubType == HouseDataSubType.Office)
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.OfficeData.PropertyGrade, 1);
                                }
                                else if (tag.Contains("商铺类型：") && CurrentHouseData.SubType == HouseDataSubType.Shop)
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.ShopData.Type, 1);
                                }
                                else if (tag.Contains("经营范围：") && CurrentHouseData.SubType == HouseDataSubType.Shop)
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    if (CurrentHouseData.ShopData.AimOperastion != null && CurrentHouseData.ShopData.AimOperastion.Count > 0)
                                    {
                                        curPage.SelectRadioByNextText(inputs[0], string.Join(",", CurrentHouseData.ShopData.AimOperastion.ToArray()), 1);
                                    }
                                    

                                }
                                else if (tag.Contains("向："))
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.HouseOri, 1);
                                }
                                else if (tag.Contains("龄：") || tag.Contains("年代："))
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("select");
                                    curPage.SetSelectByText(inputs[0], CurrentHouseData.HouseAge.ToString(), -1);
                                }
                                else if (tag.Contains("房屋配套："))
                                {
                                    // Matching ids are joined with "-" and titles with "/". For
                                    // example, ids a and b with titles x and y give "a-b" and
                                    // "x/y". Each input is added at most once, and the fields are
                                    // left untouched when nothing matches.
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    string allKey = string.Empty;
                                    string allValue = string.Empty;
                                    foreach (HtmlElement input in inputs)
                                    {
                                        foreach (string needAdd in CurrentHouseData.RentData.HouseHave)
                                        {
                                            string value = input.GetAttributeString("title", string.Empty);
                                            if (CrawlHelper.ContainsString(value, needAdd))
                                            {
                                                allKey += input.GetAttributeString("id", string.Empty) + "-";
                                                allValue += value + "/";
                                                break;
                                            }
                                        }
                                    }
                                    if (allKey.Length > 0)
                                    {
                                        // Drops the trailing separator added after the last match.
                                        allKey = allKey.Substring(0, allKey.Length - 1);
                                        allValue = allValue.Substring(0, allValue.Length - 1);
                                        curPage.SetValue("houseAppendID", allKey);
                                        curPage.SetValue("houseAppend", allValue);
                                    }

                                }
                                else if (tag.Contains("房源标题："))
                                {
                                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                                    // The title is passed to CrawlHelper.SubString with a limit of
                                    // 20.
                                    curPage.SetFieldValue(inputs[0], CrawlHelper.SubString(CurrentHouseData.Title, 20));
                                }
                            }
                        }
                        // Runs after GetAreaInfo, so the agent's own compound name replaces the
                        // site's name that GetAreaInfo put in "floor-input".
                        curPage.SetValue("floor-input", CurrentHouseData.AreaName);
                        // Set for every subtype after the loop. The in-row price writes above
                        // happen only for office and shop rows.
                        curPage.SetValue("price", CurrentHouseData.Price.ToString());
                        curPage.GetFieldByName("explain").FieldValue = CurrentHouseData.CustomerContent;
                        curPage.SetValue("uploads", "1");
                       
                        string postUrl = HousePostBase.GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));
                        // Waits 30 seconds and blocks the calling thread before the listing form
                        // is submitted. The same pause comes before the final submit, so every
                        // listing takes at least 60 seconds once it gets this far.
                        System.Threading.Thread.Sleep(30000);
                        PostHelper.PostForm(postUrl, CurUrl, curPage, null, out pageHtml);
                       
                        
                        if (!string.IsNullOrEmpty(pageHtml))
                        {
                            // Only a response showing the floor-plan marker counts as the photo
                            // step. Any other non-empty response is logged and the item is skipped
                            // through DoNext.
                            if (pageHtml.Contains("户型图"))
                            {
                                string result = null;
                                // The watermark words come from the uploader's flashvars and are
                                // appended unchanged to every upload URL. If flashvars are
                                // missing, the field keeps its earlier value.
                                if (CrawlHelper.TrySubString(pageHtml, "flashvars=\"", "\"", ref result))
                                {
                                    watermarkWords = HouseHelper.Instance.GetUrlParamByName(result, "watermarkWords");
                                }

                                curPage = HousePostWebPage.Create(pageHtml);
                                // Sale pages carry the listing id in "saleID", rental pages in
                                // "leaseID". The value read here is the id later searched for in
                                // the published link.
                                string fieldId = CurrentHouseData.DataType == HouseDataType.Sell ? "saleID" : "leaseID";
                                string saleId = curPage.GetFieldByName(fieldId).FieldValue;
                                string groupId = curPage.GetFieldByName("group").FieldValue;
                                
                                List<HouseImage> allHouseImage = new List<HouseImage>();
                                // Photo caps: 10 gallery images, then 2 floor-plan images, then 10
                                // compound images, so at most 10 + 2 + 10 = 22 uploads, in that
                                // order.
                                if (CurrentHouseData.Images != null)
                                {
                                    if (CurrentHouseData.Images.Count > 10)
                                    {
                                        allHouseImage.AddRange(CurrentHouseData.Images.GetRange(0, 10));
                                    }
                                    else
                                    {
                                        allHouseImage.AddRange(CurrentHouseData.Images);
                                    }
                                }
                                if (CurrentHouseData.HouseTypeImages != null)
                                {
                                    if (CurrentHouseData.HouseTypeImages.Count > 2)
                                    {
                                        allHouseImage.AddRange(CurrentHouseData.HouseTypeImages.GetRange(0, 2));
                                    }
                                    else
                                    {
                                        allHouseImage.AddRange(CurrentHouseData.HouseTypeImages);
                                    }
                                }
                                if (CurrentHouseData.AreaImages != null)
                                {
                                    if (CurrentHouseData.AreaImages.Count > 10)
                                    {
                                        allHouseImage.AddRange(CurrentHouseData.AreaImages.GetRange(0, 10));
                                    }
                                    else
                                    {
                                        allHouseImage.AddRange(CurrentHouseData.AreaImages);
                                    }
                                }
                                // The default image is used only when all three lists are null or
                                // empty.
                                if (allHouseImage.Count == 0 && HouseUserHelper.DefaultImage != null)
                                {
                                    allHouseImage.Add(HouseUserHelper.DefaultImage);
                                }
                                foreach (HouseImage hi in allHouseImage)
                                {
                                    string picType = "1";
                                    if (hi.ImageType == HouseImageEnum.Album)
                                    {
                                        picType = "2";
                                    }
                                    else if (hi.ImageType == HouseImageEnum.House)
                                    {
                                        picType = "3";
                                    }
                                    Dictionary<string, string> data = new Dictionary<string, string>();
                                    data["housePicSortId"] = picType;
                                    data["group"] = groupId;
                                    data[fieldId] = saleId;

                                    data["method"] = "uploadNew";

                                    string uploadPostUrl = "/upload/uploadNew.do?folder=second" +
                                        "&ext=.jpg" +
                                        "&smallWidth=120" +
                                        "&smallHeight=90" +
                                        "&scale=1" +
                                        "&scaleBg=1" +
                                        "&watermark=11" +
                                        "&watermarkWords=" + watermarkWords;
                                    string rapidUrl = HousePostBase.GetContextUrl(CurUrl, uploadPostUrl);
                                    
                                    // The image state is updated before the file check, so an
                                    // image whose local file is missing is still reported, then
                                    // skipped without uploading.
                                    CurrentHouseData.UpdateImageState(this, CurrentSiteUser, hi);
                                    // A failed upload, an empty body or a non-object JSON reply
                                    // skips only that image. The loop continues and the listing
                                    // can still succeed without it.
                                    if (File.Exists(hi.LocalImage))
                                    {
                                        byte[] buffer = File.ReadAllBytes(hi.LocalImage);
                                        string html = null;
                                        WebResponse response = doPost(rapidUrl, buffer, CurUrl, PostHelper.BrowseModel.Cookies);
                                        html = HouseHelper.Instance.GetResponseBody(response);
                                        
                                        if (!string.IsNullOrEmpty(html))
                                        {
                                            Hashtable jsonObject = JSON.JsonDecode(html) as Hashtable;
                                            if (jsonObject != null)
                                            {
                                                // The stored picture URL is the reply's domain, path
                                                // and filename joined with nothing between them. It
                                                // is then registered against the listing with the
                                                // same picture type and group.
                                                string imageUrl = jsonObject["domain"].ToString() + jsonObject["path"].ToString() + jsonObject["filename"].ToString();

                                                postUrl = HousePostBase.GetContextUrl(CurUrl, "/house/NewSalePicAction.do?method=uploadAjax&saleID="+saleId+"&photoUrl="+imageUrl+"&housePicSortId="+picType+"&group="+groupId);
                                                // The form page is reused as the body of the
                                                // registration post. pageHtml is overwritten here,
                                                // so only the final submit's response decides the
                                                // result.
                                                PostHelper.PostForm(postUrl, CurUrl, curPage, null, out pageHtml);
                                            }
                                        }
                                    }



                                }
                                // The final submit posts the photo page's own form again after the
                                // uploads.
                                postUrl = HousePostBase.GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));
                                System.Threading.Thread.Sleep(30000);
                                PostHelper.PostForm(postUrl, CurUrl, curPage, null, out pageHtml);
                                if (!string.IsNullOrEmpty(pageHtml))
                                {
                                    // Success is decided only by this marker. If no link
                                    // containing "<id>.htm" is found, success is still reported
                                    // with a null URL.
                                    if (pageHtml.Contains("发布成功"))
                                    {
                                        HtmlDocument doc = HtmlDocument.Create(pageHtml);
                                        List<HtmlElement> links = doc.GetElementsByTagName("a");
                                        string url = null;

                                        foreach (HtmlElement link in links)
                                        {

                                            if (CrawlHelper.ContainsString(link.GetAttributeString("href", string.Empty), saleId + ".htm"))
                                            {
                                                url = HousePostBase.GetContextUrl(CurUrl, link.GetAttributeString("href", string.Empty));
                                                break;
                                            }
                                        }
                                        ItemPostStop(HousePostStatus.Create(true, url, saleId));
                                    }
                                    else
                                    {

                                        LogManager.Error(Tag + "PostHouseData 1:" + pageHtml);
                                        // The listing was created at the photo step, so the
                                        // failure message says it was published but the photos
                                        // were not.
                                        PostNext("房源发布成功，但上传图片失败");
                                    }
                                }
                                else
                                {
                                    PostNext("房源发布成功，但上传图片失败，或是网络原因");
                                }

                            }
                            else
                            {
                                LogManager.Error(Tag + "PostHouseData 2:" + pageHtml);
                                this.DoNext();
                            }
                        }
                        else
                        {
   
                            this.DoNext();
                        }

                    }
                    else
                    {
                        PostNext(StringResource.AreaError);
                    }

                   
                }
                else
                {
                    // The edit page lacked the compound label. The message is the first h5 text,
                    // found by substring first, then by parsing the page, and falls back to
                    // FormError.
                    LogManager.Error(Tag + "PostHouseData:" + pageHtml);
                    string errorMsg = null;

                    CrawlHelper.TrySubString(pageHtml, "<h5>", "</h5>", ref errorMsg);
                    if (string.IsNullOrEmpty(errorMsg))
                    {
                        HtmlDocument doc = HtmlDocument.Create(pageHtml);
                        foreach (HtmlElement tag in doc.GetElementsByTagName("h5"))
                        {
                            errorMsg = tag.Text.Trim();
                            break;
                        }
                        if (string.IsNullOrEmpty(errorMsg))
                        {
                            errorMsg = StringResource.FormError;
                        }
                    }
                    this.PostNext(errorMsg);
                }
            }
            else
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Looks the compound up by name and takes the first match only. If there is no match, it
        /// submits the site's apply-for-compound form. Returns false only when both attempts fail.
        /// </summary>
        private bool GetAreaInfo() {
            // The name is URL-encoded in the site's page encoding, and only the first result page
            // is requested.
            string areaUrl = HousePostBase.GetContextUrl(CurUrl,"/newhouse/DictionaryAction.do?method=getQDictionary&floor="+
                        HttpUtility.UrlEncode(CurrentHouseData.AreaName, this.PostHelper.HtmEncoding)+"&pageno=1");
            string ajaxHtml = this.PostHelper.DownloadString(areaUrl, CurUrl); ;
            bool result = false;
            if (!string.IsNullOrEmpty(ajaxHtml))
            {
                Hashtable jsonObject = JSON.JsonDecode(ajaxHtml) as Hashtable;
                if (jsonObject != null && jsonObject.ContainsKey("list"))
                { 
                    ArrayList tagUsers = jsonObject["list"] as ArrayList;
                    if (tagUsers != null && tagUsers.Count > 0)
                    {
                        jsonObject = tagUsers[0] as Hashtable;
                        // The first match must carry every key read here with a non-null value,
                        // because ToString is called on each one directly.
                        string floorId = jsonObject[(object)"floorid"].ToString();
                        string floor = jsonObject[(object)"floor"].ToString();
                        string address = jsonObject[(object)"address"].ToString();
                        string areaids = jsonObject[(object)"areaid"].ToString();
                        string mapx = jsonObject[(object)"mapx"].ToString();
                        string mapy = jsonObject[(object)"mapy"].ToString();
                        string mapz = jsonObject[(object)"mapz"].ToString();
                        string floorage = jsonObject[(object)"floorage"].ToString();
                        string loopline = jsonObject[(object)"loopline"].ToString();
                        string special = jsonObject[(object)"special"].ToString();

                        curPage.SetValue("floorId", floorId);
                        curPage.SetValue("floor", floor);
                        // Also sets "floor-input", which PostHouseData later overwrites with the
                        // agent's compound name.
                        curPage.SetValue("floor-input", floor);
                        curPage.SetValue("areaID", areaids);
                        curPage.SetValue("address", address);
                        curPage.SetValue("mapX", mapx);
                        curPage.SetValue("mapY", mapy);
                        curPage.SetValue("mapZ", mapz);
                        curPage.SetValue("loopline", loopline);
                        curPage.SetValue("special", special);



                        result = true;
                    }
                }
            }

            if (!result)
            {
                areaUrl = HousePostBase.GetContextUrl(CurUrl,"/newhouse/FloorApplyAction.do?method=newApplyFloor&floor="+
                    HttpUtility.UrlEncode(CurrentHouseData.AreaName, this.PostHelper.HtmEncoding));
                ajaxHtml = this.PostHelper.DownloadString(areaUrl,CurUrl);
                if (!string.IsNullOrEmpty(ajaxHtml))
                {
                    HousePostWebPage areaPage = HousePostWebPage.Create(ajaxHtml);
                    areaPage.SetValue("address", CurrentHouseData.Address);
                    areaPage.SetValue("zone", CurrentHouseData.CommName);
                    // The district is chosen by the option whose text matches Wymc. areaID is
                    // later read back from this field.
                    areaPage.SetSelectByText(areaPage.GetFieldByName("areaId").Ele, CurrentHouseData.Wymc, -1);
                    string postUrl = HousePostBase.GetContextUrl(CurUrl,areaPage.Form.GetAttributeString("action", string.Empty));

                    PostHelper.PostForm(postUrl,areaUrl , areaPage, null, out ajaxHtml);
                    if (!string.IsNullOrEmpty(ajaxHtml))
                    {
                        string floorId = null;
                        // The new compound's id is taken from a script fragment in the reply. When
                        // it is not found, "0" is sent and the lookup still counts as successful.
                        CrawlHelper.TrySubString(ajaxHtml, "#floorId\").val('", "'", ref floorId);
                        if (string.IsNullOrEmpty(floorId))
                        {
                            floorId = "0";
                        }
                        curPage.SetValue("floorId", floorId);
                        curPage.SetValue("floor",CurrentHouseData.AreaName);
                        curPage.SetValue("floor-input", CurrentHouseData.AreaName);
                        curPage.SetValue("areaID", areaPage.GetFieldByName("areaId").FieldValue);
                        curPage.SetValue("address", CurrentHouseData.Address);

                        // Map coordinates are not set on this path, and loopline and special are
                        // sent empty.
                        curPage.SetValue("loopline",string.Empty);
                        curPage.SetValue("special", string.Empty);
                        result = true; 
                    }
                }
            }
            return result;
        }

    }
}
