/*
 * Helpers for one listing site. GetCityUrl asks ToolSet.GetCityLink for a city's link, starting
 * from a fixed location-change page and passing the encoding's body name. GetDataTempNO reports
 * page template 1 in both branches of its stylesheet check.
 */
using System.Text;
using Openlab.Utils;
using Openlab.Utils.Html;
using Openlab.Utils.Http;

namespace HouseClient.WebInfoExtracter.Website
{
    public class BaixingSpiderCommon
    {
        public static string GetCityUrl(string city, Encoding encoding)
        {
            //http://gz.baixing.com/?changeLocation=yes
            string rootUrl = @"http://www.baixing.com/?changeLocation=yes";
            string cityUrl = ToolSet.GetCityLink(rootUrl, city, encoding.BodyName);
            return cityUrl;
        }

        public static int GetDataTempNO(string html)
        {
            int no = 1;
            if (CrawlHelper.ContainsString(html, @"http://s.baixing.net/css"))
            {
                no = 1;
            }

            return no;
        }
    }
}
