/*
 * Shared API client. getInstance lazily creates one BaixingAPI and one UTF-8 HousePostData, and
 * every call from Category and User goes through execute on that instance, which signs each
 * request and posts it.
 */
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace baixing.api
{
    public class BaixingAPI
    {
        private static BaixingAPI baixingApi = null;
        private static HouseClient.HousePostData _postHelper = null;

        private string baseUrl = "https://api.baixing.com.cn/v1/?api=";

        private string app_key = "YOUR_APP_KEY";
        private string app_secret = "YOUR_APP_SECRET";

        private BaixingAPI() { }

        /// <summary>
        /// 取得实例
        /// </summary>
        public static BaixingAPI getInstance(string path = "")
        {
            // Created on the first call; later calls return the same instance whatever path is
            // passed.
            if (null == baixingApi)
            {
                if ("" == path) path = "baixing.properties";
                baixingApi = new BaixingAPI();
                _postHelper = new HouseClient.HousePostData(Encoding.UTF8, new HouseClient.HttpClient());
            }
            return baixingApi;
        }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="api_name">API名</param>
        /// <param name="data">参数</param>
        /// <param name="token">当前用户</param>
        /// <returns>结果</returns>
        public string execute(string api_name, string data, string token)
        {
            string responseStr = "";
            // The signature is the lowercase hex MD5 of the API name, the JSON data and the app
            // secret, joined in that order and sent in Bapi-Hash.
            string hash = BxUtil.GetMD5(api_name + data + app_secret);          //获取string的MD5值
            string urlStr = baseUrl + api_name;
            Dictionary<string, string> header = new Dictionary<string, string>();
            header["Bapi-App-Key"] = app_key;
            header["Bapi-Hash"] = hash;
            header["Bapi-User-Token"] = token;
            var webPage = new HouseClient.HousePostWebPage();
            // The JSON data travels as the single text form field aa; the token header is sent
            // even when it is empty.
            webPage.AddField(new HouseClient.TextField("aa", data, HouseClient.TextFieldType.Text));
            _postHelper.PostForm(urlStr, urlStr, webPage, header, ref responseStr);
            return responseStr;
        }
    }
}
