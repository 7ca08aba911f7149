/*
 * Calls BaixingAPI's City.all and City.areas without a token and returns the reply text. For
 * areas, the city id is sent as a JSON object.
 */
namespace baixing.api
{
    public class City
    {
        private City() { }

        /// <summary>所有城市</summary>
        public static string all()
        {
            return BaixingAPI.getInstance("").execute("City.all", "", "");
        }

        /// <summary>城市的区域</summary>
        public static string areas(string cityId)
        {
            var param = new System.Collections.Generic.Dictionary<string, object> { { "cityId", cityId } };
            return BaixingAPI.getInstance("").execute("City.areas", BxUtil.Dictionary2Json(param), "");
        }
    }
}
