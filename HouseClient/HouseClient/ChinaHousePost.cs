using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Web;
using System.Collections;
using Openlab.Utils.Html;
using Openlab.Utils.Encryption;
using System.Drawing;
using Openlab.Utils;

namespace HouseClient
{
    public class ChinaHousePost : HousePostBase
    {
        private string loginUrl = "http://fz.china-house.com/bbs/logging.php?action=login";
        private HousePostWebPage curPage = null;
        string Tag = "ChinaHousePost.";
        private string imgControl = null;

        /// <summary>
        /// All downloads and posts are decoded as GBK until PostHouseData switches to UTF-8.
        /// </summary>
        public ChinaHousePost()//福州
            : base(Encoding.GetEncoding("gbk"))
        {
               
        }

        protected override void LoginProc()
        {
            string html = PostHelper.DownloadString(loginUrl);
            if (!string.IsNullOrEmpty(html))
            {
                CurUrl = loginUrl;
                // The login form is the one at index 2 among the page's forms.
                string form = HousePostWebPage.GetFormHtmlByIndex(html, 2);

                curPage = HousePostWebPage.Create(form);
                curPage.SetValue("username", CurrentSiteUser.UserName);
                curPage.SetValue("password", CurrentSiteUser.Password);
                // With no captcha field name, the login is submitted directly. Otherwise the user
                // is asked for the code, and InputImageCodeCallback carries the login on.
                if (string.IsNullOrEmpty(imgControl))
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

        private void SubmitLogin(string imgCode)
        {
            if (string.IsNullOrEmpty(imgCode) == false)
            {
                curPage.SetValue(imgControl, imgCode);
            }

            string action = curPage.Form.GetAttributeString("action", string.Empty);
            action = GetContextUrl(CurUrl, "/bbs/logging.php?action=login&loginsubmit=yes&inajax=1&inajax=1");
             
            string html = null;
            // These fields are set on every submit: log in by user name, with no security
            // question.
            curPage.SetValue("loginfield", "username");
            curPage.SetValue("questionid", "0");
            curPage.Remove("emial");
            PostHelper.PostForm(action, curPage, ref html);

            if (!string.IsNullOrEmpty(html))
            {
                // Only the welcome text counts as success; any other non-empty reply is treated as
                // a failed login.
                if (html.Contains("欢迎您回来"))
                {
                    // Cookies are re-registered both after the login reply and after the forum
                    // index load, so later requests on other paths carry both sets.
                    ResetCurrentCookie();
                    html = PostHelper.DownloadString(GetContextUrl(CurUrl, "/bbs/index.php"));
                    ResetCurrentCookie();
                    LoginCallback(true, string.Empty);
                    
                }
                else
                {
                    string tips = null;
                    // The server message is taken from between "CDATA[" and "]]". If there is
                    // none, the raw reply is logged and a generic form error is shown.
                    CrawlHelper.TrySubString(html, "CDATA[", "]]", ref tips);
                   
                    if (string.IsNullOrEmpty(tips))
                    {
                        tips = StringResource.FormError;
                        LogManager.Error(Tag + "SubmitLogin:" + html);
                    }
                    
                    LoginCallback(false, tips); 
                }
            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开"); 
            }
        }

        /// <summary>
        /// Copies the cookies from the Set-Cookie header of the last response onto the site host
        /// with path "/". It reads BrowseModel.Response, so it must run straight after the request
        /// whose cookies are wanted.
        /// </summary>
        private void ResetCurrentCookie()
        {
            var cookies = PostHelper.GetCookiesFromReponseHead(PostHelper.BrowseModel.Response.Headers["Set-Cookie"],
                PostHelper.BrowseModel.Response.ResponseUri.Host);

            foreach (Cookie cookie in cookies)
            {
                PostHelper.SetCookie(new Cookie(cookie.Name, cookie.Value, "/", "fz.china-house.com"));
            }
        }

        public override Image ReGetImageCode()
        {
            return PostHelper.GetImage("http://fz.china-house.com/captcha.php", CurUrl);
        }
        public override void ReGetImageCode(System.Action<Image> callback)
        {
            callback(ReGetImageCode());
        }

        /// <summary>
        /// The handler is stored before the _isLogin check, so while posting it is kept and nothing
        /// is sent here. During login the code is checked first against log.code.php, and a reply
        /// containing "验证码" counts as rejected.
        /// </summary>
        public override void InputImageCodeCallback(string imageCode, Action<bool,string> callback)
        {
            InputImageCodeCallbackHandler = callback;
            if (_isLogin == true)
            {
                //在发帖阶段出现验证码错误
                return;
            }
            HousePostWebPage p = new HousePostWebPage();
            p.SetValue("captcha", imageCode);
            var url = "http://fz.china-house.com/log.code.php?log=true";
            string html = null;
            PostHelper.PostForm(url, p, ref html);
            if (string.IsNullOrEmpty(html) == false && html.Contains("验证码"))
            {
                InputImageCodeCallbackHandler(false, "验证码错误"); 
                // The handler is cleared after each call so one entered code answers it only once.
                InputImageCodeCallbackHandler = null;
            }
            else
            {
                InputImageCodeCallbackHandler(true, string.Empty); 
                InputImageCodeCallbackHandler = null;
                // Login is submitted again only after the code has passed the check.
                SubmitLogin(imageCode);
            }
        }

        public override bool CheckLogin()
        {
            // The session counts as logged in when the sale form shows the estate-name label, the
            // same label PostHouseData uses to recognise the form.
            return base.CheckLogin(SellUrl, "小区名称：");
        }

        private string SellUrl
        {
            get
            {
                return GetContextUrl(loginUrl, "/index.php?do=member&act=form&cn=sale");
            }
        }
        private string RentUrl
        {
            get
            {
                return GetContextUrl(loginUrl, "/index.php?do=member&act=form&cn=rent");
            }
        }

        /// <summary>
        /// Posting switches responses to UTF-8 here, while the login pages before this are read as
        /// GBK. The steps after the label check must stay in order: GetAreaInfo, FillForm and
        /// UploadImages all add to curPage before the single submit.
        /// </summary>
        protected override void PostHouseData()
        {
            PostHelper.HtmEncoding = Encoding.UTF8;
            string url = CurrentHouseData.DataType == HouseDataType.Sell ? 
                SellUrl : RentUrl;
            string html = PostHelper.DownloadString(url);
            CurUrl = url;
            if (string.IsNullOrEmpty(html) == false)
            {
                if(html.Contains("小区名称：")){
                    ResetCurrentCookie();
                    string form = HousePostWebPage.GetFormHtmlByIndex(html, 2);
                    curPage = HousePostWebPage.Create(form);
                    GetAreaInfo();
                    FillForm();
                    UploadImages();
                    string codesUrl = CurrentHouseData.DataType == HouseDataType.Sell 
                        ? "/command/member.code.php?do=form&step=&cn=sale"
                        : "/command/member.code.php?do=form&step=&cn=rent";
                    codesUrl = GetContextUrl(CurUrl, codesUrl);
                    // Sent as multipart so the photo files go in the same request as the form
                    // fields.
                    PostHelper.UploadImages(codesUrl, CurUrl, curPage, null, ref html);
                    if (string.IsNullOrEmpty(html) == false)
                    {
                        // A reply containing "act=myrecord" means the listing was accepted. The
                        // reply carries a location.href redirect to the member listings page.
                        if (html.Contains("act=myrecord"))
                        {
                            CrawlHelper.TrySubString(html, "location.href='", "'", ref url);
                            html = PostHelper.DownloadString(GetContextUrl(CurUrl, url));
                            string houseUrl = null;
                            if (string.IsNullOrEmpty(html) == false)
                            { 
                                string realStr=null;
                                // Sale listings are in table listTable1 and rent listings in
                                // listTable4. The first link in that table is taken as the
                                // published listing.
                                string photo = CurrentHouseData.DataType == HouseDataType.Sell ? "1" : "4";
                                if (CrawlHelper.TrySubString(html, "id=\"listTable" + photo + "\">", "</table>", ref realStr))
                                {
                                    HtmlDocument doc = HtmlDocument.Create(realStr);
                                    foreach (HtmlElement a in doc.GetElementsByTagName("a"))
                                    {
                                        houseUrl = GetContextUrl(CurUrl, a.GetAttributeString("href", string.Empty));
                                        break;
                                    }
                                }
                            }

                            string houseId = null;
                            if (string.IsNullOrEmpty(houseUrl) == false)
                            {
                                houseId = HouseIdHelper.Substring(houseUrl, '/', '.');
                            }
                            // Success is reported even when no link was found; url and id are then
                            // null.
                            ItemPostStop(HousePostStatus.Create(true,houseUrl,houseId));
                        }
                        else
                        {
                            LogManager.Error(Tag + "PostHouseData 2:" + html);
                            string reason = null;
                            // The error text comes from the reply's alert('...'), or the generic
                            // form error if there is none.
                            if (CrawlHelper.TrySubString(html, "alert('", "'", ref reason) == false)
                            {
                                reason = StringResource.FormError;
                            }
                            PostNext(reason);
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
                    PostNext(StringResource.FormError);
                }
            }
            else
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Looks up the estate by name through the dictionary endpoint, sent with an XMLHttpRequest
        /// header. Only an exact name match sets eeid; otherwise eeid keeps whatever the form held.
        /// </summary>
        private void GetAreaInfo()
        {
            HousePostWebPage p = new HousePostWebPage();
            p.SetValue("kw", CurrentHouseData.AreaName);
            string html = null;
            Dictionary<string, string> headerValue = new Dictionary<string, string>();
            headerValue["x-requested-with"] = "XMLHttpRequest";

            PostHelper.PostForm(GetContextUrl(loginUrl, "/comm/dic.json.php?type=estate"), RentUrl, p, headerValue, ref html);
            if (string.IsNullOrEmpty(html) == false)
            {
                ArrayList jarr = JSON.JsonDecode(html) as ArrayList;
                if (jarr != null)
                {
                    foreach (object o in jarr)
                    {
                        Hashtable jRow = o as Hashtable;
                        if (jRow != null)
                        {
                            // Assumes every row has name and id; a row missing either throws.
                            if (jRow["name"].ToString() == CurrentHouseData.AreaName)
                            {
                                curPage.SetValue("eeid", jRow["id"].ToString());
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first image is the cover and goes alone as "imgurl". The rest are added as repeated
        /// type, title and file entries, so the three arrays stay aligned by index. An empty list
        /// adds nothing.
        /// </summary>
        private void UploadImages()
        {
            List<HouseImage> imgs = CurrentHouseData.AllImages;
            for (int i = 0; i < imgs.Count; i++)
            {
                HouseImage img = imgs[i];
                if (i == 0)//在头像区域
                {
                    curPage.AddField(new FileTextField(null, img, "imgurl", "image/pjpeg"));
                    continue;
                }
                // XiaoguoTu images get type 2; all others get type 1.
                string imgTypeId = img.ImageType == HouseImageEnum.XiaoguoTu ? "2" : "1";
                curPage.AddField(new TextField("imgs_typeid[]", imgTypeId));
                curPage.AddField(new TextField("imgs_title[]", img.Title));
                curPage.AddField(new FileTextField(null, img, "imgs[]", "image/pjpeg"));
            }
        }

        /// <summary>
        /// Rows are matched by their label text after removing spaces and non-breaking spaces.
        /// Checks run in order and continue on the first match, so each row is filled by exactly
        /// one branch. Each branch indexes inputs or selects directly and throws if the row has
        /// fewer elements than it expects.
        /// </summary>
        private void FillForm()
        {
            foreach (HtmlElement tr in curPage.Form.GetElementsByTagName("tr"))
            {
                string rowText = tr.Text;
                rowText = rowText.Replace(" ", "").Replace("\u00A0","");
                // "名：" matches any label ending that way, and "机：" any label ending that way.
                if (rowText.Contains("名："))
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputs[0], HouseGlobal.CurrentUser.DisplayName);
                    continue;
                }
                if (rowText.Contains("机："))
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputs[0], MobileNo);
                    continue;
                }

                if (rowText.Contains("小区名称："))
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputs[0], CurrentHouseData.AreaName);
                    continue;
                }
                if (rowText.Contains("地区："))
                {
                    List<HtmlElement> selects = tr.GetElementsByTagName("select");
                    curPage.SetSelectByText(selects[0], CurrentHouseData.Wymc, -1);
                    continue;
                }

                if ((rowText.Contains("楼号：") || rowText.Contains("地址：")))
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputs[0], CurrentHouseData.Address);
                    continue;
                }

                if (rowText.Contains("租期：") && !rowText.Contains("最短租期："))
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    curPage.SelectRadioByNextText(inputs[0], "长期",1);
                    continue;
                }
                if (rowText.Contains("最短租期："))
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    curPage.SelectRadioByNextText(inputs[0], "15天",1);
                    continue;
                }
                if (rowText.Contains("有效期限："))
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    curPage.SelectRadioByNextText(inputs[0], "15天",1);
                    continue;
                }
                if (rowText.Contains("信息来源："))
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    curPage.SelectRadioByNextText(inputs[0], "中介",1);
                    continue;
                }
                
                if ((rowText.Contains("房屋类型：") || rowText.Contains("物业类型：")))
                {
                    List<HtmlElement> selects = tr.GetElementsByTagName("select");
                    curPage.SetSelectByText(selects[0], CurrentHouseData.SubTypeName, 0);
                    continue;
                }

                // Sale forms use the building-area label, and rent forms also accept the plain
                // area label.
                if ((rowText.Contains("建筑面积：") || (rowText.Contains("面积：")&& CurrentHouseData.DataType == HouseDataType.Rent)))
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputs[0], CurrentHouseData.BuildArea.ToString());
                    continue;
                }

             
                // The four inputs take, in order: rooms, office count, toilets and balconies.
                if (rowText.Contains("房屋户型："))
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    HouseType htype = CurrentHouseData.HouseType;
                    curPage.SetFieldValue(inputs[0], htype.RoomCount.ToString());
                    curPage.SetFieldValue(inputs[1], htype.OfficeCount.ToString());
                    curPage.SetFieldValue(inputs[2], htype.ToiletCount.ToString());
                    curPage.SetFieldValue(inputs[3], htype.BalconyCount.ToString());
                    continue;
                }

                // The current floor goes first, then the total floor count.
                if (rowText.Contains("楼层："))
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    HouseFloor hfloor = CurrentHouseData.HouseFloor;
                    curPage.SetFieldValue(inputs[0], hfloor.ProFloor.ToString());
                    curPage.SetFieldValue(inputs[1], hfloor.FloorNum.ToString());
                    continue;
                }

                if (rowText.Contains("竣工时间："))
                {
                    List<HtmlElement> selects = tr.GetElementsByTagName("select");
                    curPage.SetFieldValue(selects[0], CurrentHouseData.HouseAge.ToString()); 
                    continue;
                }

                if (rowText.Contains("房屋朝向："))
                {
                    List<HtmlElement> selects = tr.GetElementsByTagName("select");
                    curPage.SetSelectByText(selects[0], CurrentHouseData.ShortHouseOri.ToString(), 1);
                    curPage.SetSelectByText(selects[1], "随时", 1);
                    continue;
                }

                // Rent equipment is ticked first, then the subtype list is added to the same
                // checkbox group.
                if (rowText.Contains("设备情况："))
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    curPage.SelectedCheckboxByValues(inputs[0], CurrentHouseData.RentData.HouseHave);
                    if (CurrentHouseData.SubType == HouseDataSubType.Villa)
                    {
                        curPage.SelectedCheckboxByValues(inputs[0], CurrentHouseData.VillaData.HaveList);
                    }
                    else if (CurrentHouseData.SubType == HouseDataSubType.Shop)
                    {
                        curPage.SelectedCheckboxByValues(inputs[0], CurrentHouseData.ShopData.BaseService);
                    }
                    else if (CurrentHouseData.SubType == HouseDataSubType.Office)
                    {
                        curPage.SelectedCheckboxByValues(inputs[0], CurrentHouseData.OfficeData.BaseService);
                    }
                    continue;
                }

                if (rowText.Contains("装修情况：") || rowText.Contains("装修级别："))
                {
                    List<HtmlElement> selects = tr.GetElementsByTagName("select");
                    curPage.SetSelectByText(selects[0], CurrentHouseData.ShortGanjiFitmentType,2);
                    // On rent forms the second select in this row is the payment method.
                    if (CurrentHouseData.DataType == HouseDataType.Rent)
                    {
                        curPage.SetSelectByText(selects[1], CurrentHouseData.RentData.Payment.ToString(), 2);
                    }
                    continue;
                }
                if (rowText.Contains("售价：") || rowText.Contains("租金：") )
                {
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputs[0], CurrentHouseData.Price.ToString());
                    if (CurrentHouseData.DataType == HouseDataType.Rent)
                    {
                        // The rent price unit is set to per month.
                        curPage.SelectRadioByNextText(inputs[1], "月",0);
                    }
                    continue;
                }

                if (rowText.Contains("使用状况："))
                {
                    List<HtmlElement> selects = tr.GetElementsByTagName("select");
                    curPage.SetSelectByText(selects[0], "其它");
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputs[0], CurrentHouseData.UseArea.ToString());
                    continue;
                }

                if (rowText.Contains("房屋权属："))
                {
                    List<HtmlElement> selects = tr.GetElementsByTagName("select");
                    curPage.SetSelectByText(selects[0], "商品房");
                    continue;
                }

                if (rowText.Contains("产权证件："))
              {
                    List<HtmlElement> selects = tr.GetElementsByTagName("select");
                    curPage.SetSelectByText(selects[0], "两证齐全");
                    curPage.SetSelectByText(selects[1], CurrentHouseData.ShortHouseOri,0);
                    continue;
                }

                if (rowText.Contains("住宅类型："))
                {
                    List<HtmlElement> selects = tr.GetElementsByTagName("select");
                    curPage.SetSelectByText(selects[0], "普通");
                    curPage.SetSelectByText(selects[1], "高涂",1);
                    continue;
                }

                if (rowText.Contains("建筑结构："))
                {
                    List<HtmlElement> selects = tr.GetElementsByTagName("select");
                    curPage.SetSelectByText(selects[0], "框架");
                    curPage.SetSelectByText(selects[1], "多层",1);
                    continue;
                }

                if (rowText.Contains("装修描述："))
                {
                    List<HtmlElement> selects = tr.GetElementsByTagName("select");
                    curPage.SetSelectByText(selects[0], "其他");
                    List<HtmlElement> inputs = tr.GetElementsByTagName("input");
                    // A total above 7 floors selects "是", so 8 floors gives "是" and 7 gives "否".
                    string isGao = CurrentHouseData.HouseFloor.FloorNum > 7 ? "是" : "否";
                    curPage.SelectRadioByNextText(inputs[0],isGao,1);
                    continue;
                }

                if (rowText.Contains("备注："))
                {
                    List<HtmlElement> textarea = tr.GetElementsByTagName("textarea");
                    curPage.SetFieldValue(textarea[0], CurrentHouseData.ContentText);
                    continue;
                }
            }
        }
    }
}
