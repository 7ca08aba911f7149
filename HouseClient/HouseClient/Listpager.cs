using Openlab.Utils.Html;

namespace HouseClient
{
    /// <summary>The list page a crawler is reading, and the addresses its links are resolved against.</summary>
    public class Listpager
    {
        public SpiderKey Key;
        public string RootUrl;
        public string ListPageStartUrl;
        public string CurrPageHtml;
        public HtmlDocument CurrPageHtmlDoc;
    }
}
