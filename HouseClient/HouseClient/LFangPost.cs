/*
 * Automates listing a property on a second-hand housing management site through HousePostBase.
 * LoginProc fills and submits the login form, and PostHouseData builds one flat map of form field
 * names to values, then submits it. PostHouseData picks an entry page by sub-type and by sell or
 * rent, and loads it into _curDoc and curPage. It relies on GetAreaInfo, BindHouseOtherInfo and
 * the dropdown, radio and checkbox helpers, which all write into the shared _dictValues. It then
 * uploads up to eight images, stores their returned ids as per-type list strings, posts the whole
 * map as a new form and, on success, reads the management page to report the listing's address and
 * id.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Web;

using Openlab.Utils;
using Openlab.Utils.Html;

using SyveTor.Util;
using SyveTor.Entities;
using SyveTor.HousePost;
using System.Threading;

namespace HouseClient
{
    public class LFangPost : HousePostBase
    {
        /// <summary>
        /// Login page; its form is downloaded first, and the form's action is resolved against this
        /// address.
        /// </summary>
        private const string loginUrl = "http://esf.manage.lfang.com/index.php";
        /// <summary>
        /// The form being filled: the login form in LoginProc, then the entry form in
        /// PostHouseData, and finally a form built only from the _dictValues entries.
        /// </summary>
        private HousePostWebPage curPage = null;
        /// <summary>
        /// Prefix for the log entries that GetErrorMessage writes.
        /// </summary>
        string Tag = "LFangPost.";
        /// <summary>
        /// Field name to value map that becomes the final submitted form; PostHouseData clears it
        /// at the start of each call, so no values carry over between listings.
        /// </summary>
        private Dictionary<string, string> _dictValues = new Dictionary<string, string>();

        /// <summary>
        /// Hands UTF-8 to the base class as the encoding for this site.
        /// </summary>
        public LFangPost()
            : base(Encoding.UTF8)
        { 
        }

        protected override void LoginProc()
        {
            // Downloads the login page with itself as referer; a null or empty body is reported
            // through LoginCallback as a network failure, and nothing is posted.
            string body = PostHelper.DownloadString(loginUrl, loginUrl);
            if (!string.IsNullOrEmpty(body))
            {
                curPage = HousePostWebPage.Create(body);
                // Only the user name and password are set; the other fields of the parsed form
                // keep the values the page supplied.
                curPage.SetValue("userName", CurrentSiteUser.UserName);
                curPage.SetValue("passWord", CurrentSiteUser.Password);
                string contextUrl = curPage.Form.GetAttributeString("action", string.Empty);
                // An empty or relative form action is resolved against loginUrl by GetContextUrl.
                contextUrl = GetContextUrl(loginUrl, contextUrl);

                // Submits with CurUrl as referer; body is overwritten by the response.
                PostHelper.PostForm(contextUrl, CurUrl, curPage, null, out body);

                // The error text is extracted, and the body logged, before the outcome is known,
                // so even a successful login writes a log entry.
                string error = GetErrorMessage(body, "LoginProc:");
                // Success is judged only by the final URL PostHelper reached ending in home.php,
                // not by the response body.
                if (PostHelper.Url.EndsWith("home.php"))
                {
                    LoginCallback(true, string.Empty);
                }
                else
                {
                    LoginCallback(false, error);
                }
            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }         
        }
        /// <summary>
        /// Logs the body under the tag, then takes the text of the first alert('...') in the body
        /// or, failing that, of alert("..."); if neither is found it returns
        /// StringResource.FormError.
        /// </summary>
        private string GetErrorMessage(string body, string tag)
        {
            string errorMessage = null;
            LogManager.Error(Tag+tag + body);
            if (string.IsNullOrEmpty(errorMessage))
            {
                CrawlHelper.TrySubString(body, "alert('", "'", out errorMessage);
            }
            if (string.IsNullOrEmpty(errorMessage))
            {
                CrawlHelper.TrySubString(body, "alert(\"", "\"", out errorMessage);
            }
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = StringResource.FormError;
            }
            return errorMessage;
        }  
        #region 免费发布
        /// <summary>
        /// Adds the sub-type specific fields: a fixed action value, the property class label,
        /// dropdowns and checkbox groups. Villa, Office and Shop have their own branches, and every
        /// other sub-type takes the default branch. It must run after PostHouseData has loaded
        /// curPage and _curDoc with the entry form.
        /// </summary>
        protected void BindHouseOtherInfo()
        {
            // Fixed action value sent with every listing; no later step overwrites this key.
            _dictValues["ac"] = "pubSellAdmin";
            switch (CurrentHouseData.SubType)
            {
                case HouseDataSubType.Villa:
                    _dictValues["esfPropertyClassIdz"] = "别墅";
                    SelectDropdownByText("esfDwelType", CurrentHouseData.VillaData.BuildeType, 0);
                    SelectDropdownByText("esfHallStruct", "aaa", 0);
                    // Villa facilities are read from the esfVillaFacility[] checkboxes but stored
                    // under esfHouseFacility, the same key the default branch uses.
                    AppendCheckInfo("esfVillaFacility[]", "esfHouseFacility", CurrentHouseData.VillaData.HaveList);
                    AppendCheckInfo("esfHouseAncillayFacility[]", "esfHouseAncillayFacility", CurrentHouseData.RentData.HouseHave);
                    break;
                case HouseDataSubType.Office:
                    _dictValues["esfPropertyClassIdz"] = "写字楼";
                    _dictValues["esfManageCompany"] = CurrentHouseData.PropCompany;//物业公司
                    _dictValues["esfStrataFee"] = CurrentHouseData.PropFee.ToString();//物业费
                    SelectDropdownByText("esfOfficeType", CurrentHouseData.OfficeData.Type, 0);
                    SelectDropdownByText("esfOfficeLevel", CurrentHouseData.OfficeData.PropertyGrade, 0);
                    AppendCheckInfo("esfOfficeFacility[]", "esfHouseFacility", CurrentHouseData.OfficeData.BaseService);
                    break;
                case HouseDataSubType.Shop:
                    _dictValues["esfPropertyClassIdz"] = "商铺";
                    SelectDropdownByText("esfStoresType", CurrentHouseData.ShopData.Type, 0);//商铺类型：旺铺，街铺。。。
                    SelectDropdownByText("esfHouseWay", CurrentHouseData.ShopData.ShopType, 0);//商铺类型：独栋，独立，。。。
                    _dictValues["esfDivitWall"] = CurrentHouseData.IsDivisi ? "1" : "0";//可分割
                    _dictValues["esfManageCompany"] = CurrentHouseData.PropCompany;//物业公司
                    _dictValues["esfStrataFee"] = CurrentHouseData.PropFee.ToString();//物业费
                    AppendCheckInfo("esfShopFacility[]", "esfHouseFacility", CurrentHouseData.ShopData.BaseService);
                    AppendCheckInfo("esfShopPurpose[]", "esfShopPurpose", CurrentHouseData.ShopData.AimOperastion);//经营范围
                    break;
                default:
                    _dictValues["esfPropertyClassIdz"] = "住宅";
                    SelectDropdownByText("esfBuildType", CurrentHouseData.SubTypeName, 0);
                    SelectDropdownByText("esfHouseWay", CurrentHouseData.Jzjg, 0);
                    // Both checkbox groups here are ticked from the same HouseHave list, each into
                    // its own key.
                    AppendCheckInfo("esfHouseFacility[]","esfHouseFacility", CurrentHouseData.RentData.HouseHave);
                    AppendCheckInfo("esfHouseAncillayFacility[]", "esfHouseAncillayFacility", CurrentHouseData.RentData.HouseHave);
                    break;
            }
        }

        /// <summary>
        /// Selects the radio in group name whose following text matches value, with 0 passed as the
        /// default, then copies that field's resulting FieldValue into _dictValues under dictName.
        /// </summary>
        private void SelectRadioInfo(string name,  string dictName, string value)
        {
            curPage.SelectRadioByNextText(curPage.GetFieldByName(name).Ele, value, 0);
            _dictValues[dictName] = curPage.GetFieldByName(name).FieldValue;
        }

        /// <summary>
        /// Ticks the boxes of group name whose next text is in list, then joins the values of all
        /// checked boxes, each followed by a comma. If dictName already holds a non-empty value,
        /// the new text is appended, so two groups can share one key: "1,2," followed by "5," gives
        /// "1,2,5,". With nothing checked, an empty string is stored or appended.
        /// </summary>
        private void AppendCheckInfo(string name, string dictName, List<string> list)
        {
            //先选择自己的item
            curPage.SelectedCheckboxByNextText(curPage.GetFieldByName(name).Ele, list, false);
            //再设置对应的值
            StringBuilder sb = new StringBuilder();
            // Every box of the group that is checked after the selection counts, whatever made it
            // checked.
            foreach (TextField item in curPage.GetFieldsByName(name))
            {
                if (item.Checked)
                {
                    sb.Append(item.FieldValue + ",");
                }
            }
            string temp = null;
            if (_dictValues.TryGetValue(dictName, out temp) && !string.IsNullOrEmpty(temp))
            {
                _dictValues[dictName] += sb.ToString();
            }
            else
            {
                _dictValues[dictName] = sb.ToString();
            }
            
        }
       
        //选择第一个下拉框
        private void SelectDropdownByText(string name, string text, int defIndex)
        {
            // When the form knows a field by this name, the form helper selects the option by text
            // and the field's resulting value is stored under name. Otherwise the element is
            // looked up by id in _curDoc and matched by the overload below. If neither exists,
            // nothing is written and the key stays out of the posted form.
            if (curPage.GetFieldByName(name) != null)
            {
                curPage.SetSelectByText(curPage.GetFieldByName(name).Ele, text, defIndex);
                _dictValues[name] = curPage.GetFieldByName(name).FieldValue;
            }
            else
            {
                HtmlElement ele = _curDoc.GetElementById(name);
                if (ele != null)
                {
                    SelectDropdownByText(ele, text, name, defIndex);
                }
            }
        }

        /// <summary>
        /// Chooses an option value in three passes: an exact text match, then a contains match that
        /// ignores spaces, then the option at defaultIndex. Both match passes scan from the last
        /// option backwards, so when several options match, the last one wins. A matched option
        /// without a value attribute contributes its text instead.
        /// </summary>
        private void SelectDropdownByText(HtmlElement ele, string text, string name, int defaultIndex)
        {
            string value = null;
            bool isFind = false;
            List<HtmlElement> eles = ele.GetElementsByTagName("option");
            //精确匹配
            for (int i = eles.Count - 1; i > -1; i--)
            {
                HtmlElement item = eles[i];
                if (CrawlHelper.EqualsString(item.Text, text))
                {
                    value = item.GetAttributeString("value", string.Empty);
                    if (string.IsNullOrEmpty(value))
                    {
                        value = item.Text;
                    }
                    isFind = true;
                    break;
                }
            }

            //非精确匹配
            if (!isFind)
            {
                for (int i = eles.Count - 1; i > -1; i--)
                {
                    HtmlElement item = eles[i];
                    if (CrawlHelper.ContainsStringByClearSpace(item.Text, text))
                    {
                        value = item.GetAttributeString("value", string.Empty);
                        if (string.IsNullOrEmpty(value))
                        {
                            value = item.Text;
                        }
                        isFind = true;
                        break;
                    }
                }
            }

            // The fallback runs only when the list is longer than defaultIndex. For -1 this holds
            // whenever any option exists, and -1 is then mapped to the last option. With 4 options
            // and no match, defaultIndex 2 picks the third option and -1 picks the fourth.
            if (!isFind && eles.Count > defaultIndex)
            {
                if (eles.Count > 0)
                {
                    if (defaultIndex == -1)
                    {
                        defaultIndex = eles.Count - 1;
                    }
                    value = eles[defaultIndex].GetAttributeString("value", string.Empty);
                    if (string.IsNullOrEmpty(value))
                    {
                        value = eles[defaultIndex].Text;
                    }
                }
            }

            // Written even when nothing was found, so name then maps to null.
            _dictValues[name] = value;
        }
        #endregion

        /// <summary>
        /// Runs the posting steps in order: fill _dictValues from the entry page, upload images and
        /// record their ids, then post the map. Each path ends either in GetSuccUrl, which calls
        /// ItemPostStop, or in PostNext with a message.
        /// </summary>
        protected override void PostHouseData()
        {
            // Clearing first matters because AppendCheckInfo appends to values that are already
            // present.
            _dictValues.Clear();
            //发布第一步
            #region
            if (CurrentHouseData.SubType == HouseDataSubType.Villa)
            {
                // The entry page depends on the sub-type and on sell versus rent; any DataType
                // other than Sell takes the rent page.
                CurUrl = CurrentHouseData.DataType == HouseDataType.Sell ? villaSellUrl : villaRentUrl;
            }
            else if (CurrentHouseData.SubType == HouseDataSubType.Shop)
            {
                CurUrl = CurrentHouseData.DataType == HouseDataType.Sell ? shopSellUrl : shopRentUrl;
            }
            else if (CurrentHouseData.SubType == HouseDataSubType.Office)
            {
                CurUrl = CurrentHouseData.DataType == HouseDataType.Sell ? officeSellUrl : officeRentUrl;
            }
            else
            {
                CurUrl = CurrentHouseData.DataType == HouseDataType.Sell ? sellUrl : rentUrl;
            }
            string result = PostHelper.DownloadString(CurUrl, CurUrl);
            if (!string.IsNullOrEmpty(result))
            {
                // The entry page is accepted only if it contains the detail-address label;
                // otherwise the body is treated as an error page, and its alert text is reported.
                if (result.Contains("详细地址："))
                {
                    // Wrapping the response in a form element guarantees that the parsed document
                    // has a form at index 0 for HousePostWebPage.
                    result = "<form>" + result + "</form>";
                    _curDoc = HtmlDocument.Create(result);
                    curPage = new HousePostWebPage(_curDoc.GetElementsByTagName("form")[0]);
                    // Order matters: GetAreaInfo sets the estate fields and esfInnerId,
                    // BindHouseOtherInfo adds the sub-type fields, and the lines below add or
                    // overwrite the common fields.
                    GetAreaInfo();
                    BindHouseOtherInfo();
                    SelectRadioInfo("esfDecoration", "esfDecoration", CurrentHouseData.ShortGanjiFitmentType);
                    // When no option matches, the visit time falls back to the third option and
                    // the orientation (below) to the second.
                    SelectDropdownByText("esfVisitTime", "电话预约", 2);
                    // The title is cut by CrawlHelper.SubString with a limit of 30.
                    _dictValues["esfHouseTitle"] = CrawlHelper.SubString(CurrentHouseData.Title,30);
                    _dictValues["esfNote"] = CurrentHouseData.ContentText;
                    SelectDropdownByText("esfHouseToward", CurrentHouseData.HouseOri, 1);
                    _dictValues["esfInnerId"] = string.Empty;
                    _dictValues["esfAc"] = string.Empty;
                    _dictValues["esfHouseId"] = string.Empty;
                    // The upload key is read from a hidden element of the entry page and is sent
                    // as upImgKey with every image upload below.
                    _dictValues["esfImgUploadKey"] = _curDoc.GetElementById("esfImgUploadKey").GetAttributeString("value", string.Empty);
                    // Rent listings send rent price, share flag, payment and deposit counts and
                    // rent area; sale listings send build area, usable area and price instead.
                    if (CurrentHouseData.DataType == HouseDataType.Rent)
                    {
                        _dictValues["esfHirePrice"] = CurrentHouseData.Price.ToString();
                        _dictValues["esfHirePriceType"] = "0";
                        // 0 for a whole rental, 1 for any other RentType.
                        _dictValues["esfShareHire"] = CurrentHouseData.RentData.RentType == RentType.Whole ? "0" : "1";
                        _dictValues["esfPayMoney"] = CurrentHouseData.RentData.Payment.PayNum.ToString();
                        _dictValues["esfDepositMoney"] = CurrentHouseData.RentData.Payment.DepositNum.ToString();
                        _dictValues["esfPayMoneyType"] = "0";
                        _dictValues["esfHireArea"] = CurrentHouseData.BuildArea.ToString();//租金面积
                    }
                    else
                    {
                        _dictValues["esfBuildArea"] = CurrentHouseData.BuildArea.ToString();
                        _dictValues["esfLiveArea"] = CurrentHouseData.UseArea.ToString();
                        _dictValues["esfPrice"] = CurrentHouseData.Price.ToString();
                    }
                    _dictValues["esfRoom"] = CurrentHouseData.HouseType.RoomCount.ToString();
                    _dictValues["esfHall"] = CurrentHouseData.HouseType.OfficeCount.ToString();
                    _dictValues["esfToilet"] = CurrentHouseData.HouseType.ToiletCount.ToString();
                    _dictValues["esfKitchen"] = CurrentHouseData.HouseType.CookroomCount.ToString();
                    _dictValues["esfBalcony"] = CurrentHouseData.HouseType.BalconyCount.ToString();
                    _dictValues["esfFloor"] = CurrentHouseData.HouseFloor.ProFloor.ToString();
                    _dictValues["esfTotalFloor"] = CurrentHouseData.HouseFloor.FloorNum.ToString();
                    // The value of pubtype is sent as ac on each image upload.
                    string index = _curDoc.GetElementById("pubtype").GetAttributeString("value", string.Empty);
                    //发布第二步：上传图片第一步
                    string key = _dictValues["esfImgUploadKey"];
                    Dictionary<string, string> paramDic = new Dictionary<string, string>();
                    paramDic["Upload"] = "Submit Query";
                    paramDic["upImgKey"] = key;
                    paramDic["ac"] = index;
                   
                    List<HouseImage> list = CurrentHouseData.AllImages;
                    // Only the first eight images are uploaded.
                    if (list.Count > 8)
                    {
                        list = list.GetRange(0, 8);
                    }
                    string upType = null;
                    string uploadUrl = GetContextUrl(CurUrl, "/uploadImgAuto.php");
                    Dictionary<string, int> indexDic = new Dictionary<string, int>();
                    Dictionary<string, string> topicDic = new Dictionary<string, string>();
                    foreach (HouseImage item in list)
                    {
                        // Maps the image type to an upload type code; any other ImageType leaves
                        // upType as it was for the previous image, which is null for the first
                        // image.
                        switch (item.ImageType)
                        {                            
                            case HouseImageEnum.Layout:
                                upType = "sn";
                                break;
                            case HouseImageEnum.Type:
                                upType = "hx";
                                break;
                            case HouseImageEnum.Environment:
                                upType = "wj";
                                break;
                        }
                        paramDic["upImgType"] = upType;
                        paramDic["Filename"] = Path.GetFileName(item.LocalImage);
                        // Each image is posted as the upImgFile part; paramDic is shared across
                        // uploads, and only upImgType and Filename change per image.
                        string body = UploadImage(item, paramDic, null, uploadUrl, CurUrl, "upImgFile", "application/octet-stream");
                        //{"ac":"ok","msg":"上传成功！"}
                        if (!string.IsNullOrEmpty(body)
                            && body.Contains("\"ac\":\"ok\""))
                        {
                            // Only responses containing the ok marker are decoded; failed uploads
                            // are skipped and do not stop the listing.
                            Hashtable ht = JSON.JsonDecode(body) as Hashtable;
                            if (ht != null)
                            {
                                int i = 0;
                                string str = null;
                                if (!topicDic.TryGetValue(upType,out str))
                                {
                                    str = string.Empty;
                                }
                                // indexDic counts successful uploads per type, starting at 1.
                                if (!indexDic.TryGetValue(upType, out i))
                                {
                                    i = 1;
                                }
                                else
                                {
                                    i++;
                                }
                                if (!string.IsNullOrEmpty(str))
                                {
                                    str += ";";
                                }
                                // Entries have the form 1|imgId|title|msg and are joined by
                                // semicolons per type; two layout images give "1|11|a|m;1|12|b|m"
                                // under sn.
                                str += "1|" + ht["imgId"].ToString()+"|"+item.Title+"|" + ht["msg"].ToString();
                                string ss = null;
                                // bt keeps the string from the first successful upload only and is
                                // never updated afterwards.
                                if (!topicDic.TryGetValue("bt", out ss))
                                {
                                    topicDic["bt"] = str;
                                }
                                indexDic[upType] = i;
                                topicDic[upType] = str;
                            }
                        }
                    }

                    // Each type's string is stored as <type>ImgListStr and is empty when no image
                    // of that type succeeded, so all four keys are always sent.
                    GetUploadImages(topicDic, "hx");
                    GetUploadImages(topicDic, "sn");
                    GetUploadImages(topicDic, "wj");
                    GetUploadImages(topicDic, "bt");

                    //发布第三步
                    string thridUrl = GetContextUrl(CurUrl, "interface.php");
                    // The final request is a new form built only from _dictValues, so entry-page
                    // fields reach the site only if they were copied into the map.
                    curPage = new HousePostWebPage();
                    foreach (KeyValuePair<string, string> item in _dictValues)
                    {
                        curPage.AddField(new TextField(item.Key, item.Value));
                    }
                    // Blocks the posting thread for ten seconds before the final submit.
                    Thread.Sleep(10000);
                    PostHelper.PostForm(thridUrl, CurUrl, curPage, null, out result);
                    if (!string.IsNullOrEmpty(result))
                    {
                        // With the ok marker, the listing's URL is fetched; otherwise a JSON msg
                        // is reported when the body decodes to an object, and the alert text when
                        // it does not.
                        if (result.Contains("\"ac\":\"ok\""))
                        {
                            GetSuccUrl();
                        }
                        else
                        {
                            Hashtable ht = JSON.JsonDecode(result) as Hashtable;
                            PostNext(ht != null ? ht["msg"].ToString() : GetErrorMessage(result, "PostHouseData:"));
                        }
                    }
                    else
                    {
                        PostNext("请确认网络连接是否正确，并且检查服务是否打开");
                    }

                }
                else
                {
                    // Wrong entry page: the alert text from the page, or the generic form error,
                    // is passed on.
                    string errorMessage = GetErrorMessage(result, "PostHouseData:");
                    PostNext(errorMessage);
                }
            }
            else
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }
            #endregion
        }

        /// <summary>
        /// Reads the sale management page and treats the first link that ends in .html and whose
        /// text lacks 店铺 as the new listing. Its address is resolved against CurUrl, and its id is
        /// what HouseIdHelper.Substring takes between '/' and '.'. If no link matches, success is
        /// still reported, with a null address and id.
        /// </summary>
        private void GetSuccUrl()
        {
            //最终登陆地址
            string body = PostHelper.DownloadString("http://esf.manage.lfang.com/house_sale_mgr.php", CurUrl);
            string postedUrl = null;
            string outID = null;
            HtmlDocument doc = HtmlDocument.Create(body);
            foreach (HtmlElement link in doc.GetElementsByTagName("a"))
            {
                string url = link.GetAttributeString("href", string.Empty);
                if (url.EndsWith(".html") && !link.Text.Contains("店铺"))
                {
                    postedUrl = GetContextUrl(CurUrl, url);
                    outID = HouseIdHelper.Substring(url, '/', '.');
                    break;
                }
            }
            ItemPostStop(HousePostStatus.Create(true, postedUrl, outID));
        }

        /// <summary>
        /// Entry pages that PostHouseData chooses by sub-type and by sell or rent.
        /// </summary>
        const string sellUrl = "http://esf.manage.lfang.com/house_sale_in.php";
        const string rentUrl = "http://esf.manage.lfang.com/house_rent_in.php";

        const string villaSellUrl = "http://esf.manage.lfang.com/house_sale_in_bieshu.php";
        const string villaRentUrl = "http://esf.manage.lfang.com/house_rent_in_bieshu.php";

        const string shopSellUrl = "http://esf.manage.lfang.com/house_sale_in_stores.php";
        const string shopRentUrl = "http://esf.manage.lfang.com/house_rent_in_stores.php";

        const string officeSellUrl = "http://esf.manage.lfang.com/house_sale_in_office.php";
        const string officeRentUrl = "http://esf.manage.lfang.com/house_rent_in_office.php";

        /// <summary>
        /// Parsed entry page set by PostHouseData; the id fallback in SelectDropdownByText and the
        /// upload-key and pubtype lookups read it.
        /// </summary>
        private HtmlDocument _curDoc = null;
        /// <summary>
        /// Copies one type's image list string into _dictValues; a type with no entry becomes an
        /// empty string.
        /// </summary>
        private void GetUploadImages(Dictionary<string,string> imgs, string name)
        {
            string upImgs = null;
            if (!imgs.TryGetValue(name, out upImgs))
            {
                upImgs = string.Empty;
            }
            _dictValues[name + "ImgListStr"] = upImgs;
        }

        /// <summary>
        /// Looks up the estate named AreaName through a JSONP endpoint and takes the text between
        /// the callback name and ")" as JSON. Bus data becomes gjListStr as busLineId|stationId
        /// pairs joined by semicolons, with busIdNum as the count; two stops give "3|7;5|9" and 2.
        /// The first ctData entry supplies the estate fields; when none is found, the fields come
        /// from the house data.
        /// </summary>
        private void GetAreaInfo()
        {
            //http://esf.lfang.com/interface1.php?ac=getEsfCellName&key=3971243&jsoncallback=jsonp1369136362506
            string url = "http://esf.lfang.com/interface1.php?ac=getEsfCellName&key=" + CurrentHouseData.AreaName + "&jsoncallback=jsonp1369136362506";
            string body = PostHelper.DownloadString(url, CurUrl);
            string strJson = null;
            CrawlHelper.TrySubString4(body, "jsonp1369136362506(", ")", out strJson);
            Hashtable ht = JSON.JsonDecode(strJson) as Hashtable;
            bool isfind = false;
            if (ht != null)
            {
                ArrayList al = ht["ctBusData"] as ArrayList;
                int i = 0;
                string strBus = string.Empty;
                foreach (Object item in al)
                {
                    Hashtable temp = item as Hashtable;
                    if (item != null)
                    {
                        ++i;
                        strBus += temp["busLineId"].ToString() + "|" + temp["stationId"].ToString() + ";";
                    }    
                }
                if (strBus.Length > 0)
                {
                    // Drops the trailing semicolon left by the loop.
                    strBus = strBus.Substring(0, strBus.Length - 1);
                }
                _dictValues["gjListStr"] = strBus;
                _dictValues["busIdNum"] = i.ToString();

                ArrayList listHou = ht["ctData"] as ArrayList;
                if (listHou != null && listHou.Count > 0)
                {
                    Hashtable tempHou = listHou[0] as Hashtable;
                    if (tempHou != null)
                    {
                        isfind = true;
                        _dictValues["esfCellName"] = tempHou["villName"].ToString();
                        _dictValues["esfCellAddress"] = tempHou["villLPAddr"].ToString();
                        _dictValues["esfArea"] = tempHou["villArea"].ToString();
                        _dictValues["esfBuildTime"] = tempHou["villBuildYear"].ToString();
                        _dictValues["esfOtherFacility"] = tempHou["villOther"].ToString();
                        _dictValues["esfSchool"] = tempHou["villSchool"].ToString();
                        _dictValues["esfPreSchool"] = tempHou["villNursery"].ToString();
                        _dictValues["esfBankFacility"] = tempHou["villFinance"].ToString();
                        _dictValues["esfHealthFacility"] = tempHou["villDrugstore"].ToString();
                        _dictValues["esfLiveFacility"] = tempHou["villLiveDevice"].ToString();
                    }
                }
            }
            // esfInnerId is emptied here and again in PostHouseData.
            _dictValues["esfInnerId"] = string.Empty;
            // The fallback fills all ten estate keys, so the final form always carries them.
            if (!isfind)
            {
                _dictValues["esfCellName"] = CurrentHouseData.AreaName;
                _dictValues["esfCellAddress"] = CurrentHouseData.Address;
                _dictValues["esfArea"] = CurrentHouseData.Wymc;
                _dictValues["esfBuildTime"] = CurrentHouseData.HouseAge.ToString();//大楼时间(年)
                _dictValues["esfOtherFacility"] = string.Empty;
                _dictValues["esfSchool"] = string.Empty;
                _dictValues["esfPreSchool"] = string.Empty;
                _dictValues["esfBankFacility"] = string.Empty;
                _dictValues["esfHealthFacility"] = string.Empty;
                _dictValues["esfLiveFacility"] = string.Empty;
            }
        }
    }
}
