using System.Text.RegularExpressions;
using HouseClient;

namespace HouseCommon.Plugin
{
    /// <summary>One list of a collecting site: sale or rent, the kinds of property it holds, its list page and the pattern of its listing pages.</summary>
    public class WebSiteUrl
    {
        public WebSite WebSite;
        public WebSiteType WebSiteType;
        /// <summary>Bit set of HouseDataMainType values.</summary>
        public int ExpType;
        public string ListName;
        public string Key;
        /// <summary>The list page; {0} stands for the site's code for the user's city.</summary>
        public string Url;
        public Regex Detail;

        public string GetListUrl()
        {
            string code = null;
            AreaManager.Instance.CheckSite(WebSite.EnName, ref code);
            return string.Format(Url, code);
        }
    }
}
