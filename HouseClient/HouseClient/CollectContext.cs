using System.IO;
using System.Text;
using HtmlDocument = Openlab.Utils.Html.HtmlDocument;

namespace HouseClient
{
    /// <summary>A detail page handed to an extractor: downloaded by a crawler, or loaded in the program's browser.</summary>
    public class CollectContext
    {
        private readonly Encoding _encoding;

        public CollectContext(RemindHouseInfo info, Encoding encoding)
        {
            _encoding = encoding;
            PageUrl = info.PageURL;
            Html = info.PageHtml ?? string.Empty;
            HtmlDocument = HtmlDocument.Create(Html);
        }

        /// <summary>Reads the browser's page; with a null browser the caller fills the context itself.</summary>
        public CollectContext(System.Windows.Forms.WebBrowser browser, Encoding encoding)
        {
            _encoding = encoding;
            IsBrowser = true;
            if (browser == null)
            {
                return;
            }
            PageUrl = browser.Url == null ? string.Empty : browser.Url.ToString();
            if (browser.DocumentStream == null)
            {
                // Mono's WebBrowser gives no DocumentStream; its DocumentText is the page already decoded.
                Html = browser.DocumentText;
            }
            else
            {
                using (StreamReader reader = new StreamReader(browser.DocumentStream, encoding))
                {
                    Html = reader.ReadToEnd();
                }
            }
            HtmlDocument = HtmlDocument.Create(Html);
        }

        public string PageUrl { get; set; }
        public string Html { get; set; }
        public bool IsBrowser { get; set; }
        public HtmlDocument HtmlDocument { get; set; }

        public Encoding Encoding
        {
            get { return _encoding; }
        }
    }
}
