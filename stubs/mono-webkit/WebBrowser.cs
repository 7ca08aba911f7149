// Stand-in for a browser engine behind Mono's System.Windows.Forms.WebBrowser.
// Mono.WebBrowser.Manager creates this class when MONO_BROWSER_ENGINE=webkit and mono-webkit.dll is beside the exe.
// Pages are fetched over HTTP (default proxy, so http_proxy reaches the site stand-in) or read from files, parsed
// with HtmlAgilityPack and never rendered; no script runs. The load events are posted to the control's UI thread.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        internal static readonly CookieContainer Cookies = new CookieContainer();
        private Control _control;
        private Document _document;
        private int _seq;
        private bool _shutdown;

        public bool Load(IntPtr handle, int width, int height)
        {
            _control = Control.FromHandle(handle);
            _document = new Document(this, "", "about:blank", null);
            return true;
        }

        public void Shutdown()
        {
            _shutdown = true;
            _seq++;
        }

        public bool Initialized => _document != null;
        public IDocument Document => _document;
        public INavigation Navigation => this;
        public bool Offline { get => false; set { } }
        public IWindow Window => null;

        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void ExecuteScript(string script) { }

        public void Render(byte[] data) => LoadHtml(Decode(data, null, out string cs), "about:blank", cs);
        public void Render(string html) => LoadHtml(html, "about:blank", null);
        public void Render(string html, string uri, string contentType) => LoadHtml(html, uri, null);

        // DocumentText lands here (Mono sets DocumentElement.OuterHTML); the new page loads like a navigation.
        internal void LoadHtml(string html, string url, string charset)
        {
            int seq = ++_seq;
            Post(() =>
            {
                if (seq == _seq && Start(url))
                {
                    Finish(html, url, charset);
                }
            });
        }

        public void Go(string url) => Go(url, LoadFlags.None);

        public void Go(string url, LoadFlags flags)
        {
            url = Normalize(url);
            int seq = ++_seq;
            Post(() =>
            {
                if (seq != _seq || !Start(url))
                {
                    return;
                }
                if (url == "about:blank")
                {
                    Finish("", url, null);
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    string final = url;
                    string html = Fetch(ref final, out string charset);
                    Post(() =>
                    {
                        if (seq == _seq)
                        {
                            Finish(html, final, charset);
                        }
                    });
                });
            });
        }

        private bool Start(string url)
        {
            var e = new LoadStartedEventArgs(url, "");
            LoadStarted?.Invoke(this, e);
            return !e.Cancel;
        }

        private void Finish(string html, string url, string charset)
        {
            _document = new Document(this, html, url, charset);
            LoadCommited?.Invoke(this, new LoadCommitedEventArgs(url));
            LoadFinished?.Invoke(this, new LoadFinishedEventArgs(url));
        }

        private void Post(Action action)
        {
            if (_shutdown)
            {
                return;
            }
            try
            {
                if (_control != null)
                {
                    _control.BeginInvoke(action);
                }
                else
                {
                    action();
                }
            }
            catch (InvalidOperationException)
            {
                // The control is gone: nothing is left to tell.
            }
        }

        private static string Normalize(string url)
        {
            if (string.IsNullOrEmpty(url) || url == "about:blank")
            {
                return "about:blank";
            }
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
            {
                return uri.ToString();
            }
            return new Uri("http://" + url).ToString();
        }

        private static string Fetch(ref string url, out string charset)
        {
            charset = null;
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    return Decode(File.ReadAllBytes(uri.LocalPath), null, out charset);
                }
                var request = (HttpWebRequest)WebRequest.Create(uri);
                request.CookieContainer = Cookies;
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0)";
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse)
                {
                    response = (HttpWebResponse)ex.Response;
                }
                using (response)
                using (var body = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(body);
                    url = response.ResponseUri.ToString();
                    Match m = Regex.Match(response.ContentType ?? "", @"charset\s*=\s*[""']?([\w.:-]+)", RegexOptions.IgnoreCase);
                    return Decode(body.ToArray(), m.Success ? m.Groups[1].Value : null, out charset);
                }
            }
            catch (System.Exception ex)
            {
                // On a failure such as a bad address or no connection, the page is built from the
                // exception's message, where IE shows its own error page.
                return "<html><head><title>无法显示网页</title></head><body>" + WebUtility.HtmlEncode(ex.Message) + "</body></html>";
            }
        }

        // The reply's charset, else a meta charset in the page's head, else UTF-8.
        internal static string Decode(byte[] data, string charset, out string used)
        {
            if (charset == null)
            {
                string head = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 4096));
                Match m = Regex.Match(head, @"<meta[^>]+charset\s*=\s*[""']?([\w.:-]+)", RegexOptions.IgnoreCase);
                charset = m.Success ? m.Groups[1].Value : null;
            }
            Encoding enc = Encoding.UTF8;
            try
            {
                if (charset != null)
                {
                    enc = Encoding.GetEncoding(charset);
                }
            }
            catch (ArgumentException)
            {
            }
            used = enc.WebName;
            bool bom = enc is UTF8Encoding && data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF;
            return bom ? enc.GetString(data, 3, data.Length - 3) : enc.GetString(data);
        }

        /// <summary>
        /// There is no history here: Back and Forward always fail and the counts stay zero, while a
        /// browser keeps the pages it has visited.
        /// </summary>
        public bool Back() => false;
        public bool Forward() => false;
        public void Home() => Go("about:blank");
        public void Reload() => Go(_document.Url);
        // WebBrowser.Refresh() asks for IfExpired (None); Mono calls it whenever a form is enabled or disabled, i.e. when
        // a modal dialog opens or closes. Like IE, a page that has not expired stays as it is, with its DOM changes.
        public void Reload(ReloadOption option)
        {
            if (option != ReloadOption.None)
            {
                Go(_document.Url);
                return;
            }
            LoadFinished?.Invoke(this, new LoadFinishedEventArgs(_document.Url));
        }
        public void Stop() => _seq++;
        public void Go(int index) => throw new NotSupportedException();
        public void Go(int index, bool relative) => throw new NotSupportedException();
        public bool CanGoBack => false;
        public bool CanGoForward => false;
        public int HistoryCount => 0;

        /// <summary>
        /// Of these events only LoadStarted, LoadCommited and LoadFinished are ever raised here; a
        /// real engine also reports progress, status changes, alerts and requests for new windows.
        /// </summary>
        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event NodeEventHandler MouseClick;
        public event NodeEventHandler MouseDoubleClick;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;
    }
}
