/*
 * Publishes, deletes and refreshes house listings on a listing website by downloading its HTML
 * forms, filling them in, and posting them back through the base class's PostHelper. LoginProc
 * fetches the login form, posts the user's credentials, and follows a meta-refresh redirect if one
 * is present. It then decides the outcome from marker text in the result and keeps loginCheckUrl
 * for later CheckLogin calls. PostHouseData picks a form page from the listing's data type and
 * subtype, fills each table row by matching its label text, uploads up to eight images, and
 * submits. The curPage field holds the form being worked on and every operation replaces it, so
 * only one operation can run at a time; outcomes are reported through LoginCallback, ItemPostStop
 * or PostNext.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using Openlab.Utils;
using Openlab.Utils.Html;


namespace HouseClient
{
    /// <summary>
    /// Site-specific poster; the base class is built with UTF-8 as its default page encoding, which
    /// only the login post temporarily overrides.
    /// </summary>
    public class YinShaPost : HousePostBase
    {
        /// <summary>
        /// Prefix for log entries, followed by the method name, so logged HTML can be traced to
        /// where it was captured.
        /// </summary>
        private string Tag = "YinShaPost.";

        private string loginUrl = "http://house2.yinsha.com/login/";

        /// <summary>
        /// Form page currently being filled; GetAreaInfo writes into it, so it must only be called
        /// after PostHouseData has created the page.
        /// </summary>
        private HousePostWebPage curPage = null;

        /// <summary>
        /// Stays null until a login either follows a redirect or reaches the VIP branch; CheckLogin
        /// passes it on as is.
        /// </summary>
        private string loginCheckUrl = null;

        public YinShaPost()
            : base(Encoding.UTF8)
        {

        }

        protected override void LoginProc()
        {
            // The login form is downloaded first so that any hidden fields it carries are posted
            // back along with the name and password.
            string retHtml = PostHelper.DownloadString(loginUrl);
            if (!string.IsNullOrEmpty(retHtml))
            {
                curPage = HousePostWebPage.Create(retHtml);          
                curPage.SetValue("name", CurrentSiteUser.UserName);
                curPage.SetValue("passwd", CurrentSiteUser.Password);
               
                // Only the login post is sent with GBK encoding; the previous encoding is saved
                // here and restored right after the post so later requests keep the original
                // encoding.
                var encoding = PostHelper.HtmEncoding;
                PostHelper.HtmEncoding = Encoding.GetEncoding("GBK");
                // The form's action attribute is combined with loginUrl, and an empty action falls
                // back to string.Empty.
                string url = GetContextUrl(loginUrl, curPage.Form.GetAttributeString("action", string.Empty));
                PostHelper.PostForm(url, curPage, ref retHtml);
                PostHelper.HtmEncoding = encoding;

                if (!string.IsNullOrEmpty(retHtml))
                {
                    string refreshUrl = null;
                    // A redirect page carries its target between ";URL='" and the next quote; for
                    // example content="0;URL='/user/'" yields "/user/", which is combined with
                    // loginUrl, remembered for CheckLogin, and downloaded so the checks below see
                    // the final page.
                    if (CrawlHelper.TrySubString(retHtml, ";URL='", "'", ref refreshUrl))
                    {
                        refreshUrl = GetContextUrl(loginUrl, refreshUrl);
                        loginCheckUrl = refreshUrl;
                        retHtml = PostHelper.DownloadString(refreshUrl);
                    }

                    // VIP accounts get a default check URL when no redirect was seen, and their
                    // expiry date is read from the text between the validity label and the next
                    // full stop.
                    if (retHtml.Contains("您是银沙房产VIP"))
                    {
                        if (string.IsNullOrEmpty(loginCheckUrl))
                        {
                            loginCheckUrl = "http://house2.yinsha.com/user/";
                        }
                        string dateStr = null;
                        CrawlHelper.TrySubString(retHtml, "有效期至", "。", ref dateStr);
                        DateTime endDate = DateTime.Now;
                        // If the date text is missing or unparsable, TryParse fails, the expiry
                        // check is skipped, and login succeeds.
                        if (DateTime.TryParse(dateStr, out endDate))
                        {
                            // The comparison uses the date part of the server time, so an account
                            // that expires today still passes, because endDate < today is false on
                            // the same day.
                            if (endDate < HouseGlobal.SrvDateTime.Date)
                            {
                                LoginCallback(false, "您的银沙网VIP已到期，不能发布，请登录银沙网");
                                return;
                            }
                        }
                        LoginCallback(true, string.Empty);
                    }
                    else if (retHtml.Contains("普通会员") || retHtml.Contains("通过身份验证"))
                    {
                        LoginCallback(true, string.Empty);
                    }
                    else
                    {
                        // An unrecognised page is logged in full; the text of the first h1 inside
                        // the first table becomes the error message, with StringResource.FormError
                        // as the fallback.
                        var doc = HtmlDocument.Create(retHtml);
                        LogManager.Error(Tag + "LoginProc." + retHtml);

                        var tables = doc.GetElementsByTagName("table");
                        string msg = null;
                        if (tables.Count > 0)
                        {
                            var labels = tables[0].GetElementsByTagName("h1");
                            if (labels.Count > 0)
                            {
                                msg = labels[0].Text;
                            }
                        }
                        if (string.IsNullOrEmpty(msg))
                        {
                            msg = StringResource.FormError;
                        }
                        LoginCallback(false, msg);
                    }

                }
                else
                {
                    // The post returned nothing, which is reported as a connection problem.
                    LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
                }

            }
            else
            {
                LoginCallback(false, "请确认网络连接是否正确，并且检查服务是否打开");
            }
        }

        /// <summary>
        /// Delegates to the base overload with the stored check URL and the VIP marker text,
        /// including for logins that succeeded through the ordinary-member branch.
        /// </summary>
        public override bool CheckLogin()
        {
            return this.CheckLogin(loginCheckUrl, "您是银沙房产VIP");
        }

        protected override void PostHouseData()
        {
            // Each path ends with '&' so that "category=" can be appended directly.
            string typePath = null;

            if (CurrentHouseData.DataType == HouseDataType.Sell)
            {
                typePath = "sale?type=1&";
            }
            else
            {
                typePath = "rental?type=2&";
            }
            // Each subtype is mapped to the site's numeric category code, and any subtype not
            // listed falls through to "9".
            string category = null;

            //这里转一下
            if (CurrentHouseData.SubType == HouseDataSubType.House)
            {
                category = "14";
            }
            else if (CurrentHouseData.SubType == HouseDataSubType.Villa)
            {
                category = "13";
            }
            else if (CurrentHouseData.SubType == HouseDataSubType.Apartment)
            {
                category = "15";
            }
            else if (CurrentHouseData.SubType == HouseDataSubType.Bungalow)
            {
                category = "11";
            }
            else if (CurrentHouseData.SubType == HouseDataSubType.Duplex)
            {
                category = "10";
            }
            else if (CurrentHouseData.SubType == HouseDataSubType.TownHouse)
            {
                category = "12";
            }
            else
            {
                category = "9";
            }

            // For example, a Sell listing of a Villa appends "sale?type=1&category=13" to the
            // housing path.
            CurUrl = "http://house2.yinsha.com/user/housing/" + typePath + "category=" + category;
             string retHtml = PostHelper.DownloadString(CurUrl);

            if(!string.IsNullOrEmpty(retHtml))
            {
                // The page counts as the expected form only if it contains the title label;
                // otherwise the raw HTML is logged and FormError is reported.
                if(retHtml.Contains("信息主题："))
                {
                    curPage = HousePostWebPage.Create(retHtml);
                    // Subtypes that come before House in the enum's order get the community lookup
                    // here and the image upload below; House and later subtypes skip both.
                    if(CurrentHouseData.SubType < HouseDataSubType.House)
                    {
                        GetAreaInfo();
                    }

                    // Each form row is recognised by label text inside it, and the fields in that
                    // row are addressed by position, so the indexes depend on the order of the
                    // page's inputs and selects.
                    foreach(var el in curPage.Form.GetElementsByTagName("tr"))
                    {
                        var str = el.Text;
                        if(str.Contains("信息主题："))
                        {
                            var list = el.GetElementsByTagName("input");
                            // The title is cut to 25 characters by CrawlHelper.SubString; the
                            // address below gets the same limit.
                            curPage.SetFieldValue(list[0], CrawlHelper.SubString(CurrentHouseData.Title, 25));
                        }
                        else if(str.Contains("地址："))
                        {
                             var list = el.GetElementsByTagName("select");
                             // The district select is matched by its option text against Wymc with
                             // every "区" character removed.
                             curPage.SetSelectByText(list[0], CurrentHouseData.Wymc.Replace("区", ""), -1);

                            list = el.GetElementsByTagName("input");
                            curPage.SetFieldValue(list[0], CrawlHelper.SubString(CurrentHouseData.Address,25));
                        }
                        else if(str.Contains("小区："))
                        {
                            var list = el.GetElementsByTagName("input");
                            // The community is set by field name rather than through the row's
                            // inputs, matching the community_id set by GetAreaInfo.
                            curPage.SetValue("community", CurrentHouseData.AreaName);
                        }
                        else if(str.Contains("户型："))
                        {
                            var list = el.GetElementsByTagName("input");
                            var houseType = CurrentHouseData.HouseType;
                            // The five inputs take, in order, room, office and toilet counts from
                            // HouseType, then HouseFloor.ProFloor and HouseFloor.FloorNum.
                            curPage.SetFieldValue(list[0], houseType.RoomCount.ToString());
                            curPage.SetFieldValue(list[1], houseType.OfficeCount.ToString());
                            curPage.SetFieldValue(list[2], houseType.ToiletCount.ToString());
                            curPage.SetFieldValue(list[3], CurrentHouseData.HouseFloor.ProFloor.ToString());
                            curPage.SetFieldValue(list[4], CurrentHouseData.HouseFloor.FloorNum.ToString());
                        }
                        else if(str.Contains("面积："))
                        {
                            var list = el.GetElementsByTagName("input");

                            curPage.SetFieldValue(list[0], CurrentHouseData.BuildArea.ToString());
                            // Some forms have a single area input, so UseArea is written only when
                            // a second input exists.
                            if(list.Count > 1)
                            {
                                curPage.SetFieldValue(list[1], CurrentHouseData.UseArea.ToString());
                            }
                        }
                        else if(str.Contains("楼龄："))
                        {
                            var list = el.GetElementsByTagName("input");

                            curPage.SetFieldValue(list[0], CurrentHouseData.HouseAge.ToString());
                        }
                        else if(str.Contains("经营项目："))
                        {
                            var list = el.GetElementsByTagName("input");

                            curPage.SetFieldValue(list[0], string.Join(",", CurrentHouseData.ShopData.AimOperastion.ToArray()));
                        }
                        else if(str.Contains("售价："))
                        {
                            var list = el.GetElementsByTagName("input");

                            curPage.SetFieldValue(list[0], CurrentHouseData.Price.ToString());
                        }
                        else if(str.Contains("租金："))
                        {
                            var list = el.GetElementsByTagName("input");
                            curPage.SetFieldValue(list[0], CurrentHouseData.Price.ToString());

                            list = el.GetElementsByTagName("select");
                            // The rent row's first select takes the rent type text and the second
                            // is fixed to a one-year term.
                            curPage.SetSelectByText(list[0], CurrentHouseData.RentData.RentTypeString, 0);
                            curPage.SetSelectByText(list[1], "一年", -1);
                        }
                        else if(str.Contains("物业产权"))
                        {
                            // Three selects in the property row take a fixed property type,
                            // HouseOri, and ShortGanjiFitmentType.
                            var list = el.GetElementsByTagName("select");                           
                            curPage.SetSelectByText(list[0], "商品房", 1);
                            curPage.SetSelectByText(list[1], CurrentHouseData.HouseOri, 1);
                            curPage.SetSelectByText(list[2], CurrentHouseData.ShortGanjiFitmentType, 1);
                        }
                        else if(str.Contains("押金方式"))
                        {
                            var list = el.GetElementsByTagName("select");                  
                            // The deposit row's first select takes Privilege, and the other two
                            // reuse HouseOri and ShortGanjiFitmentType just like the property row
                            // does.
                            curPage.SetSelectByText(list[0], CurrentHouseData.Privilege, 1);
                            curPage.SetSelectByText(list[1], CurrentHouseData.HouseOri, 1);
                            curPage.SetSelectByText(list[2], CurrentHouseData.ShortGanjiFitmentType, 1);
                        }
                        else if(str.Contains("商铺类别"))
                        {
                            var list = el.GetElementsByTagName("select");                   
                            curPage.SetSelectByText(list[0], CurrentHouseData.ShopData.Type, 1);
                        }
                        else if(str.Contains("说明："))
                        {
                             var list = el.GetElementsByTagName("textarea");
                             curPage.SetFieldValue(list[0], CurrentHouseData.ContentText);
                        }
                        else if(str.Contains("联系人："))
                        {
                            var list = el.GetElementsByTagName("input");
                            curPage.SetFieldValue(list[0], HouseGlobal.CurrentUser.DisplayName);
                        }
                        else if(str.Contains("电话："))
                        {
                            var list = el.GetElementsByTagName("input");
                            curPage.SetFieldValue(list[0], MobileNo);
                        }

                    }

                    // The is_agent checkbox is ticked only when the form contains it.
                    var inputAgent = curPage.GetFieldByName("is_agent");
                    if (inputAgent != null)
                    {
                        inputAgent.Checked = true;
                    }

                    if(CurrentHouseData.SubType < HouseDataSubType.House)
                    {
                        // Only the first eight images are sent; with twelve images, GetRange(0, 8)
                        // keeps indexes 0 to 7.
                        var imgList = CurrentHouseData.AllImages;
                        if(imgList.Count > 8)
                        {
                            imgList = imgList.GetRange(0, 8);
                        }
                        foreach(var img in imgList)
                        {
                            // Each image is sent with the uploader's form fields, and the upload
                            // URL is built from CurUrl.
                            var dic = new Dictionary<string, string>();
                        
                            dic["Filename"] = Path.GetFileName(img.LocalImage);
                            dic["fileext"] = "*.jpg;*.gif;*.png";
                            dic["folder"] = "/uploads";
                            dic["Upload"] = "Submit Query";
                            string jsonImgUpUrl =  GetContextUrl(CurUrl, "/flashupload/image/upload/");
						
                            string uploadRet = base.UploadImage(img, dic, null, jsonImgUpUrl, CurUrl, "Filedata", "application/octet-stream");
                            if(!string.IsNullOrEmpty(uploadRet))
                            {
                                // The upload reply is decoded as JSON; its "name" value becomes a
                                // pics[] field paired with a pic_titles[] field holding the image
                                // title. A failed upload, or a reply without "name", is skipped,
                                // so the listing is posted with fewer images.
                                var retVal = JSON.JsonDecode(uploadRet) as System.Collections.Hashtable;
                                if(retVal != null && retVal.ContainsKey("name"))
                                {
                                    curPage.AddField(new TextField("pics[]", retVal["name"].ToString()));
                                    curPage.AddField(new TextField("pic_titles[]", img.Title));
                                }
                            }
                        }
                    }

                    string url = GetContextUrl(CurUrl, curPage.Form.GetAttributeString("action", string.Empty));
                    // A separate filter post sends the phone number as "k"; its response lands in
                    // retHtml but is overwritten by the submit below.
                    var searchPage = new HousePostWebPage();
                    searchPage.SetValue("k", MobileNo);
                    PostHelper.PostForm("http://house2.yinsha.com/ajax/info/filter/", searchPage, ref retHtml);

                    // The thread blocks for ten seconds before the form is submitted.
                    System.Threading.Thread.Sleep(10000);

                    // The filled form, including any added picture fields, is posted to the action
                    // URL, and the reply replaces retHtml.
                    PostHelper.UploadImages(url, CurUrl, curPage, null, ref retHtml);

                    if(!string.IsNullOrEmpty(retHtml))
                    {
                        // Success is recognised by either of two marker texts. The link labelled
                        // for viewing the listing supplies the view URL and its eid parameter, the
                        // same parameter that DeleteHouseData and RefreshHouseData send.
                        if(retHtml.Contains("操作成功") || retHtml.Contains("发布成功"))
                        {

                            string viewUrl = null;
                            string strEid  = null;
                            var doc = HtmlDocument.Create(retHtml);
                        
                            foreach(var el in doc.GetElementsByTagName("a"))
                            {
                                if(el.Text == "查看信息")
                                {
                                    viewUrl = GetContextUrl(CurUrl, el.GetAttributeString("href", string.Empty));
                                    strEid = HouseHelper.Instance.GetUrlParamByName(viewUrl, "eid");
                                    break;
                                }
                            }

                            // If no viewing link is found, viewUrl and strEid stay null but the
                            // post is still reported as successful.
                            ItemPostStop(HousePostStatus.Create(true, viewUrl, strEid));
                        }
                        else
                        {
                            LogManager.Error(Tag + "PostHouseData 1." + retHtml);
                            var doc = HtmlDocument.Create(retHtml);
                            string msg = null;
                            // On failure, the message is the text of the element with id "step3",
                            // falling back to FormError.
                            var div = doc.GetElementById("step3");
                            if(div != null)
                            {
                                msg = div.Text;
                            }

                            if(string.IsNullOrEmpty(msg))
                            {
                                msg = StringResource.FormError;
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
                    LogManager.Error(Tag + "PostHouseData." + retHtml );
                    PostNext(StringResource.FormError);
                }
            }
            else
            {
                PostNext("请确认网络连接是否正确，并且检查服务是否打开");
            }

        }

        /// <summary>
        /// Looks up the community id for CurrentHouseData.AreaName through an AJAX-style request
        /// that carries the x-requested-with header, with a random timestamp so every request URL
        /// differs.
        /// </summary>
        private void GetAreaInfo()
        {
             Dictionary<string, string> dic = new Dictionary<string, string>();
             dic["x-requested-with"] = "XMLHttpRequest";
             string retHtml = null; string respanseUrl = null;
            PostHelper.DownloadString("http://house2.yinsha.com/ajax/community/?q=" + CurrentHouseData.AreaName
                + "&limit=150&timestamp=" + _ran.Next(), CurUrl, dic, ref retHtml, ref respanseUrl);

            if(! string.IsNullOrEmpty(retHtml))
            {
                // The reply has one community per line, with fields separated by '|'. For example,
                // the line "Garden Court|x|4521" sets community_id to 4521 when AreaName is
                // exactly "Garden Court". The first exact match wins, and if nothing matches,
                // community_id is left unset.
                foreach(var al in retHtml.Trim().Split('\n'))
                {
                    var arr = al.Trim().Split('|');
                    if(arr[0] == CurrentHouseData.AreaName)
                    {

                        curPage.SetValue("community_id", arr[2]);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the listing by posting an empty form to the delete URL with CurDataRefId as eid.
        /// Success requires the success marker in the reply; any other reply, or an empty one, is
        /// reported as a delete failure.
        /// </summary>
        protected override void DeleteHouseData()
        {
            string delUrl = "http://house2.yinsha.com/user/pub/del/?eid=" + CurDataRefId;
            string retHtml = string.Empty;

            curPage = new HousePostWebPage();
            PostHelper.PostForm(delUrl, delUrl, curPage, null, ref retHtml);
            if(!string.IsNullOrEmpty(retHtml))
            {
                if(retHtml.Contains("成功"))
                {
                    ItemPostStop(HousePostStatus.Create(true, "删除成功", string.Empty));
                }
                else
                {
                    PostNext("删除失败");   
                }
            }
            else
            {
                PostNext("删除失败");
            }
        }

        /// <summary>
        /// Refreshes the listing by posting an empty form with CurDataRefId as eid; a reply that
        /// mentions remaining refreshes counts as success.
        /// </summary>
        protected override void RefreshHouseData()
        {
            string freshUrl = "http://house2.yinsha.com/user/ajax/free/reflesh/?eid=" + CurDataRefId;
            string retHtml = string.Empty;

            curPage = new HousePostWebPage();
            PostHelper.PostForm(freshUrl, freshUrl, curPage, null, ref retHtml);

            if(!string.IsNullOrEmpty(retHtml))
            {
                if(retHtml.Contains("还可以刷新"))
                {
                    ItemPostStop(HousePostStatus.Create(true, "刷新成功", string.Empty));
                }
                else
                {
                    string msg = string.Empty;
                    // Otherwise, the site's message between "<p><b>" and "</b>" is reported, or a
                    // generic refresh-failure text if none is found.
                    CrawlHelper.TrySubString(retHtml, "<p><b>", "</b>", ref msg);
                    if(string.IsNullOrEmpty(msg)) msg = "刷新失败";
                    PostNext(msg);   
                }
            }
            else
            {
                PostNext("刷新失败");
            }
        }

    }
}
