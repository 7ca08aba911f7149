/*
 * Looks up a residential estate by a search key through the site's autocomplete remote call and
 * hands the first usable result to a callback. The constructor takes the session id from the
 * JSESSIONID cookie already held in the post helper's browse model, so that session must exist
 * before construction, and GetXiaoqu reuses the id in every request. Results land in the public
 * fields, which the callback reads from the object it is passed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace HouseClient
{
    /// <summary>
    /// 小区数据控制
    /// </summary>
    public class MysupaXiaoqu
    {
        /// <summary>
        /// post对象
        /// </summary>
        public HousePostBase HousePost;

        /// <summary>
        /// 分析出小区名
        /// </summary>
        public string ResultXiaoquName;

        /// <summary>
        /// 分析出小区地址
        /// </summary>
        public string ResultAddress;

        /// <summary>
        /// 小区回传参数
        /// </summary>
        public string ResultJsParam;

        /// <summary>
        /// 服务端jsessionid
        /// </summary>
        private string _jsSessionId = null;


        /// <summary>
        /// Called exactly once per GetXiaoqu: with this object on a match, with null otherwise. It
        /// runs on the caller's thread before GetXiaoqu returns.
        /// </summary>
        System.Action<MysupaXiaoqu> _callback = null;

        /// <summary>
        /// 初始化小区
        /// </summary>
        /// <param name="housePost">post对象</param>
        /// <param name="callback">回调</param>
        public MysupaXiaoqu(HousePostBase housePost, System.Action<MysupaXiaoqu> callback)
        {
            var cookie = housePost.PostHelper.BrowseModel.FindCookie("http://u.mysupa.com", "JSESSIONID");
            _jsSessionId = cookie.Value;
            this.HousePost = housePost;
            _callback = callback;
        }


        /// <summary>
        /// 根据地址读取小区信息
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public void GetXiaoqu(string key)
        {
            StringBuilder body = new StringBuilder();
            
            // The body is a list of name=value lines asking ajaxComm.getAutoCompleteList with four
            // parameters, the second being the URL-encoded key; salesType is S for sale houses and
            // R for every other type.
            body.Append("callCount=1\r\n");
            body.AppendFormat("page=/propertyNew/loadPropJournal.do?salesType={0}\r\n", HousePost.CurrentHouseData.DataType == HouseDataType.Sell ? "S" : "R");
            body.AppendFormat("httpSessionId={0}\r\n", _jsSessionId);
            // scriptSessionId is a random string of the same length as the sample literal; only
            // that literal's length is used.
            body.AppendFormat("scriptSessionId={0}\r\n", CrawlHelper.GetRandom("065E4E5DCF15224B92FAF1934C668B58806".Length, 5));
            body.Append("c0-scriptName=ajaxComm\r\n");
            body.Append("c0-methodName=getAutoCompleteList\r\n");
            body.Append("c0-id=0\r\n");
            body.Append("c0-param0=string:10\r\n");
            body.AppendFormat("c0-param1=string:{0}\r\n",System.Web.HttpUtility.UrlEncode(key));
            body.Append("c0-param2=number:0\r\n");
            body.Append("c0-param3=number:6\r\n");
            body.Append("batchId=0\r\n");
            HousePostWebPage webPage = new HousePostWebPage();
            // The whole line list travels as the value of a single text field.
            webPage.AddField(new TextField("aaa", body.ToString(), TextFieldType.Text));
            string result = null; 
            // result stays null or empty when the post returns nothing, which leads straight to
            // the null callback below.
            HousePost.PostHelper.PostForm(MysupaConfig.GetXiaoquUrl, HousePost.CurUrl, webPage, null, ref result);
            bool hasFind = false;
            if (!string.IsNullOrEmpty(result))
            {
                string[] retArr = result.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                // Only lines containing areaName are parsed. The first line whose converted estate
                // name and address are both non-empty wins, and later lines are ignored. A line
                // rejected by that check still leaves its values in the result fields.
                foreach (string retStr in retArr)
                {
                    if (string.IsNullOrEmpty(retStr))
                    {
                        continue;
                    }
                    if (!string.IsNullOrEmpty(retStr) && retStr.Contains("areaName"))
                    {
                        Dictionary<string,string> retDict = CrawlHelper.ConvertToKeyValue2(retStr);
                        if (retDict != null)
                        {
                            // The display fields get ConvertUnionToGB2312 text, while
                            // ResultJsParam below keeps the raw estateName and estateAddress.
                            ResultXiaoquName = CrawlHelper.ConvertUnionToGB2312(retDict["estateName"]);
                            ResultAddress = CrawlHelper.ConvertUnionToGB2312(retDict["estateAddress"]);
                            //回传参数
                            float strataFee = 0.0f;
                            // An unparsable strataFee stays 0.
                            float.TryParse(retDict["strataFee"], out strataFee);
                            // strataFee goes in as the re-formatted float in the current culture,
                            // so a text such as 12.50 appears as 12.5.
                            ResultJsParam = retDict["estateId"] + '|' +  retDict["areaId"] + '|' + 
                                retDict["subAreaId"] + '|' + retDict["estateName"] + '|' +
                                retDict["estateAddress"] + '|' + retDict["areaName"] + '|' + 
                                retDict["subAreaName"] + '|' + retDict["estateAveragePrice"] + '|' +
                                strataFee.ToString() + '|' + retDict["salesStartDate"];

                            if (!string.IsNullOrEmpty(ResultXiaoquName) && !string.IsNullOrEmpty(ResultAddress))
                            {
                                hasFind = true;
                                _callback(this);
                                break;
                            }
                        }
                    }
                }
            }
            if (!hasFind)
            {
                _callback(null);
            }
        }
    }
}
