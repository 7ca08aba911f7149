/*
 * Sale-page template handler that returns the RemindHouseInfo it receives unchanged, without
 * reading the HTML.
 */
using Openlab.Utils;
using Openlab.Utils.Html;
using Openlab.Utils.Http;
using System.Windows.Forms;

namespace HouseClient.WebInfoExtracter.Website
{
    public class TC58HouseSpiderForSellTemplate2
    {
        public static RemindHouseInfo GetDetailResult(RemindHouseInfo data, string html)
        {
            return data;
        }
    }
}
