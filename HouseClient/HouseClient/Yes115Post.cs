/*
 * Automates a broker account on a house-listing site over HTTP: it logs in, publishes a listing,
 * and deletes or refreshes a listing by its site id. LoginProc builds the login and form URLs from
 * CityId and stores them in fields, so it has to run before CheckLogin or PostHouseData use them.
 * PostHouseData picks the form URL by data type and subtype, fills the form row by row from
 * CurrentHouseData, uploads up to eight images, submits the form, and then reads the new listing's
 * id back from the manage page. Outcomes are passed to LoginCallback, ItemPostStop or PostNext.
 * curPage holds whichever form is being worked on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;
using Openlab.Utils.Html;

namespace HouseClient
{
    /// <summary>
    /// Site-specific poster built on HousePostBase. It overrides the LoginProc, CheckLogin,
    /// PostHouseData, DeleteHouseData and RefreshHouseData hooks.
    /// </summary>
    public class Yes115Post : HousePostBase
    {
        public Yes115Post() : base(Encoding.UTF8) { }
        /// <summary>
        /// Prefix for the log entry written when the post form does not load.
        /// </summary>
        private string Tag = "yes515.";
        /// <summary>
        /// loginUrl and the six form URLs below stay null until LoginProc builds them from CityId.
        /// </summary>
        private string loginUrl = null;
        /// <summary>
        /// The form currently being filled: the login form, the post form, or a manage-page search
        /// form. BindAreaValue writes into it, so it must hold the post form while the area fields
        /// are bound.
        /// </summary>
        private HousePostWebPage curPage = null;
        private string officeSellUrl = null;
        private string officeRentUrl = null;
        private string shopSellUrl = null;
        private string shopRentUrl = null;
        private string sellUrl = null;
        private string rentUrl = null;
        protected override void LoginProc()
        {
            //登录
            loginUrl = "http://" + CityId + ".yes515.com/login.html";
            sellUrl = "http://" + CityId + ".yes515.com/member/brokermember/fabuesf?sortType=esf";
            rentUrl = "http://" + CityId + ".yes515.com/member/brokermember/zfrent?sortType=zf";
            // Office and shop forms use the same sale and rent paths as the home forms. They
            // differ only in the sortType value and the added continue flag.
            officeRentUrl = "http://" + CityId + ".yes515.com/member/brokermember/zfrent?sortType=xzl&continue=1";
            officeSellUrl = "http://" + CityId + ".yes515.com/member/brokermember/fabuesf?sortType=xzl&continue=1";
            shopRentUrl = "http://" + CityId + ".yes515.com/member/brokermember/zfrent?sortType=sp&continue=1";
            shopSellUrl = "http://" + CityId + ".yes515.com/member/brokermember/fabuesf?sortType=sp&continue=1";
            // A null or empty login page goes to the outer else and is reported as a network
            // error.
            string html = PostHelper.DownloadString(loginUrl);

            //提交登录信息
            if (!string.IsNullOrEmpty(html))
            {
                //跳过到登录页面
                curPage = HousePostWebPage.Create(html);
                curPage.SetValue("userName", CurrentSiteUser.UserName);
                curPage.SetValue("userPass", CurrentSiteUser.Password);
                curPage.SetValue("cosup", "true");
                string gotoUrl = GetContextUrl(loginUrl, curPage.Form.GetAttributeString("action", string.Empty));

                //进入登录页面
                PostHelper.PostForm(gotoUrl, curPage, out html);
                if (!string.IsNullOrEmpty(html))
                {
                    string pageUrl = null;
                    // A successful post answers with a refresh redirect. The target is the text
                    // after ';URL=' up to the next double quote, resolved against loginUrl. A
                    // reply without that text is treated as a failed login.
                    if (CrawlHelper.TrySubString(html, ";URL=", "\"", out pageUrl))
                    {
                        //跳转
                        pageUrl = GetContextUrl(loginUrl, pageUrl);
                        html = PostHelper.DownloadString(pageUrl);

                        //检验是否登录成功
                        if (html.Contains("[经纪人]"))
                        {
                            //登录成功
                            LoginCallback(true, string.Empty);
                        }
                        else
                        {
                            LoginCallback(false, "登录成功，但您不是经纪人");
                        }
                    }
                    else
                    {
                        // The error text comes from the first p element with class login-cue. If
                        // there is no such element, LoginCallback receives a null message.
                        string strErrorMsg = null;
                        var htmlDoc = HtmlDocument.Create(html);
                        foreach (var element in htmlDoc.GetElementsByTagName("p"))
                        {
                            if (element.CssClass == "login-cue")
                            {
                                strErrorMsg = element.Text;
                                break;
                            }
                        }
                        LoginCallback(false, strErrorMsg);
                    }
                }
                else
                {
                    LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
                }
            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }

        }

        /// <summary>
        /// Checks the session against the home-sale form page, using the same title label that
        /// PostHouseData looks for to tell that the form loaded. sellUrl is null until LoginProc
        /// has run.
        /// </summary>
        public override bool CheckLogin()
        {
            return CheckLogin(sellUrl, "标题：");
        }

        /// <summary>
        /// Opens the form for the current listing, fills it, uploads the images, submits it and
        /// reports the outcome. If a login page comes back in place of the form, it logs in again
        /// and reruns itself from the start.
        /// </summary>
        protected override void PostHouseData()
        {
            // Any DataType other than CRSellHouse takes the rent URL, and the office and shop
            // subtypes then override it. Example: a rent listing with subtype SpecialShop ends on
            // shopRentUrl.
            CurUrl = CurrentHouseData.DataType == HouseDataType.CRSellHouse ? sellUrl : rentUrl;
            if (CurrentHouseData.SubType == HouseDataSubType.OfficeBuliding)
            {
                CurUrl = CurrentHouseData.DataType == HouseDataType.CRSellHouse ? officeSellUrl : officeRentUrl;
            }
            else if (CurrentHouseData.SubType == HouseDataSubType.SpecialShop)
            {
                CurUrl = CurrentHouseData.DataType == HouseDataType.CRSellHouse ? shopSellUrl : shopRentUrl;
            }

            string html = PostHelper.DownloadString(CurUrl, CurUrl);
            if (!string.IsNullOrEmpty(html))
            {
                // Only a page with the title label counts as the loaded post form. Any other page,
                // such as a login or tips page, goes to the else branch.
                if (html.Contains("标题："))
                {
                    //获取填写表单
                    string formHtml = HousePostWebPage.GetFormHtmlByIndex(html, 2);

                    //生成表单对象
                    curPage = HousePostWebPage.Create(formHtml);
                    // Each field row is a p element with class s-p-tag. Its label text decides
                    // which CurrentHouseData value goes into which control, and the controls are
                    // addressed by their position within the row.
                    foreach (var element in curPage.Form.GetElementsByTagName("p"))
                    {
                        //取得表单字段
                        HtmlElement parentElement = element;
                        if (parentElement.CssClass == "s-p-tag")
                        {
                            string text = parentElement.Text;
                            if (text.Contains("类别："))
                            {
                                var childElements = parentElement.GetElementsByTagName("select");
                                curPage.SetSelectByText(childElements[0], CurrentHouseData.SubTypeName);
                            }
                            else if (text.Contains("区域：") || text.Contains("区域地址："))
                            {
                                // The row holds three cascading selects. Only the first is set by
                                // text; the second and third get their values from BindAreaValue,
                                // which asks the server for the options of each level.
                                var childElements = parentElement.GetElementsByTagName("select");
                                curPage.SetSelectByText(childElements[0], CurrentHouseData.City);
                                var field1 = curPage.GetFieldByHtmlElement(childElements[0]);
                                var field2 = curPage.GetFieldByHtmlElement(childElements[1]);
                                var field3 = curPage.GetFieldByHtmlElement(childElements[2]);

                                // Order matters here. The first call sets field2 by name, choosing
                                // from the city's options by Wymc. The second call then reads
                                // field2.FieldValue to request the third level and chooses from it
                                // by CommName.
                                BindAreaValue("cityId", field1.FieldValue, field2.FieldName, CurrentHouseData.Wymc);
                                BindAreaValue("zoneId", field2.FieldValue, field3.FieldName, CurrentHouseData.CommName);
                            }
                            else if (text.Contains("标题："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                // Free-text values are cut with CrawlHelper.SubString before they
                                // are set: title to 20, name to 8, address to 32, property company
                                // to 20 and description to 950.
                                curPage.SetFieldValue(childElements[0], CrawlHelper.SubString(CurrentHouseData.Title, 20));
                            }
                            else if (text.Contains("名称：") || text.Contains("园区："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                curPage.SetFieldValue(childElements[0], CrawlHelper.SubString(CurrentHouseData.AreaName, 8));
                            }
                            else if (text.Contains("地址："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                curPage.SetFieldValue(childElements[0], CrawlHelper.SubString(CurrentHouseData.Address, 32));
                            }
                            else if (text.Contains("状况："))
                            {
                                // The number of selects in the status row depends on the subtype.
                                // Shop has two (ShortHouseOri, fitment), office has two (fitment,
                                // office type), and every other subtype has three (subtype name,
                                // ShortHouseOri, fitment).
                                var childElements = parentElement.GetElementsByTagName("select");
                                //房源状况
                                //装修状况
                                if (CurrentHouseData.SubType == HouseDataSubType.SpecialShop)
                                {
                                    curPage.SetSelectByText(childElements[0], CurrentHouseData.ShortHouseOri, 1);
                                    curPage.SetSelectByText(childElements[1], CurrentHouseData.ShortGanjiFitmentType, 1);
                                }
                                else if (CurrentHouseData.SubType == HouseDataSubType.OfficeBuliding)
                                {
                                    curPage.SetSelectByText(childElements[0], CurrentHouseData.ShortGanjiFitmentType, 1);
                                    curPage.SetSelectByText(childElements[1], CurrentHouseData.OfficeData.Type, 1);
                                }
                                else
                                {
                                    curPage.SetSelectByText(childElements[0], CurrentHouseData.SubTypeName, 1);
                                    curPage.SetSelectByText(childElements[1], CurrentHouseData.ShortHouseOri, 1);
                                    curPage.SetSelectByText(childElements[2], CurrentHouseData.ShortGanjiFitmentType, 1);
                                }

                            }
                            else if (text.Contains("楼层："))
                            {
                                // The inputs are filled in order: the first gets ProFloor, the
                                // second gets FloorNum.
                                var childElements = parentElement.GetElementsByTagName("input");
                                //楼层
                                curPage.SetFieldValue(childElements[0], CurrentHouseData.HouseFloor.ProFloor.ToString());
                                curPage.SetFieldValue(childElements[1], CurrentHouseData.HouseFloor.FloorNum.ToString());
                            }
                            else if (text.Contains("面积："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                //面积折叠面板
                                curPage.SetFieldValue(childElements[0], CurrentHouseData.BuildArea.ToString());
                            }
                            else if (text.Contains("商圈："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                //商圈
                                curPage.SetFieldValue(childElements[0], CurrentHouseData.CommName);
                            }
                            else if (text.Contains("售价：") || text.Contains("租金："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                curPage.SetFieldValue(childElements[0], CurrentHouseData.Price.ToString());
                            }
                            else if (text.Contains("户型："))
                            {
                                // The room-layout row has five selects in a fixed order:
                                // RoomCount, OfficeCount, CookroomCount, BalconyCount,
                                // ToiletCount.
                                var childElements = parentElement.GetElementsByTagName("select");
                                var houseType = CurrentHouseData.HouseType;
                                //户型
                                curPage.SetFieldValue(childElements[0], houseType.RoomCount.ToString());
                                curPage.SetFieldValue(childElements[1], houseType.OfficeCount.ToString());
                                curPage.SetFieldValue(childElements[2], houseType.CookroomCount.ToString());
                                curPage.SetFieldValue(childElements[3], houseType.BalconyCount.ToString());
                                curPage.SetFieldValue(childElements[4], houseType.ToiletCount.ToString());
                            }
                            else if (text.Contains("年代："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                curPage.SetFieldValue(childElements[0], CurrentHouseData.HouseAge.ToString());
                                //年代折叠面板
                            }
                            else if (text.Contains("设施："))
                            {
                                // Checkboxes are matched by the text that follows them, starting
                                // from the first input. RentData.HouseHave is applied for every
                                // subtype, and office or shop listings also get their BaseService
                                // list applied on top of it.
                                var childElements = parentElement.GetElementsByTagName("input");
                                curPage.SelectedCheckboxByNextText(childElements[0], CurrentHouseData.RentData.HouseHave);
                                if (CurrentHouseData.SubType == HouseDataSubType.OfficeBuliding)
                                {
                                    curPage.SelectedCheckboxByNextText(childElements[0], CurrentHouseData.OfficeData.BaseService);
                                }
                                else if (CurrentHouseData.SubType == HouseDataSubType.SpecialShop)
                                {
                                    curPage.SelectedCheckboxByNextText(childElements[0], CurrentHouseData.ShopData.BaseService);
                                }
                            }
                            else if (text.Contains("产权性质："))
                            {
                                var childElements = parentElement.GetElementsByTagName("select");
                                curPage.SetFieldValue(childElements[0], CurrentHouseData.Privilege);
                            }
                            else if (text.Contains("最短租期："))
                            {
                                var childElements = parentElement.GetElementsByTagName("select");
                                // The shortest-lease select and the property-term select get fixed
                                // texts (half a year, 70 years) rather than listing data.
                                curPage.SetFieldValue(childElements[0], "半年");
                            }
                            else if (text.Contains("租赁形式："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                //租赁形式
                                curPage.SelectRadioByNextText(childElements[0], CurrentHouseData.RentData.RentTypeString, 0);
                            }
                            else if (text.Contains("付款方式："))
                            {
                                var childElements = parentElement.GetElementsByTagName("select");
                                // The deposit count goes into the first select. For office
                                // listings the pay count is set through the field name xzlRent.fu
                                // instead of the second select.
                                curPage.SetFieldValue(childElements[0], CurrentHouseData.RentData.Payment.DepositNum.ToString());
                                if (CurrentHouseData.SubType == HouseDataSubType.OfficeBuliding)
                                    curPage.SetValue("xzlRent.fu", CurrentHouseData.RentData.Payment.PayNum.ToString());
                                else
                                    curPage.SetFieldValue(childElements[1], CurrentHouseData.RentData.Payment.PayNum.ToString());
                            }
                            else if (text.Contains("产权年限："))
                            {
                                var childElements = parentElement.GetElementsByTagName("select");
                                curPage.SetFieldValue(childElements[0], "70年");
                            }
                            else if (text.Contains("物业公司："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                //物业公司
                                curPage.SetFieldValue(childElements[0], CrawlHelper.SubString(CurrentHouseData.PropCompany, 20));
                            }
                            else if (text.Contains("物业费："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                //物业费
                                curPage.SetFieldValue(childElements[0], CurrentHouseData.PropFee.ToString());
                            }
                            else if (text.Contains("房源描述："))
                            {
                                var childElements = parentElement.GetElementsByTagName("textarea");
                                //房源描述
                                curPage.SetFieldValue(childElements[0], CrawlHelper.SubString(CurrentHouseData.ContentText, 950));
                                //房源描述折叠面板
                            }
                            else if (text.Contains("联系人："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                //联系人
                                curPage.SetFieldValue(childElements[0], HouseGlobal.CurrentUser.DisplayName);
                            }
                            else if (text.Contains("手机号码："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                //手机号码
                                curPage.SetFieldValue(childElements[0], MobileNo);
                            }
                            else if (text.Contains("店铺首页："))
                            {
                                var childElements = parentElement.GetElementsByTagName("input");
                                // When this row is present, its first input is checked whatever
                                // the listing holds.
                                curPage.GetFieldByHtmlElement(childElements[0]).Checked = true;
                            }
                        }
                    }

                    var imgList = CurrentHouseData.AllImages;
                    // At most eight images are uploaded. With eleven images, GetRange(0, 8) keeps
                    // the first eight.
                    if (imgList.Count > 8)
                    {
                        imgList = imgList.GetRange(0, 8);
                    }
                    // This runs after the row loop. If the form's first textarea is the
                    // description box, the full Content replaces the 950-character ContentText set
                    // there.
                    curPage.SetFieldValue(curPage.Form.GetElementsByTagName("textarea")[0], CurrentHouseData.Content);
                    // These form fields and the fixed User-Agent header are sent with every image
                    // upload. The upload path is resolved against CurUrl.
                    Dictionary<string, string> postData = new Dictionary<string, string>();
                    postData["fileext"] = "*.jpeg;*.gif;*.bmp;*.png;*.jpg";
                    postData["folder"] = "/member/brokermember/";
                    postData["Upload"] = "Submit Query";
                    Dictionary<string, string> headers = new Dictionary<string, string>();
                    headers["User-Agent"] = "Shockwave Flash";
                    string uploadUrl = GetContextUrl(CurUrl, "/duoupimg.html");
                    int index = 0;
                    string picinfo = string.Empty;//0:/2013/0124/8a7e7004354c80fa01354da9c2320c28.jpg

                    //上传图片
                    foreach (var img in imgList)
                    {
                        postData["Filename"] = Path.GetFileName(img.LocalImage);
                        // Only a reply that splits at its first comma into two parts counts, and
                        // temp[0] is the stored image path. Failed or malformed replies are
                        // skipped without advancing index, so the numbering stays contiguous.
                        string result = UploadImage(img, postData, headers, uploadUrl, CurUrl, "myfile", "application/octet-stream");
                        if (!string.IsNullOrEmpty(result))
                        {
                            var temp = result.Split(new char[] { ',' }, 2);
                            if (temp.Length == 2)
                            {
                                var zhutuField = curPage.GetFieldByName("isZhutu");
                                // The first image that uploads becomes the main image: isZhutu and
                                // zhutu are set only while isZhutu is missing or empty.
                                if (zhutuField == null || string.IsNullOrEmpty(zhutuField.FieldValue))
                                {
                                    curPage.SetValue("isZhutu", temp[0]);
                                    curPage.SetValue("zhutu", temp[0]);
                                }
                                curPage.SetValue("picinfo", "pic_add_0");
                                curPage.SetValue("piccontent_" + index.ToString(), img.Title);
                                // picinfo grows as index:path entries with a trailing comma, and
                                // index ends as the number of images that uploaded. Example: with
                                // two successful uploads, picnum is set to 2.
                                picinfo += index.ToString() + ":" + temp[0] + ",";
                                index++;
                            }
                        }
                    }
                    curPage.SetValue("imgs", picinfo);
                    curPage.SetValue("picnum", index.ToString());
                    curPage.SetValue("myfile", string.Empty);
                    curPage.SetValue("videourl", string.Empty);
                    curPage.SetValue("Submit", "发布");
                    PostHelper.SetCookie(new System.Net.Cookie("scrollTop", "340", "/", CityId + ".yes515.com"));
                    var posturl = curPage.Form.GetAttributeString("action", string.Empty);
                    posturl = GetContextUrl(CurUrl, posturl);
                    curPage.Remove("Submit");
                    PostHelper.UploadImages(posturl, CurUrl, curPage, null, out html);
                    if (!string.IsNullOrEmpty(html))
                    {
                        // The post counts as successful when the reply's flag parameter is 1, or
                        // when the reply shows both the view-count and the listing-number labels.
                        string flag = HouseHelper.Instance.GetValueByParamName(html, "flag", string.Empty);
                        if (flag == "1" || (html.Contains("浏览量") && html.Contains("房源编号")))
                        {
                            // The text from "checkSucc" on, or the whole page when it has none.
                            string content = html.Substring(Math.Max(0, html.IndexOf("checkSucc")));
                            string itemUrl = null;
                            string itemId = null;

                            // Picks the manage page used to read back the new listing. Home sales
                            // and rentals use the bare manage paths; office and shop listings add
                            // rsType and sortType query values.
                            string manageUrl = CurrentHouseData.DataType == HouseDataType.CRSellHouse ? "/member/brokermember/mamagersale" : "/member/brokermember/managerent";
                            if (CurrentHouseData.SubType == HouseDataSubType.OfficeBuliding)
                                manageUrl = CurrentHouseData.DataType == HouseDataType.CRSellHouse ? "/member/brokermember/mamagersale?rsType=2&sortType=xzl&ifGrounding=" : "/member/brokermember/managerent?rsType=1&sortType=xzl&ifGrounding=";
                            else if (CurrentHouseData.SubType == HouseDataSubType.SpecialShop)
                                manageUrl = CurrentHouseData.DataType == HouseDataType.CRSellHouse ? "/member/brokermember/mamagersale?rsType=2&sortType=sp&ifGrounding=" : "/member/brokermember/managerent?rsType=1&sortType=sp&ifGrounding=";
                            if (!string.IsNullOrEmpty(manageUrl))
                            {
                                manageUrl = GetContextUrl(CurUrl, manageUrl);
                                html = PostHelper.DownloadString(manageUrl);
                                string listFormHtml = HousePostWebPage.GetFormHtmlByIndex(html, 2);

                                var doc = HtmlDocument.Create(listFormHtml);
                                // Matches hrefs made of word characters, an underscore, digits and
                                // .html, such as sale_123.html. The first matching link in the
                                // manage form is taken as the new listing.
                                Regex regex = new Regex(@"\w{1,}_\d{1,}\.html", RegexOptions.IgnorePatternWhitespace);
                                foreach (var element in doc.GetElementsByTagName("a"))
                                {
                                    string href = element.GetAttributeString("href", string.Empty);
                                    if (regex.IsMatch(href))
                                    {
                                        itemUrl = GetContextUrl(manageUrl, href);
                                        // The listing id is taken from itemUrl by
                                        // HouseIdHelper.Substring, with '_' and '.' as the bounds.
                                        itemId = HouseIdHelper.Substring(itemUrl, '_', '.');
                                        break;
                                    }
                                }
                            }
                            // Success is reported even when no link matched; itemUrl and itemId
                            // are then null.
                            ItemPostStop(HousePostStatus.Create(true, itemUrl, itemId));
                        }
                        else
                        {
                            string msg = null;
                            // Known flag values get their own messages: similar for a duplicate
                            // listing and full for more than 200 listings. Any other value gets
                            // the generic add-failure message.
                            if (flag == "similar")
                            {
                                msg = "请不要发布重复房源";
                            }
                            else if (flag == "full")
                            {
                                msg = "您发布的房源总数超过200套，请删除过期房源后再发布！";
                            }
                            else
                            {
                                msg = "添加失败";
                            }
                            PostNext(msg);
                        }
                    }
                    else
                    {
                        PostNext("请确认网络连接是否正确，并且检查服务是否打开");
                    }

                }
                else
                {
                    // The form did not load. The reason shown is the text of the first li with
                    // class release-tips-word, or failing that, the first li whose class contains
                    // hint-content.
                    string title = null;
                    var htmlDoc = HtmlDocument.Create(html);
                    foreach (var element in htmlDoc.GetElementsByTagName("li"))
                    {
                        if (element.CssClass == "release-tips-word")
                        {
                            title = element.Text.Trim();
                            break;
                        }
                    }
                    if (string.IsNullOrEmpty(title))
                    {
                        foreach (var element in htmlDoc.GetElementsByTagName("li"))
                        {
                            if (CrawlHelper.ContainsString(element.CssClass, "hint-content"))
                            {
                                title = element.Text.Trim();
                                break;
                            }
                        }
                    }
                    //发生跳转
                    LogManager.Error(Tag + "PostHouseData:" + html);
                    // A login page came back in place of the form. LoginCallback is replaced so
                    // that, after LoginProc, a successful login reruns PostHouseData and a failed
                    // one passes its message to PostNext. The replacement stays in place for later
                    // logins too.
                    if (html.Contains("<title>用户登录</title>"))
                    {
                        //更新URL
                        LoginCallback = (bool ret, string msg) =>
                        {
                            if (ret)
                            {
                                PostHouseData();
                            }
                            else
                            {
                                PostNext(msg);
                            }
                        };
                        LoginProc();
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(title))
                        {
                            // Without any tip text, the generic form-error resource string is
                            // used.
                            title = StringResource.FormError;
                        }
                        PostNext(title);
                    }
                }
            }
            else
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Fills one level of the cascading area selects. It posts searchKey=searchValue to
        /// changeArea, reads a JSON array of id and name pairs, and sets keyName on curPage to the
        /// chosen id. Example: with names A Park and B Park and the value B, B Park's id is chosen.
        /// </summary>
        private void BindAreaValue(string searchKey, string searchValue, string keyName, string value)
        {
            //获取城市
            string url = GetContextUrl(CurUrl, "/changeArea.html");
            HousePostWebPage webPage = new HousePostWebPage();
            webPage.SetValue(searchKey, searchValue);
            string content = null;
            PostHelper.PostForm(url, webPage, out content);
            
            if (!string.IsNullOrEmpty(content))
            {
                // A reply that is not a JSON array, or an empty array, leaves keyName untouched.
                var jsonData = JSON.JsonDecode(content) as ArrayList;
                if(jsonData != null && jsonData.Count > 0)
                {
                    Dictionary<string,string> dicData = new Dictionary<string,string>();
                    string finalKey = null;
                    foreach (Hashtable obj in jsonData)
                    {
                        string id = obj["id"].ToString();
                        string name = obj["name"].ToString();
                        // The first name that contains value wins at once, and the loop stops
                        // there.
                        if (CrawlHelper.ContainsString(name, value))
                        {
                            finalKey = id;
                            break;
                        }
                        else
                        {
                            // Names seen before a match are kept for the fallback; when a name
                            // repeats, the last id seen is kept.
                            dicData[name] = id;
                        }
                    }
                    if (string.IsNullOrEmpty(finalKey))
                    {
                        foreach (var item in dicData)
                        {
                            // finalKey first takes the first id enumerated as a default. It is
                            // then replaced by the id of a name containing CommName, if there is
                            // one.
                            if (string.IsNullOrEmpty(finalKey))
                                finalKey = item.Value;

                            if (CrawlHelper.ContainsString(item.Key, CurrentHouseData.CommName))
                            {
                                finalKey = item.Value;
                                break;
                            }
                        }

                    }

                    curPage.SetValue(keyName, finalKey);
                }
            }
        }

        /// <summary>
        /// Builds the manage-list URL for the current listing from CityId. Sale listings use the
        /// sale path with rsType=1; any other DataType uses the rent path with rsType=2. sortType
        /// is esf, xzl, sp or cf by subtype, and any other subtype returns an empty string.
        /// </summary>
        private string GetManageUrl()
        {
            string format = "http://{0}.yes515.com/member/brokermember/mamagersale?rsType=1&sortType={1}&ifGrounding=";
            string formatRent = "http://{0}.yes515.com/member/brokermember/managerent?rsType=2&sortType={1}&ifGrounding=";
            string manageUrl = string.Empty;
            if (CurrentHouseData.DataType == HouseDataType.CRSellHouse)
            {
                if (CurrentHouseData.SubType == HouseDataSubType.SecondHandHouse)
                    manageUrl = string.Format(format, CityId, "esf");
                else if (CurrentHouseData.SubType == HouseDataSubType.OfficeBuliding)
                    manageUrl = string.Format(format, CityId, "xzl");
                else if (CurrentHouseData.SubType == HouseDataSubType.SpecialShop)
                    manageUrl = string.Format(format, CityId, "sp");
                else if (CurrentHouseData.SubType == HouseDataSubType.CarPark)
                    manageUrl = string.Format(format, CityId, "cf");
            }
            else
            {
                if (CurrentHouseData.SubType == HouseDataSubType.SecondHandHouse)
                    manageUrl = string.Format(formatRent, CityId, "esf");
                else if (CurrentHouseData.SubType == HouseDataSubType.OfficeBuliding)
                    manageUrl = string.Format(formatRent, CityId, "xzl");
                else if (CurrentHouseData.SubType == HouseDataSubType.SpecialShop)
                    manageUrl = string.Format(formatRent, CityId, "sp");
                else if (CurrentHouseData.SubType == HouseDataSubType.CarPark)
                    manageUrl = string.Format(formatRent, CityId, "cf");
            }

            return manageUrl;
        }

        /// <summary>
        /// Finds the listing on its manage page by searching for its title. The delete request is
        /// sent only if the search result contains CurDataRefId, and any non-empty reply counts as
        /// a successful delete.
        /// </summary>
        protected override void DeleteHouseData()
        {
            string manageUrl = GetManageUrl();
            string html = PostHelper.DownloadString(manageUrl, manageUrl);
            // The search form is the form at index 2 of the manage page. Its action is resolved
            // against manageUrl.
            string formHtml = HousePostWebPage.GetFormHtmlByIndex(html, 2);
            curPage = HousePostWebPage.Create(formHtml);
            string url = GetContextUrl(manageUrl, curPage.Form.GetAttributeString("action", string.Empty));
            curPage.SetValue("searchContent", CurrentHouseData.Title);
            PostHelper.PostForm(url, manageUrl, curPage, null, out html);
            if (html.Contains(CurDataRefId))
            {
                // Appends del with the site id and currentPage=1 to the search URL, then posts the
                // same search form again.
                url = GetContextUrl(url, "&del=" + CurDataRefId + "&currentPage=1");
                PostHelper.PostForm(url, manageUrl, curPage, null, out html);
                if (!string.IsNullOrEmpty(html))
                {
                    //操作成功！
                    ItemPostStop(HousePostStatus.Create(true, "删除成功", string.Empty));
                }
                else
                {
                    PostNext("删除失败");
                }
            }
            else
            {
                PostNext("没有找到需要刷新的房源！");
            }
        }

        /// <summary>
        /// Runs the same title search as DeleteHouseData, then sends a refresh request for the site
        /// id. The tips-lease2 text decides whether the refresh took effect.
        /// </summary>
        protected override void RefreshHouseData()
        {
            string manageUrl = GetManageUrl();
            string html = PostHelper.DownloadString(manageUrl, manageUrl);
            string formHtml = HousePostWebPage.GetFormHtmlByIndex(html, 2);
            curPage = HousePostWebPage.Create(formHtml);
            string url = GetContextUrl(manageUrl, curPage.Form.GetAttributeString("action", string.Empty));
            curPage.SetValue("searchContent", CurrentHouseData.Title);
            PostHelper.PostForm(url, manageUrl, curPage, null, out html);
            
            if (html.Contains(CurDataRefId))
            {
                string keyString = string.Empty;
                // Saves the tips-lease2 text shown before the refresh. If the same text is still
                // there afterwards, the refresh is taken as refused by the time limit; without
                // that text the refresh is taken as done.
                CrawlHelper.TrySubString(html, "<li class=\"tips-lease2\">", "</li>", out keyString);

                // Appends pt with the site id and currentPage=1 to the search URL, then reposts
                // the search form. An empty reply is reported as a failed refresh.
                url = GetContextUrl(url, "&pt=" + CurDataRefId + "&currentPage=1");
                PostHelper.PostForm(url, manageUrl, curPage, null, out html);
                if (!string.IsNullOrEmpty(html))
                {
                    if (string.IsNullOrEmpty(keyString) || !html.Contains(keyString))
                        //操作成功！
                        ItemPostStop(HousePostStatus.Create(true, "刷新成功", string.Empty));
                    else
                        PostNext("需间隔2小时才能进行第二次刷新");
                }
                else
                {
                    PostNext("刷新失败");
                }
            }
            else
            {
                PostNext("没有找到需要刷新的房源！");
            }
        }
    }
}
