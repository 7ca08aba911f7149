using HouseCommon.Plugin;

namespace HouseClient
{
    /// <summary>The site list a collecting window belongs to (null when the site is not collected from).</summary>
    public class HouseListStatusObject
    {
        private readonly WebSiteUrl _url;

        public HouseListStatusObject(HouseListForm form, WebSiteUrl url)
        {
            _url = url;
        }

        public WebSiteUrl CurrentUrl
        {
            get { return _url; }
        }
    }
}
