using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using HouseClient.WebInfoExtracter;
using Openlab.Utils.Html;

namespace HouseClient
{
    /// <summary>
    /// A list crawler of one site. Run() reads the list pages from ListPageStartUrl on, stores the listings not seen
    /// before (SpiderManager.GetNewHouseDataHandler), then reads each one's detail page (GetDetailedHouseInfoHandler, or
    /// GetDetailedInBlackListHandler when its phone is blacklisted).
    /// </summary>
    public abstract class Spider
    {
        /// <summary>Paging stops after this many list pages, or at the first page that brings nothing new.</summary>
        public const int MaxListPages = 10;

        protected Encoding _encode = Encoding.UTF8;
        /// <summary>The phone-image glyph file of the site (ParseImageToPhone.*Cds); null when it shows no images.</summary>
        protected string _yzmKey;
        protected CookieContainer _cookies = new CookieContainer();
        /// <summary>Applied to every address a reply redirects to.</summary>
        protected Func<string, string> RedirectUrlHandler;

        private readonly SpiderKey _key;
        private string _pageUrl;

        protected Spider(SpiderKey key)
        {
            _key = key;
        }

        public SpiderKey Key
        {
            get { return _key; }
        }

        public Encoding Encode
        {
            get { return _encode; }
        }

        public CookieContainer Cookies
        {
            get { return _cookies; }
        }

        public void Run()
        {
            Listpager listpager = new Listpager { Key = _key, RootUrl = string.Empty, ListPageStartUrl = string.Empty };
            NextpageInit(listpager);
            var visited = new HashSet<string>();
            string url = listpager.ListPageStartUrl;
            try
            {
                while (!string.IsNullOrEmpty(url) && visited.Count < MaxListPages && visited.Add(url))
                {
                    _pageUrl = url;
                    listpager.CurrPageHtml = Download(url);
                    if (listpager.CurrPageHtml == null)
                    {
                        break;
                    }
                    listpager.CurrPageHtmlDoc = HtmlDocument.Create(listpager.CurrPageHtml);
                    int found = 0;
                    foreach (RemindHouseInfo info in GetInfoList(listpager))
                    {
                        if (string.IsNullOrEmpty(info.PageURL) || !DataAccess.AddNew(info))
                        {
                            continue;
                        }
                        found++;
                        WaitCrawlInfopage.Add(info);
                        SpiderManager.Raise(SpiderManager.GetNewHouseDataHandler, info);
                    }
                    if (found == 0)
                    {
                        break;
                    }
                    url = GetNextPageUrl(listpager);
                }
            }
            finally
            {
                RemindHouseInfo record;
                while ((record = WaitCrawlInfopage.Take(_key)) != null)
                {
                    CrawlDetail(record);
                }
            }
        }

        private void CrawlDetail(RemindHouseInfo record)
        {
            RemindHouseInfo info;
            try
            {
                info = CrawlInfopage(record);
            }
            catch (Exception ex)
            {
                RemindLogManager.Error("CrawlInfopage " + record.PageURL, ex);
                return;
            }
            if (info == null)
            {
                Delete(record);
                return;
            }
            info.HouseId = record.HouseId;
            info.IsRead = record.IsRead;
            info.IsSimple = false;
            if (string.IsNullOrEmpty(info.ContacterTelNO) && !string.IsNullOrEmpty(info.ContacterTelNOImgUrl) && _yzmKey != null)
            {
                new ParseImageToPhone(_yzmKey, info, null).Parse();
            }
            if (BlackList.Exists(info))
            {
                Delete(info);
                SpiderManager.Raise(SpiderManager.GetDetailedInBlackListHandler, info);
            }
            else
            {
                DataAccess.UpdateDetail(info);
                SpiderManager.Raise(SpiderManager.GetDetailedHouseInfoHandler, info);
            }
        }

        /// <summary>Deletes a listing announced as new; while unread it counted as unread (UnreadHouse), and no longer does.</summary>
        private static void Delete(RemindHouseInfo record)
        {
            if (!record.IsRead)
            {
                UnreadHouse.Reduction(record.ListpagerKey.SpiderType);
            }
            DataAccess.DeletePageInfoByHouseId(record);
        }

        /// <summary>Sets RootUrl and ListPageStartUrl; overrides call this first.</summary>
        protected virtual void NextpageInit(Listpager listpager)
        {
            if (listpager.RootUrl == null)
            {
                listpager.RootUrl = string.Empty;
            }
            if (listpager.ListPageStartUrl == null)
            {
                listpager.ListPageStartUrl = string.Empty;
            }
        }

        /// <summary>The link of the page's first "下一页" anchor; "" on the last page.</summary>
        protected virtual string GetNextPageUrl(Listpager listpager)
        {
            foreach (HtmlElement a in listpager.CurrPageHtmlDoc.GetElementsByTagName("a"))
            {
                if ((a.Text ?? string.Empty).Trim() == "下一页")
                {
                    return ToolSet.GetAbsoluteUrl(a.GetAttributeString("href", string.Empty), _pageUrl);
                }
            }
            return string.Empty;
        }

        /// <summary>The listings of the current list page that are recent enough (PerDataExtracter.TryParseTime).</summary>
        protected abstract List<RemindHouseInfo> GetInfoList(Listpager listpager);

        /// <summary>Fills a listing from its detail page (PageHtml); null when the page is not one to keep.</summary>
        protected virtual RemindHouseInfo GetInfo(RemindHouseInfo data)
        {
            return data;
        }

        /// <summary>Downloads the detail page into PageHtml and parses it with GetInfo.</summary>
        public virtual RemindHouseInfo CrawlInfopage(RemindHouseInfo data)
        {
            data.PageHtml = Download(data.PageURL);
            if (data.PageHtml == null)
            {
                throw new WebException("no page: " + data.PageURL);
            }
            return GetInfo(data);
        }

        /// <summary>GET in the site's encoding with the spider's cookies, following redirects; null on failure.</summary>
        protected string Download(string url)
        {
            for (int hop = 0; hop < 5; hop++)
            {
                HttpWebResponse response;
                byte[] body = HttpClient.Send("GET", url, null, null, null, null, _cookies, false, out response);
                if (body == null)
                {
                    return null;
                }
                using (response)
                {
                    int status = (int)response.StatusCode;
                    string location = response.Headers["Location"];
                    if (status >= 300 && status < 400 && !string.IsNullOrEmpty(location))
                    {
                        url = new Uri(new Uri(url), location).AbsoluteUri;
                        if (RedirectUrlHandler != null)
                        {
                            url = RedirectUrlHandler(url);
                        }
                        continue;
                    }
                    return status >= 400 ? null : _encode.GetString(body);
                }
            }
            return null;
        }
    }
}
