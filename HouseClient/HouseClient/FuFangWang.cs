/*
 * Automates broker logins and listing posts for one real-estate site, as a HousePostBase subclass
 * built with GB2312 encoding. LoginProc downloads the login form, fills in the credentials, posts
 * it, and checks the home page for broker status and a lock marker. It then rebases the sell and
 * rent form paths onto the member area before reporting through LoginCallback. PostHouseData
 * depends on that state: it picks a form, reads the domain value, resolves the community through
 * GetAreaInfo, uploads images, fills each table row by its label, submits, and reports through
 * ItemPostStop, PostNext or DoNext. CurUrl is updated after each download, so later relative URLs
 * and second arguments follow the last page loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Openlab.Utils.Html;

namespace HouseClient
{
    /// <summary>
    /// 福房网
    /// </summary>
    public class FuFangWang:HousePostBase
    {
        /// <summary>
        /// Hands the base class a GB2312 encoding for this site.
        /// </summary>
        public FuFangWang()
            : base(Encoding.GetEncoding("gb2312"))
        {
        }

        #region 父类实现

        /// <summary>
        /// 登录url
        /// </summary>
        private string loginUrl = "http://www.ffw.com.cn/passport/login.php";

        /// <summary>
        /// 出售url
        /// </summary>
        private string sellUrl = "/member.php?do=house&job=post&cat=2";

        /// <summary>
        /// 出租url
        /// </summary>
        private string rentUrl = "/member.php?do=house&job=post&cat=1";

        /// <summary>
        /// 首页
        /// </summary>
        private string homeUrl = null;

        /// <summary>
        /// 网页表单
        /// </summary>
        private HousePostWebPage curPage = null;

        /// <summary>
        /// 调试标识
        /// </summary>
        private string Tag = "FuFangWang.";

        /// <summary>
        /// Set in PostHouseData from the post form's domain value. It is used in the community
        /// lookup query and in the published listing's URL path, and stays null until a post form
        /// has been read.
        /// </summary>
        private string domain = null;

        #region 登录方法

        /// <summary>
        /// 登录方法
        /// </summary>
        protected override void LoginProc()
        {
            // The login page is fetched without a second argument. CurUrl is set only afterwards,
            // so later calls pass this page as their second argument.
            string html = PostHelper.DownloadString(loginUrl);
            CurUrl = loginUrl;
            if (!string.IsNullOrEmpty(html))
            {
                // Parses the login page into a form model and overwrites only the account and pwd
                // fields with the current site user's credentials. All other fields keep their
                // downloaded values.
                this.curPage = HousePostWebPage.Create(html);
                curPage.SetValue("account", this.CurrentSiteUser.UserName);
                curPage.SetValue("pwd", this.CurrentSiteUser.Password);

                homeUrl = "http://www.ffw.com.cn/home/";
                // The post's response replaces html. An empty response falls through to the
                // network error message.
                PostHelper.PostForm(loginUrl, loginUrl, curPage, null, out html);
                if (!string.IsNullOrEmpty(html))
                {
                    //转换编码
                    html = CrawlHelper.ConvertUnionToGB2312(html);

                    // The outcome is judged only by marker text. 错误 (error) is checked before 成功
                    // (success), so a page containing both counts as a failure. A page containing
                    // neither is logged and reported as a form error.
                    if (html.Contains("错误"))
                        this.LoginCallback(false, "用户名或密码输入错误，请重新登录！");
                    else if (html.Contains("成功"))
                    {
                        html = PostHelper.DownloadString(homeUrl, CurUrl);
                        CurUrl = homeUrl;
                        // Only accounts whose home page shows the （经纪人） label may continue. Any
                        // other account is told to register at the site's RegUrl.
                        if (html.Contains("（经纪人）"))
                        {
                            // The literal '0' === '0' in the home page is treated as a locked
                            // account. The service phone comes from the kf_tel parameter,
                            // defaulting to empty.
                            if (html.Contains("'0' === '0'"))
                            {
                                string service_tel = HouseHelper.Instance.GetValueByParamName(html, "kf_tel", string.Empty);
                                this.LoginCallback(false, "账号被锁定 请与客服联系：" + service_tel);
                            }
                            else
                            {
                                // Starts from a fixed member-area URL. If a link whose text
                                // contains 房源管理 exists, GetContextUrl rebases that same fixed URL
                                // against CurUrl; the link's own href is never read.
                                HtmlDocument doc = HtmlDocument.Create(html);
                                string housesUrl = "http://2s.ffw.com.cn/member.php";
                                foreach (HtmlElement item in doc.GetElementsByTagName("a"))
                                {
                                    if (item.Text.Contains("房源管理"))
                                    {
                                        housesUrl = GetContextUrl(CurUrl, housesUrl);
                                        break;
                                    }
                                }

                                // After the member area is visited, the relative sell and rent
                                // paths are resolved against it, so PostHouseData can download
                                // them directly. GetContextUrl is the static HousePostBase method
                                // in both calls. Login success is reported only after this step.
                                html = PostHelper.DownloadString(housesUrl, CurUrl);
                                CurUrl = housesUrl;
                                rentUrl = HousePostBase.GetContextUrl(CurUrl, rentUrl);
                                sellUrl = GetContextUrl(CurUrl, sellUrl);
                                this.LoginCallback(true, string.Empty);
                            }
                        }
                        else
                            this.LoginCallback(false, "您的账号不是经纪人，请到："
                                + this.WebSite.RegUrl + " 注册");
                    }
                    else
                    {
                        // Neither marker was found, so the raw response is logged for diagnosis.
                        LogManager.Error(Tag + "LoginProc:" + html);
                        this.LoginCallback(false, StringResource.FormError);
                    }
                }
                else
                {
                    // The login post returned nothing.
                    LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
                }
            }
            else
            {
                // The login page itself could not be downloaded.
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        #endregion

        #region 发布房源

        /// <summary>
        /// 发布方法
        /// </summary>
        protected override void PostHouseData()
        {
            // Sell listings use sellUrl and every other DataType uses rentUrl. Both hold absolute
            // member-area URLs only after a successful LoginProc.
            string url = (this.CurrentHouseData.DataType == HouseDataType.Sell) ? sellUrl : rentUrl;
            string str = PostHelper.DownloadString(url);
            CurUrl = url;
            if (!string.IsNullOrEmpty(str))
            {
                // Refusal pages are detected by text in a fixed order: pending review, failed
                // review, then listing quota reached. Each of these ends the item with a message
                // through PostNext. A usable form is recognised by its 标题： label; any other page
                // is logged and skipped through DoNext.
                if (str.Contains("暂未通过福房网审核"))
                {
                    //无法发布
                    PostNext("您目前暂未通过福房网审核，请耐心等待，如有疑问请致电：0591-87872931");
                }
                else if (str.Contains("审核未通过"))
                {
                    //无法发布
                    PostNext("审核未通过原因：名片无法识别 请重新上传，如有疑问请致电：0591-87872931");
                }
                else if (str.Contains("上限"))
                {
                    //无法发布
                    PostNext("您发布的房源达到上限，请删除后再发布");
                }
                else if (str.Contains("标题："))
                {
                    // The domain parameter defaults to 193 when absent. A value containing a comma
                    // keeps only the part before the first comma, so 12,34 becomes 12. A comma at
                    // index 0 is left in place, because IndexOf must be greater than 0.
                    domain = HouseHelper.Instance.GetValueByParamName(str, "domain", "193");
                    if (domain.IndexOf(",") > 0)
                    {
                        domain = domain.Substring(0, domain.IndexOf(','));
                    }
                    // curPage is replaced by the post form, so from here on every SetValue targets
                    // this form rather than the login form.
                    curPage = HousePostWebPage.Create(str);

                    //获取区域信息
                    if (GetAreaInfo(CurrentHouseData.AreaName))
                    {
                        // Only the first ten images are uploaded; for example, 14 images yield
                        // indexes 0 to 9. GetRange builds a new list, so AllImages itself keeps
                        // every entry.
                        List<HouseImage> imgs = CurrentHouseData.AllImages;
                        if (imgs.Count > 10)
                            imgs = imgs.GetRange(0, 10);

                        // A snapshot of the form's fields, built once and sent with every image
                        // upload. Fields changed later, such as iup1, are not reflected in it.
                        // formhash is read explicitly and then rewritten from Fields with the same
                        // source.
                        Dictionary<string, string> post_dic = new Dictionary<string, string>();
                        post_dic["formhash"] = curPage.GetFieldByName("formhash").FieldValue;
                        foreach (TextField item in curPage.Fields)
                        {
                            post_dic[item.FieldName] = item.FieldValue;
                        }
                        // The upload endpoint is resolved against the post form page. Each image
                        // is sent under the file field up1[] with MIME type image/pjpeg.
                        string upurl = GetContextUrl(this.CurUrl, "member.php?do=house&job=upp&fid=1");
                        foreach (HouseImage img in imgs)
                        {
                            string json = UploadImage(img, post_dic, null, upurl, CurUrl,
                                "up1[]", "image/pjpeg"); ;
                            if (!string.IsNullOrEmpty(json))
                            {
                                string fid = null;
                                // The uploaded file's id is cut from the JSON text between "fid":
                                // and the next comma, then quotes are stripped. For example,
                                // {"fid":"88","x":1} yields 88. Responses without it add nothing
                                // to the form.
                                CrawlHelper.TrySubString(json, "\"fid\":", ",", out fid);
                                if (!string.IsNullOrEmpty(fid))
                                {
                                    fid = fid.Replace("\"", "");
                                    //上传成功
                                    string images = curPage.GetFieldByName("iup1").FieldValue;
                                    if (!string.IsNullOrEmpty(images))
                                    {
                                        curPage.SetValue("iup1", images + "|" + fid);
                                    }
                                    else
                                        curPage.SetValue("iup1", fid);

                                    curPage.SetValue("pic1desc[" + fid + "]",
                                        img.Title);
                                }
                            }
                        }

                        //设置表单数据
                        foreach (HtmlElement item in curPage.Form.GetElementsByTagName("tr"))
                        {
                            // Each table row is matched by its label text after removing ordinary
                            // and non-breaking spaces. The first label that matches decides the
                            // branch. Inputs and selects are then addressed by position within
                            // that row.
                            string tmp = item.Text;
                            if (!string.IsNullOrEmpty(tmp))
                            {
                                tmp = tmp.Replace(" ", "").Replace("\u00A0", "");
                                if (tmp.Contains("标题："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    // The title is passed through CrawlHelper.SubString with a
                                    // limit of 30 before being set on the row's first input.
                                    curPage.SetFieldValue(eles[0], CrawlHelper.SubString(CurrentHouseData.Title, 30));
                                }
                                else if (tmp.Contains("区域："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("select");
                                    // The first select is chosen by the Wymc text, and its
                                    // resulting value becomes f9. f9 and the second select's field
                                    // name form an ajax request whose JSON object maps option keys
                                    // to text. The first key whose text contains CommName is set
                                    // on the second select.
                                    curPage.SetSelectByText(eles[0], CurrentHouseData.Wymc, 1);
                                    String f9 = curPage.GetFieldByHtmlElement(eles[0]).FieldValue;
                                    String fieldName = curPage.GetFieldByHtmlElement(eles[1]).FieldName;
                                    String requestUrl = GetContextUrl(CurUrl, "/ajax.php?action=" + fieldName + "&f9=" + f9);
                                    String requestDataStr = PostHelper.DownloadString(requestUrl, CurUrl);
                                    // A response of six characters or fewer is treated as having
                                    // no options, and the second select is left unchanged.
                                    if (requestDataStr.Length > 6)
                                    {
                                        Hashtable hashtable = JSON.JsonDecode(requestDataStr) as Hashtable;
                                        if (hashtable != null)
                                        {
                                            foreach (object item1 in hashtable.Keys)
                                            {
                                                string key = item1.ToString();
                                                if (CrawlHelper.ContainsString(hashtable[key].ToString(), CurrentHouseData.CommName))
                                                {
                                                    curPage.SetFieldValue(eles[1],key);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (tmp.Contains("房型："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    // New houses above 12 floors become 高层住宅, and those above 7
                                    // become 小高层住宅; for example, 10 floors gives 小高层住宅. Every
                                    // other case uses SubTypeName as the radio text.
                                    string type = this.CurrentHouseData.SubTypeName;
                                    if (CurrentHouseData.SubType == HouseDataSubType.NewHouse)
                                    {
                                        if (CurrentHouseData.HouseFloor.FloorNum > 12)
                                            type = "高层住宅";
                                        else if (CurrentHouseData.HouseFloor.FloorNum > 7)
                                            type = "小高层住宅";
                                    }
                                    curPage.SelectRadioByNextText(eles[0], type, 0);
                                    //新房     - 公寓 - 别墅 - 其他 
                                    //公寓 -普通住宅 - 酒店式公寓 - 商住楼 - 度假村公寓 - 花园洋房 - 写字楼办公房
                                }
                                else if (tmp.Contains("户型："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("select");

                                    // The layout row has either four or more selects, or, with
                                    // three or fewer, text inputs. Both receive room, office,
                                    // toilet and balcony counts in that order, as text.
                                    if (eles.Count > 3)
                                    {
                                        curPage.SetSelectByValue(eles[0], 
                                            this.CurrentHouseData.HouseType.RoomCount.ToString(), -1);
                                        curPage.SetSelectByValue(eles[1], 
                                            this.CurrentHouseData.HouseType.OfficeCount.ToString(), -1);
                                        curPage.SetSelectByValue(eles[2], 
                                            this.CurrentHouseData.HouseType.ToiletCount.ToString(), -1);
                                        curPage.SetSelectByValue(eles[3], 
                                            this.CurrentHouseData.HouseType.BalconyCount.ToString(), -1);
                                    }
                                    else
                                    {
                                        eles = item.GetElementsByTagName("input");
                                        curPage.SetFieldValue(eles[0], this.CurrentHouseData.HouseType.RoomCount.ToString());
                                        curPage.SetFieldValue(eles[1], this.CurrentHouseData.HouseType.OfficeCount.ToString());
                                        curPage.SetFieldValue(eles[2], this.CurrentHouseData.HouseType.ToiletCount.ToString());
                                        curPage.SetFieldValue(eles[3], this.CurrentHouseData.HouseType.BalconyCount.ToString());
                                    }
                                    //0室 
                                }
                                else if (tmp.Contains("楼层："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    // The row's first input receives ProFloor and the second
                                    // receives FloorNum, each converted to text.
                                    curPage.SetFieldValue(eles[0], this.CurrentHouseData.HouseFloor.ProFloor.ToString());
                                    curPage.SetFieldValue(eles[1], this.CurrentHouseData.HouseFloor.FloorNum.ToString());
                                    //1/18层
                                }
                                else if (tmp.Contains("有无电梯："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    // The elevator flag defaults to none. New houses above 8
                                    // floors get one, and office and shop listings get one when
                                    // any base-service entry contains 梯. Other subtypes always
                                    // select 无电梯.
                                    bool have = false;
                                    if (CurrentHouseData.SubType == HouseDataSubType.NewHouse)
                                    {
                                        if (CurrentHouseData.HouseFloor.FloorNum > 8)
                                        {
                                            have = true;
                                        }
                                    }
                                    else if (CurrentHouseData.SubType == HouseDataSubType.OfficeBuilding)
                                    {
                                        have = CheckHaveText(this.CurrentHouseData.OfficeData.BaseService, "梯");
                                    }
                                    else if (CurrentHouseData.SubType == HouseDataSubType.Stores)
                                    {
                                        have = CheckHaveText(this.CurrentHouseData.ShopData.BaseService, "梯");
                                    }
                                    curPage.SelectRadioByNextText(eles[0], have ? "有电梯" : "无电梯", 0);
                                }
                                else if (tmp.Contains("面积："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    curPage.SetFieldValue(eles[0], this.CurrentHouseData.BuildArea.ToString());
                                    //95
                                }
                                else if (tmp.Contains("朝向："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    curPage.SelectRadioByNextText(eles[0], this.CurrentHouseData.HouseOri, 0);
                                    //东/南/南北
                                }
                                else if (tmp.Contains("装修程度："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    curPage.SelectRadioByNextText(eles[0], this.CurrentHouseData.ShortFitmentType, 0);
                                    //毛坯
                                }
                                else if (tmp.Contains("配套设施："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    // RentData.HouseHave is applied for every subtype. Offices,
                                    // shops and villas then tick their own lists in the same
                                    // checkbox group.
                                    curPage.SelectedCheckboxByNextText(eles[0], this.CurrentHouseData.RentData.HouseHave);
                                    
                                    if (CurrentHouseData.SubType == HouseDataSubType.OfficeBuilding)
                                    {
                                        curPage.SelectedCheckboxByNextText(eles[0], this.CurrentHouseData.OfficeData.BaseService);
                                    }
                                    else if (CurrentHouseData.SubType == HouseDataSubType.Stores)
                                    {
                                        curPage.SelectedCheckboxByNextText(eles[0], this.CurrentHouseData.ShopData.BaseService);
                                    }
                                    else if (CurrentHouseData.SubType == HouseDataSubType.Villa)
                                    {
                                        curPage.SelectedCheckboxByNextText(eles[0], this.CurrentHouseData.VillaData.HaveList);
                                    }
                                }
                                else if (tmp.Contains("推广词："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    // Up to four non-empty, comma-separated Traffic entries
                                    // replace the defaults in order, and the fifth default is
                                    // never replaced. For example, 地铁,,学校 yields 地铁, 学校, 紧急出售,
                                    // 成熟商圈, 投资精选.
                                    List<string> tmpList = new List<string>(
                                         new string[]{
                                            "高档社区",
                                            "交通便利",
                                            "紧急出售",
                                            "成熟商圈",
                                            "投资精选"
                                        });
                                    if (!string.IsNullOrEmpty(this.CurrentHouseData.Traffic)
                                        && this.CurrentHouseData.Traffic.Length > 0)
                                    {
                                        int i = 0;
                                        foreach (string cur_str in this.CurrentHouseData.Traffic.Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(cur_str))
                                            {
                                                tmpList[i] = cur_str;

                                                i++;
                                                if (i >= 4)
                                                    break;
                                            }
                                        }
                                    }

                                    // Two entries are picked with _ran.Next over the whole list.
                                    // When a pick repeats, the following entry is taken instead,
                                    // wrapping from the last entry to the first; for example, a
                                    // repeat at index 4 uses index 0.
                                    List<string> newSelected = new List<string>(2);
                                    for (int i = 0; i < 2; i++)
                                    {
                                        int index = _ran.Next(0, tmpList.Count);
                                        if (!newSelected.Contains(tmpList[index]))
                                            newSelected.Add(tmpList[index]);
                                        else
                                        {
                                            if (index == tmpList.Count - 1)
                                                index = 0;
                                            else
                                                index = index + 1;
                                            newSelected.Add(tmpList[index]);
                                        }
                                    }

                                    if (eles.Count > 0)
                                    {
                                        curPage.SelectedCheckboxByNextText(eles[0], newSelected);
                                    }
                                }
                                else if (tmp.Contains("建筑年代："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("select");
                                    // HouseAge is written as text into the row's first select.
                                    curPage.SetFieldValue(eles[0], this.CurrentHouseData.HouseAge.ToString());
                                }
                                else if (tmp.Contains("出售总价：")
                                    || tmp.Contains("租金："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    // This row serves both sale and rent. The price goes into the
                                    // first input, 实收 is selected when a second input exists, and
                                    // 元/月 is chosen when the row has a select.
                                    curPage.SetFieldValue(eles[0], CurrentHouseData.Price.ToString());

                                    if (eles.Count > 1)
                                    {
                                        curPage.SelectRadioByNextText(eles[1], "实收", 0);
                                    }

                                    eles = item.GetElementsByTagName("select");
                                    if (eles.Count > 0)
                                    {
                                        curPage.SetSelectByText(eles[0], "元/月", 1);
                                    }
                                }
                                else if (tmp.Contains("有效期限："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    // The validity period always selects 一个月.
                                    curPage.SelectRadioByNextText(eles[0], "一个月", 2);
                                }
                                else if (tmp.Contains("租赁方式："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    // The rent type is set on the radio group starting at the
                                    // first input, and the tenant restriction on the group
                                    // starting at the fourth input.
                                    curPage.SelectRadioByNextText(eles[0],
                                        this.CurrentHouseData.RentData.RentTypeString,
                                        1);
                                    //整租/合租/转租/整租
                                    curPage.SelectRadioByNextText(eles[3],
                                        this.CurrentHouseData.RentData.Restrict,
                                        0);
                                    //男女不限/限男生/限女生/一定女生优先
                                }
                                else if (tmp.Contains("付款要求："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");
                                    string s = null;
                                    // PayNum sets the payment cycle: 12 or more is yearly, 6 to 11
                                    // is half-yearly, and 3 to 5 is quarterly. Anything lower,
                                    // including zero or negative values, is monthly. For example,
                                    // 4 gives 一季一付.
                                    int num = this.CurrentHouseData.RentData.Payment.PayNum;
                                    if (num >= 12)
                                    {
                                        s = "一年一付";
                                    }
                                    else if(num >= 6)
                                    {
                                        s = "半年一付";
                                    }
                                    else if (num >= 3)
                                    {
                                        s = "一季一付";
                                    }
                                    else
                                        s = "一月一付";

                                    curPage.SelectRadioByNextText(eles[0], s, 3);
                                }
                                else if (tmp.Contains("押金要求："))
                                {
                                    List<HtmlElement> eles = item.GetElementsByTagName("input");

                                    // Only deposits of 1, 2 or 3 months map to named options. Any
                                    // other count, including 0, selects 面议.
                                    int num = this.CurrentHouseData.RentData.Payment.DepositNum;
                                    string s = "面议";
                                    if (num == 3)
                                        s = "一季租金";
                                    else if (num == 2)
                                        s = "两月租金";
                                    else if (num == 1)
                                        s = "一月租金";

                                    curPage.SelectRadioByNextText(eles[0], s, -1);
                                }
                            }

                        }
                        // The description is set after the row loop. The form then posts to its
                        // action attribute, resolved against CurUrl.
                        curPage.SetValue("desc", CurrentHouseData.Content);

                        string posturl = GetContextUrl(this.CurUrl, curPage.Form
                            .GetAttributeString("action", string.Empty));
                        PostHelper.PostForm(posturl, this.CurUrl, curPage, null,
                            out str);
                        if (!string.IsNullOrEmpty(str))
                        {
                            string builds = null;
                            string urlStr = null;
                            string houseId = null;
                            // Success is read from the aftsbmt(...) call in the response. Its
                            // argument is converted, must contain 成功, and is decoded as a JSON
                            // object whose u entry holds a path.
                            if (CrawlHelper.TrySubString(str, "aftsbmt(", ")", out builds))
                            {
                                builds = CrawlHelper.ConvertUnionToGB2312(builds);
                                if (builds.Contains("成功"))
                                {
                                    Hashtable data_json = JSON.JsonDecode(builds) as Hashtable;
                                    if (data_json != null)
                                    {
                                        urlStr = data_json["u"].ToString();
                                        // When u points to a list page, that page is loaded and
                                        // the href of the first 编辑 link replaces the path. The
                                        // listing id is the id query parameter of the resulting
                                        // URL.
                                        if (urlStr.Contains("list"))
                                        {
                                            str = PostHelper.DownloadString(GetContextUrl(CurUrl, urlStr), CurUrl);
                                            HtmlDocument doc = HtmlDocument.Create(str);
                                            urlStr = null;

                                            foreach (HtmlElement item in doc.GetElementsByTagName("a"))
                                            {
                                                if (item.Text.Contains("编辑"))
                                                {
                                                    urlStr = item.GetAttributeString("href", string.Empty);
                                                    break;
                                                }
                                            }
                                        }
                                        houseId = HouseHelper.Instance.GetUrlParamByName(urlStr, "id");
                                    }
                                }
                            }
                            // The public URL is /domain/cat/id.html, resolved against CurUrl,
                            // where cat is read from the form URL still held in CurUrl. For
                            // example, domain 12, cat 2 and id 500 give /12/2/500.html.
                            if (!string.IsNullOrEmpty(houseId))
                            {
                                //生成房源链接
                                string house_url = GetContextUrl(CurUrl, "/" + domain
                                    + "/" + HouseHelper.Instance.GetUrlParamByName(CurUrl,
                                    "cat") + "/" + houseId + ".html");

                                ItemPostStop(HousePostStatus.Create(true, house_url,
                                    houseId));
                            }
                            else
                            {
                                // No id was found, so the response is logged and the item is
                                // reported as failed with empty URL and id.
                                LogManager.Error(Tag + "PostHouseData:" + str);
                                ItemPostStop(HousePostStatus.Create(false, string.Empty, string.Empty));
                            }
                        }
                        else
                            DoNext();
                    }
                    else
                        this.PostNext(StringResource.AreaError);
                }
                else
                {
                    // The page held no recognisable form, so it is logged and the item is skipped.
                    LogManager.Error(Tag + "PostHouseData:" + str);
                    DoNext();
                }
            }
            else
            {
                // The form page itself could not be downloaded.
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Returns true when any entry contains text as a substring and false for an empty list;
        /// for example, 客梯 contains 梯. Matching stops at the first hit.
        /// </summary>
        public static bool CheckHaveText(List<string> list,string text)
        {
            bool rtn = false;
            foreach (string str in list)
            {
                if (str.Contains(text))
                {
                    rtn = true;
                    break;
                }
            }
            return rtn;
        }

        #endregion

        #endregion

        private bool GetAreaInfo(string areaName)
        {
            // Queries the xq_sug endpoint with domain, areaName and _ran.Next() as r. The reply
            // must be a JSON array whose second element is a list of entries. The entry whose name
            // matches areaName is used, or else the first entry. If there is no usable reply, the
            // typed area name and the address go to f10 and f11 instead, so every path returns
            // true.
            bool rtn = false;
            string resultStr = PostHelper.DownloadString(GetContextUrl(CurUrl,
                "/ajax.php?action=xq_sug&f41=" + domain + "&f10=" + areaName+ "&r="+_ran.Next()), CurUrl);

            if (!string.IsNullOrEmpty(resultStr))
            {
                ArrayList arrs = JSON.JsonDecode(resultStr) as ArrayList;
                if (arrs != null && arrs.Count > 1)
                {
                    ArrayList data_list = arrs[1] as ArrayList;
                    if (data_list != null && data_list.Count > 0)
                    {
                        foreach (object item in data_list)
                        {
                            ArrayList tmp = item as ArrayList;
                            // Entry item 1 holds the community name. It is compared with
                            // CrawlHelper.EqualsString, and the first match wins.
                            if (CrawlHelper.EqualsString(tmp[1].ToString(), areaName))
                            {
                                SetAreaInfo(tmp);
                                rtn = true;
                                break;
                            }
                        }

                        if (!rtn)
                        {
                            SetAreaInfo(data_list[0] as ArrayList);
                            rtn = true;
                        }
                    }
                }
            }

            if (!rtn)
            {
                curPage.SetValue("f10", CurrentHouseData.AreaName);
                // The address is limited with CrawlHelper.SubString to 26 before being set as f11.
                curPage.SetValue("f11", CrawlHelper.SubString(CurrentHouseData.Address, 26));
                rtn = true;
            }
            return rtn;
        }

        /// <summary>
        /// Copies one suggestion entry into the form by position: item 0 goes to f66, 3 to f9, 1 to
        /// f10 and 2 to f11, and xqer is set to 1. The entry must have at least four items.
        /// </summary>
        private void SetAreaInfo(ArrayList info)
        {
            curPage.SetValue("f66", info[0].ToString());
            curPage.SetValue("f9", info[3].ToString());
            curPage.SetValue("f10", info[1].ToString());
            curPage.SetValue("f11", info[2].ToString());
            curPage.SetValue("xqer", "1");
        }
    }
}
