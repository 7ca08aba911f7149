/*
 * Publishes house sale and rental listings to one property web site by scripting its HTML forms.
 * LoginProc posts the home page's form with the site user's credentials. On success it scrapes the
 * manage page for the sell and rent publishing links and reports the outcome through
 * LoginCallback. PostHouseData picks one of those links by data type and fills the form's table
 * rows by matching each row's label text to fields of CurrentHouseData. It then uploads the form
 * with up to four images and reports either the new listing's detail url and id through
 * ItemPostStop, or an error message through PostNext. The two link fields and curPage are shared
 * state: a successful login replaces the default links, and each post replaces curPage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;

using Openlab.Utils.Html;
using HouseCommon;

namespace HouseClient
{
    /// <summary>
    /// Overrides the login, login-check and posting steps of HousePostBase for this site; pages are
    /// read and written with GB2312 encoding.
    /// </summary>
    public class BeihaiDcPost : HousePostBase 
    {
        /// <summary>
        /// Base address that every relative link is resolved against, and the referer for the login
        /// posts.
        /// </summary>
        private string loginUrl = "http://www.beihaidc.com";
        /// <summary>
        /// Form wrapper for the current request. It holds the login form during LoginProc and is
        /// rebuilt from the listing form in PostHouseData.
        /// </summary>
        private HousePostWebPage curPage = null;
        /// <summary>
        /// Prefix for log entries written by GetErrorMsg.
        /// </summary>
        private string Tag = "BeihaiDcPost.";

        /// <summary>
        /// Default sale-publishing link. LoginProc overwrites it with the scraped link, or with
        /// null when none is found. Its catid value is reused to build the list url.
        /// </summary>
        private string sellUrl = "http://www.beihaidc.com/manage.php?action=add&catid=38";

        /// <summary>
        /// Default rent-publishing link, replaced by LoginProc in the same way as sellUrl.
        /// </summary>
        private string rentUrl = "http://www.beihaidc.com/manage.php?action=add&catid=41";
        public BeihaiDcPost()
            : base(Encoding.GetEncoding("gb2312"))
        {
        }

        protected override void LoginProc()
        {
            // An empty or null home page is treated as a network problem and reported in the outer
            // else.
            string html = PostHelper.DownloadString(loginUrl);
            if (!string.IsNullOrEmpty(html))
            {
                // The form is built from the downloaded home page, so the page's own fields are
                // posted together with the values set below.
                curPage = HousePostWebPage.Create(html);
                curPage.SetValue("username", CurrentSiteUser.UserName);
                curPage.SetValue("uname", CurrentSiteUser.UserName);
                curPage.SetValue("password", CurrentSiteUser.Password);
                // The login reply is compared to exactly "1"; any other body, an error page
                // included, is reported as a wrong user name or password.
                curPage.SetValue("action", "ajax");
                PostHelper.PostForm(GetContextUrl(loginUrl, "/member/login.php"), loginUrl, curPage, null, ref html);
                if (html == "1")
                {
                    // Cookies are reset for the site's parent domain right after a successful
                    // login, before the follow-up requests that depend on that session.
                    ReSetCookie(loginUrl, ".beihaidc.com");
                    // The same form is posted to a second login path. Its reply is overwritten by
                    // the manage-page download that follows, so it is never inspected.
                    PostHelper.PostForm(GetContextUrl(loginUrl, "/adsm/poits.php?ac=login"), loginUrl, curPage, null, ref html);
                    html = PostHelper.DownloadString("http://www.beihaidc.com/manage.php", loginUrl);
                    HtmlDocument doc = HtmlDocument.Create(html);
                    // Both links are cleared so that login succeeds only when the manage page
                    // really offers both publishing links; the defaults do not survive a login.
                    sellUrl = null;
                    rentUrl = null;
                    // Links are matched on their exact text. If a text appears more than once, the
                    // last match wins.
                    foreach (HtmlElement ele in doc.GetElementsByTagName("a"))
                        if (ele.Text == "发布出租信息")
                        {
                            rentUrl = GetContextUrl(loginUrl, ele.GetAttributeString("href", string.Empty));
                        }
                        else if (ele.Text == "发布出售信息")
                        {
                            sellUrl = GetContextUrl(loginUrl, ele.GetAttributeString("href", string.Empty));
                        }
                    if (!string.IsNullOrEmpty(rentUrl) && !string.IsNullOrEmpty(sellUrl))
                    {
                        LoginCallback(true, string.Empty);
                    }
                    else
                    {
                        LoginCallback(false, "发布地址异常，请联系客服");
                    }
                }
                else
                {
                    LoginCallback(false, StringResource.LoginErrorUser);                  
                }
            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }  
        }

        /// <summary>
        /// Logs the whole body, then tries each source of an error message in turn and returns the
        /// first non-empty one. The order is: the first h2 text, then the text between alert(' and
        /// the next quote, then the whole body if it is under 50 characters, then the text between
        /// &lt;p&gt; and &lt;br/&gt;, and finally the generic FormError. Example: a page with no h2
        /// whose body is just "busy" returns "busy".
        /// </summary>
        private string GetErrorMsg(string body, string tag)
        {
            string msg = null;
            LogManager.Error(Tag + tag + body);
            HtmlDocument doc = HtmlDocument.Create(body);
            foreach (HtmlElement ele in doc.GetElementsByTagName("h2"))
            {
                // Only the first h2 is used. Line breaks and ASCII spaces are removed, including
                // those inside the text.
                msg = ele.Text.Trim().Replace("\r\n", "").Replace(" ", "");
                break;
            }
            if (string.IsNullOrEmpty(msg))
            {
                CrawlHelper.TrySubString(body, "alert('", "'", ref msg);
            }
            if (string.IsNullOrEmpty(msg) && body.Length < 50)
            {
                msg = body;
            }
            if (string.IsNullOrEmpty(msg))
            {
                CrawlHelper.TrySubString(body, "<p>", "<br/>", ref msg);
            }
            if (string.IsNullOrEmpty(msg))
            {
                msg = StringResource.FormError;
            }
            return msg;
        }

        public override bool CheckLogin()
        {
            // Checks the sell link against a label the listing form is expected to contain. After
            // a failed login that link may be null.
            return CheckLogin(sellUrl, "小区名称");
        }
        private void GetAreaInfo()
        {            
           
        }

        /// <summary>
        /// Fills and submits one listing for CurrentHouseData and always ends with either
        /// ItemPostStop or PostNext.
        /// </summary>
        protected override void PostHouseData()
        {
            string listUrl = null;
            
            string fmt = "http://www.beihaidc.com/manage.php?action=manage&catid={0}";

            if (CurrentHouseData.DataType == HouseDataType.SellInfo)
            {
                CurUrl = sellUrl;
            }
            else
            {
                CurUrl = rentUrl;
            }
            // The list url reuses the catid of the chosen link. Example: a rent link carrying
            // catid=41 yields the manage list for catid 41, which is read after a successful post.
            listUrl = string.Format(fmt, HouseHelper.Instance.GetUrlParamByName(CurUrl, "catid"));
            string body = PostHelper.DownloadString(CurUrl, CurUrl);
            if (!string.IsNullOrEmpty(body))
            {
                // A page without the community-name label is not treated as the form; its body
                // goes to GetErrorMsg instead.
                if (body.Contains("小区名称"))
                {
                    // Only the form at index 2 of the page is wrapped and posted.
                    string subForm = HousePostWebPage.GetFormHtmlByIndex(body, 2);
                    curPage = HousePostWebPage.Create(subForm);
                    // Each row is labelled by its first th cell, or by the row's whole text when
                    // it has none.
                    foreach (HtmlElement tr in curPage.Form.GetElementsByTagName("tr"))
                    {
                        string fieldName = null;
                        List<HtmlElement> inputs;
                        List<HtmlElement> fields = tr.GetElementsByTagName("th");
                        if (fields.Count > 0)
                        {
                            fieldName = fields[0].Text;
                        }
                        else
                        {
                            fieldName = tr.Text;
                        }
                        // ASCII, no-break and ideographic spaces are removed so that spaced labels
                        // still match the Contains checks below.
                        fieldName = fieldName.Replace(" ","").Replace("\u00A0","").Replace("\u3000","");
                        // This is an else-if chain, so a row is filled by the first branch whose
                        // text its label contains, and rows with unmatched labels keep the form's
                        // defaults.
                        if (fieldName.Contains("小区名称") || fieldName.Contains("城中村名称"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            // The area name is shortened to 15 characters via
                            // CrawlHelper.SubString.
                            curPage.SetFieldValue(inputs[0], CrawlHelper.SubString(CurrentHouseData.AreaName, 15));
                        }
                        else if (fieldName.Contains("地区"))
                        {
                            inputs = tr.GetElementsByTagName("select");
                            // District codes are looked up from Wymc, and the first entry that
                            // ContainsString accepts wins. When none matches, code "1" is used,
                            // and it is set by the field name info[areaid] rather than through the
                            // row's select.
                            Dictionary<string, string> districValues = new Dictionary<string, string>();
                            districValues["海城区"] = "1";
                            districValues["银海区"] = "2";
                            districValues["铁山港"] = "3";
                            districValues["合浦县"] = "4";
                            string distric = "1";
                            foreach (KeyValuePair<string, string> kp in districValues)
                            {
                                if (CrawlHelper.ContainsString(kp.Key, CurrentHouseData.Wymc))
                                {
                                    distric = kp.Value;
                                    break;
                                }
                            }
                            curPage.SetValue("info[areaid]", distric);
                        }
                        else if (fieldName.Contains("房源地址"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.Address);
                        }
                        else if (fieldName.Contains("物业类型"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            // The radio button is chosen by the text that follows it.
                            curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.SubTypeName, 0);
                        }
                        else if (fieldName.Contains("建筑结构"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.SubTypeName, 0);
                        }
                        else if (fieldName.Contains("朝向"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            curPage.SelectRadioByNextText(inputs[0], CurrentHouseData.ShortHouseOri, 0);
                        }
                        else if (fieldName.Contains("建筑面积"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.BuildArea.ToString());
                        }
                        else if(fieldName.Contains("单价/"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            // Example: Price 85.5 and BuildArea 90 give 855000 / 90 = 9500. The
                            // cast to int drops any fraction.
                            float unitPrice = CurrentHouseData.Price * 10000 / CurrentHouseData.BuildArea;
                            curPage.SetFieldValue(inputs[0], ((int)unitPrice).ToString());
                        }
                        else if (fieldName.Contains("出售价格")||fieldName.Contains("月租金"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            // The price is sent exactly as stored, without the scaling used for
                            // the unit price.
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.Price.ToString());
                        }
                        else if (fieldName.Contains("房间"))
                        {
                            inputs = tr.GetElementsByTagName("select");
                            // The option whose text equals the converted count plus the suffix is
                            // selected. The room, hall, balcony, kitchen and toilet rows all
                            // follow this pattern.
                            curPage.SetSelectByText(inputs[0], CrawlHelper.CovertIntToToUpper(CurrentHouseData.HouseType.RoomCount)+"房", 1);
                        }
                        else if (fieldName.Contains("厅"))
                        {
                            inputs = tr.GetElementsByTagName("select");
                            curPage.SetSelectByText(inputs[0], CrawlHelper.CovertIntToToUpper(CurrentHouseData.HouseType.OfficeCount) + "厅", 1);
                        }
                        else if (fieldName.Contains("阳"))
                        {
                            inputs = tr.GetElementsByTagName("select");
                            curPage.SetSelectByText(inputs[0], CrawlHelper.CovertIntToToUpper(CurrentHouseData.HouseType.BalconyCount) + "阳", 1);
                        }
                        else if (fieldName.Contains("厨房"))
                        {
                            inputs = tr.GetElementsByTagName("select");
                            curPage.SetSelectByText(inputs[0], CrawlHelper.CovertIntToToUpper(CurrentHouseData.HouseType.CookroomCount) + "厨", 1);
                        }
                        else if (fieldName.Contains("卫生间"))
                        {
                            inputs = tr.GetElementsByTagName("select");
                            curPage.SetSelectByText(inputs[0], CrawlHelper.CovertIntToToUpper(CurrentHouseData.HouseType.ToiletCount) + "卫", 1);
                        }
                        else if (fieldName.Contains("配套设施"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            // The first checkbox group is filled from the rent data. For shops or
                            // offices, a second group that starts at the fourth input is filled
                            // from that subtype's base services.
                            curPage.SelectedCheckboxByNextText(inputs[0], CurrentHouseData.RentData.HouseHave);
                            if (CurrentHouseData.SubType == HouseDataSubType.Shop)
                            {
                                curPage.SelectedCheckboxByNextText(inputs[3], CurrentHouseData.ShopData.BaseService);
                            }
                            else if (CurrentHouseData.SubType == HouseDataSubType.Office)
                            {
                                curPage.SelectedCheckboxByNextText(inputs[3], CurrentHouseData.OfficeData.BaseService);
                            }
                        }
                        else if (fieldName.Contains("房源简介"))
                        {
                            inputs = tr.GetElementsByTagName("textarea");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.Content);
                        }
                        else if (fieldName.Contains("联系电话"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], MobileNo);
                        }
                        else if (fieldName.Contains("联系人"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], DisplayName);
                        }
                        else if (fieldName.Contains("总楼层"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.HouseFloor.FloorNum.ToString());
                        }
                        else if (fieldName.Contains("所在楼层"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.HouseFloor.ProFloor.ToString());
                        }
                        else if (fieldName.Contains("装修程度"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            string fitType = CurrentHouseData.ShortGanjiFitmentType;
                            // The short fitment label is mapped onto the first character of the
                            // site's radio texts: "简" becomes "一" and "精" becomes "高". Any other
                            // value is used unchanged.
                            switch (fitType)
                            {
                                case "简":
                                    fitType = "一";
                                    break;
                                case "精":
                                    fitType = "高";
                                    break;
    
                            }
                            curPage.SelectRadioByNextText(inputs[0], fitType, 0);
                        }
                        else if (fieldName.Contains("建筑年代"))
                        {
                            inputs = tr.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.HouseAge.ToString());
                        }
                    }
                    List<HouseImage> images = CurrentHouseData.AllImages;
                    // At most four images are sent. Example: six images are cut to the first four.
                    if (images.Count > 4)
                    {
                        images = images.GetRange(0, 4);
                    }
                    // Image fields are numbered from 1 (fy_pic[1] to fy_pic[4]), and each one gets
                    // a matching description field taken from the image title.
                    int index = 1;
                    foreach (HouseImage img in images)
                    {
                        FileTextField file = new FileTextField(null, img, string.Concat("fy_pic[", index.ToString(), "]"), "image/pjpeg");
                        curPage.AddField(file);
                        curPage.SetValue("fy_pic_description[" + index.ToString() + "]", img.Title);
                        index++;
                    }
                    string formUrl = GetContextUrl(CurUrl,curPage.Form.GetAttributeString("action",string.Empty));

                    // The form's action is resolved relative to the publishing page and sent as an
                    // upload; the reply overwrites body.
                    string formAction = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));
                    PostHelper.UploadImages(formAction, CurUrl, curPage, null, ref body);
                   
                    // Success is recognised only by this text in the reply; any other reply is
                    // passed to GetErrorMsg.
                    if (body.Contains("发布成功"))
                    {
                        //查看详情
                        body = PostHelper.DownloadString(listUrl);
                        string detailUrl = null;
                        string houseId = null;
                        // The newest listing is taken to be the first link ending in .html inside
                        // the list page's form at index 2. Its id is cut out by
                        // HouseIdHelper.Substring using the '/' and '.' delimiters.
                        subForm = HousePostWebPage.GetFormHtmlByIndex(body, 2);
                        HtmlDocument subDoc = HtmlDocument.Create(subForm);
                        foreach (HtmlElement ele in subDoc.GetElementsByTagName("a"))
                        {
                            string href = ele.GetAttributeString("href", string.Empty);
                            if(href.EndsWith(".html"))
                            {
                                detailUrl = GetContextUrl(CurUrl, href);
                                houseId = HouseIdHelper.Substring(detailUrl, '/', '.');
                                break;
                            }
                        }

                        // Success is reported even when no such link was found, in which case the
                        // url and id are null.
                        ItemPostStop(HousePostStatus.Create(true, detailUrl, houseId));
                    }
                    else
                    {
                        string msg = GetErrorMsg(body, "PostHouseData 2:");
                        PostNext(msg);
                    }
                }
                else
                {
                    string msg = null;
                    // The page did not contain the listing form, so its body is logged and turned
                    // into the message passed to PostNext.
                    msg = GetErrorMsg(body, "PostHouseData：");
                    PostNext(msg);
                }
            }
            else
            {
                // An empty reply from the publishing page is reported as a network or service
                // problem.
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }
    }
}
