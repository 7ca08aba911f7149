/*
 * Automates a user's session on a property-listing website: it logs in, submits sale or rent
 * listings with their pictures, and deletes listings. LoginProc fills the login form and either
 * logs in at once or asks the user for a captcha, whose answer comes back through
 * InputImageCodeCallback into Login. PostHouseData loads the sale or rent form into curPage.
 * WriteForm then finds or creates the building, WriteFormEx fills the fields, and UploadImage
 * sends the pictures through UploadFile before posting the form, with RightGo reading the result.
 * curPage, CurUrl and the scraped city, customer and ip tokens are shared state that each step
 * reads from the one before.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Openlab.Common;
using Openlab.Utils.Html;
using HouseCommon.Model;
using HousePost.Model;
using System.Drawing;

namespace HouseClient
{
    /// <summary>
    /// Site-specific poster built on HousePostBase; the base class drives the login, post and
    /// delete stages through the overridden methods below.
    /// </summary>
    public class PostPelmevex : HousePostBase
    {
        private string loginUrl = "http://user.fangtoo.com/";
        private string loginOkRz = "http://user.fangtoo.com/user/Info/brokerRz.htm";
        /// <summary>
        /// Used as the referer when the sale or rent form is downloaded.
        /// </summary>
        private string loginOk = "http://user.fangtoo.com/user/";

        /// <summary>
        /// The sale and rent form URLs are chosen by the listing's DataType in PostHouseData;
        /// sellUrl is also the page CheckLogin probes.
        /// </summary>
        private string sellUrl = "http://user.fangtoo.com/user/trade_1/edit?frame=1";
        /// <summary>
        /// Listing index page that DeleteHouseData scrapes for the city domain and the hidden
        /// TargetCustId value.
        /// </summary>
        private string _tradehouseUrl => "http://user.fangtoo.com/user/tradehouse/index.htm";
        private string rentUrl = "http://user.fangtoo.com/user/lease_1/edit?frame=1";
        
        /// <summary>
        /// Evaluated on every read: residential sale or rent listings get their delete endpoint
        /// with the city domain in slot {0}, and any other subtype throws as soon as the property
        /// is read.
        /// </summary>
        private string _deleteUrl => CurData.SubType == HouseDataSubType.住宅 
            ? (CurData.DataType == HouseDataType.出售 
                ? "http://user.fangtoo.com/user/tradehouse/Del.htm?cityDomain={0}" 
                : "http://user.fangtoo.com/user/leasehouse/Del.htm?cityDomain={0}")
            : throw new Exception($"Pelmevex.delete no support subtype :'{CurData.SubType}'");
        /// <summary>
        /// Slot {0} takes the scraped city domain as a subdomain and slot {1} takes the id from the
        /// reply's "msg" field, in RightGo.
        /// </summary>
        private string _sellPostedUrl = "http://{0}.fangtoo.com/es/{1}/";
        private string _rentPostedUrl = "http://{0}.fangtoo.com/cz/{1}/";

        /// <summary>
        /// Holds the login page during login and the listing form during posting; WriteFormEx and
        /// UploadFile write into it before UploadImage posts it.
        /// </summary>
        private HousePostWebPage curPage = null;

        /// <summary>
        /// Set only when the login page has a captcha row; while it is empty LoginProc logs in
        /// straight away and Login skips filling a captcha field.
        /// </summary>
        private string imageCodeName = null;
        private string imageUrl = null;
        private string curHtml = null;
        private string Tag = "PostPelmevex.";

        /// <summary>
        /// Reset for each listing and then set to the first building suggestion that WriteForm
        /// finds.
        /// </summary>
        private Hashtable curArea = null;
        private string strAreaId = null;
        private string strAreaName = null;
        private string strAddress = null;
        /// <summary>
        /// Counts uploads whose reply parsed; it goes out as "totalpic", and the first success also
        /// fills "Pics".
        /// </summary>
        private int imageCount = 0;

        /// <summary>
        /// These three tokens are scraped from the form page only while empty, so after the first
        /// listing they are reused for later ones.
        /// </summary>
        private string cityName = null;
        private string custId = null;
        private string ip = null;
        /// <summary>
        /// Incremented in UploadFile when an image's category is chosen, before the upload runs, so
        /// a failed upload still counts.
        /// </summary>
        private int typeImageCount = 0;
        private int innerRoomCount = 0;


        /// <summary>
        /// Passes UTF-8 to the base class as the encoding for this site.
        /// </summary>
        public PostPelmevex()
            : base(Encoding.UTF8)
        {
        }

        #region 登录
        /// <summary>
        /// Downloads the login page and fills fields by matching the text of each list item,
        /// because inputs are found by their visible labels rather than by name.
        /// </summary>
        protected override void LoginProc()
        {
            this.CurUrl = this.loginUrl;
            string body = PostHelper.DownloadString(this.CurUrl);
            if (!string.IsNullOrEmpty(body))
            {
                curPage = HousePostWebPage.Create(body);
                foreach (var ele in curPage.Form.GetElementsByTagName("li"))
                {
                    string text = ele.Text;
                    if (string.IsNullOrEmpty(text))
                    {
                        continue;
                    }
                    // Ordinary and non-breaking spaces are removed so that labels padded with
                    // spaces still match the colon-terminated texts below.
                    text = text.Replace(" ", "").Replace("\u00A0", "");
                    // An item whose text holds both the user-name and password labels wraps
                    // several fields; skipping it stops eles[0] from sending a value into the
                    // wrong input.
                    if (text.Contains("用户名") && text.Contains("密码"))
                    {
                        continue;
                    }
                    // The user-name check comes before the password check, and in each case the
                    // first input inside the item receives the value.
                    if (text.Contains("户名："))
                    {
                        var eles = ele.GetElementsByTagName("input");
                        curPage.SetFieldValue(eles[0], CurrentSiteUser.UserName);
                    }
                    else if (text.Contains("密码："))
                    {
                        var eles = ele.GetElementsByTagName("input");
                        curPage.SetFieldValue(eles[0], CurrentSiteUser.Password);
                    }
                    else if (text.Contains("验证码："))
                    {
                        var eles = ele.GetElementsByTagName("input");
                        imageCodeName = eles[0].GetAttributeString("name", string.Empty);
                        eles = ele.GetElementsByTagName("img");
                        imageUrl = GetContextUrl(CurUrl, eles[0].GetAttributeString("src", string.Empty));
                        // Asks the user to type the captcha; the login then continues only when
                        // InputImageCodeCallback calls Login with the answer.
                        UserInputImageCode(new InputImageCodeArgs(this, ReGetImageCode(), "请输入登录验证码"));
                    }
                }
                // With no captcha row found, the login goes ahead at once with an empty code.
                if (string.IsNullOrEmpty(imageCodeName))
                {
                    Login(string.Empty);
                }
            }
            else
            {
                // An empty login page goes to DoNext without any login attempt.
                DoNext();
            }
        }

        /// <summary>
        /// Posts the login form and sorts the reply into success, captcha failure or other failure,
        /// reporting through the stored captcha callback and LoginCallback.
        /// </summary>
        private void Login(string imageCode)
        {
            if (!string.IsNullOrEmpty(imageCodeName))
            {
                TextField field = curPage.GetFieldByName(imageCodeName);
                field.FieldValue = imageCode;
            }

            // The form's action attribute, resolved against the current page, is the target; with
            // no action the form posts back to the current URL.
            var url = curPage.Form.GetAttributeString("action", string.Empty);
            if (string.IsNullOrEmpty(url))
            {
                url = CurUrl;
            }
            else
            {
                url = GetContextUrl(CurUrl, url);
            }

            string body = null;
            PostHelper.PostForm(url, CurUrl, curPage, null, ref body);
            string text = null;
            // Takes the reply text between the Errors key and the closing quote-bracket; if
            // nothing is extracted, or the fragment is under 4 characters, there is no real error
            // message and the login counts as a success.
            CrawlHelper.TrySubString(body, "Errors\":", "\"]", ref text);
            if (string.IsNullOrEmpty(text) || text.Length < 4)
            {
                // The captcha callback is told of success and cleared before LoginCallback, so it
                // fires at most once per typed code.
                if (InputImageCodeCallbackHandler != null)
                {
                    InputImageCodeCallbackHandler(true, string.Empty);
                    InputImageCodeCallbackHandler = null;
                }
                LoginCallback(true, string.Empty);
            }
            else if (!string.IsNullOrEmpty(body))
            {
                // If the reply mentions the captcha, only the captcha callback hears of the
                // failure and LoginCallback is not called, which lets the user type a new code and
                // retry.
                if (body.Contains("验证码"))
                {
                    if (InputImageCodeCallbackHandler != null)
                    {
                        InputImageCodeCallbackHandler(false, text);
                        InputImageCodeCallbackHandler = null;
                    }
                }
                else
                { 
                    // For any other error the captcha is accepted, the login is reported as failed
                    // with the extracted text, and the whole reply is logged.
                    if (InputImageCodeCallbackHandler != null)
                    {
                        InputImageCodeCallbackHandler(true, string.Empty);
                        InputImageCodeCallbackHandler = null;
                    }
                    LoginCallback(false, text);
                    LogManager.Error(Tag + "Login(imageCode):" + body);
                }
            }
            else
            {
                // Reached when the reply is empty; no callback is invoked.
                DoNext();
            }
        }
        #endregion

        #region  发布
        /// <summary>
        /// The per-listing counters and area are reset first, because UploadFile and WriteForm add
        /// to them for each listing.
        /// </summary>
        protected override void PostHouseData()
        {
            this.imageCount = 0;
            this.typeImageCount = 0;
            this.innerRoomCount = 0;
            this.curArea = null;

            if (this.CurrentHouseData.DataType == HouseDataType.出售)
            {
                this.CurUrl = sellUrl;
            }
            else
            {
                this.CurUrl = rentUrl;
            }
            // The form counts as loaded only when it contains the basic-info heading; any other
            // page is treated as a refusal, and its message is pulled from a script alert, then
            // from a script comparison, and finally falls back to a generic form error.
            string body = PostHelper.DownloadString(this.CurUrl, loginOk);
            if (!string.IsNullOrEmpty(body))
            {
                if (body.Contains("填写基本信息"))
                {
                    this.curHtml = body;
                    curPage = HousePostWebPage.Create(this.curHtml);
                    WriteForm();
                }
                else
                {
                    string text = null;
                    CrawlHelper.TrySubString(body, "alert('", "'", ref text);
                    if (string.IsNullOrEmpty(text))
                    {
                        CrawlHelper.TrySubString(body, "if ('", "' !", ref text);
                    }
                    if (string.IsNullOrEmpty(text))
                    {
                        text = StringResource.FormError;
                    }
                    LogManager.Error(this.Tag + "PostHouseData:" + body);
                    PostNext(text);
                }
            }
            else
            {
                DoNext();
            }
        }

        /// <summary>
        /// Reads the JSON reply to a successful form post and finds the listing's id and public URL
        /// in one of three ways.
        /// </summary>
        private void RightGo(string body)
        {
            Hashtable obj = JSON.JsonDecode(body) as Hashtable;
            var url = this.PostHelper.Url;
            // First case: "msg" holds the new id, and the public URL is built from the sale or
            // rent pattern using the scraped city domain.
            if (obj.Contains("msg") && obj["msg"] != null)
            {
                var strReturn = obj["msg"].ToString();
                string strUrl = null;
                if (this.CurrentHouseData.DataType == HouseDataType.出售)
                {
                    strUrl = _sellPostedUrl;
                }
                else
                {
                    strUrl = _rentPostedUrl;
                }
                string strPostName = string.Format(strUrl, cityName, strReturn);
                ItemPostStop(HousePostStatus.Create(true, strPostName, strReturn));
            }
            else if (obj.Contains("success") && obj["success"].ToString().ToLower() == "true")
            {
                this.CurUrl = this.CurrentHouseData.DataType == HouseDataType.出售 ? "http://user.fangtoo.com/user/trade/index/?frame=1&type=OnlineList" : "http://user.fangtoo.com/user/lease/index/?frame=1&type=OnlineList";
                body = this.PostHelper.DownloadString(this.CurUrl, this.CurUrl);
                string strUrl = null;
                string postName = null;
                Regex ent = new Regex(@"/\d{1,10}$");
                var doc = HtmlDocument.Create(body);
                foreach (var ele in doc.GetElementsByTagName("a"))
                {
                    strUrl = ele.GetAttributeString("href", string.Empty);
                    if (ent.IsMatch(strUrl))
                    {
                        strUrl = GetContextUrl(this.CurUrl, strUrl);
                        postName =strUrl.Substring(strUrl.LastIndexOf('/') + 1);
                        break;
                    }
                }
                ItemPostStop(HousePostStatus.Create(true, strUrl, postName));
            }
            else
            {
                // Third case: the post was not accepted, and the message under "r_msg" is passed
                // on to PostNext.
                var message = obj["r_msg"].ToString();
                PostNext(message);
            }
        }

        /// <summary>
        /// Scrapes the session tokens from the form page, then looks up the building by the
        /// listing's area name and picks the path that fills the form.
        /// </summary>
        private void WriteForm()
        {
            var buildName = this.CurrentHouseData.AreaName;
            bool success = false;
            Hashtable curObj = null;

            if (string.IsNullOrEmpty(this.cityName))
            {
                // Each token is scraped only while empty; custId and ip are tried first in single
                // quotes and then in double quotes.
                CrawlHelper.TrySubString(this.curHtml, "cityDomain: \"", "\"", ref this.cityName);
            }
            if (string.IsNullOrEmpty(this.custId))
            {
                if (!CrawlHelper.TrySubString(this.curHtml, "custId: '", "'", ref this.custId))
                {
                    CrawlHelper.TrySubString(this.curHtml, "custId: \"", "\"", ref this.custId);
                }
            }
            if (string.IsNullOrEmpty(this.ip))
            {
                if (!CrawlHelper.TrySubString(this.curHtml, "ip: '", "'", ref this.ip))
                {
                    CrawlHelper.TrySubString(this.curHtml, "ip: \"", "\"", ref this.ip);
                }
            }

            #region 小区
            // The building search runs with the listing's AreaName against the current city
            // domain, sending the form page as referer.
            var body = this.PostHelper.DownloadString(
                 GetContextUrl(
                        CurUrl,
                        $"/Building/GetBuildingList/?cityDomain={this.cityName}&query={buildName}"
                    )
                , CurUrl
            );

            Hashtable obj = null;
            // The building fields are cleared before the lookup so values from an earlier listing
            // cannot leak into this one.
            strAreaId = null;
            strAreaName = null;
            strAddress = null;

            if (!string.IsNullOrEmpty(body))
            {
                obj = JSON.JsonDecode(body) as Hashtable;
                if (obj["suggestions"] != null)
                {
                    var suggestions = obj["suggestions"] as ArrayList;

                    if (suggestions != null && suggestions.Count > 0)
                    {
                        // Only the first suggestion is used, and its id, address and name later
                        // fill the form's building fields.
                        curObj = suggestions[0] as Hashtable;
                        this.strAreaId = curObj["BuildingID"].ToString();

                        this.strAddress = curObj["Addr"].ToString();
                        this.strAreaName = curObj["BuildingName"].ToString();
                        success = true;
                    }

                    if (!success)
                    {
                        this.strAreaId = null;
                        curObj = null;
                    }
                }
                #endregion
            }

            // With no usable suggestion a new building is created through AddAreaInfo; otherwise
            // the match is kept and form filling goes on.
            if (!success)
            {
                this.AddAreaInfo();
            }
            else
            {
                this.curArea = curObj;
                this.WriteFormEx();
            }
        }

        /// <summary>
        /// Fills the site's add-building form with the listing's name, region (chosen by the Wymc
        /// option text) and address, posts it, and on success continues to WriteFormEx with the
        /// returned BuildingId.
        /// </summary>
        private void AddAreaInfo()
        {
            string url =
                GetContextUrl(CurUrl, "/user/house/Addbuilding/?frame=1");

            var body = PostHelper.DownloadString(url, CurUrl);
            if (!string.IsNullOrEmpty(body))
            {
                var page = HousePostWebPage.Create(body);
                page.SetValue("BuildingName", this.CurrentHouseData.AreaName);
                page.SetSelectByText(page.GetFieldByName("RegionCode").Ele,
                this.CurrentHouseData.Wymc, 0);
                page.SetValue("Addr", this.CurrentHouseData.Address);

                string strUrl = GetContextUrl(CurUrl, "/user/house/CreateBuilding/");

                PostHelper.PostForm(strUrl, CurUrl, page, null, ref body);

                // Success is spotted by the literal success marker in the JSON reply; without it,
                // or with an empty page, the listing stops with a failed-building message.
                if (body.Contains("\"success\":true"))
                {
                    this.strAddress = this.CurrentHouseData.Address;
                    this.strAreaName = this.CurrentHouseData.AreaName;

                    Hashtable obj = JSON.JsonDecode(body) as Hashtable;

                    this.strAreaId = obj["BuildingId"].ToString();

                    this.WriteFormEx();
                }
                else
                {
                    PostNext("添加小区失败");
                }
            }
            else
            {
                PostNext("添加小区失败");
            }
        }
        #endregion
        /// <summary>
        /// Probes the sale form URL for the room-layout label that WriteFormEx also matches there.
        /// </summary>
        public override bool CheckLogin()
        {
            return CheckLogin(this.sellUrl, "户型：");
        }

        #region 房源信息
        /// <summary>
        /// Sets the building fields, then walks every table row and fills its inputs according to
        /// the row's label; in this if-else chain only the first matching label in each row is
        /// acted on.
        /// </summary>
        private void WriteFormEx()
        {
            curPage.SetValue("Building.SellStatus", "0");
            curPage.SetValue("BuildingId", this.strAreaId);
            curPage.SetValue("Building.BuildingName", this.strAreaName);
            curPage.SetValue("Addr", this.strAddress);
            foreach (var ele in curPage.Form.GetElementsByTagName("tr"))
            {
                var strDesc = ele.Text;
                if (!string.IsNullOrEmpty(strDesc))
                {
                    // Ideographic spaces are stripped too, because some labels are padded with
                    // full-width spaces.
                    strDesc = strDesc.Replace(" ", "").Replace("\u00A0", "").Replace("\u3000", "");
                    if (strDesc.Contains("房屋类型："))
                    {
                        this.curPage.SelectRadioByNextText(ele.GetElementsByTagName("input")[0], this.CurrentHouseData.SubTypeName, 0);
                    }
                    else if (strDesc.Contains("户型："))
                    {
                        var eles = ele.GetElementsByTagName("select");
                        // The five selects are filled by position as rooms, halls, toilets,
                        // kitchens and balconies, so the row must hold at least five selects.
                        curPage.SetFieldValue(eles[0], this.CurrentHouseData.HouseType.RoomCount.ToString());
                        curPage.SetFieldValue(eles[1], this.CurrentHouseData.HouseType.OfficeCount.ToString());
                        curPage.SetFieldValue(eles[2], this.CurrentHouseData.HouseType.ToiletCount.ToString());
                        curPage.SetFieldValue(eles[3], this.CurrentHouseData.HouseType.CookroomCount.ToString());
                        curPage.SetFieldValue(eles[4], this.CurrentHouseData.HouseType.BalconyCount.ToString());
                    }
                    else if (strDesc.Contains("面积："))
                    {
                        var eles = ele.GetElementsByTagName("input");
                        curPage.SetFieldValue(eles[0], this.CurrentHouseData.BuildArea.ToString());
                    }
                    else if (strDesc.Contains("年代："))
                    {
                        var eles = ele.GetElementsByTagName("input");
                        curPage.SetFieldValue(eles[0], this.CurrentHouseData.HouseAge.ToString());
                    }
                    else if (strDesc.Contains("装修："))
                    {
                        this.curPage.SelectRadioByNextText(ele.GetElementsByTagName("input")[0], CurrentHouseData.ShortFitmentType, -1);
                    }
                    else if (strDesc.Contains("售价：") || strDesc.Contains("租金："))
                    {
                        var eles = ele.GetElementsByTagName("input");
                        this.curPage.SetFieldValue(eles[0], this.CurrentHouseData.Price.ToString());
                    }
                    else if (strDesc.Contains("楼层："))
                    {
                        var eles = ele.GetElementsByTagName("input");
                        curPage.SetFieldValue(eles[0], this.CurrentHouseData.HouseFloor.ProFloor.ToString());
                        curPage.SetFieldValue(eles[1], this.CurrentHouseData.HouseFloor.FloorNum.ToString());
                    }
                    else if (strDesc.Contains("朝向："))
                    {
                        this.curPage.SelectRadioByNextText(ele.GetElementsByTagName("input")[0], this.CurrentHouseData.HouseOri, 7);
                    }
                    else if (strDesc.Contains("营业税："))
                    {
                        // The tax row picks the option text "否" when IsOverFiveYear is true and
                        // "是" otherwise.
                        this.curPage.SelectRadioByNextText(ele.GetElementsByTagName("input")[0], this.CurrentHouseData.IsOverFiveYear ? "否" : "是", -1);
                    }
                    else if (strDesc.Contains("房源标题"))
                    {
                        var eles = ele.GetElementsByTagName("input");
                        // The title is cut to 30 characters and the description further down to
                        // 500, using CrawlHelper.SubString.
                        curPage.SetFieldValue(eles[0], CrawlHelper.SubString(this.CurrentHouseData.Title, 30));
                    }
                    else if (strDesc.Contains("内部编号："))
                    {
                        var eles = ele.GetElementsByTagName("input");
                        curPage.SetFieldValue(eles[0], CurrentHouseData.UserDefineCode + this._ran.Next(1000, 9000));
                    }
                    else if (strDesc.Contains("编号："))
                    {
                        var eles = ele.GetElementsByTagName("input");
                        curPage.SetFieldValue(eles[0], CurrentHouseData.UserDefineCode + this._ran.Next(1000, 9000));
                    }
                    else if (strDesc.Contains("详细描述："))
                    {
                        var eles = ele.GetElementsByTagName("textarea");
                        curPage.SetFieldValue(eles[0], CrawlHelper.SubString(CurrentHouseData.ContentText, 500));
                    }
                    else if (strDesc.Contains("是否上架"))
                    {
                        this.curPage.SelectRadioByNextText(ele.GetElementsByTagName("input")[0], "是", 0);
                    }
                    
                    //租房
                    else if (strDesc.Contains("出租方式："))
                    {
                        // These rent-specific rows fill the rent type, pay and deposit counts, the
                        // agency-fee choice, facility checkboxes and a feature radio.
                        this.curPage.SelectRadioByNextText(ele.GetElementsByTagName("input")[0], CurrentHouseData.RentData.RentTypeString, 0);
                    }
                    else if (strDesc.Contains("付款方式："))
                    {
                        var eles = ele.GetElementsByTagName("select");
                        curPage.SetFieldValue(eles[0], this.CurrentHouseData.RentData.Payment.PayNum.ToString());
                        curPage.SetFieldValue(eles[1], this.CurrentHouseData.RentData.Payment.DepositNum.ToString());
                    }
                    else if (strDesc.Contains("中介费："))
                    {
                        
                        this.curPage.SelectRadioByNextText(ele.GetElementsByTagName("input")[0], "有", 0);
                    }
                    else if (strDesc.Contains("房屋配套："))
                    {
                        this.curPage.SelectedCheckboxByNextText(ele.GetElementsByTagName("input")[0], CurrentHouseData.RentData.HouseHave);
                    }
                    else if (strDesc.Contains("房源特点："))
                    {
                        this.curPage.SelectRadioByNextText(ele.GetElementsByTagName("input")[0], "离市中心近", 1); //默认选中第二项
                    }

                }
            }

            // The same 500-character description is written under every remark field name the form
            // might use.
            curPage.SetValue("Remark", CrawlHelper.SubString(this.CurrentHouseData.ContentText, 500));
            curPage.SetValue("Remark_1", CrawlHelper.SubString(this.CurrentHouseData.ContentText, 500));
            curPage.SetValue("RemarkContent", CrawlHelper.SubString(this.CurrentHouseData.ContentText, 500));
            curPage.SetValue("RemarkValid", CrawlHelper.SubString(this.CurrentHouseData.ContentText, 500));
            curPage.SetValue("hidRemark", CrawlHelper.SubString(this.CurrentHouseData.ContentText, 500));


            curPage.SetValue("IsUrgentSale", "false");
            curPage.SetValue("IsHot", "false");
            curPage.SetValue("X-Requested-With", "XMLHttpRequest");

            // Uploading the images also submits the completed form, so this call ends the filling
            // stage.
            UploadImage();
        }

        /// <summary>
        /// Uploads one picture to the image server and records its returned resource id in the
        /// listing form.
        /// </summary>
        private void UploadFile(HouseImage img)
        {
            string tableName = null;

            // The category depends on image type and listing type: layout images get "lht" for
            // rent and "tht" for sale, and all others get "lh" or "th".
            switch(img.ImageType)
            {
                case HouseImageEnum.Type:
                    if (this.CurrentHouseData.DataType == HouseDataType.出租)
                    {
                        tableName = "lht";
                    }
                    else
                    {
                        tableName = "tht";
                    }
                    typeImageCount++;
                    break;
                default:
                    if (this.CurrentHouseData.DataType == HouseDataType.出租)
                    {
                        tableName = "lh";
                    }
                    else
                    {
                        tableName = "th";
                    }
                    innerRoomCount++;
                    break;
            }



            string url = "http://imgs.fangtuwang.com/file/imageupload.htm";
            var form = new Dictionary<string, string>();
            form["imgData"] = "";
            form["Filename"] = Path.GetFileName(img.LocalImage);
            // Built by string joining: custId goes in without quotes, so it has to be numeric
            // text, and cityName, ip and the category come from the scraped tokens.
            form["config"] = "{\"cityDomain\":\"" + cityName + "\",\"custId\":" + custId + ",\"markName\":\" " + base.DisplayName + "\",\"ip\":\"" + ip + "\",\"isThumbnail\":false,\"isNewPic\":true,\"isMorePic\":true,\"category\":\"" + tableName + "\",\"StaId\":\"" + custId + "\"}";
            form["buildingId"] = "0";
            form["cityDomain"] = cityName;
            form["title"] = "";
            form["itemUrl"] = "";
            form["category"] = tableName;
            // Holds the count of earlier successful uploads, because imageCount is only
            // incremented once the reply parses.
            form["totalpic"] = imageCount.ToString();
            form["markName"] = HouseGlobal.CurrentUser.DisplayName;
            form["Upload"] = "Submit Query";

            var header = new Dictionary<string, string>();
            header ["User-Agent"] = "Shockwave Flash";
            string swfUrl = "http://user.fangtoo.com/Content/swf/FTPic.swf";
            // The base UploadImage sends the file under the field "upFile" with these form fields
            // and headers, naming swfUrl alongside the upload URL.
            var body = UploadImage(img, form, header, url, swfUrl, "upFile", "application/octet-stream");
            if (!string.IsNullOrEmpty(body))
            {
                try
                {
                    Hashtable obj = JSON.JsonDecode(body) as Hashtable;
                    if (obj != null)
                    {
                        // Only the first entries of the reply's wwwPath and resId arrays are used.
                        var path = (obj["wwwPath"] as ArrayList)[0].ToString();
                        var id = (obj["resId"] as ArrayList)[0].ToString();

                        var titleName = img.ImageType == HouseImageEnum.Type ? "typePicTitle" : "innerPicTitle";
                        var infoName = img.ImageType == HouseImageEnum.Type ? "typePicInfo" : "innerPicInfo";

                        // Title and info fields are named after the resource id; the info field
                        // stores the raw JSON reply.
                        var key = titleName + id;
                        var key2 = infoName + id;

                        curPage.SetValue(key, img.Title);
                        curPage.SetValue(key2, body);

                        imageCount++;
                        // Only the first successful upload sets "Pics", with the image host prefix
                        // removed so that a relative path remains.
                        if (imageCount == 1)
                        {
                            curPage.SetValue("Pics", path.Replace("http://imgs.fangtuwang.com", ""));
                        }

                        var fid = img.ImageType == HouseImageEnum.Type ? "uploadtypeResIds" : "uploadinnerResIds";

                        var field = curPage.GetFieldById(fid);


                        curPage.SetValue("HouseTypePicCount", typeImageCount.ToString());
                        curPage.SetValue("innerPicCount", innerRoomCount.ToString());

                        // Resource ids build up as a comma list, and an empty field or "0" starts
                        // a new list: "0", then id 51, then id 52 give "51,52".
                        if (string.IsNullOrEmpty(field.FieldValue) || field.FieldValue == "0")
                        {
                            field.FieldValue = id;
                        }
                        else
                        {
                            field.FieldValue = $"{field.FieldValue},{id}";
                        }

                    }
                }
                catch (Exception ex)
                {
                    // A reply that fails to parse is logged and that image is skipped; the
                    // remaining uploads and the form post still go ahead.
                    LogManager.Error("Tufang.UploadFile", ex, body);
                }
            }
        }

        /// <summary>
        /// Uploads at most the first eight images, one after another, and then posts the filled
        /// form and reports the outcome.
        /// </summary>
        private void UploadImage()
        {
            var picList = CurrentHouseData.AllImages;
            if (picList.Count > 8)
            {
                // GetRange returns a new list, so AllImages itself stays whole.
                picList = picList.GetRange(0, 8);
            }
            foreach (var img in picList)
            {
                UploadFile(img);
            }

            var url = curPage.Form.GetAttributeString("action", string.Empty);
            if (string.IsNullOrEmpty(url))
            {
                url = CurUrl;
            }
            else
            {
                url = GetContextUrl(CurUrl, url);
            }

            string body = null;
            curPage.SetValue("IsUrgentSale", "false");
            curPage.SetValue("IsHot", "false");
            PostHelper.PostForm(url, CurUrl, curPage, null, ref body);
            if (!string.IsNullOrEmpty(body))
            {
                // A success marker hands the reply to RightGo; otherwise the error comes from the
                // Errors list, then from "r_msg", and finally falls back to a fixed
                // duplicate-listing message.
                if (body.Contains("\"success\":true"))
                {
                    RightGo(body);
                }
                else
                {
                    LogManager.Error(this.Tag + "UploadImage:" + body);
                    string text = null;
                    CrawlHelper.TrySubString(body, "Errors\":[\"", "\"", ref text);
                    if (string.IsNullOrEmpty(text))
                    {
                        CrawlHelper.TrySubString(body, "r_msg\":\"", "\"", ref text);
                    }
                    if (string.IsNullOrEmpty(text))
                    {
                        text = "您之前已经发布了相同的房源了";
                    }
                    PostNext(text);
                }
            }
            else
            {
                DoNext();
            }
        }
        #region 删除
        /// <summary>
        /// Scrapes the city domain and TargetCustId from the listing index page and posts the
        /// listing id as "ids" to the sale or rent delete endpoint.
        /// </summary>
        protected override void DeleteHouseData()
        {
            var body = PostHelper.DownloadString(_tradehouseUrl);

            var cityName= HouseHelper.Instance.GetValueByParamName(body, "cityDomain", "beijing");
            if(string.IsNullOrEmpty(cityName)) { throw new Exception("DeleteHouseData.cityName is null."); }
            var TargetCustId = HtmlDocument.Create(body).GetElementById("TargetCustId").GetAttributeString("value",string.Empty);
            if (string.IsNullOrEmpty(cityName)) { throw new Exception("DeleteHouseData.targetCustId is null."); }
            var page = new HousePostWebPage();
            page.AddField(new TextField("TargetCustId", TargetCustId));
            page.AddField(new TextField("city", cityName));
            page.AddField(new TextField("page", string.Empty));
            page.AddField(new TextField("ord1", string.Empty));
            page.AddField(new TextField("ids", CurDataRefId));
            page.AddField(new TextField("ord2", string.Empty));

            string strTemp = string.Empty;

            // Formatting _deleteUrl throws for non-residential subtypes before anything is sent.
            PostHelper.PostForm(string.Format(_deleteUrl,cityName), page, ref strTemp);
            // An empty reply or one with "\"success\":false" is reported as a failed delete.
            if (string.IsNullOrEmpty(strTemp) || strTemp.Contains("\"success\":false"))
            {
                LogManager.Error(this.Tag + "DeleteHouseData:" + strTemp);
                ItemPostStop(new HousePostStatus(false, "删除失败"));
                return;
            }
            // Any other non-empty reply counts as a successful delete.
            ItemPostStop(new HousePostStatus(true, string.Empty));

        }
        #endregion
        #endregion
        


        /// <summary>
        /// Adds a random parameter, joined with "&amp;" if the URL already has a query and with "?"
        /// if not, so each fetch uses a new URL; the current page is sent as referer.
        /// </summary>
        public override Image ReGetImageCode()
        {
            var url = imageUrl.IndexOf("?") > -1 ? imageUrl + "&aaa=" + _ran.Next().ToString() : imageUrl + "?bbb=" + _ran.Next().ToString();
            return PostHelper.GetImage(
                url
                , CurUrl
            );
        }

        /// <summary>
        /// Fetches the image synchronously and calls the callback before returning.
        /// </summary>
        public override void ReGetImageCode(Action<Image> callback)
        {
            callback(ReGetImageCode());
        }

        /// <summary>
        /// The callback is stored for Login to report through, but Login runs only during the login
        /// stage; in any other stage the stored handler waits until a later Login call uses it.
        /// </summary>
        public override void InputImageCodeCallback(string imageCode, Action<bool,string> callback)
        {
            this.InputImageCodeCallbackHandler = callback;
            if (this.PostStatus == HousePost.Model.PostStatus.登录)
            {
                Login(imageCode);
            }
        }
    }

    
}
