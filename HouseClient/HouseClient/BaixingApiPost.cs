/*
 * Posts a property listing through the baixing.api client in two phases that the base class
 * drives. LoginProc exchanges the site user's credentials for a token, maps category names to ids,
 * resolves a city id and loads that city's area tree. PostHouseData then picks a category key from
 * the listing's type and fetches that category's field metadata. It fills a field dictionary from
 * CurrentHouseData, uploads up to five images and inserts the ad. The user, city id and AreaInfos
 * set during login are read while posting, so login must succeed first. Results are reported
 * through LoginCallback, ItemPostStop or PostNext.
 */
using System;
using System.Collections.Generic;
using System.Text;
using baixing.api;
using System.Collections;
using System.Text.RegularExpressions;

namespace HouseClient
{
    public class BaiXingApiPost : HousePostBase
    {
        /// <summary>
        /// 地区信息
        /// </summary>
        List<AreaInfo> AreaInfos = null;
        /// <summary>
        /// 城市id
        /// </summary>
        private string cityId = null;

        int innerCount = 0;

        /// <summary>
        /// ajax head
        /// </summary>
        private Dictionary<string, string> ajaxHeader = new Dictionary<string, string>();

        /// <summary>
        /// 用户实例
        /// </summary>
        private User _user = null;

        /// <summary>
        /// dictCategory
        /// </summary>
        private Dictionary<string, string> dictCategory = new Dictionary<string, string>();

        public BaiXingApiPost()
            : base(Encoding.UTF8)
        {
            innerCount = 0;
            ajaxHeader["x-requested-with"] = "XMLHttpRequest";
        }

        protected override void LoginProc()
        {
            // getToken returns the raw JSON reply; the token is the text between "token":" and the
            // next quote, cut out rather than parsed.
            var result = User.getToken(CurrentSiteUser.UserName, CurrentSiteUser.Password);
            if (!string.IsNullOrEmpty(result))
            {
                string token = null;
                if (CrawlHelper.TrySubString(result, "\"token\":\"", "\"", ref token))
                {
                    _user = new User(token);
                }
            }
            // Covers both an empty reply and a reply without a token field.
            if (_user == null)
            {
                LoginCallback(false, StringResource.LoginErrorUser);
                return;
            }
            var all = Category.all();
            Hashtable obj = JSON.JsonDecode(all) as Hashtable;
            ArrayList result1 = obj["result"] as ArrayList;
            // The category list is read by position: entry index 2 of result must exist and carry
            // a children array, or this throws.
            Hashtable obj0 = result1[2] as Hashtable;
            ArrayList result2 = obj0["children"] as ArrayList;
            foreach (object a in result2)
            {
                Hashtable obj1 = a as Hashtable;
                dictCategory[obj1["name"].ToString()] = obj1["id"].ToString();
            }
            // For these four names the user's CityArea replaces City as the name looked up, e.g.
            // CityArea 昆山 makes 昆山 the search name whatever City holds.
            List<string> areaNames = new List<string>(new string[] { "昆山", "常熟", "张家港", "太仓" });
            string cityName = HouseGlobal.CurrentUser.City;
            if (areaNames.Contains(HouseGlobal.CurrentUser.CityArea))
            {
                cityName = HouseGlobal.CurrentUser.CityArea;
            }
            var rs = City.all();
            var obj2 = JSON.JsonDecode(rs) as Hashtable;
            ArrayList result3 = obj2["result"] as ArrayList;
            bool bFind = false;
            // City.all() mixes entries that hold a cities list with entries that are cities
            // themselves; both shapes are handled below.
            foreach (var a in result3)
            {
                Hashtable obj1 = a as Hashtable;
                if (obj1.ContainsKey("cities"))
                {
                    ArrayList citys = obj1["cities"] as ArrayList;
                    foreach (var b in citys)
                    {
                        object aa = b;
                        Hashtable objb = aa as Hashtable;
                        // First pass: an exact name match sets bFind, which skips the fallback
                        // pass.
                        if (objb["name"].ToString() == cityName)
                        {
                            bFind = true;
                            cityId = objb["id"].ToString();
                            break;
                        }
                    }
                    if (!bFind)
                    {
                        // Fallback pass, run only when this list had no exact match: accepts a
                        // name match or an englishName equal, via EqualsString, to the inherited
                        // CityId.
                        foreach (var b in citys)
                        {
                            object aa = b;
                            Hashtable objb = aa as Hashtable;
                            if (objb["name"].ToString() == cityName || objb["englishName"].ToString().EqualsString(CityId))
                            {
                                cityId = objb["id"].ToString();
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // A top-level city entry that matches by name ends the outer search at once.
                    if (obj1["name"].ToString() == cityName)
                    {
                        cityId = obj1["id"].ToString();
                        bFind = true;
                        break;
                    }
                    if (!bFind)
                    {
                        if (obj1["name"].ToString() == cityName || obj1["englishName"].ToString().EqualsString(CityId))
                        {
                            cityId = obj1["id"].ToString();
                            break;
                        }
                    }
                }
            }

            // Neither pass matched anything, so there is no city to post under.
            if (string.IsNullOrEmpty(cityId))
            {
                LoginCallback(false, "城市查找失败");
                return;
            }
            // Each area entry, with any nested children, becomes an AreaInfo tree.
            var areaResult = City.areas(cityId);
            var obj3 = JSON.JsonDecode(areaResult) as Hashtable;
            ArrayList result4 = obj3["result"] as ArrayList;
            AreaInfos = new List<AreaInfo>();
            foreach (var a in result4)
            {
                var ainfo = AreaInfo.Parse(a as Hashtable);
                AreaInfos.Add(ainfo);
            }
            LoginCallback(true, string.Empty);
        }

        protected override void PostHouseData()
        {
            // catStr is the category key sent to Ad.meta and Ad.insert; when no case sets it, it
            // stays empty and the listing is rejected at the end.
            string catStr = string.Empty;
            switch (CurrentHouseData.SubType)
            {
                case HouseDataSubType.Shop:
                    if (CurrentHouseData.DataType == HouseDataType.Sell)
                    {
                        catStr = "shangpuchushou";
                    }
                    else
                    {
                        catStr = "jingyingzhuanrang";
                    }
                    break;
                case HouseDataSubType.House_Office:
                    if (CurrentHouseData.DataType == HouseDataType.Sell)
                    {
                        catStr = "shoufang";
                    }
                    else
                    {
                        catStr = "shangpu";
                    }
                    break;
                // Room-type listings get a category only when renting; selling one leaves catStr
                // empty and ends in the unsupported-category message.
                case HouseDataSubType.House_Room:
                case HouseDataSubType.House_Rent_Part:
                case HouseDataSubType.House_Rent_Full:
                case HouseDataSubType.House_SharingHouse:
                    if (CurrentHouseData.DataType == HouseDataType.Rent)
                    {
                        catStr = "changfang";
                    }
                    break;
                // Every other subtype maps to ershoufang when selling and to zhengzu otherwise.
                default:
                    if (CurrentHouseData.DataType == HouseDataType.Sell)
                    {
                        catStr = "ershoufang";
                    }
                    else
                    {
                        catStr = "zhengzu";
                    }
                    break;
            }
            if (!string.IsNullOrEmpty(catStr))
            {
                // Fetches the field metadata for the category; its result array decides which
                // values are filled below.
                var ret = _user.GetFiels(catStr);
                var o = JSON.JsonDecode(ret) as Hashtable;
                if (o != null)
                {
                    Dictionary<string, object> data = new Dictionary<string, object>();
                    string aCityId = string.Empty;
                    // Area choice: the first area's id is the default, replaced by the first area
                    // whose name contains Wymc, and then by that area's first child whose name
                    // contains CommName. E.g. areas [A, B with children B1, B2], with Wymc
                    // matching B and CommName matching B2, give B2's id; with no match the result
                    // stays A's id.
                    foreach (var a in AreaInfos)
                    {
                        if (string.IsNullOrEmpty(aCityId))
                        {
                            aCityId = a.Id;
                        }
                        if (a.Name.ContainsString(CurrentHouseData.Wymc))
                        {
                            aCityId = a.Id;
                            if (a.Childs != null && a.Childs.Count > 0)
                            {
                                foreach (var c in a.Childs)
                                {
                                    if (c.Name.ContainsString(CurrentHouseData.CommName))
                                    {
                                        aCityId = c.Id;
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    }
                    // 地区 is empty only when the city has no areas.
                    data["地区"] = aCityId;
                    data["title"] = CurrentHouseData.Title;
                    // <br> and <p> become line breaks and </p> is dropped before GetInnerText
                    // strips the remaining markup, so paragraph breaks survive as plain text.
                    Regex tagReg = new Regex("<br>|<p>", RegexOptions.IgnoreCase);
                    string tContent = tagReg.Replace(CurrentHouseData.Content, "\r\n");
                    Regex tag1Reg = new Regex("</p>", RegexOptions.IgnoreCase);
                    tContent = tag1Reg.Replace(tContent, string.Empty);
                    tContent = HouseHelper.Instance.GetInnerText(tContent).Trim();
                    data["content"] = tContent;
                    data["contact"] = MobileNo;
                    List<string> imageUrl = new List<string>();
                    // Image upload settings: the server URL, the form field name for the file, and
                    // extra form parameters copied into dictParam as strings for every upload.
                    string uri = Img.getConfig();
                    var o2 = JSON.JsonDecode(uri) as Hashtable;
                    var o3 = o2["result"] as Hashtable;
                    string server = o3["server"].ToString();
                    string fileKey = o3["fileKey"].ToString();
                    var t0 = o3["params"] as Hashtable;
                    Dictionary<string, string> dictParam = new Dictionary<string, string>();
                    foreach (var a in t0.Keys)
                    {
                        dictParam[a.ToString()] = t0[a.ToString()].ToString();
                    }
                    // One pass over the field metadata; each field's type and name decide which
                    // listing value is written under that name. The variable o is reused for each
                    // field and again for the insert reply.
                    ArrayList list = o["result"] as ArrayList;
                    foreach (var a in list)
                    {
                        o = a as Hashtable;
                        string type = o["type"].ToString();
                        string name = o["name"].ToString();
                        object data0 = o["data"];
                        switch (type)
                        {
                            // Select fields are filled by matching option labels; the number
                            // passed is the option index used when no label matches.
                            case "select":
                                if (name == "装修情况")
                                {
                                    SelectDropDown(CurrentHouseData.ShortGanjiFitmentType, data0, 2, name, data);
                                }
                                else if (name == "房型")
                                {
                                    SelectDropDown(CurrentHouseData.HouseType.ToString(), data0, 1, name, data);
                                }
                                else if (name == "类型")
                                {
                                    List<string> vals = new List<string>();
                                    // The value is the subtype name plus 出售 or 出租 depending on
                                    // DataType, and it is stored as a list of the option values
                                    // whose labels contain it.
                                    vals.Add(CurrentHouseData.SubTypeName + (CurrentHouseData.DataType == HouseDataType.Sell ? "出售" : "出租"));
                                    SelectCheckboxs(vals, data0, 1, name, data);
                                }
                                else if (name == "分类")
                                {
                                    if (CurrentHouseData.SubType == HouseDataSubType.Shop)
                                    {
                                        SelectDropDown(CurrentHouseData.ShopData.Type, data0, 1, name, data);
                                    }
                                    else if (CurrentHouseData.SubType == HouseDataSubType.House_Office)
                                    {
                                        SelectDropDown(CurrentHouseData.OfficeData.Type, data0, 1, name, data);
                                    }
                                    else
                                    {
                                        //出租类别
                                        SelectDropDown(CurrentHouseData.RentData.RentTypeString, data0, 1, name, data);
                                    }
                                }
                                break;
                            // Radio fields are left out of data.
                            case "radio":
                                break;
                            case "checkbox":
                                if (name == "房型")
                                {
                                    SelectDropDown(CurrentHouseData.HouseType.ToString(), data0, 1, name, data);
                                }
                                break;
                            // Free-text fields. Apart from 面积, which matches any name containing
                            // it, each test is reversed: the field name must be a substring of the
                            // literal, so a field named 层 passes the 楼层 test.
                            default:
                                if (name.ContainsString("面积"))
                                {
                                    data[name] = CurrentHouseData.BuildArea.ToString();
                                }
                                else if ("写字楼名称".ContainsString(name))
                                {
                                    data[name] = CurrentHouseData.AreaName;
                                }
                                else if ("楼层".ContainsString(name))
                                {
                                    data[name] = CurrentHouseData.HouseFloor.ToString();
                                }
                                else if ("价格".ContainsString(name) || "租金".ContainsString(name))
                                {
                                    // Rented offices send Price divided by 30 and by BuildArea
                                    // with two decimals, e.g. Price 9000 and BuildArea 100 give
                                    // 3.00; the 30d forces floating-point division, and BuildArea
                                    // 0 gives no finite number.
                                    if(CurrentHouseData.SubType == HouseDataSubType.House_Office && CurrentHouseData.DataType == HouseDataType.Rent)
                                    {
                                        data[name] = (CurrentHouseData.Price / 30d / CurrentHouseData.BuildArea).ToString("F2");
                                    }
                                    else
                                    {
                                        data[name] = CurrentHouseData.Price.ToString();
                                    }

                                }
                                else if ("小区名".ContainsString(name))
                                {
                                    data[name] = CurrentHouseData.AreaName;
                                }
                                else if ("具体地点".ContainsString(name))
                                {
                                    data[name] = CurrentHouseData.Address;
                                }
                                break;
                        }
                    }
                    var imgs = CurrentHouseData.AllImages;
                    // Only the first five images are uploaded.
                    if (imgs.Count > 5)
                    {
                        imgs = imgs.GetRange(0, 5);
                    }
                    foreach (var a in imgs)
                    {
                        // Each image is posted as JPEG to the configured server with the config's
                        // parameters. The URL is cut from the reply text between "url":"\ and the
                        // next ", and an image whose reply lacks it is skipped silently.
                        var ret1 = UploadImage(a, dictParam, null, server, server, fileKey, "image/jpeg");
                        string fileUrl = null;
                        if (CrawlHelper.TrySubString(ret1, "\"url\":\"\\", "\",", ref fileUrl))
                        {
                            imageUrl.Add(fileUrl);
                        }
                    }

                    // images holds only the URLs that were extracted and may be empty.
                    data["images"] = imageUrl;
                    Ad ad = new Ad(_user);
                    // insert receives the inherited CityId together with catStr and the filled
                    // fields.
                    var s = ad.insert(data, CityId, catStr);
                    // An empty reply means no response came back, so it is reported as a
                    // connection problem.
                    if (string.IsNullOrEmpty(s))
                    {
                        PostNext("请确认网络连接是否正确，并且检查服务是否打开");
                        return;
                    }
                    // Success needs result.link and result.id in the reply; a missing piece throws
                    // and falls into the catch.
                    try
                    {
                        o = JSON.JsonDecode(s) as Hashtable;
                        o = o["result"] as Hashtable;
                        string link = o["link"].ToString();
                        string id = o["id"].ToString();
                        ItemPostStop(HousePostStatus.Create(true, link, id));
                    }
                    catch (Exception ex)
                    {
                        LogManager.Error("PostHouseDatat", ex, s);
                        string error = string.Empty;
                        // The error text is cut from the raw reply after message":" and converted
                        // with ConvertUnionToGB2312; when it is absent, the generic form error is
                        // reported.
                        bool result = CrawlHelper.TrySubString(s, "message\":\"", "\"", ref error);
                        if (!result)
                        {
                            error = StringResource.FormError;
                        }
                        else
                        {
                            error = CrawlHelper.ConvertUnionToGB2312(error);
                        }

                        PostNext(error);
                        return;
                    }
                }
                else
                {
                    // Ad.meta returned nothing that parses as a JSON object.
                    PostNext("获取类别错误");
                    return;
                }
            }
            else
            {
                PostNext("暂时不支持[" + CurrentHouseData.SubTypeName + "]类别，请等待。");
            }
        }

        /// <summary>
        /// Stores under name the list of option values whose label contains any of vals; an option
        /// matching several vals is added once per match, and no match stores an empty list.
        /// </summary>
        private void SelectCheckboxs(List<string> vals, object data, int defIndex, string name, Dictionary<string, object> values)
        {
            ArrayList array = data as ArrayList;
            List<string> sets = new List<string>();
            foreach (var b in array)
            {
                Hashtable v1 = b as Hashtable;
                foreach (var a in vals)
                {
                    if (v1["label"].ToString().ContainsString(a))
                    {
                        sets.Add(v1["value"].ToString());
                    }
                }
            }
            values[name] = sets;
        }

        /// <summary>
        /// Stores under name the value of the first option whose label contains value, holding the
        /// option at position defIndex as the default until then. E.g. labels [一室, 两室, 三室] with
        /// defIndex 1 and value 四室 store 两室's value; with fewer than defIndex+1 options and no
        /// match, an empty string is stored.
        /// </summary>
        private void SelectDropDown(string value, object data, int defIndex, string name, Dictionary<string, object> values)
        {
            ArrayList array = data as ArrayList;
            int n = 0;
            string valueSet = string.Empty;
            foreach (var b in array)
            {
                Hashtable v1 = b as Hashtable;
                if (string.IsNullOrEmpty(valueSet) && defIndex == n)
                {
                    valueSet = v1["value"].ToString();
                }
                if (v1["label"].ToString().ContainsString(value))
                {
                    valueSet = v1["value"].ToString();
                    break;
                }
                n++;
            }
            values[name] = valueSet;
        }

        /// <summary>
        /// Node of the area tree: Name, Id and Value (from englishName) of one area, plus child
        /// areas when the source entry has children.
        /// </summary>
        public class AreaInfo
        {
            public List<AreaInfo> Childs;
            public string Name;
            public string Id;
            public string Value;
            /// <summary>
            /// Parses recursively; Childs stays null for a leaf, which is why PostHouseData checks
            /// it for null before use.
            /// </summary>
            public static AreaInfo Parse(Hashtable ht)
            {
                AreaInfo info = new AreaInfo();
                info.Name = ht["name"].ToString();
                info.Id = ht["id"].ToString();
                info.Value = ht["englishName"].ToString();
                if (ht.ContainsKey("children"))
                {
                    info.Childs = new List<AreaInfo>();
                    ArrayList obj = ht["children"] as ArrayList;
                    foreach (object d in obj)
                    {
                        Hashtable obj2 = d as Hashtable;
                        var info12 = AreaInfo.Parse(obj2);
                        info.Childs.Add(info12);
                    }
                }
                return info;
            }
        }
    }
}
