using System.Collections.Generic;
using Openlab.Utils.Html;

namespace HouseClient
{
    public static class SuperUploadImage
    {
        /// <summary>Text of the last &lt;script&gt; of the page; null when it has none.</summary>
        public static string GetLastJs(HtmlDocument doc)
        {
            if (doc == null)
            {
                return null;
            }
            List<HtmlElement> scripts = doc.GetElementsByTagName("script");
            return scripts.Count == 0 ? null : scripts[scripts.Count - 1].Text;
        }
    }
}
