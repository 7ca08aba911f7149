/*
 * Posts an ad through BaixingAPI's Ad.insert with the user's token, sending the caller's data
 * together with the city and category ids as JSON.
 */
using System.Collections.Generic;

namespace baixing.api
{
    public class Ad
    {
        private User user;

        public Ad(User u)
        {
            user = u;
        }

        /// <summary>发布广告</summary>
        public string insert(Dictionary<string, object> data, string cityId, string category)
        {
            // Working on a copy leaves the caller's dictionary unchanged; cityId and categoryId
            // overwrite any keys of the same name in data.
            var param = new Dictionary<string, object>(data);
            param["cityId"] = cityId;
            param["categoryId"] = category;
            return BaixingAPI.getInstance("").execute("Ad.insert", BxUtil.Dictionary2Json(param), user.Token);
        }
    }
}
