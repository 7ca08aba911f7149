using System;
using System.Text;
using System.Text.RegularExpressions;
using HouseClient;
using Openlab.Utils.Html;

namespace wex_Common
{
    /// <summary>Link look-ups on downloaded pages for the crawlers.</summary>
    public class ToolSet
    {
        /// <summary>Absolute href of the first &lt;a&gt; on the page whose text is anchorText; string.Empty if none.</summary>
        public static string GetCityLink(string pageUrl, string anchorText, string charset)
        {
            string url;
            return TryGetGoalAnchorUrl(pageUrl, Encoding.GetEncoding(charset), anchorText, out url) ? url : string.Empty;
        }

        /// <summary>href resolved against baseUrl as a browser does; string.Empty for an empty href.</summary>
        public static string GetAbsoluteUrl(string href, string baseUrl)
        {
            if (string.IsNullOrEmpty(href))
            {
                return string.Empty;
            }
            href = href.Trim();
            Uri baseUri, result;
            if (Regex.IsMatch(href, "^[a-zA-Z][a-zA-Z0-9+.-]*:") || !Uri.TryCreate(baseUrl, UriKind.Absolute, out baseUri)
                || !Uri.TryCreate(baseUri, href, out result))
            {
                return href;
            }
            return result.AbsoluteUri;
        }

        public static bool TryGetGoalAnchorUrl(string pageUrl, Encoding enc, string anchorText, out string absUrl)
        {
            return TryGetGoalAnchorUrl(pageUrl, enc, delegate(HtmlElement a) { return CrawlHelper.EqualsString(a.Text, anchorText); }, out absUrl);
        }

        /// <summary>Downloads pageUrl and gives the absolute href of the first &lt;a href&gt; that match accepts.</summary>
        public static bool TryGetGoalAnchorUrl(string pageUrl, Encoding enc, Func<HtmlElement, bool> match, out string absUrl)
        {
            absUrl = string.Empty;
            string html;
            try
            {
                using (var client = new HttpClient(null, enc))
                {
                    html = client.DownloadString(pageUrl);
                }
            }
            catch (Exception ex)
            {
                LogManager.Error("ToolSet download " + pageUrl, ex);
                return false;
            }
            if (string.IsNullOrEmpty(html))
            {
                return false;
            }
            foreach (HtmlElement a in HtmlDocument.Create(html).GetElementsByTagName("a"))
            {
                string href = a.GetAttributeString("href", string.Empty);
                if (href.Length > 0 && match(a))
                {
                    absUrl = GetAbsoluteUrl(href, pageUrl);
                    return true;
                }
            }
            return false;
        }
    }
}
