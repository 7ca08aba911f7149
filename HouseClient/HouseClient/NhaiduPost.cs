using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using Openlab.Utils.Html;
using System.Threading;
using System.Drawing;
using Openlab.Utils;
using HouseClient.SynolinHelpers;

namespace HouseClient
{
    public class NhaiduPost : HousePostBase
    {
        /// <summary>
        /// Holds the login form during login and is replaced by the listing form for each post.
        /// </summary>
        private HousePostWebPage curPage = null;

        private string loginUrl = "http://house.nhaidu.com/?action-login";

        private string sellManagerUrl = null;
        private string rentManagerUrl = null;

        private string sellPostUrl = null;
        private string rentPostUrl = null;

        private string Tag = "NhaiduPost.";

        public NhaiduPost()
            : base(Encoding.UTF8)
        { }

        protected override void LoginProc()
        {
            CurUrl = loginUrl;
            string loginPageText = PostHelper.DownloadString(loginUrl);
            if (!string.IsNullOrEmpty(loginPageText))
            {
                HtmlDocument doc = HtmlDocument.Create(loginPageText);
                HtmlElement formEle = doc.GetElementById("loginform");
                curPage = new HousePostWebPage(formEle);

                TextField seccode = curPage.GetFieldByName("seccode");
                curPage.SetValue("username", CurrentSiteUser.UserName);
                curPage.SetValue("password", CurrentSiteUser.Password);
                if (seccode == null)
                {
                    SubmitLogin(string.Empty);
                }
                else
                {
                    // The captcha image is shown to the user. Login continues in
                    // InputImageCodeCallback once the code is entered.
                    UserInputImageCode.Invoke(new InputImageCodeArgs(this, ReGetImageCode(), "请输入登录验证码"));
                }
            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        public override void InputImageCodeCallback(string imageCode, Action<bool,string> callback)
        {
            string checkUrl = "http://house.nhaidu.com/do.php?action=register&inajax=1&op=checkseccode&seccode=" + imageCode;
            Dictionary<string, string> addReq = new Dictionary<string, string>();
            addReq["x-requested-with"] = "XMLHttpRequest";
            string status = null, error = null;
            PostHelper.DownloadString(checkUrl, loginUrl, addReq,ref status,ref error);
            // The check response must contain "succeed". Otherwise the site's message between
            // "CDATA[" and "]" is passed back as the error, and the login form is not submitted.
            if (!string.IsNullOrEmpty(status) && status.Contains("succeed"))
            {
                callback(true, string.Empty);
            }
            else
            {              
                CrawlHelper.TrySubString(status, "CDATA[", "]", ref error);
                callback(false, error);
                return;
            }            
            //验证码正确才提交登录信息
            if (!_isLogin)
            {
                // The login is submitted only once the code has been accepted, and only while not
                // yet logged in, so a later code check does not log in again.
                SubmitLogin(imageCode);
            }
        }

        public override Image ReGetImageCode()
        {
            string imageUrl = "http://house.nhaidu.com/do.php?action=seccode&rand=" + _ran.Next();
            Image img = PostHelper.GetImage(imageUrl, loginUrl, null);
            // The captcha response sets cookies that the code check and the login post must send
            // back. They are stored for ".nhaidu.com" with path "/", and an existing cookie of the
            // same name has its value updated so no duplicate is added.
            GetCookie();
            return img;
        }

        private void GetCookie()
        {
            // This reads the headers of the last response held by BrowseModel, so it must run
            // straight after the image download and before any other request.
            CookieCollection colle = PostHelper.GetCookiesFromReponseHead(PostHelper.BrowseModel.Response.Headers["Set-Cookie"], PostHelper.BrowseModel.Response.ResponseUri.Host);
            foreach(Cookie c in colle)
            {
                Cookie tempC = PostHelper.FindCookie(loginUrl, c.Name);
                if (tempC == null)
                {
                    PostHelper.SetCookie(new Cookie(c.Name, c.Value, "/", ".nhaidu.com"));
                }
                else
                {
                    tempC.Value = c.Value;
                }
            }
        }

        public override void ReGetImageCode(Action<Image> callback)
        {
            callback(ReGetImageCode());
        }

        private void SubmitLogin(string imgCode)
        {
            string respText = null;
            if (!string.IsNullOrEmpty(imgCode))
            {
                curPage.SetValue("seccode", imgCode);
            }

            // The form action may be relative, so it is resolved against the login page URL.
            string loginPostUrl = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));
            PostHelper.PostForm(loginPostUrl, curPage, ref respText);

            //检查登录状态
            if (!string.IsNullOrEmpty(respText))
            {
                if (respText.Contains("成功登录"))
                {
                    //保存登录身份信息的cookie

                    CookieCollection colle = PostHelper.GetCookiesFromReponseHead(PostHelper.BrowseModel.Response.Headers["Set-Cookie"], PostHelper.BrowseModel.Response.ResponseUri.Host);
                    foreach (Cookie c in colle)
                    {                      
                        PostHelper.SetCookie(new Cookie(c.Name, c.Value, "/", "house.nhaidu.com"));
                    }

                    // On the control panel, link text identifies the pages for posting and
                    // managing sale and rental listings.
                    respText = PostHelper.DownloadString(GetContextUrl(CurUrl, "/cp.php"));

                    HtmlDocument respDoc = HtmlDocument.Create(respText);
                    foreach (HtmlElement ele in respDoc.GetElementsByTagName("a"))
                    {
                        if (CrawlHelper.ContainsString(ele.Text, "发布出售信息"))
                        {
                            // Only the first matching post link is kept. Manager links are
                            // overwritten, so the last match wins.
                            if(string.IsNullOrEmpty(sellPostUrl))
                               sellPostUrl = GetContextUrl(CurUrl, ele.GetAttributeString("href", string.Empty)).Replace("&amp;", "&");
                        }
                        else if (CrawlHelper.ContainsString(ele.Text, "二手房管理"))
                        {
                            sellManagerUrl = GetContextUrl(CurUrl, ele.GetAttributeString("href", string.Empty)).Replace("&amp;", "&");
                        }
                        else if (CrawlHelper.ContainsString(ele.Text, "租房管理"))
                        {
                            rentManagerUrl = GetContextUrl(CurUrl, ele.GetAttributeString("href", string.Empty)).Replace("&amp;", "&");
                        }
                        else if (CrawlHelper.ContainsString(ele.Text, "发布出租信息"))
                        {
                            if(string.IsNullOrEmpty(rentPostUrl))
                               rentPostUrl = GetContextUrl(CurUrl, ele.GetAttributeString("href", string.Empty)).Replace("&amp;", "&");
                        }
                    }

                    // Both post links are required. An account that lacks either one is reported
                    // as a personal account that must register as an agent.
                    if (string.IsNullOrEmpty(rentPostUrl) || string.IsNullOrEmpty(sellPostUrl))
                    {
                        LogManager.Error(Tag + "LoginProc:" + respText);
                        LoginCallback(false, "您是个人用户，请注册为经纪人账号");
                    }
                    else
                    {
                        LoginCallback(true, string.Empty);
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

        public override bool CheckLogin()
        {
            // The session counts as valid when the sale posting page still contains its "标题"
            // field.
            return CheckLogin(sellPostUrl, "标题");
        }

        protected override void PostHouseData()
        {
            //出租还是出售
            string url = CurrentHouseData.DataType == HouseDataType.Sell ? sellPostUrl : rentPostUrl;
            if (string.IsNullOrEmpty(url))
            {
                PostNext("您是个人用户，请注册为经纪人账号");
                return;
            }

            //防止用户发布速度过快否则会出现错误:您需要等待30秒才能进行此操作
            Thread.Sleep(10 * 1000);

            //获取输入页面
            string pageText = PostHelper.DownloadString(url);
            CurUrl = url;
            if (!string.IsNullOrEmpty(pageText))
            {
                // CurUrl is set to the form page just above so that relative upload and submit
                // URLs resolve against it.
                curPage = HousePostWebPage.Create(pageText);

                // Rows are matched by their label text and only the first matching branch runs, so
                // branch order matters. "标题图片" must come before "标题", and "面积" must exclude
                // "实用面积", or those rows would fill the wrong fields.
                foreach (HtmlElement ele in curPage.Form.GetElementsByTagName("tr"))
                {
                    string text = ele.Text;
                    if (!string.IsNullOrEmpty(text))
                    {
                        if (text.Contains("标题图片"))
                        {
                            continue;
                        }
                        else if (text.Contains("标题"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            // The title is limited to 15 by CrawlHelper.SubString before it is
                            // filled in.
                            curPage.SetFieldValue(col[0], CrawlHelper.SubString(CurrentHouseData.Title, 15));
                        }
                        else if (text.Contains("区域"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("select");
                            curPage.SetSelectByText(col[0], CurrentHouseData.Wymc, -1);
                        }
                        else if (text.Contains("户型"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("select");
                            HouseType ht = CurrentHouseData.HouseType;
                            // The four selects are filled in order: rooms, halls, toilets,
                            // balconies. The row must hold at least four selects.
                            curPage.SetSelectByText(col[0], ht.RoomCount.ToString(), -1);
                            curPage.SetSelectByText(col[1], ht.OfficeCount.ToString(), -1);
                            curPage.SetSelectByText(col[2], ht.ToiletCount.ToString(), -1);
                            curPage.SetSelectByText(col[3], ht.BalconyCount.ToString(), -1);
                        }
                        else if (text.Contains("类型"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            string proType = CurrentHouseData.SubTypeName;
                            // For flats and villas, the subtype name is replaced by a storey
                            // class. Above 12 floors gives high-rise, above 7 up to 12 gives
                            // mid-high-rise, and 7 or fewer gives multi-storey. For example,
                            // FloorNum 12 gives "小高层住宅".
                            if (CurrentHouseData.SubType == HouseDataSubType.Flat || CurrentHouseData.SubType == HouseDataSubType.Villa)
                            {
                                //使用住宅分类信息
                                if (CurrentHouseData.HouseFloor.FloorNum > 12)
                                {
                                    proType = "高层住宅";
                                }
                                else if (CurrentHouseData.HouseFloor.FloorNum > 7)
                                {
                                    proType = "小高层住宅";
                                }
                                else
                                {
                                    proType = "多层住宅";
                                }
                            }
                            //类型（如住宅、别墅等）
                            curPage.SelectRadioByNextText(col[0], proType, 0);
                        }
                        else if ((text.Contains("租金") || text.Contains("总价")) && !text.Contains("押金要求"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            curPage.SetFieldValue(col[0], CurrentHouseData.Price.ToString());
                            // Runs for both the rent row and the total price row, after the price
                            // field is set.
                            SetPriceRange();
                        }
                        else if (text.Contains("面积") && !text.Contains("实用面积"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            curPage.SetFieldValue(col[0], CurrentHouseData.BuildArea.ToString());
                            //面积段
                            string areaRange = null;
                            // Each band includes its upper bound. For example, 70 gives "40-70㎡"
                            // and 70.5 gives "70-100㎡".
                            float fsArea = CurrentHouseData.BuildArea;
                            if (fsArea <= 40)
                            {
                                areaRange = "40㎡以下";
                            }
                            else if (fsArea > 40 && fsArea <= 70)
                            {
                                areaRange = "40-70㎡";
                            }
                            else if (fsArea > 70 && fsArea <= 100)
                            {
                                areaRange = "70-100㎡";
                            }
                            else if (fsArea > 100 && fsArea <= 150)
                            {
                                areaRange = "100-150㎡";
                            }
                            else if (fsArea > 150 && fsArea <= 200)
                            {
                                areaRange = "150-200㎡";
                            }
                            else if (fsArea > 200)
                            {
                                areaRange = "200㎡以上";
                            }
                            // The area band is set by field name rather than through the row's
                            // inputs.
                            curPage.SetValue("area_range", areaRange);
                        }
                        else if (text.Contains("实用面积"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            curPage.SetFieldValue(col[0], CurrentHouseData.UseArea.ToString());
                        }
                        else if (text.Contains("小区"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            curPage.SetFieldValue(col[0], CrawlHelper.SubString(CurrentHouseData.AreaName, 20));
                        }
                        else if (text.Contains("地址"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            curPage.SetFieldValue(col[0], CrawlHelper.SubString(CurrentHouseData.Address, 20));
                        }
                        else if (text.Contains("楼层"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            curPage.SetFieldValue(col[0], CurrentHouseData.HouseFloor.ProFloor.ToString());
                            // The first input takes the listing's own floor, the second the
                            // building's total floors.
                            curPage.SetFieldValue(col[1], CurrentHouseData.HouseFloor.FloorNum.ToString());
                        }
                        else if (text.Contains("电梯") && text.Contains("带电梯"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            bool haveEle = false;
                            if (CurrentHouseData.SubType == HouseDataSubType.Flat)
                            {
                                // A flat counts as having a lift only above 8 floors. Offices and
                                // shops look for "梯" in their base services, and every other
                                // subtype stays without a lift.
                                if (CurrentHouseData.HouseFloor.FloorNum > 8)
                                {
                                    haveEle = true;
                                }
                            }
                            else if (CurrentHouseData.SubType == HouseDataSubType.Office)
                            {
                                haveEle = FuFangWang.CheckHaveText(CurrentHouseData.OfficeData.BaseService, "梯");
                            }
                            else if (CurrentHouseData.SubType == HouseDataSubType.Shop)
                            {
                                haveEle = FuFangWang.CheckHaveText(CurrentHouseData.ShopData.BaseService, "梯");
                            }
                            curPage.SelectRadioByNextText(col[0], haveEle ? "带电梯" : "不带电梯", -1);
                        }
                        else if (text.Contains("朝向"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            curPage.SelectRadioByNextText(col[0], CurrentHouseData.HouseOri, -1);
                        }
                        else if (text.Contains("装修"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            curPage.SelectRadioByNextText(col[0], CurrentHouseData.ShortGanjiFitmentType, -1);
                        }
                        else if (text.Contains("方式"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            curPage.SelectRadioByNextText(col[0], CurrentHouseData.RentData.RentTypeString, -1);
                            // The third input of the row is used to select the restriction
                            // options.
                            curPage.SelectRadioByNextText(col[2], CurrentHouseData.RentData.Restrict, -1);
                        }
                        else if (text.Contains("最短租期"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            // The minimum lease is always set to half a year.
                            curPage.SelectRadioByNextText(col[0], "半年", 1);
                        }
                        else if (text.Contains("押金要求"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            HousePayment hp = CurrentHouseData.RentData.Payment;
                            string payment = "面议";
                            // A deposit of 1, 2 or 3 months maps to one month, two months or one
                            // quarter. Any other count, including 0, stays "面议".
                            if (hp.DepositNum == 1)
                            {
                                payment = "一月租金";
                            }
                            else if (hp.DepositNum == 2)
                            {
                                payment = "两月租金";
                            }
                            else if (hp.DepositNum == 3)
                            {
                                payment = "一季租金";
                            }
                            curPage.SelectRadioByNextText(col[0], payment, -1);
                        }
                        else if (text.Contains("配套设施"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            // Rental facilities are always ticked first, then the subtype's own
                            // service or feature list is ticked in the same checkbox group.
                            curPage.SelectedCheckboxByNextText(col[0],CurrentHouseData.RentData.HouseHave);

                            if (CurrentHouseData.SubType == HouseDataSubType.Office)
                            {
                                curPage.SelectedCheckboxByNextText(col[0], CurrentHouseData.OfficeData.BaseService);
                            }
                            else if (CurrentHouseData.SubType == HouseDataSubType.Shop)
                            {
                                curPage.SelectedCheckboxByNextText(col[0], CurrentHouseData.ShopData.BaseService);
                            }
                            else if (CurrentHouseData.SubType == HouseDataSubType.Villa)
                            {
                                curPage.SelectedCheckboxByNextText(col[0], CurrentHouseData.VillaData.HaveList);
                            }
                        }
                        else if (text.Contains("建筑年代"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("select");
                            curPage.SetSelectByText(col[0], CurrentHouseData.HouseAge.ToString(), 0);
                        }
                        else if (text.Contains("房源特色"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("input");
                            // This picks two different features out of three. If the second draw
                            // repeats the first, the next entry is taken instead, wrapping from
                            // the last to the first. For example, draws 2 then 2 give indexes 2
                            // and 0, "适合居家" and "成熟商圈". With one earlier pick among three entries,
                            // the shifted index is always different.
                            List<string> tseList = new List<string>(new string[] { "成熟商圈", "交通便利", "适合居家" });
                            List<string> selectList = new List<string>(2);
                            for (int i = 0; i < 2; i++)
                            {
                                int index = _ran.Next(0, tseList.Count);
                                if (!selectList.Contains(tseList[index]))
                                {
                                    selectList.Add(tseList[index]);
                                }
                                else
                                {
                                    if (index == tseList.Count - 1)
                                    {
                                        index = 0;
                                    }
                                    else
                                    {
                                        index += 1;
                                    }
                                    selectList.Add(tseList[index]);
                                }
                            }                            
                            curPage.SelectedCheckboxByNextText(col[0], selectList);
                        }
                        else if (text.Contains("产权性质"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("select");
                            // The ownership type is always personal.
                            curPage.SetSelectByText(col[0], "个人产权", 0);
                        }
                        else if (text.Contains("房源分类") || text.Contains("出租分类"))
                        {
                            HtmlElementCollection col = ele.GetElementsByTagName("select");
                            // The listing class is always marked as urgent sale or urgent rent,
                            // depending on the listing type.
                            curPage.SetSelectByText(col[0], CurrentHouseData.DataType == HouseDataType.Sell ? "急售" : "急租", 0);
                        }
                    }
                }

                //content
                curPage.SetValue("message", CurrentHouseData.Content);

                UploadImages();
            }
            else
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Fills "price_range" from the price. Rentals use yuan bands and sales use 万 bands, and
        /// each band includes its upper bound. For example, a rent of 1000 gives "500-1000元", a
        /// sale of 130 gives "100-130万", and 130.5 gives "130万以上".
        /// </summary>
        private void SetPriceRange()
        {
            float priceNum = CurrentHouseData.Price;
            string priceRange = string.Empty;
            if (CurrentHouseData.DataType == HouseDataType.Rent)
            {
                if (priceNum <= 500)
                {
                    priceRange = "500元以下";
                }
                else if (priceNum > 500 && priceNum <= 1000)
                {
                    priceRange = "500-1000元";
                }
                else if (priceNum > 1000 && priceNum <= 1500)
                {
                    priceRange = "1000-1500元";
                }
                else if (priceNum > 1500 && priceNum <= 2000)
                {
                    priceRange = "1500-2000元";
                }
                else if (priceNum > 2000)
                {
                    priceRange = "2000元以上";
                }
            }
            else
            {
                if (priceNum <= 40)
                {
                    priceRange = "40万以下";
                }
                else if (priceNum > 40 && priceNum <= 60)
                {
                    priceRange = "40-60万";
                }
                else if (priceNum > 60 && priceNum <= 80)
                {
                    priceRange = "60-80万";
                }
                else if (priceNum > 80 && priceNum <= 100)
                {
                    priceRange = "80-100万";
                }
                else if (priceNum > 100 && priceNum <= 130)
                {
                    priceRange = "100-130万";
                }
                else if (priceNum > 130)
                {
                    priceRange = "130万以上";
                }
                
            }
            curPage.SetValue("price_range", priceRange);
        }

        private void UploadImages()
        {
            //http://house.nhaidu.com/batch.upload.php?mode=0
            string uploadUrl = GetContextUrl(CurUrl, "/batch.upload.php?mode=0");
            //最多6张图片
            List<HouseImage> imageList = CurrentHouseData.AllImages;
            // At most six images are uploaded. GetRange makes a new list, so AllImages itself is
            // left unchanged.
            if (imageList.Count > 6)
            {
                imageList = imageList.GetRange(0, 6);
            }
            HouseImage currentImage;
            foreach (var img in imageList)
            {
                currentImage = img;

                // Each upload sends every current form field plus the image title as
                // "uploadsubject0". Fields with a repeated name, such as several "divupload[]",
                // collapse to the last value in this dictionary.
                Dictionary<string, string> reqPram = new Dictionary<string, string>();
                reqPram["uploadsubject0"] = currentImage.Title; 
                foreach (var f in curPage.Fields)
                {
                    reqPram[f.FieldName] = f.FieldValue;
                }
                string respText = UploadImage(currentImage, reqPram, null, uploadUrl, CurUrl, "localfile", "image/pjpeg");//image/pjpeg
                // A failed or unrecognised upload is skipped without an error, and the listing is
                // still submitted with the images that did succeed.
                if (!string.IsNullOrEmpty(respText))
                {
                    if (respText.Contains("成功上传"))
                    {
                        string pid = null;
                        // The first value=\"...\" in the escaped script response is taken as the
                        // picture id. Only the first upload fills "picid", since later ones find
                        // the field already present. Every id is also added as its own
                        // "divupload[]" field.
                        if (CrawlHelper.TrySubString(respText, "value=\\\"", "\\\"", ref pid))
                        {
                            TextField pidField = curPage.GetFieldByName("picid");
                            if (pidField == null)
                            {
                                curPage.SetValue("picid", pid);
                            }
                            TextField pField = new TextField("divupload[]", pid);
                            curPage.AddField(pField);

                            string insertImgHtml = null;
                            if (CrawlHelper.TrySubString(respText, ".insertHtml('", "')", ref insertImgHtml))
                            {
                                // The snippet comes HTML-escaped inside a script call. It is
                                // unescaped and appended to the listing text after a line break,
                                // with &quot; turned into single quotes. This relies on "message"
                                // having been set before UploadImages is called.
                                insertImgHtml = insertImgHtml.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "'");
                                TextField contField = curPage.GetFieldByName("message");
                                contField.FieldValue += "<br />" + insertImgHtml;
                            }
                        }
                    }
                }
            }

            string postUrl = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));
            string respText2 = null;
            PostHelper.PostForm(postUrl, curPage, ref respText2);
            if (!string.IsNullOrEmpty(respText2))
            {
                // Any response containing "成功" counts as a successful post.
                if (respText2.Contains("成功"))
                {
                    //贴子管理区分出租
                    string managerUrl = CurrentHouseData.DataType == HouseDataType.Rent ? rentManagerUrl : sellManagerUrl;
                    // The manager page is chosen by listing type, because sale and rental listings
                    // are listed on separate pages.
                    respText2 = PostHelper.DownloadString(managerUrl);

                    string itemUrl = null;
                    string itemId = string.Empty;
                    if (!string.IsNullOrEmpty(respText2))
                    {
                        HtmlDocument doc = HtmlDocument.Create(respText2);
                        foreach (HtmlElement ele in doc.GetElementsByTagName("a"))
                        {
                            // The first link whose href contains "-itemid-", or whose text
                            // contains the title, is taken as the new listing. The id is the text
                            // after the marker, e.g. "...-itemid-123" gives "123". If no link
                            // matches, success is still reported with a null link and an empty id.
                            if (ele.GetAttributeString("href", string.Empty).Contains("-itemid-") || CrawlHelper.ContainsString(ele.Text, CurrentHouseData.Title))
                            {
                                itemUrl = ele.GetAttributeString("href", string.Empty);
                                itemId = itemUrl.Substring(itemUrl.IndexOf("-itemid-") + "-itemid-".Length);
                                break;
                            }
                        }
                    }

                    ItemPostStop(HousePostStatus.Create(true, itemUrl, itemId));
                    return;
                }
                else
                {
                    LogManager.Error("NhaiduPost.Uploadimages:" + respText2);
                    HtmlDocument doc = HtmlDocument.Create(respText2);
                    string promptTxt = null;
                    foreach (HtmlElement ele in doc.GetElementsByTagName("div"))
                    {
                        // The site's error text is read from the first div with class "content".
                        // The repeat-post check and the generic message are used only when no such
                        // text is found.
                        if (ele.CssClass == "content")
                        {
                            promptTxt = ele.Text.Trim();
                            break; 
                        }
                    }
                    if (string.IsNullOrEmpty(promptTxt))
                    {
                        if (respText2.Contains("重复发布"))
                        {
                            promptTxt = "请不要重复发布您个人已经发布过的房源";
                        }
                        else
                        {
                            promptTxt = StringResource.FormError;
                        }
                    }
                    PostNext(promptTxt);
                    return;
                }
               
            }
            else
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }
    }
}
