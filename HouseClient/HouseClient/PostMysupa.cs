/*
 * Logs a site user in, fills and submits a sale or rental listing form, uploads the listing's
 * images one at a time, and reports the result. Control runs from LoginProc to PostHouseData,
 * which downloads the listing form into curPage. GetXiaoQu then looks up the estate, and its
 * callback calls SubmitForm, which posts the form and, on a "1" status, loads the image page and
 * starts UploadImage. UploadImage and UploadFile call each other once per queued image, and when
 * the queue is empty the image form is saved and ItemPostStop is called. The fields journalId,
 * curPage, _imageList and imageCount carry state between these steps within one posting run, and
 * the failure paths that reach no callback log and call DoNext.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;


using Openlab.Utils.Html;
using Openlab.Utils.Crawl;

using HousePostCommon.Common;
using HousePostCommon.Helper;
using Newtonsoft.Json.Linq;

namespace HouseClient
{
    /// <summary>
    /// Mysupa
    /// </summary>
    public partial class PostMysupa : HousePostBase
    {
        /// <summary>
        /// Prefix for every log message written by this class, so errors name the method they came
        /// from.
        /// </summary>
        private string Tag = "PostMysupa.";
        /// <summary>
        /// Estate lookup result stored by the GetXiaoQu callback; when it is null, SubmitForm fills
        /// the estate name, district and address rows from the house data instead.
        /// </summary>
        MysupaXiaoqu xiaoqu = null;
        // 数据提交之后, 返回的房源ID
        private string journalId = null;
        /// <summary>
        /// Images still waiting to be uploaded; filled in SubmitForm from AllImages and drained one
        /// item per UploadImage call.
        /// </summary>
        private Queue<HouseImage> _imageList = null;
        /// <summary>
        /// Holds the listing form until it is posted, then is replaced by form1 of the image page;
        /// UploadFile writes cover and caption fields into that form and UploadImage posts it to
        /// save.
        /// </summary>
        private HousePostWebPage curPage = null;
        /// <summary>
        /// Reset at the start of each PostHouseData run; sent as numPic in each upload URL, and
        /// zero marks the next successful image as the cover.
        /// </summary>
        private int imageCount = 0;
        public PostMysupa()
            :base(Encoding.UTF8)
        {
        }


        /// <summary>
        /// Fills the login form, posts it as an AJAX request, and on success finishes sign-in with
        /// two follow-up GET requests before calling LoginCallback with true. A non-empty reply
        /// without the forum address reports a wrong username or password, and an empty reply only
        /// calls DoNext, without invoking LoginCallback.
        /// </summary>
        protected override void LoginProc()
        {
            var mainPage = PostHelper.DownloadString(MysupaConfig.SupaLoginUrl);
            
            HousePostWebPage loginPage = HousePostWebPage.Create(mainPage);

            // Each li is matched by its label text and its first input gets the user name or
            // password; a li whose text holds both labels wraps both rows, so it is skipped and
            // its inner rows are filled on their own.
            foreach (var item in loginPage.Form.GetElementsByTagName("li"))
            {
                string text = item.Text;
                if (!string.IsNullOrEmpty(text))
                {
                    if (text.Contains("用户名") && text.Contains("密　码"))
                        continue;
                    else if (text.Contains("用户名"))
                    {
                        var inputs = item.GetElementsByTagName("input");
                        loginPage.SetFieldValue(inputs[0], CurrentSiteUser.UserName);
                    }
                    else if (text.Contains("密　码"))
                    {
                        var inputs = item.GetElementsByTagName("input");
                        loginPage.SetFieldValue(inputs[0], CurrentSiteUser.Password);
                    }
                }

            }

            // The form goes to /loginOrOut, resolved against the login page URL, with the extra
            // fields method=login and now added.
            string loginUrl = GetContextUrl(MysupaConfig.SupaLoginUrl, "/loginOrOut");
            var loginField = new TextField("method", "login");
            // ToFileTime counts 100-nanosecond ticks, so dividing the difference by 10000 gives
            // milliseconds since local midnight of 1970-01-01; a difference of
            // 17,000,000,000,000,000 ticks becomes "1700000000000".
            string timestr = ((DateTime.Now.ToFileTime() - Convert.ToDateTime("1970-01-01").ToFileTime()) / 10000).ToString();
            var timeField = new TextField("now", timestr);
            loginPage.AddField(loginField);
            loginPage.AddField(timeField);

            var headers = new Dictionary<string, string>();
            headers["x-requested-with"] = "XMLHttpRequest";
            // Redirects are turned off for the login post and turned back on before the follow-up
            // downloads.
            PostHelper.BrowseModel.Redirect = false; 

            // body is passed by ref, and after PostForm it is read as the login reply.
            string body = mainPage;
            PostHelper.PostForm(loginUrl, MysupaConfig.SupaLoginUrl, loginPage, headers, ref body);

            if (!string.IsNullOrEmpty(body))
            {
                // A reply that contains the forum address is taken as a successful login.
                if (body.Contains("http://bbs.mysupa.com/"))
                {
                    // The login response's URI, used as the referer for the redirect step.
                    string mainloginUrk = PostHelper.BrowseModel.Response.ResponseUri.AbsoluteUri;
                    // The password parameter read from the reply is passed on as p to the redirect
                    // page.
                    string p = HouseHelper.Instance.GetUrlParamByName(body, "password");
                    PostHelper.BrowseModel.Redirect = true;
                    // Signs in to the forum with the URL-encoded credentials in the query string;
                    // the reply is not checked.
                    body = PostHelper.DownloadString("http://bbs.mysupa.com/member.php?mod=logging&action=login&loginsubmit=yes&answer=&fastloginfield=mysupausername&handlekey=ls&password=" + HttpUtility.UrlEncode(CurrentSiteUser.Password) + "&questionid=0&quickforward=false&username=" + HttpUtility.UrlEncode(CurrentSiteUser.UserName) + "&injs=true", PostHelper.Url);

                    body = PostHelper.DownloadString("http://u.mysupa.com/login/login_redirect.jsp?p=" + p, mainloginUrk);
                    
                   LoginCallback.Invoke(true, string.Empty);
                }
                else
                {
                    LogManager.Error(Tag + "LoginProc:" + body);
                    LoginCallback.Invoke(false, "用户名或密码不正确");
                }
            }
            else
            {
                DoNext();
            }
        }

        /// <summary>
        /// 提交数据
        /// </summary>
        protected override void PostHouseData()
        {
            // Chooses the sale or rent form URL by DataType; CurUrl is reused later as the referer
            // and as the base for relative URLs.
            if (CurrentHouseData.DataType == HouseDataType.Sell)
            {//二手房
                CurUrl = MysupaConfig.SupaSellUrl;

            }
            else
            {//租房
                CurUrl = MysupaConfig.SupaRentUrl;

            }

            // Cleared so a new run starts its cover and numPic numbering from zero.
            imageCount = 0;

            var body = PostHelper.DownloadString(CurUrl, PostHelper.Url);

            if (!string.IsNullOrEmpty(body))
            {
                // Only a page that contains the basic info heading is treated as the listing form;
                // any other reply is logged and skipped.
                if (body.Contains("基本信息"))
                {
                    curPage = HousePostWebPage.Create(body);

                    // 获取小区
                    GetXiaoQu();
                }
                else 
                {
                    LogManager.Error(Tag + "PostHouseData:" + body);
                    DoNext();
                }
            }
            else 
            {
                DoNext();
            }
        }


        public override bool CheckLogin()
        {
            // Checks the login by loading the sale form URL and looking for the sale price label.
            return CheckLogin(MysupaConfig.SupaSellUrl, "出售价格：");
        }
        private void GetXiaoQu()
        {
            // The callback stores the lookup result, which may be null, and then runs SubmitForm,
            // so SubmitForm only runs once the lookup by AreaName has finished.
            var xiaoquLoader = new MysupaXiaoqu(this, (xiaoQuinfo) => 
            {
                xiaoqu = xiaoQuinfo;
                SubmitForm();
            });

            xiaoquLoader.GetXiaoqu(CurrentHouseData.AreaName);
        }
        private void SubmitForm()
        {
            // 小区属性
            if (xiaoqu != null)
            {
                // ResultJsParam is split on '|'; parts 0 to 4 give the estate, area and sub-area
                // ids, name and address, and part 7 gives the average price. At least eight parts
                // are needed, and parts 8 and 9 are read only when their fields exist.
                string[] areaParam = xiaoqu.ResultJsParam.Split('|');

                curPage.GetFieldByName("propJournal.propRelation.estateId").FieldValue = areaParam[0];
                curPage.GetFieldByName("propJournal.propRelation.areaId").FieldValue = areaParam[1];
                curPage.GetFieldByName("areaId").FieldValue = areaParam[1];

                curPage.GetFieldByName("propJournal.propRelation.subAreaId").FieldValue = areaParam[2];
                curPage.GetFieldByName("subAreaId").FieldValue = areaParam[2];

                curPage.GetFieldByName("propJournal.propertyName").FieldValue = areaParam[3];
                curPage.GetFieldByName("propJournal.address").FieldValue = areaParam[4];
                curPage.GetFieldByName("avgPrice").FieldValue = areaParam[7];


                // Manage fee and building age fields are set only when the form has them, so each
                // is null-checked.
                TextField manageFeeField = curPage.GetFieldByName("propJournal.propJourExt.manageFee");
                if (manageFeeField != null)
                {
                    manageFeeField.FieldValue = areaParam[8];
                }


                TextField buildingAgeField = curPage.GetFieldByName("propJournal.propJourExt.age");
                if (buildingAgeField != null)
                {
                    buildingAgeField.FieldValue = areaParam[9];
                }
            }
            else
            {
                // Without a lookup match, the area select is chosen by the text of Wymc.
                curPage.SetSelectByText(curPage.GetFieldByName("areaId").Ele, CurrentHouseData.Wymc, -1);
            }
            HtmlElement formEle = curPage.Form;
            
            // Rows are divs whose class contains "row", matched by label text; the else-if chain
            // means only the first matching label in a row's text is handled.
            foreach (HtmlElement div in formEle.GetElementsByTagName("div"))
            {
                if (div.GetAttributeString("class", string.Empty).Contains("row"))
                {
                    string text = div.Text;
                    if (!string.IsNullOrEmpty(text))
                    {
                        // A row holding both the area and estate name labels wraps the smaller
                        // rows, so it is skipped and they are filled when reached on their own.
                        if (text.Contains("建筑面积：") && text.Contains("小区名称："))
                        {
                            continue;
                        }
                        if (text.Contains("建筑面积："))
                        {
                              var inputs = div.GetElementsByTagName("input");
                              curPage.SetFieldValue(inputs[0], CurrentHouseData.BuildArea.ToString());
                        }
                        else if (text.Contains("出售价格：") || text.Contains("出租价格："))
                        {
                            var inputs = div.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.Price.ToString());
                        }
                        else if (text.Contains("付款方式："))
                        {
                            var inputs = div.GetElementsByTagName("input");
                            // Payment needs two inputs: the months paid at a time, then the months
                            // of deposit.
                            if (inputs.Count > 1)
                            {
                                curPage.SetFieldValue(inputs[0], CurrentHouseData.RentData.Payment.PayNum.ToString());
                                curPage.SetFieldValue(inputs[1], CurrentHouseData.RentData.Payment.DepositNum.ToString());
                            }
                        }
                        else if (text.Contains("户型："))
                        {
                            var inputs = div.GetElementsByTagName("input");
                            // The layout row needs four inputs, filled in order with rooms,
                            // offices, toilets and balconies.
                            if (inputs.Count > 3)
                            {
                                curPage.SetFieldValue(inputs[0], CurrentHouseData.HouseType.RoomCount.ToString());
                                curPage.SetFieldValue(inputs[1], CurrentHouseData.HouseType.OfficeCount.ToString());
                                curPage.SetFieldValue(inputs[2], CurrentHouseData.HouseType.ToiletCount.ToString());
                                curPage.SetFieldValue(inputs[3], CurrentHouseData.HouseType.BalconyCount.ToString());
                            }
                        }
                        else if (text.Contains("楼层："))
                        {
                            var inputs = div.GetElementsByTagName("input");
                            if (inputs.Count > 1)
                            {
                                curPage.SetFieldValue(inputs[0], "1");//这是层数类别（1 低、2 中、3 高）
                                curPage.SetFieldValue(inputs[1], "3"); //总楼层
                            }

                        }
                        else if (xiaoqu == null && text.Contains("小区名称："))
                        {
                            var inputs = div.GetElementsByTagName("input");
                            curPage.SetFieldValue(inputs[0], CurrentHouseData.AreaName);
                        }
                        else if (xiaoqu == null && text.Contains("小区地址："))
                        {
                            var selects = div.GetElementsByTagName("select");
                            // The district is chosen by the text of Wymc, and its value then names
                            // the sub-area list that is downloaded.
                            curPage.SetSelectByText(selects[0], CurrentHouseData.Wymc, 1);

                            var id = curPage.GetFieldByHtmlElement(selects[0]).FieldValue;

                            if (selects.Count > 1)
                            {
                                string areaBody = PostHelper.DownloadString("http://admin.mysupa.com/images/statistics/ajax/?url=sub_area/publish_html/" + id + "area.html");
                                if (!string.IsNullOrEmpty(areaBody))
                                {
                                    // The reply holds '|'-separated "value:name" entries, and the
                                    // first one whose name matches CommName gives the sub-area.
                                    // For example, with "12:North|15:East Lake" and CommName
                                    // "East", "15" is chosen if ContainsString treats it as a
                                    // match; otherwise the first well-formed entry, "12", is used.
                                    string[] areaArr = areaBody.Split('|');
                                    bool find = false;
                                    string district = string.Empty;
                                    List<string[]> areaSet = new List<string[]>(areaArr.Length);  
                                    foreach (var item in areaArr)
                                    {
                                        // Entries without a ':' are dropped, so they can be
                                        // neither matched nor used as the fallback.
                                        string[] subArea = item.Split(':');
                                        if (subArea.Length > 1)
                                        {
                                            areaSet.Add(subArea);
                                            if (CrawlHelper.ContainsString(subArea[1], CurrentHouseData.CommName))
                                            {
                                                district = subArea[0];
                                                find = true;
                                                break;
                                            }
                                        }
                                    }
                                    
                                    if (!find && areaSet.Count > 0)
                                    {
                                        district = areaSet[0][0];
                                    }
                                    
                                    if (!string.IsNullOrEmpty(district))
                                    {
                                        curPage.SetFieldValue(selects[1], district);
                                    }
                                }

                               
                                
                            }

                            var inputs = div.GetElementsByTagName("input");

                            curPage.SetFieldValue(inputs[0], CurrentHouseData.Address);
                        }
                        else if (text.Contains("建筑年代："))
                        {
                            var inputs = div.GetElementsByTagName("input");
                            var field = curPage.GetFieldByHtmlElement(inputs[0]);
                            // Building age is written only when the field is empty, so an age
                            // already set from the estate lookup is kept.
                            if (string.IsNullOrEmpty(field.FieldValue))
                            {
                                field.FieldValue = CurrentHouseData.HouseAge.ToString();
                            }
                        }
                        else if (text.Contains("朝向："))
                        {
                            var inputs = div.GetElementsByTagName("input");
                            // The orientation radio is picked by the text of its parent element.
                            curPage.SelectedRadioByParentText(inputs[0], CurrentHouseData.ShortHouseOri, 8);
                        }
                        else if (text.Contains("装修情况："))
                        {
                            var inputs = div.GetElementsByTagName("input");
                            curPage.SelectedRadioByParentText(inputs[0], CurrentHouseData.ShortFitmentType, 3);
                        }
                        else if (text.Contains("配套设施："))
                        {
                            var inputs = div.GetElementsByTagName("input");
                            curPage.SelectedCheckboxByValues(inputs[0], CurrentHouseData.RentData.HouseHave);
                        }
                        else if (text.Contains("自定义编号："))
                        {
                            var inputs = div.GetElementsByTagName("input");
                            curPage.SelectedRadioByValue(inputs[0], CurrentHouseData.UserDefineCode);
                        }
                        else if (text.Contains("房源标题："))
                        {
                            var inputs = div.GetElementsByTagName("input");
                            // The custom title input is given the title cut by SubString to 25
                            // characters.
                            curPage.SelectedRadioByValue(inputs[0], CrawlHelper.SubString(CurrentHouseData.Title, 25));
                        }
                    }
                }
            }
            TextField tagField = curPage.GetFieldByName("propJournal.tags");
            // The same two fixed tags are checked on every listing.
            var crawlTags = new List<string>() { "交通便利", "随时看房" };
            
            curPage.SelectedCheckboxByParentText(tagField.Ele, crawlTags);

            curPage.SetValue("propJournal.title", CrawlHelper.SubString(CurrentHouseData.Title, 25));
            curPage.GetFieldByName("propJournal.content").FieldValue = CurrentHouseData.Content;
            curPage.GetFieldByName("propJournal.status").FieldValue = "2";

         
                // The post URL is the form's action resolved against CurUrl, or CurUrl itself when
                // the form has no action.
                string postUrl = curPage.Form.GetAttributeString("action", string.Empty);
                if (string.IsNullOrEmpty(postUrl))
                {
                    postUrl = CurUrl;
                }
                else 
                {
                    postUrl = GetContextUrl(CurUrl, postUrl);
                }
             
                string body = null;
                
                // The value entered in the temp_ price field is copied into the real price field
                // of the listing type being posted.
                if (CurrentHouseData.DataType == HouseDataType.Sell)
                {
                    curPage.GetFieldByName("propJournal.salePrice").FieldValue = curPage.GetFieldByName("temp_salePrice").FieldValue;
                }
                else 
                {
                    curPage.GetFieldByName("propJournal.rentPrice").FieldValue = curPage.GetFieldByName("temp_rentPrice").FieldValue;
                }
                
                PostHelper.PostForm(postUrl, CurUrl, curPage, null, ref body);
              
            
           
            
            if (!string.IsNullOrEmpty(body))
            {
                // 获取journalId
                string[] result = HouseHelper.Instance.ParseJsParam(body, '\'');

                // The reply is parsed as quoted script parameters; only exactly two values with
                // the first equal to "1" count as success, and the second is the journal id.
                if (result.Length == 2)
                {
                    if (result[0] == "1")
                    {
                        journalId = result[1];
                        // Loads the image upload page for the new journal; it must contain the
                        // upload heading before uploading starts.
                        string imagepageurl = GetContextUrl(CurUrl, "/evoimg/imageUpload.do?journalId=" + result[1]);

                        body = PostHelper.DownloadString(imagepageurl, CurUrl);
                        if (!string.IsNullOrEmpty(body) && body.Contains("上传房源图片"))
                        {
                            HtmlDocument htmlDoc = HtmlDocument.Create(body);
                            

                            // From here on, curPage is the image page's form1, which holds the
                            // coverImage, photoId and textValue fields used by UploadFile.
                            formEle = htmlDoc.GetElementById("form1");
                            curPage = new HousePostWebPage(formEle);

                            // Queues every image and starts the UploadImage and UploadFile loop.
                            _imageList = HouseHelper.Instance.ListToQueue(CurrentHouseData.AllImages);
                            UploadImage();
                        }
                        else 
                        {
                            LogManager.Error(Tag + "SubmitForm:" + body);
                            DoNext();
                        }
                    }
                    else
                    {
                        LogManager.Error(Tag + "SubmitForm:" + body);
                        DoNext();
                    }
                }
                else 
                {
                    LogManager.Error(Tag + "SubmitForm:" + body);
                    DoNext();
                }
            }
            else
            {
                DoNext();
            }
        }


        /// <summary>
        /// Uploads one queued image per call through UploadFile, which calls back here. Once the
        /// queue is empty, it posts the image form to save the journal and reports success with the
        /// view URL.
        /// </summary>
        private void UploadImage()
        {

            if (_imageList.Count > 0)
            {
                HouseImage img = _imageList.Dequeue();
                UploadFile(img);
            }
            else
            {
                // The save post sends curPage, the image form that holds the cover and caption
                // values set during the uploads.
                string url = GetContextUrl(CurUrl, "/evoimg/saveImageUpload.do?subType=2&journalId=" + journalId);
              
               string body = null;

                PostHelper.PostForm(url, CurUrl, curPage, null, ref body);
              
                if (!string.IsNullOrEmpty(body))
                {
                    // The reply must contain the success text; the first link with a journalId
                    // parameter gives the id used in the public view URL, which also uses CityId.
                    if (body.Contains("成功"))
                    {
                        string viewUrl = null;
                        HtmlDocument htmlDoc = HtmlDocument.Create(body);
                        string viweId2 = null;

                        foreach (var item in htmlDoc.GetElementsByTagName("a"))
                        {
                            string href = item.GetAttributeString("href", string.Empty);
                            if (!string.IsNullOrEmpty(href) && href.IndexOf("journalId") > -1)
                            {
                                viweId2 = HouseHelper.Instance.GetUrlParamByName(href, "journalId");
                                viewUrl = "http://" + this.CityId + ".item.mysupa.com/property/" + viweId2 + ".html";
                                break;
                            }
                        }

                        // Success is reported even when no such link was found, in which case
                        // viewUrl stays null.
                        ItemPostStop(HousePostStatus.Create(true, viewUrl, journalId));
                    }
                    else
                    {
                        LogManager.Error(Tag + "UploadImage:" + body);
                        DoNext(); 
                    }
                }
                else 
                {
                    DoNext();
                }
               
            }
        }

        /// <summary>
        /// Uploads a single image and records the returned path and id in the image form, then
        /// calls UploadImage to continue with the next image.
        /// </summary>
        private void UploadFile(HouseImage img)
        {
            string picType = null;
            // Only room, estate and layout images get a picType code; any other type leaves it
            // null, so the URL carries an empty type value.
            switch (img.ImageType)
            {
                case HouseImageEnum.Shi:
                    picType = "5";
                    break;
                case HouseImageEnum.XiaoQu:
                    picType = "1";
                    break;
                case HouseImageEnum.Huxing:
                    picType = "3";
                    break;
            }

            string uploadUrl = "http://admin.mysupa.com/evoimg/ajaxImageUploadFile.do?type=" + picType + "&numPic=" + imageCount + "&journalId=" + journalId;

            var dataFields = new Dictionary<string, string>();
            dataFields["picType"] = picType;

            // Sends the image as a multipart field named "pic" with content type image/jpeg, along
            // with picType as an extra field.
            string body = UploadImage(img, dataFields, null, uploadUrl, CurUrl, "pic", "image/jpeg");
            if (!string.IsNullOrEmpty(body))
            {
                var doc = HtmlDocument.Create(body);
                try
                {
                    // The reply's last script is reduced to the text between "('" and "')" and
                    // split on commas; it is used only when it does not contain "error" and has
                    // more than five parts.
                    string jsStr = SuperUploadImage.GetLastJs(doc);
                    if (!string.IsNullOrEmpty(jsStr))
                    {
                        CrawlHelper.TrySubString1(jsStr, "('", "')", ref jsStr);
                        
                        if (!jsStr.Contains("error"))
                        {
                            string[] results = jsStr.Split(',');
                            if (results != null && results.Length > 5)
                            {
                                // The first image that uploads successfully becomes the cover:
                                // part 1 is its path on the picture host, and photoId is "1".
                                if (imageCount == 0)
                                {
                                    curPage.GetFieldById("coverImage").FieldValue = "http://pic.mysupa.com/" + results[1];
                                    curPage.GetFieldById("photoId").FieldValue = "1"; //封面的ID                               
                                }

                                imageCount++;

                                // textValue collects "id:caption" pairs joined by commas, for
                                // example "7:Bedroom,9:EastLakeTypeA" after two images. Room
                                // images are captioned with their Title, and other images with
                                // AreaName followed by HouseTypeName.
                                var emptyField = curPage.GetFieldById("textValue");
                                string newText = null;
                                if (img.ImageType == HouseImageEnum.Shi)
                                {
                                    newText = results[2] + ":" + img.Title;
                                }
                                else
                                {
                                    newText = results[2] + ":" + CurrentHouseData.AreaName + img.HouseTypeName;
                                }

                                if (string.IsNullOrEmpty(emptyField.FieldValue))
                                {
                                    emptyField.FieldValue = newText;
                                }
                                else
                                {
                                    emptyField.FieldValue = emptyField.FieldValue + "," + newText;
                                }

                                // Together with the increment above, imageCount rises by two for
                                // each successful image, so numPic in the next upload URLs runs 0,
                                // 2, 4.
                                imageCount++;
                            }
                        }
                        
                    }
                }
                catch (Exception ex)
                {
                    // A parsing error is logged and that image's results are dropped, but
                    // uploading still continues below.
                    LogManager.Error("GanjiVip.UploadItem.SetCallback error", ex);
                }
            }
            // Runs whether or not this upload succeeded, so one failed image does not stop the
            // remaining images or the final save.
            UploadImage();
        }
    }
}
