using HouseCommon;
using Openlab.Common;
using Openlab.Utils.Html;
using System;
using System.Collections.Generic;
using System.Web;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;

namespace HouseClient
{
    /// <summary>
    /// Posts one listing per PostHouseData call. It picks the category page, fills the form,
    /// uploads photos into the form and submits. curPage, CurUrl and commonId carry state between
    /// these steps.
    /// </summary>
    public class TibooPost: HousePostBase
    {
        private string loginUrl = "http://www.tiboo.cn/login.php";
        private string Tag = "TibooPost.";
        /// <summary>
        /// Holds the login form during LoginProc, then the listing form during posting.
        /// </summary>
        HousePostWebPage curPage = null;
        /// <summary>
        /// Category chooser page. CheckLogin also uses it, treating the session as signed in when
        /// this page shows the category text.
        /// </summary>
        string selectType = "http://www.tiboo.cn/tiboo/submit.php?t_id=3";
        string curBody = null;
        /// <summary>
        /// Set by GetAreaInfo and read straight after it in FillForm. It is null when no estate row
        /// matched.
        /// </summary>
        string commonId = null;

        public  TibooPost()
            : base(Encoding.GetEncoding("utf-8"))
        {
        }

        protected override void LoginProc()
        {
            string html = PostHelper.DownloadString(loginUrl);
            if (string.IsNullOrEmpty(html))
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
                return;
            }

            // The login page is loaded first so that its hidden form fields are posted back along
            // with the user name and password.
            curPage = HousePostWebPage.Create(html);
            curPage.SetValue("pwuser", CurrentSiteUser.UserName);
            curPage.SetValue("pwpwd", CurrentSiteUser.Password);

            PostHelper.PostForm(loginUrl, curPage, out html);
            if (string.IsNullOrEmpty(html))
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
                return;
            }

            // Success is detected either by the marker text in the reply or by the final URL being
            // the site root after redirects.
            if (html.Contains("sucess") || PostHelper.Url == "http://www.tiboo.cn/")
            {
                // The root page is fetched once before success is reported. Its content is not
                // used.
                PostHelper.DownloadString("http://www.tiboo.cn");
                LoginCallback(true, string.Empty);
                return;
            }

            string em=null;
            // The site's error text sits between "CDATA[" and the next "]". When it is not found,
            // the generic form error is reported.
            if (!CrawlHelper.TrySubString(html, "CDATA[", "]", out em))
            {
                em = StringResource.FormError;
            }
            LogManager.Error(Tag +"LoginProc:" + html);           
            LoginCallback(false, em);
            return;
        }

        public override bool CheckLogin()
        {
            return base.CheckLogin(selectType, "写字楼租售");
        }

        protected override void PostHouseData()
        {
            string html = PostHelper.DownloadString(selectType);
            CurUrl = selectType;
            if (string.IsNullOrEmpty(html))
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
                return;
            }

            // A chooser page without the category text is logged. The item is then skipped through
            // DoNext, without a PostNext message.
            if (!html.Contains("写字楼租售"))
            {
                LogManager.Error(Tag + "PostHouseData:" + html);
                DoNext();
                return;
            }

            HtmlDocument doc = HtmlDocument.Create(html);
            List<HtmlElement> eles = null;
            foreach (HtmlElement he in doc.GetElementsByTagName("ul"))
            {
                if (CrawlHelper.ContainsString(he.CssClass, "fabu_bigclass"))
                {
                    eles = he.GetElementsByTagName("a");
                    break;
                }
            }

            if (eles == null)
            {
                LogManager.Error(Tag + "PostHouseData 2:" + html);
                DoNext();
                return;
            }

            // Sub-types before 商铺 (普通住宅, 别墅) use the plain sale or rent link, chosen by DataType.
            // Other subtypes look for a link matching SubTypeName.
            string tt = null;
            if (CurrentHouseData.SubType < HouseDataSubType.Shop)
            {
                tt = CurrentHouseData.DataType == HouseDataType.Sale ? "二手房" : "租房";
            }
            else
            {
                tt = CurrentHouseData.SubTypeName;
            }
            string pageUrl = null;
            // The first matching link wins, so the order of links on the page decides between
            // overlapping labels.
            foreach (var item in eles)
            {
                if (CrawlHelper.ContainsString(tt, item.Text))
                {
                    pageUrl = GetContextUrl(CurUrl, item.GetAttributeString("href", string.Empty));
                    break;
                }
            }

            if (string.IsNullOrEmpty(pageUrl))
            {
                LogManager.Error(Tag + "PostHouseData 3:" + html);
                DoNext();
                return;
            }

            html = PostHelper.DownloadString(pageUrl);
            CurUrl = pageUrl;
            if (string.IsNullOrEmpty(html))
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
                return;
            }
            curPage = HousePostWebPage.Create(html);
            curBody = html;

            // FillForm and UploadImages both write into curPage, so both must finish before Submit
            // posts it.
            FillForm();
            UploadImages();
            Submit();
        }

        /// <summary>
        /// Rows are matched by the label text they contain, and the first matching check wins. The
        /// shop-type row is tested before the generic type row because the shorter label is
        /// contained in it.
        /// </summary>
        void FillForm()
        {
            foreach (HtmlElement ele in curPage.Form.GetElementsByTagName("tr"))
            {
                string text = ele.Text;

                if (text.Contains("类别："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SelectRadioByNextText(inputArray[0], CurrentHouseData.SubTypeName, -1);
                    continue;
                }

                if (text.Contains("店面类型："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("select");
                    curPage.SetSelectByText(inputArray[0], CurrentHouseData.ShopData.Type, 1);
                    curPage.SetSelectByText(inputArray[1], CurrentHouseData.ShopData.ShopType, 1);
                    continue;
                }

                if (text.Contains("类型：")  || text.Contains("供求："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SelectRadioByNextText(inputArray[0], CurrentHouseData.DataType == HouseDataType.Sale ? "出售" : "出租", 0);
                    continue;
                }

                if (text.Contains("小区楼盘：") || text.Contains("名称："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], CurrentHouseData.AreaName);
                    continue;
                }

                if (text.Contains("标题："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], CrawlHelper.SubString(CurrentHouseData.Title, 20));
                    continue;
                }

                if (text.Contains("区域："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("select");
                    // The selected district's value drives the estate lookup that fills the second
                    // select.
                    curPage.SetSelectByText(inputArray[0], CurrentHouseData.Wymc, 1);
                    // Only some forms have the second estate select. Without it, no lookup is
                    // made.
                    if (inputArray.Count > 1)
                    {
                        TextField field = curPage.GetFieldByHtmlElement(inputArray[0]);
                        GetAreaInfo(field.FieldValue);
                        if (!string.IsNullOrEmpty(commonId))
                        {
                            curPage.SetFieldValue(inputArray[1], commonId);
                        }
                    }
                    continue;
                }

                if (text.Contains("地址："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], CrawlHelper.SubString(CurrentHouseData.Address, 18));
                    continue;
                }

                if (text.Contains("户型："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("select");
                    HouseType type = CurrentHouseData.HouseType;
                    // Counts are matched on option values, so 3 rooms selects the option whose
                    // value is "3".
                    curPage.SetSelectByValue(inputArray[0], type.RoomCount.ToString(), -1);
                    curPage.SetSelectByValue(inputArray[1], type.OfficeCount.ToString(), -1);
                    curPage.SetSelectByValue(inputArray[2], type.CookroomCount.ToString(), -1);
                    curPage.SetSelectByValue(inputArray[3], type.ToiletCount.ToString(), -1);
                    curPage.SetSelectByValue(inputArray[4], type.BalconyCount.ToString(), -1);

                    continue;
                }

                if (text.Contains("房屋产权："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SelectRadioByNextText(inputArray[0], CurrentHouseData.Privilege, 0);
                    continue;
                }

                if (text.Contains("物业类型："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SelectRadioByNextText(inputArray[0], CurrentHouseData.SubTypeName, -1);
                    continue;
                }
                
                if (text.Contains("装修程度："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SelectRadioByNextText(inputArray[0], CurrentHouseData.ShortGanjiFitmentType, 0);
                    continue;
                }

                if (text.Contains("出租方式："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SelectRadioByNextText(inputArray[0], CurrentHouseData.RentData.RentTypeString, 0);
                    continue;
                }

                if (text.Contains("面积："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], CurrentHouseData.BuildArea.ToString());
                    continue;
                }

                if (text.Contains("租金：") || text.Contains("售价：") || text.Contains("转让费：") || text.Contains("价格："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], CurrentHouseData.Price.ToString());
                    inputArray = ele.GetElementsByTagName("select");

                    // Only forms with both selects get payment and term. The term is always set to
                    // half a year.
                    if (inputArray.Count > 1)
                    {
                        curPage.SetSelectByText(inputArray[0], CurrentHouseData.RentData.Payment.To58String(),1);
                        curPage.SetSelectByText(inputArray[1], "半年", 1);
                    }
                    continue;
                }

                if (text.Contains("房屋朝向："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SelectRadioByNextText(inputArray[0], CurrentHouseData.ShortHouseOri, 1);
                    continue;
                }

                if (text.Contains("是否中介："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    // The poster is always marked as an agent.
                    curPage.SelectRadioByNextText(inputArray[0], "中介", 1);
                    continue;
                }

                if (text.Contains("中介名称："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], HouseGlobal.CurrentUser.DisplayName);
                    continue;
                }

                // Rows holding the current-floor or total-floor labels also contain this shorter
                // floor label, so they are excluded here and handled below.
                if ((text.Contains("楼层：") && !text.Contains("所在楼层：")) && !text.Contains("总楼层："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], CurrentHouseData.HouseFloor.ProFloor.ToString());
                    if (inputArray.Count > 1)
                    {
                        curPage.SetFieldValue(inputArray[1], CurrentHouseData.HouseFloor.FloorNum.ToString());
                    }
                    continue;
                }

                if (text.Contains("楼层总数：") || text.Contains("总楼层："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], CurrentHouseData.HouseFloor.FloorNum.ToString());
                    continue;
                }

                if (text.Contains("所在楼层："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], CurrentHouseData.HouseFloor.ProFloor.ToString());
                    continue;
                }

                if (text.Contains("更多介绍："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("textarea");
                    curPage.SetFieldValue(inputArray[0], CurrentHouseData.ContentText);
                    continue;
                }

                if (text.Contains("联系人："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], HouseGlobal.CurrentUser.DisplayName);
                    continue;
                }

                if (text.Contains("手机："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], MobileNo);
                    continue;
                }

                if (text.Contains("QQ："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], HouseGlobal.CurrentUser.OICQ);
                    continue;
                }

                if (text.Contains("房屋状况："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("select");
                    curPage.SetSelectByText(inputArray[0], CurrentHouseData.SubTypeName, 0);
                    curPage.SetSelectByText(inputArray[1], CurrentHouseData.ShortGanjiFitmentType, 1);

                    inputArray = ele.GetElementsByTagName("input");
                    curPage.SetFieldValue(inputArray[0], CurrentHouseData.BuildArea.ToString());
                    continue;
                }

                if (text.Contains("配套设施："))
                {
                    List<HtmlElement> inputArray = ele.GetElementsByTagName("input");
                    // Every checkbox list is applied from the row's third input. The rent
                    // amenities go first, then the list for the current subtype.
                    curPage.SelectedCheckboxByNextText(inputArray[2], CurrentHouseData.RentData.HouseHave, false);

                    if (CurrentHouseData.SubType == HouseDataSubType.Office)
                    {
                        curPage.SelectedCheckboxByNextText(inputArray[2], CurrentHouseData.OfficeData.BaseService, false);
                    }
                    else if (CurrentHouseData.SubType == HouseDataSubType.Shop)
                    {
                        curPage.SelectedCheckboxByNextText(inputArray[2], CurrentHouseData.ShopData.BaseService, false);
                    }
                    else if (CurrentHouseData.SubType == HouseDataSubType.Building)
                    {
                        curPage.SelectedCheckboxByNextText(inputArray[2], CurrentHouseData.VillaData.HaveList, false);
                    }
                    continue;
                }
            }

            // When this field is on the form, it is always ticked.
            TextField showField = curPage.GetFieldByName("m_showstate");
            if (showField != null)
            {
                showField.Checked = true;
            }
        }

        /// <summary>
        /// The form action is resolved against the current page. If it lacks t_id, the value from
        /// the current URL is appended, or 0 when that value is missing or not a number.
        /// </summary>
        void Submit()
        {
            string submitUrl = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));
            if (!submitUrl.Contains("t_id"))
            {
                string t_id = HouseHelper.Instance.GetUrlParamByName(CurUrl, "t_id");
                int t_id_int=0;
                int.TryParse(t_id, out t_id_int);
                submitUrl += "&t_id=" + t_id_int;
            }
            
            string html = null;
            PostHelper.PostForm(submitUrl, CurUrl, curPage, null, out html);
            if (string.IsNullOrEmpty(html))
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
                return;
            }

            // Any reply without the success text is a failure. The message comes from alert(...)
            // text, then from a div with that exact class, then falls back to the generic form
            // error.
            if (!html.Contains("成功"))
            {
                LogManager.Error(Tag + "Submit:" + html);
                string msg = string.Empty;
                if (!CrawlHelper.TrySubString(html, "alert(", ")", out msg))
                {
                    HtmlDocument alertDoc = HtmlDocument.Create(html);
                    foreach (var div in alertDoc.GetElementsByTagName("div"))
                    {
                        // The loop does not stop at a match, so the last matching div wins.
                        if (div.CssClass == "tishi mt6")
                        {
                            msg = div.Text;
                        }
                    }
                }
                if (string.IsNullOrEmpty(msg))
                {
                    msg = StringResource.FormError;
                }

                PostNext(msg);
                return;
            }

            HtmlDocument doc = HtmlDocument.Create(html);
            string detailUrl = null;
            string localId = string.Empty;
            foreach (var a in doc.GetElementsByTagName("a"))
            {
                if (CrawlHelper.ContainsString(a.Text, "查看本条信息"))
                {
                    detailUrl = a.GetAttributeString("href", string.Empty);
                    // localId is the first run of digits in the raw link, taken before the link is
                    // made absolute. For example, "view.php?id=12345" gives "12345".
                    Regex re = new Regex(@"(\d+)");
                    Match m = re.Match(detailUrl);
                    detailUrl = GetContextUrl(CurUrl, detailUrl);
                    localId = m.Groups[0].Value;
                    break;
                }
            }
            
            // If no view link is found, success is still reported, with a null link and an empty
            // id.
            ItemPostStop(HousePostStatus.Create(true, detailUrl,localId));
        }

        /// <summary>
        /// Only the first six images are uploaded. The upload page comes from the form's iframe, or
        /// from a default path when the form has none.
        /// </summary>
        void UploadImages()
        {
            List<HouseImage> imageList = this.CurrentHouseData.AllImages;
            if (imageList.Count > 6)
            {
                imageList = imageList.GetRange(0, 6);
            }

            if (imageList.Count > 0)
            {
                string imageFormUrl = "/tiboo/css/submit_upload1.php";

                List<HtmlElement> iframeArray = curPage.Form.GetElementsByTagName("IFRAME");
                if (iframeArray.Count > 0)
                {
                    imageFormUrl = iframeArray[0].GetAttributeString("src", string.Empty);
                }

                string imageUploadHtml = PostHelper.DownloadString(GetContextUrl(CurUrl, imageFormUrl));
                // The tt value from the upload page is sent back with every completion request.
                string timeStr = HouseHelper.Instance.GetValueByParamName(imageUploadHtml, "tt", string.Empty);
                
                // Without the upload target in the page, nothing is uploaded. The page is logged
                // and the form is submitted without photos.
                if (CrawlHelper.TrySubString(imageUploadHtml, "value=\"url=", "\"", out imageFormUrl))
                {
                    imageFormUrl = HttpUtility.UrlDecode(imageFormUrl);
                    int ipos = 1;
                    TextField photoField = curPage.GetFieldByName("photo");
                    List<string> imgFileList = new List<string>(imageList.Count);
                    foreach (HouseImage himg in imageList)
                    {
                        // aid starts at 1 and only moves on after a non-empty completion reply. If
                        // image 2's reply is empty, image 3 is also sent with aid=2.
                        string newUrl = imageFormUrl + "&photoid=0&aid=" + ipos;
                        Dictionary<string, string> inputList = new Dictionary<string, string>();
                        inputList["Filename"] = Path.GetFileName(himg.LocalImage);
                        inputList["step"] = "2";
                        inputList["desc"] = himg.Title;
                        inputList["Upload"] = "Submit Query";
                        // The upload reply itself is not inspected. The result is read from the
                        // completion call that follows.
                        string html = UploadImage(himg, inputList, null, newUrl, CurUrl, "Filedata", "application/octet-stream");
                        html = PostHelper.DownloadString(GetContextUrl(CurUrl, "/tiboo/userdo.php?f=ajax_swfupload_over&time=" + timeStr));
                       
                        if (string.IsNullOrEmpty(html))
                        {
                            continue;
                        }

                        string imgFiles = null;
                        // The completion reply lists stored file names between "CDATA[" and
                        // "success", separated by commas. It can repeat names from earlier images,
                        // so names already added are skipped.
                        if (CrawlHelper.TrySubString(html, "CDATA[", "success", out imgFiles))
                        {
                            foreach(string fileUrl in imgFiles.Split(','))
                            {
                                if (string.IsNullOrEmpty(fileUrl.Trim()))
                                {
                                    continue;
                                }
                                if (imgFileList.Contains(fileUrl.Trim()))
                                {
                                    continue;
                                }
                                imgFileList.Add(fileUrl.Trim());
                                // The photo field collects every stored name, each followed by
                                // ",,". For two files a and b it ends up as "a,,b,,".
                                photoField.FieldValue += fileUrl.Trim() + ",,";
                            }
                        }
                        ipos++;
                    }
                }
                else
                {
                    LogManager.Error(Tag + "UploadImages :" + imageUploadHtml);
                }

            }
        }

        /// <summary>
        /// Finds the estate id for the chosen district. An exact match on CommName is tried first,
        /// then the first row whose text contains it.
        /// </summary>
        void GetAreaInfo(string wymcId)
        {
            // Cleared first so that a failed lookup leaves null instead of the id from an earlier
            // row or item.
            commonId = null;
            string areaBaseInfoUrl = GetContextUrl(CurUrl, "/tiboo/out.php?value=" + wymcId);
            string html = PostHelper.DownloadString(areaBaseInfoUrl);
            if (string.IsNullOrEmpty(html))
            {
                return;
            }

            HtmlDocument doc = HtmlDocument.Create(html);
            foreach (var ele in doc.GetElementsByTagName("row"))
            {
                if (ele.Text == CurrentHouseData.CommName)
                {
                    commonId = ele.GetAttributeString("value", string.Empty);
                    break;
                }
            }

            if (string.IsNullOrEmpty(commonId))
            {
                foreach (var ele in doc.GetElementsByTagName("row"))
                {
                    if (CrawlHelper.ContainsString(ele.Text, CurrentHouseData.CommName))
                    {
                        commonId = ele.GetAttributeString("value", string.Empty);
                        break;
                    }
                }
            }
        }
    }
}
