/*
 * Wraps the user-related API calls on the shared client. Static methods send an empty token: token
 * request, mobile code and registration auth. Instance methods send the token given to the
 * constructor, which LoginProc takes from getToken's reply. Some return the raw JSON string, while
 * others deserialize it with JavaScriptConvert.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace baixing.api
{
    public class User
    {
        private string token;

        public string Token
        {
            get { return token; }
            set { this.token = value; }
        }

        private User() { }

        public User(string _token)
        {
            // The token is stored as given, with no check.
            token = _token;
        }

        /// <summary>
        /// Makes the same User.sendMobileCode call as sendMobileCode but returns the raw reply
        /// string.
        /// </summary>
        public static string code(string mobileNo)
        {
            var bx = BaixingAPI.getInstance("");
            var dict = new Dictionary<string, object>();
            dict["mobile"] = mobileNo;
            var jsonParam = BxUtil.Dictionary2Json(dict);
            return bx.execute("User.sendMobileCode", jsonParam, string.Empty);
        }

        /// <summary>
        /// 取得token.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string getToken(string userName, string password)
        {
            // Returns the raw reply; the caller must extract the token from it.
            var bx = BaixingAPI.getInstance("");
            var param = new Dictionary<string, object>();
            param["identity"] = userName;
            param["password"] = password;
            return bx.execute("User.getToken", BxUtil.Dictionary2Json(param), string.Empty);
        }

        /// <summary>
        /// 发验证码
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public static object sendMobileCode(string mobile)
        {
            var bx = BaixingAPI.getInstance("");
            var param = new Dictionary<string, object> { { "mobile", mobile } };
            var ret = bx.execute("User.sendMobileCode", BxUtil.Dictionary2Json(param), "");
            return JavaScriptConvert.DeserializeObject(ret);
        }

        /// <summary>
        /// 注册时认证
        /// </summary>
        /// <param name="mobile"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static object auth(string mobile, string code)
        {
            var bx = BaixingAPI.getInstance("");
            var param = new Dictionary<string, object> { { "mobile", mobile }, { "mobile_code", code } };
            var ret = bx.execute("User.auth", BxUtil.Dictionary2Json(param), "");
            return JavaScriptConvert.DeserializeObject(ret);
        }

        /// <summary>
        /// 取得current用户
        /// </summary>
        /// <returns></returns>
        public object getCurrentUser()
        {
            var bx = BaixingAPI.getInstance("");
            // Sends this user's token with empty data.
            var ret = bx.execute("User.getCurrentUser", "", this.token);
            return JavaScriptConvert.DeserializeObject(ret);
        }

        /// <summary>
        /// Requests Ad.meta for a category key such as ershoufang; the reply lists the form fields
        /// that PostHouseData fills.
        /// </summary>
        public string GetFiels(string catId)
        {
            var bx = BaixingAPI.getInstance();
            var getParam = new Dictionary<string, object> { { "categoryId", catId } };
            return bx.execute("Ad.meta", BxUtil.Dictionary2Json(getParam), this.token);
        }

        /// <summary>
        /// 我的广告
        /// </summary>
        /// <param name="from"></param>
        /// <param name="size"></param>
        /// <param name="adStatus"></param>
        /// <returns></returns>
        public object getMyAds(int from = 0, int size = 30, int adStatus = 0)
        {
            var bx = BaixingAPI.getInstance("");
            var param = new Dictionary<string, object>();
            param.Add("from", from);
            param.Add("code", size);
            param.Add("adStatus", adStatus);
            var ret = bx.execute("User.getMyAds", BxUtil.Dictionary2Json(param), this.token);
            return JavaScriptConvert.DeserializeObject(ret);
        }
    }
}
