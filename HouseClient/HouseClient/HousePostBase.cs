using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using HousePost.Model;

namespace HouseClient
{
    /// <summary>
    /// Base of the posting site classes. The posting driver (PostDriver) sets the account, contact data and captcha
    /// handler, then runs Login and one RunItem at a time. A login ends in LoginCallback; an item ends in exactly one of
    /// ItemPostStop, PostNext or DoNext, at once or later (after a captcha).
    /// </summary>
    public abstract class HousePostBase
    {
        protected Random _ran = new Random();

        /// <summary>True after a successful login; decides whether an entered captcha belongs to login or to posting.</summary>
        protected bool _isLogin;

        public Action<bool, string> LoginCallback;

        /// <summary>The captcha dialog's answer: (false, msg) keeps it open with msg, (true, ...) closes it.</summary>
        protected Action<bool, string> InputImageCodeCallbackHandler;

        public Action<InputImageCodeArgs> UserInputImageCode;

        private Action<bool, string> _loginEnd;
        private Action<HousePostStatus> _itemEnd;

        protected HousePostBase(Encoding enc)
        {
            PostHelper = new HousePostData(enc, new HttpClient());
        }

        public HousePostData PostHelper { get; private set; }

        public string CurUrl { get; set; }

        public SiteUser CurrentSiteUser { get; set; }

        public HouseData CurrentHouseData { get; set; }

        public HouseData CurData
        {
            get { return CurrentHouseData; }
        }

        /// <summary>The site's id of the listing to delete or refresh.</summary>
        public string CurDataRefId { get; set; }

        public PostWebSite WebSite { get; set; }

        public string CityId { get; set; }

        public string MobileNo { get; set; }

        public string DisplayName { get; set; }

        public PostStatus PostStatus { get; private set; }

        protected abstract void LoginProc();

        protected abstract void PostHouseData();

        protected virtual void DeleteHouseData()
        {
            PostNext("该网站不支持删除房源");
        }

        protected virtual void RefreshHouseData()
        {
            PostNext("该网站不支持刷新房源");
        }

        public virtual bool CheckLogin()
        {
            return _isLogin;
        }

        /// <summary>GETs url; true iff the reply contains marker.</summary>
        protected bool CheckLogin(string url, string marker)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            string html = PostHelper.DownloadString(url);
            return html != null && html.Contains(marker);
        }

        public virtual void InputImageCodeCallback(string code, Action<bool, string> result)
        {
            InputImageCodeCallbackHandler = result;
        }

        public virtual Image ReGetImageCode()
        {
            return null;
        }

        public virtual void ReGetImageCode(Action<Image> callback)
        {
            callback(ReGetImageCode());
        }

        /// <summary>Starts a login; report gets its result once (a DoNext, PostNext or exception is a failure).</summary>
        internal void Login(Action<bool, string> report)
        {
            PostStatus = PostStatus.登录;
            _isLogin = false;
            _itemEnd = null;
            _loginEnd = report;
            LoginCallback = delegate(bool ok, string msg)
            {
                _isLogin = ok;
                EndLogin(ok, msg);
            };
            try
            {
                LoginProc();
            }
            catch (Exception ex)
            {
                Abort(ex);
            }
        }

        /// <summary>Posts (发布), deletes (删除) or refreshes (刷新) one listing; report gets how the item ended.</summary>
        internal void RunItem(PostStatus action, HouseData house, string refId, Action<HousePostStatus> report)
        {
            CurrentHouseData = house;
            CurDataRefId = refId;
            PostStatus = action;
            _loginEnd = null;
            _itemEnd = report;
            try
            {
                if (action == PostStatus.删除)
                {
                    DeleteHouseData();
                }
                else if (action == PostStatus.刷新)
                {
                    RefreshHouseData();
                }
                else
                {
                    PostHouseData();
                }
            }
            catch (Exception ex)
            {
                Abort(ex);
            }
        }

        /// <summary>Ends the running login or item as failed (an exception, or the user closed the captcha dialog).</summary>
        internal void Abort(string message)
        {
            End(new HousePostStatus(false, message));
        }

        internal void Abort(Exception ex)
        {
            LogManager.Error(GetType().Name + " " + PostStatus, ex);
            Abort(ex.Message);
        }

        private void EndLogin(bool ok, string msg)
        {
            Action<bool, string> end = _loginEnd;
            _loginEnd = null;
            if (end != null)
            {
                end(ok, msg);
            }
        }

        private void End(HousePostStatus status)
        {
            if (PostStatus == PostStatus.登录)
            {
                EndLogin(false, status.Url);
                return;
            }
            Action<HousePostStatus> end = _itemEnd;
            _itemEnd = null;
            if (end != null)
            {
                end(status);
            }
        }

        protected void ItemPostStop(HousePostStatus status)
        {
            End(status);
        }

        protected void PostNext(string message)
        {
            End(new HousePostStatus(false, message));
        }

        protected void DoNext()
        {
            End(new HousePostStatus(false, string.Empty));
        }

        /// <summary>
        /// Multipart POST of fields plus one file part; gives the reply body, or null when the image file is missing.
        /// </summary>
        protected string UploadImage(HouseImage img, Dictionary<string, string> fields, Dictionary<string, string> headers,
            string url, string referer, string fileFieldName, string contentType)
        {
            if (img == null || string.IsNullOrEmpty(img.LocalImage) || !File.Exists(img.LocalImage))
            {
                return null;
            }
            HousePostWebPage page = new HousePostWebPage();
            if (fields != null)
            {
                foreach (KeyValuePair<string, string> kv in fields)
                {
                    page.AddField(new TextField(kv.Key, kv.Value));
                }
            }
            page.AddField(new FileTextField(null, img, fileFieldName, contentType));
            string html = null;
            PostHelper.UploadImages(url, referer, page, headers, ref html);
            return html;
        }

        /// <summary>Stores the cookies held for url again under domain (".x.com").</summary>
        protected void ReSetCookie(string url, string domain)
        {
            foreach (Cookie c in PostHelper.BrowseModel.Cookies.GetCookies(new Uri(url)))
            {
                PostHelper.SetCookie(new Cookie(c.Name, c.Value, "/", domain));
            }
        }

        /// <summary>
        /// Resolves url against baseUrl as a browser does, keeping the characters as written. An absolute url is returned
        /// unchanged, an empty one gives baseUrl, and a "&amp;a=b" part is added to baseUrl's query.
        /// </summary>
        public static string GetContextUrl(string baseUrl, string url)
        {
            if (string.IsNullOrEmpty(url) || url.Trim().Length == 0)
            {
                return baseUrl;
            }
            url = url.Trim();
            int schemeEnd = string.IsNullOrEmpty(baseUrl) ? -1 : baseUrl.IndexOf("://");
            if (schemeEnd < 0 || Regex.IsMatch(url, @"^[a-zA-Z][a-zA-Z0-9+.\-]*:"))
            {
                return url;
            }
            if (url.StartsWith("&"))
            {
                return baseUrl + (baseUrl.Contains("?") ? url : "?" + url.Substring(1));
            }
            if (url.StartsWith("//"))
            {
                return baseUrl.Substring(0, schemeEnd + 1) + url;
            }
            string page = baseUrl.Split('#')[0];
            if (url.StartsWith("#"))
            {
                return page + url;
            }
            page = page.Split('?')[0];
            if (url.StartsWith("?"))
            {
                return page + url;
            }
            int pathStart = page.IndexOf('/', schemeEnd + 3);
            string root = pathStart < 0 ? page : page.Substring(0, pathStart);
            string path = url.StartsWith("/") ? url : (pathStart < 0 ? "/" : page.Substring(pathStart, page.LastIndexOf('/') - pathStart + 1)) + url;
            int tailStart = path.IndexOfAny(new char[] { '?', '#' });
            string tail = tailStart < 0 ? string.Empty : path.Substring(tailStart);
            string[] segments = (tailStart < 0 ? path : path.Substring(0, tailStart)).Split('/');
            List<string> parts = new List<string>();
            for (int i = 1; i < segments.Length; i++)
            {
                if (segments[i] == "." || segments[i] == "..")
                {
                    if (segments[i] == ".." && parts.Count > 0)
                    {
                        parts.RemoveAt(parts.Count - 1);
                    }
                    if (i == segments.Length - 1)
                    {
                        parts.Add(string.Empty);
                    }
                }
                else
                {
                    parts.Add(segments[i]);
                }
            }
            return root + "/" + string.Join("/", parts.ToArray()) + tail;
        }
    }
}
