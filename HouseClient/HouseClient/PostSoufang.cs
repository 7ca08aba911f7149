/*
 * Logs a user into the listing site and posts one house at a time through its sale or rent form.
 * LoginProc submits the login form and sets the post URLs. PostHouseData loads the matching form,
 * derives the user's subdomain URLs on first use, and passes control to WriteForm. WriteForm fills
 * fields by each row's label text, looks up the plate, attaches up to five pictures and submits.
 * After a success, CheckPostStatus reads the manage page to find the new listing's link. The
 * parsed form, its HTML and the verify hash are shared fields, so WriteForm must only run after
 * PostHouseData has set them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Openlab.Utils.Html;
using HouseCommon.Model;
using HousePostCommon;

namespace HouseClient
{
	public partial class PostSoufang : HousePostBase
	{
        private string loginUrl = "http://www.sofang.com/login.php";
        private string indexPage = "http://www.sofang.com/index.php";
        /// <summary>
        /// Post URLs are first built in LoginProc on the www host, then rebuilt in PostHouseData
        /// for the host the form page was loaded from. requestUrl and the manage URLs stay null
        /// until then.
        /// </summary>
        private string postSellUrl = null;
        private string postRentUrl = null;
        private string requestUrl = null;
        private string manageSellUrl = null;
        private string manageRentUrl = null;
        /// <summary>
        /// Current parsed page, form wrapper and raw HTML; PostHouseData replaces them for every
        /// house, and WriteForm reads them.
        /// </summary>
        private HtmlDocument curDoc = null;
        private HousePostWebPage curPage = null;
        private string curHtml = null;

        private string Tag = "PostSoufang.";
        /// <summary>
        /// Matches a listing path such as /sale-123.htm, meaning word characters, a dash, digits,
        /// then .htm; CheckPostStatus uses it to spot the new listing.
        /// </summary>
        private Regex _postedUrl = new Regex(@"/\w{1,}-\d{1,}\.htm");
        /// <summary>
        /// Verify hash, read once from the first form page and reused for every later plate lookup
        /// in this instance.
        /// </summary>
        private string verify = null;


        public PostSoufang()
            : base(Encoding.UTF8)
        {
        }

		protected override void LoginProc()
		{
            // The www host is only a starting point; PostHouseData swaps in the host label taken
            // from the loaded form page.
            string areaname = "www";
            postSellUrl = string.Format("http://{0}.sofang.com/index.php?m=house&q=manage&a=addsale", areaname);
            postRentUrl = string.Format("http://{0}.sofang.com/index.php?m=house&q=manage&a=addhire", areaname);

            base.CurUrl = loginUrl;
            string html = base.PostHelper.DownloadString(base.CurUrl);
            this.curDoc = HtmlDocument.Create(html);
            List<HtmlElement> ff = this.curDoc.GetElementsByTagName("form");
            HtmlElement fe = null;
            // The form named login is preferred; when no form has that name, the first form on the
            // page is used.
            foreach (HtmlElement f in ff)
            {
                if (f.GetAttributeString("name", string.Empty) == "login")
                {
                    fe = f;
                    break;
                }
            }
            if (fe == null)
            {
                fe = ff[0];
            }

            curPage = new HousePostWebPage(fe);
            // The login form must offer pwuser and pwpwd fields for the site user's name and
            // password.
            curPage.GetFieldByName("pwuser").FieldValue = base.CurrentSiteUser.UserName;
            curPage.GetFieldByName("pwpwd").FieldValue = base.CurrentSiteUser.Password;

            // A form without an action posts back to the page it came from; a relative action is
            // resolved against CurUrl by GetContextUrl.
            string action = curPage.Form.GetAttributeString("action", string.Empty);
            if (string.IsNullOrEmpty(action))
            {
                action = base.CurUrl;
            }
            else
            {
                action = GetContextUrl(base.CurUrl, action);
            }
            //post
            base.PostHelper.PostForm(action, base.CurUrl, curPage, null, ref html);
            // Success is recognised only by the text 顺利登录 in the reply, after which the index page
            // is loaded before success is reported. Any other non-empty reply is logged and
            // reported as a wrong user name or password. An empty reply goes to DoNext without a
            // login result.
            if (!string.IsNullOrEmpty(html))
            {
                if (html.Contains("顺利登录"))
                {
                    html = base.PostHelper.DownloadString(indexPage, base.CurUrl);
                    LoginCallback(true, string.Empty);
                }
                else
                {
                    LogManager.Error(Tag + "LoginProc:" + html);
                    LoginCallback(false, "用户名或密码错误");
                }
            }
            else
            {
                DoNext();
            }
		}

        /// <summary>
        /// Takes the first anchor whose href ends in htm and matches _postedUrl, resolves it
        /// against CurUrl, and ends the item. The item succeeds with that URL when a link is found
        /// and fails with a null URL otherwise.
        /// </summary>
        private void CheckPostStatus(string body)
        {
            string postedUrl = null;
            if (!string.IsNullOrEmpty(body))
            {
                HtmlDocument hd = HtmlDocument.Create(body);
                foreach (HtmlElement e in hd.GetElementsByTagName("a"))
                {
                    string url = e.GetAttributeString("href", string.Empty);
                    if (!string.IsNullOrEmpty(url) && url.EndsWith("htm") && _postedUrl.IsMatch(url))
                    {
                        postedUrl = GetContextUrl(base.CurUrl, url);
                        break;
                    }
                }
            }

            // The listing id is the digits after the dash, so /sale-123.htm gives 123; with no
            // link the id is null.
            ItemPostStop(HousePostStatus.Create(!string.IsNullOrEmpty(postedUrl), postedUrl,
                postedUrl == null ? null : Regex.Match(postedUrl, @"-(\d+)\.htm").Groups[1].Value));
        }

		/// <summary>
		/// Hands the sale post URL and the label 装修程度 to the base check; postSellUrl is null until
		/// LoginProc has run.
		/// </summary>
		public override bool CheckLogin()
		{
            return base.CheckLogin(postSellUrl, "装修程度");
		}

        public void WriteForm()
        {
            // The verify hash is read from curHtml only once and kept for later houses, so curHtml
            // must already be set by PostHouseData.
            if (verify == null)
            {
                verify = HouseHelper.Instance.GetValueByParamName(curHtml, "verifyhash", string.Empty);
            }
            // Each li of the form is a labelled row. The start of its text picks which house field
            // fills its controls, and only the first matching branch applies.
            List<HtmlElement> trs = curPage.Form.GetElementsByTagName("li");
            string comm = null;
            foreach (HtmlElement tr in trs)
            {
                if (!string.IsNullOrEmpty(tr.Text))
                {
                    string name = tr.Text.Trim();
                    if (name.StartsWith("标题"))
                    {
                        List<HtmlElement> elements = tr.GetElementsByTagName("input");
                        curPage.SetFieldValue(elements[0],
                            CrawlHelper.SubString(CurrentHouseData.Title, 30));
                    }
                    else if (name.StartsWith("户型"))
                    {
                        // Layout selects are told apart by the substrings bedroom, hall, toilet
                        // and terrace in their names; hall takes OfficeCount and terrace takes
                        // BalconyCount.
                        foreach (HtmlElement field1 in tr.GetElementsByTagName("select"))
                        {
                            string htmlName = field1.GetAttributeString("name", string.Empty);
                            if (htmlName.IndexOf("bedroom") > -1)
                            {
                                curPage.SetSelectByValue(field1, CurrentHouseData.HouseType.RoomCount.ToString(), 1);
                            }
                            else if (htmlName.IndexOf("hall") > -1)
                            {
                                curPage.SetSelectByValue(field1, CurrentHouseData.HouseType.OfficeCount.ToString());
                            }
                            else if (htmlName.IndexOf("toilet") > -1)
                            {
                                curPage.SetSelectByValue(field1, CurrentHouseData.HouseType.ToiletCount.ToString());
                            }
                            else if (htmlName.IndexOf("terrace") > -1)
                            {
                                curPage.SetSelectByValue(field1, CurrentHouseData.HouseType.BalconyCount.ToString());
                            }
                        }
                    }
                    else if (name.StartsWith("物业类型"))
                    {
                        List<HtmlElement> selects = tr.GetElementsByTagName("select");
                        curPage.SetSelectByText(selects[0], CurrentHouseData.SubTypeName);
                    }
                    else if (name.StartsWith("小区名"))
                    {
                        List<HtmlElement> elements = tr.GetElementsByTagName("input");
                        curPage.SetFieldValue(elements[0],
                            CurrentHouseData.AreaName);
                    }
                    else if (name.StartsWith("区域"))
                    {
                        // Choosing the district by Wymc also yields its option value, kept in comm
                        // as the id for the plate lookup below. Without a 区域 row, comm stays null
                        // and the lookup sends an empty id.
                        List<HtmlElement> selects = tr.GetElementsByTagName("select");
                        curPage.SetSelectByText(selects[0], CurrentHouseData.Wymc, 1);
                        TextField child = curPage.GetFieldByHtmlElement(selects[0]);
                        comm = child.FieldValue;
                    }
                    else if (name.StartsWith("具体地址"))
                    {
                        List<HtmlElement> elements = tr.GetElementsByTagName("input");
                        curPage.SetFieldValue(elements[0],
                            CurrentHouseData.Address);
                    }
                    else if (name.StartsWith("楼层"))
                    {
                        // The floor row has two inputs: the first gets ProFloor and the second
                        // FloorNum.
                        List<HtmlElement> elements = tr.GetElementsByTagName("input");
                        curPage.SetFieldValue(elements[0],
                            CurrentHouseData.HouseFloor.ProFloor.ToString());
                        curPage.SetFieldValue(elements[1],
                            CurrentHouseData.HouseFloor.FloorNum.ToString());
                    }
                    else if (name.StartsWith("建筑面积") || name.StartsWith("出租面积"))
                    {
                        // Sale and rent forms label the area row differently but fill it the same
                        // way, as are the total-price and rent rows.
                        List<HtmlElement> elements = tr.GetElementsByTagName("input");
                        curPage.SetFieldValue(elements[0],
                            CurrentHouseData.BuildArea.ToString());
                    }
                    else if (name.StartsWith("建筑年代"))
                    {
                        // The 建筑年代 select is filled with HouseAge as a plain field value.
                        List<HtmlElement> elements = tr.GetElementsByTagName("select");
                        curPage.SetFieldValue(elements[0],
                            CurrentHouseData.HouseAge.ToString());
                    }
                    else if (name.StartsWith("出售总价") || name.StartsWith("租金"))
                    {
                        List<HtmlElement> elements = tr.GetElementsByTagName("input");
                        curPage.SetFieldValue(elements[0],
                            CurrentHouseData.Price.ToString());
                    }
                    else if (name.StartsWith("租赁方式"))
                    {
                        // Radio and checkbox rows are set by the text beside each option, starting
                        // from the row's first input.
                        curPage.SelectRadioByNextText(tr.GetElementsByTagName("input")[0],
                            CurrentHouseData.RentData.RentTypeString);
                    }
                    else if (name.StartsWith("装修程度"))
                    {
                        curPage.SelectRadioByNextText(tr.GetElementsByTagName("input")[0],
                            CurrentHouseData.ShortFitmentType, 1);
                    }
                    else if (name.StartsWith("配套设施"))
                    {
                        // Facilities are ticked only when the rent data lists some; otherwise the
                        // checkboxes keep the form's defaults.
                        if (CurrentHouseData.RentData.HouseHave.Count > 0)
                        {
                            curPage.SelectedCheckboxByParentText(tr.GetElementsByTagName("input")[0],
                                CurrentHouseData.RentData.HouseHave);
                        }
                    }
                    else if (name.StartsWith("房源描述"))
                    {
                        List<HtmlElement> elements = tr.GetElementsByTagName("textarea");
                        curPage.SetFieldValue(elements[0],
                                    CurrentHouseData.ContentText);
                    }
                    else if (name.StartsWith("联系人"))
                    {
                        // Contact rows are optional; each is filled only when its row has an
                        // input.
                        List<HtmlElement> elements = tr.GetElementsByTagName("input");
                        if (elements.Count > 0)
                            curPage.SetFieldValue(elements[0], HouseGlobal.CurrentUser.DisplayName);
                    }
                    else if (name.StartsWith("手机号码"))
                    {
                        List<HtmlElement> elements = tr.GetElementsByTagName("input");
                        if (elements.Count > 0)
                            curPage.SetFieldValue(elements[0], MobileNo);
                    }
                    else if (name.StartsWith("固定电话"))
                    {
                        List<HtmlElement> elements = tr.GetElementsByTagName("input");
                        if (elements.Count > 0)
                            curPage.SetFieldValue(elements[0], HouseGlobal.CurrentUser.Telephone);
                    }
                }
            }
            //plate
            curPage.GetFieldByName("info[item]").FieldValue = "on";
            // Plate lookup asks the ajax subplate endpoint for the plates of district id comm,
            // with a random nowtime and the verify hash. requestUrl already ends with a slash, so
            // the path is appended directly.
            string url2 = requestUrl + "index.php?m=house&q=manage&a=ajax&part=subplate&id=" + comm + "&checkplate=&nowtime=" + _ran.Next(1000000) + "&verify=" + verify;
            string html = base.PostHelper.DownloadString(url2, base.CurUrl);
            
            if (!string.IsNullOrEmpty(html))
            {
                HtmlDocument docu2 = HtmlDocument.Create(html);


                List<HtmlElement> elements2 = docu2.GetElementsByTagName("li");
                string comValue = null;
                // The first input value in the first li becomes the fallback plate. A li whose
                // text contains CommName overrides it and ends the scan. With rows A and B, where
                // B holds CommName, the plate is B's value; with no match it stays A's.
                foreach (HtmlElement element in elements2)
                {
                    if (string.IsNullOrEmpty(comValue))
                    {
                        HtmlNode node = element.FirstChild;
                        while (node != null)
                        {
                            if (node.HTML.StartsWith("<input"))
                            {
                                comValue = (node as HtmlElement).GetAttributeString("value",string.Empty);
                                break;
                            }
                            node = node.Next;

                        }
                    }
                    if (element.Text.Contains(CurrentHouseData.CommName))
                    {
                        HtmlNode node = element.FirstChild;
                        while (node != null)
                        {
                            if (node.HTML.StartsWith("<input"))
                            {
                                comValue = (node as HtmlElement).GetAttributeString("value", string.Empty);
                                break;
                            }
                            node = node.Next;
                        }
                        break;
                    }
                }
                // info[plate] is added only when some value was found, so a failed lookup submits
                // the form without it.
                if (!string.IsNullOrEmpty(comValue))
                {
                    TextField field21 = new TextField("info[plate]", comValue);
                    curPage.AddField(field21);
                }
            }
            
            //img
            List<HouseImage> images = CurrentHouseData.AllImages;
            //限定图片数量，否则执行超时。
            if (images.Count > 5)
            {
                // GetRange copies the first five into a new list, so AllImages itself is not
                // shortened.
                images = images.GetRange(0, 5);
            }
            // Picture fields are numbered from 2, because index is raised before use: the first
            // non-map image gets atc_desc_2 and attachment_2. Both loops skip LandMap images the
            // same way, so each description and its file share a number.
            int index = 1;
            foreach (HouseImage img in images)
            {
                if (img.ImageType != HouseImageEnum.LandMap)
                {
                    index++;
                    // House-type pictures are described by their layout name, all others by their
                    // title.
                    string desc = img.ImageType == HouseImageEnum.HouseType ? img.HouseTypeName : img.Title;
                    TextField field11 = new TextField("atc_desc_" + index, desc);
                    curPage.AddField(field11);
                }
            }
            index = 1;
            foreach (HouseImage img in images)
            {
                if (img.ImageType != HouseImageEnum.LandMap)
                {
                    index++;
                    // Each picture is added to curPage as a binary file field attachment_N, and
                    // the upload below submits curPage with them.
                    FileTextField field11 = new FileTextField(null, img, "attachment_" + index, "application/octet-stream");
                    curPage.AddField(field11);
                }
            }


            //submit
            string action = curPage.Form.GetAttributeString("action", string.Empty);
            // Action is resolved the same way as at login: empty posts back to CurUrl, and a
            // relative action is resolved against it.
            if (string.IsNullOrEmpty(action))
            {
                action = base.CurUrl;
            }
            else
            {
                action = GetContextUrl(base.CurUrl, action);
            }
            string html2 = null;
            base.PostHelper.UploadImages(action, base.CurUrl, curPage, null, ref html2);
            // A reply containing 成功 means saved, and the manage list for the house's type, with a
            // random etime, is loaded so CheckPostStatus can find the new link. Any other reply is
            // logged and its first span of class f14 is passed to PostNext, null when there is
            // none. An empty reply goes to DoNext.
            if (!string.IsNullOrEmpty(html2))
            {
                if (html2.Contains("成功"))
                {
                    url2 = (CurrentHouseData.DataType == HouseDataType.Sell) ? manageSellUrl : manageRentUrl;
                    url2 += "&etime=" + _ran.Next();
                    html2 = base.PostHelper.DownloadString(url2, base.CurUrl);
                    CheckPostStatus(html2);
                }
                else
                {
                    HtmlDocument docu2 = HtmlDocument.Create(html2);
                    List<HtmlElement> spans = docu2.GetElementsByTagName("span");
                    string text2 = null;
                    foreach (HtmlElement el in spans)
                    {
                        if (el.GetAttributeString("class", string.Empty) == "f14")
                        {
                            text2 = el.Text;
                            break;
                        }
                    }
                    LogManager.Error(Tag + "WriteForm:" + html2);
                    PostNext(text2);
                }
            }
            else
            {
                DoNext();
            }
        }

		protected override void PostHouseData()
		{
            // Sale houses use the sale form, every other type the rent form.
            if (CurrentHouseData.DataType == HouseDataType.Sell)
            {
                base.CurUrl = postSellUrl;
            }
            else
            {
                base.CurUrl = postRentUrl;
            }
            string html = base.PostHelper.DownloadString(base.CurUrl);
            if (!string.IsNullOrEmpty(html))
            {
                // The page counts as the post form only when it contains 基本资料; anything else is
                // handled as an error page.
                if (html.Contains("基本资料"))
                {
                    // CurUrl takes the helper's Url after the download, so later relative actions
                    // and referers use that page.
                    base.CurUrl = base.PostHelper.Url;
                    string area = null;
                    // Only for the first house, the host label between :// and the first dot of
                    // that URL rebuilds the post, request and manage URLs; later houses reuse
                    // them.
                    if (string.IsNullOrEmpty(requestUrl))
                    {
                        CrawlHelper.TrySubString1(base.CurUrl, "://", ".", ref area);
                        postSellUrl = string.Format("http://{0}.sofang.com/index.php?m=house&q=manage&a=addsale", area);
                        postRentUrl = string.Format("http://{0}.sofang.com/index.php?m=house&q=manage&a=addhire", area);
                        requestUrl = string.Format("http://{0}.sofang.com/", area);
                        manageSellUrl = string.Format("http://{0}.sofang.com/index.php?m=house&q=manage&a=sale", area);
                        manageRentUrl = string.Format("http://{0}.sofang.com/index.php?m=house&q=manage&a=hire", area);
                    }
                    curDoc = HtmlDocument.Create(html);
                    // The first form on the page is taken as the post form, and its wrapper,
                    // document and raw HTML are stored for WriteForm.
                    curPage = new HousePostWebPage(curDoc.GetElementsByTagName("form")[0]);
                    curHtml = html;
                    WriteForm();
                }
                else
                {
                    LogManager.Error(Tag + "PostHouseData:" + html);
                    // The text of the first span with CSS class f14 is passed to PostNext as the
                    // reason, or null when there is none.
                    string tip = null;
                    HtmlDocument docu2 = HtmlDocument.Create(html);
                    foreach (HtmlElement span2 in docu2.GetElementsByTagName("span"))
                    {
                        if (span2.CssClass == "f14")
                        {
                            tip = span2.Text.Trim();
                            break;
                        }
                    }
                    PostNext(tip);
                }
            }
            else
            {
                DoNext();
            }
		}

        
	}
}
