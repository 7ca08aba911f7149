/*
 * Logs in to a forum-style property site and posts a sale or rent listing as a new thread, with
 * pages and forms encoded as gb2312. LoginProc downloads the login page, fills the form at index 1
 * with the site user's name and password, posts it and reports the result through LoginCallback.
 * PostHouseData picks a board from the listing's sub-type and loads that board's posting page. It
 * then parses the form at index 2 and copies in a value that page script sets. FillForm then sets
 * the title, type codes, a markup body and up to six image attachments, submits everything in one
 * upload, and reports through ItemPostStop on success or PostNext with a message otherwise.
 * curPage is shared state: each step replaces it with a freshly parsed form, so FillForm only
 * works after PostHouseData has created it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using Openlab.Common;
using System.Drawing.Imaging;

namespace HouseClient
{
    //
    // 南宁365房地产信息网
    // http://www.beihai365.com/, http://www.beihai365.com, http://nn.beihai365.com/ (南宁365房地产信息网)
    //
    public class Beihai365Post : HousePostBase
    {
        /// <summary>
        /// Holds the most recently parsed form; LoginProc and PostHouseData each overwrite it, and
        /// FillForm fills and submits the one PostHouseData created.
        /// </summary>
        private HousePostWebPage curPage = null;

        /// <summary>
        /// Prefix for log entries so errors show which method of this poster wrote them.
        /// </summary>
        private string Tag = "Beihai365Post.";
        private string loginUrl = "http://www.beihai365.com/login.php";
        /// <summary>
        /// Both templates take the board id as {0}; for example string.Format(sellUrl, "77") gives
        /// the posting page for board 77.
        /// </summary>
        private string sellUrl = @"http://www.beihai365.com/post1.php?fid={0}";
        private string rentUrl = @"http://www.beihai365.com/post1.php?fid={0}";

        /// <summary>
        /// The gb2312 encoding handed to the base is used for this site's pages and form posts.
        /// </summary>
        public Beihai365Post()
            : base(Encoding.GetEncoding("gb2312"))
        {
        }

        /// <summary>
        /// Each branch ends in one LoginCallback, and the result is true only when the login reply
        /// contains "action=login".
        /// </summary>
        protected override void LoginProc()
        {
            string strResult = PostHelper.DownloadString(loginUrl);
            if (!string.IsNullOrEmpty(strResult))
            {
                string formHtml = HousePostWebPage.GetFormHtmlByIndex(strResult, 1);
                curPage = HousePostWebPage.Create(formHtml);
                curPage.SetValue("pwuser", CurrentSiteUser.UserName);
                curPage.SetValue("pwpwd", CurrentSiteUser.Password);

                // The form's action may be relative, so it is resolved against the login page
                // address before posting.
                string actionUrl = GetContextUrl(loginUrl, curPage.Form.GetAttributeString("action", string.Empty));
                PostHelper.PostForm(actionUrl, curPage, out strResult);
                // 此网站不会返回一个咱存在的页面，只会返回一个重新跳转的页面
                if (!string.IsNullOrEmpty(strResult))
                {
                    string url = null;
                    // Success is read from the redirect page text; the target between "url=" and
                    // "'>" is then requested, so a reply containing "url=index.php'>" leads to
                    // requesting "index.php".
                    if (strResult.Contains("action=login"))
                    {   // 登录成功
                        CrawlHelper.TrySubString(strResult, "url=", "'>", out url);
                        PostHelper.DownloadString(url);
                        LoginCallback(true, string.Empty);
                    }
                    else
                    {
                        // On failure the redirect is still followed, but the error text is scraped
                        // from the span with class zh_pr5 in the login reply itself, not from the
                        // followed page.
                        string reUrl = string.Empty;
                        CrawlHelper.TrySubString(strResult, "url=", "'>", out reUrl);
                        string newPageContent = PostHelper.DownloadString(reUrl);

                        string er = string.Empty;
                        CrawlHelper.TrySubString(strResult, "<span class=\"zh_pr5\">", "</span>", out er);

                        // When no message can be scraped, the generic form error is reported
                        // instead.
                        if (string.IsNullOrEmpty(er))
                            er = StringResource.FormError;

                        LoginCallback(false, er);
                    }
                }
                else
                {
                    LoginCallback(false, StringResource.NetError);
                }
            }
            else
            {
                LoginCallback(false, StringResource.NetError);
            }
        }

        /// <summary>
        /// Login is judged by whether board 711's posting page contains "发表帖子", the same marker
        /// PostHouseData checks before filling the form.
        /// </summary>
        public override bool CheckLogin()
        {
            // 登录时判断网站信息
            return CheckLogin(string.Format(sellUrl, "711"), "发表帖子");
        }

        /// <summary>
        /// Homes and villas go to board 77 for sale or board 9 for rent. Shops, offices, factories
        /// or warehouses, and land use boards 145, 712, 713 and 714 whatever the deal type, and any
        /// other sub-type falls to 711. The chosen URL stays in CurUrl for FillForm.
        /// </summary>
        protected override void PostHouseData()
        {
            // 提取各站点的表单url和数据
            if (CurrentHouseData.SubTypeName == "普通住宅" || CurrentHouseData.SubTypeName == "别墅")
                CurUrl = CurrentHouseData.DataType == HouseDataType.SaleHouse ?
                    string.Format(sellUrl, "77") : 
                    string.Format(rentUrl, "9");
            else if (CurrentHouseData.SubTypeName == "商铺")
                CurUrl = string.Format(sellUrl, "145");
            else if (CurrentHouseData.SubTypeName == "写字楼")
                CurUrl = string.Format(sellUrl, "712");
            else if (CurrentHouseData.SubTypeName == "厂房" || CurrentHouseData.SubTypeName == "仓库")
                CurUrl = string.Format(sellUrl, "713");
            else if (CurrentHouseData.SubTypeName == "土地")
                CurUrl = string.Format(sellUrl, "714");
            else
                CurUrl = string.Format(sellUrl, "711");

            string sellContent = PostHelper.DownloadString(CurUrl);
            if (!string.IsNullOrEmpty(sellContent))
            {
                // The posting form is present only when the page contains "发表帖子"; otherwise the
                // page is logged and its alert text, if any, is passed to PostNext.
                if (sellContent.Contains("发表帖子"))
                {
                    // 读取表单中的输入信息
                    string formHtml = HousePostWebPage.GetFormHtmlByIndex(sellContent, 2);
                    curPage = HousePostWebPage.Create(formHtml);

                    // The _hexie value is assigned by page script rather than written in the form
                    // markup, so it is scraped from the script text and set on the form
                    // explicitly.
                    string hexie = string.Empty;
                    CrawlHelper.TrySubString(sellContent, "document.FORM._hexie.value='", "'", out hexie);
                    curPage.SetValue("_hexie", hexie);

                    // FillForm submits the form and reports the outcome itself, so nothing follows
                    // it here.
                    FillForm();
                }
                else
                {
                    LogManager.Error(Tag + "PostHouseData:" + sellContent);

                    string hint = null;
                    CrawlHelper.TrySubString(sellContent, "alert(\"", "\"", out hint);
                    PostNext(string.IsNullOrEmpty(hint) ? StringResource.FormError : hint);
                }
            }
            else
            {
                PostNext(StringResource.NetError);
            }
        }

        private void FillForm()
        {
            // Used to prefix the title, so a sale titled "X" becomes "出售：X".
            string housePurpose = CurrentHouseData.DataType == HouseDataType.SaleHouse ? "出售" : "出租";

            // 设置标题
            curPage.SetValue("atc_title", string.Format("{0}：{1}", housePurpose, CurrentHouseData.Title));


            // p_sub_type stays "0" for rentals, while every sale sends "113".
            string p_type = "0";
            string p_sub_type = "0";
            if (CurrentHouseData.DataType == HouseDataType.SaleHouse)
            {   // 出售
                p_sub_type = "113";

                if (CurrentHouseData.SubTypeName == "普通住宅")
                    p_type = "112";
                else if (CurrentHouseData.SubTypeName == "别墅")
                    p_type = "113";
                else if (CurrentHouseData.SubTypeName == "商铺")
                    p_type = "1349";
                else if (CurrentHouseData.SubTypeName == "写字楼")
                    p_type = "1351";
                else if (CurrentHouseData.SubTypeName == "仓库")
                    p_type = "1352";
                else if (CurrentHouseData.SubTypeName == "厂房")
                    p_type = "1353";
                else if (CurrentHouseData.SubTypeName == "土地")
                    p_type = "114";
                else
                    p_type = "其它";
            }
            else
            {   // 出租
                if (CurrentHouseData.SubTypeName == "普通住宅")
                {
                    // Rental homes map on room count: one room with no living room gives "2", one
                    // room otherwise "3", and two to four rooms give "4" to "6". Any other count,
                    // zero included, gives "8".
                    if (CurrentHouseData.HouseType.RoomCount == 1 && CurrentHouseData.HouseType.OfficeCount == 0)
                        p_type = "2";
                    else if (CurrentHouseData.HouseType.RoomCount == 1)
                        p_type = "3";
                    else if (CurrentHouseData.HouseType.RoomCount == 2)
                        p_type = "4";
                    else if (CurrentHouseData.HouseType.RoomCount == 3)
                        p_type = "5";
                    else if (CurrentHouseData.HouseType.RoomCount == 4)
                        p_type = "6";
                    else
                        p_type = "8";
                }
                else if (CurrentHouseData.SubTypeName == "别墅")
                    p_type = "7";
                else if (CurrentHouseData.SubTypeName == "商铺")
                    p_type = "1349";
                else if (CurrentHouseData.SubTypeName == "写字楼")
                    p_type = "1351";
                else if (CurrentHouseData.SubTypeName == "仓库")
                    p_type = "1352";
                else if (CurrentHouseData.SubTypeName == "厂房")
                    p_type = "1353";
                else if (CurrentHouseData.SubTypeName == "土地")
                    p_type = "114";
                else
                    p_type = "其它";
            }
            curPage.SetValue("p_type", p_type);
            curPage.SetValue("p_sub_type", p_sub_type);

            // The body is bracket-tag markup wrapped in [size=5]...[/size], with one labelled
            // field per line separated by CRLF.
            StringBuilder htmlCode = new StringBuilder();
            htmlCode.Append("[size=5]");
            htmlCode.AppendFormat("\r\n小区名称：{0}", CurrentHouseData.AreaName);
            htmlCode.AppendFormat("\r\n所在区域：{0}  {1}", CurrentHouseData.Wymc, CurrentHouseData.CommName);
            htmlCode.AppendFormat("\r\n详细地址：{0}", CurrentHouseData.Address);
            
            // 价格
            if (CurrentHouseData.DataType == HouseDataType.SaleHouse)
            {   // 出售
                htmlCode.AppendFormat("\r\n出售价格：{0}", CurrentHouseData.Price);
            }
            else
            {   // 出租
                htmlCode.AppendFormat("\r\n出租价格：{0}", CurrentHouseData.Price);//月租金
            }

            htmlCode.AppendFormat("\r\n建筑面积：{0}", CurrentHouseData.BuildArea);
            htmlCode.AppendFormat("\r\n建筑年代：{0}", CurrentHouseData.HouseAge);

            // Floor details are added only for homes and villas, while orientation and layout are
            // also added for offices.
            if (CurrentHouseData.SubTypeName == "普通住宅" || CurrentHouseData.SubTypeName == "别墅")
            {
                htmlCode.AppendFormat("\r\n楼    层：当前在{0}层,总{1}层", CurrentHouseData.HouseFloor.ProFloor, CurrentHouseData.HouseFloor.FloorNum);
            }

            if (CurrentHouseData.SubTypeName == "普通住宅" || CurrentHouseData.SubTypeName == "别墅" || CurrentHouseData.SubTypeName == "写字楼")
            {
                htmlCode.AppendFormat("\r\n朝    向：{0}", CurrentHouseData.ShortHouseOri);
                htmlCode.AppendFormat("\r\n房屋户型：{0}", CurrentHouseData.HouseType.ToString());
            }

            htmlCode.AppendFormat("\r\n装修程度：{0}", CurrentHouseData.ShortGanjiFitmentType);
            // The facilities line is added only when its text is non-empty; it is read from
            // RentData for sales as well as rentals.
            if (!string.IsNullOrEmpty(CurrentHouseData.RentData.HouseHaveString))
            {
                htmlCode.AppendFormat("\r\n配套情况：{0}", CurrentHouseData.RentData.HouseHaveString);
            }

            // Phone and email come from the logged-in client user rather than from the listing.
            htmlCode.AppendFormat("\r\n\r\n联系人：{0}", DisplayName);
            htmlCode.AppendFormat("\r\n联系电话：{0}", HouseGlobal.CurrentUser.MobileNO);
            htmlCode.AppendFormat("\r\n邮箱地址：{0}", HouseGlobal.CurrentUser.Email);
            htmlCode.AppendFormat("\r\n\r\n房源描述：");
            htmlCode.AppendFormat("\r\n            {0}", CurrentHouseData.ContentText);

            htmlCode.Append("[/size]");

            curPage.SetValue("atc_content", htmlCode.ToString());

            // 上传图片
            List<HouseImage> images = CurrentHouseData.AllImages;
            // Only the first six images are attached, so a listing with nine images sends images
            // one to six.
            if (images.Count > 6) images = images.GetRange(0, 6);
            // Field names are numbered from 1, so the third image uses attachment_3, atc_desc3,
            // att_special3 and so on.
            int count = 1;
            foreach (var image in images)
            {
                Dictionary<string, string> pars = new Dictionary<string, string>();
                pars.Add("attachment_" + count, Path.GetFileName(image.LocalImage));
                pars.Add("atc_desc" + count, "");
                pars.Add("att_special" + count, "0");
                pars.Add("att_ctype" + count, "money");
                pars.Add("atc_needrvrc" + count, "0");
                // Every attachment is sent with content type image/pjpeg, whatever the file
                // format.
                FileTextField fileField = new FileTextField(pars, image, "attachment_" + count, "image/pjpeg");
                curPage.AddField(fileField);
                count++;
            }

            string actionUrl = curPage.Form.GetAttributeString("action", string.Empty);
            // The action is resolved against the board page URL, which is also passed to
            // UploadImages alongside the form.
            string postUrl = GetContextUrl(CurUrl, actionUrl);
            string postResult = null;
            PostHelper.UploadImages(postUrl, CurUrl, curPage, null, out postResult);

            if (!string.IsNullOrEmpty(postResult))
            {   // 如果返回的是信息提示页面
                // A meta refresh to read.php marks success. The thread link after ";url=" up to
                // "'" is resolved and requested, and the text between "tid=" and "'" becomes the
                // post id, so "tid=2332'" gives "2332".
                if (postResult.Contains("content='0;url=read.php"))
                {   // 发送成功，返回信息：   url='read.php?tid=2332',帖子 '测试' 已经成功发表
                    string url = null;
                    CrawlHelper.TrySubString(postResult, ";url=", "'", out url);
                    string fullUrl = GetContextUrl(CurUrl, url);

                    string pageContent = PostHelper.DownloadString(fullUrl);
                    string pid = string.Empty;
                    CrawlHelper.TrySubString(postResult, "tid=", "'", out pid);
                    ItemPostStop(HousePostStatus.Create(true, fullUrl, pid));
                }
                else
                {   // 发送不成功
                    // The site's alert text is preferred as the failure message, with the generic
                    // form error as fallback, and the whole reply is logged.
                    string hint = null;
                    CrawlHelper.TrySubString(postResult, "alert(\"", "\"", out hint);
                    if (string.IsNullOrEmpty(hint))
                        hint = StringResource.FormError;

                    LogManager.Error(Tag + "FillForm:" + postResult);
                    PostNext(hint);
                }
            }
            else
            {
                // An empty reply from the upload is treated as a network error.
                PostNext(StringResource.NetError);
            }
        }
    }
}
