using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace HouseClient
{
    /// <summary>
    /// A site's browser session: requests in the page encoding (HtmEncoding), one cookie jar, the last response and
    /// the address it ended at.
    /// </summary>
    public class HousePostData
    {
        private static readonly Regex CookieSplit = new Regex(@",(?=\s*[^;,=\s]+=)");
        private static readonly string[] CookieAttributes =
            { "path", "domain", "expires", "max-age", "secure", "httponly", "samesite", "version", "comment" };

        public HousePostData(Encoding enc, HttpClient client)
        {
            HtmEncoding = enc;
            BrowseModel = new BrowseModel { Cookies = client.Cookies };
        }

        public Encoding HtmEncoding { get; set; }
        /// <summary>Final address of the last reply; with Redirect off, the Location it points to.</summary>
        public string Url { get; set; }
        public BrowseModel BrowseModel { get; set; }

        public string DownloadString(string url)
        {
            return DownloadString(url, null);
        }

        /// <summary>GET; "" when no reply came.</summary>
        public string DownloadString(string url, string referer)
        {
            string html = string.Empty, responseUrl = null;
            DownloadString(url, referer, null, ref html, ref responseUrl);
            return html;
        }

        public void DownloadString(string url, string referer, Dictionary<string, string> headers, ref string html, ref string responseUrl)
        {
            if (Request("GET", url, referer, headers, null, null, ref html))
            {
                responseUrl = Url;
            }
        }

        public void PostForm(string url, HousePostWebPage page, ref string html)
        {
            PostForm(url, Url, page, null, ref html);
        }

        public void PostForm(string url, HousePostWebPage page, out string html, bool outForm = true)
        {
            html = string.Empty;
            PostForm(url, page, ref html);
        }

        /// <summary>
        /// Url-encoded POST of the page's fields (none for a null page); a field of type Text or Image is instead sent
        /// as the whole body.
        /// </summary>
        public void PostForm(string url, string referer, HousePostWebPage page, Dictionary<string, string> headers, ref string html)
        {
            var form = new StringBuilder();
            string contentType = "application/x-www-form-urlencoded";
            foreach (TextField f in page == null ? new List<TextField>() : page.GetPostFields())
            {
                if (f.FieldType != TextFieldType.Normal)
                {
                    form.Length = 0;
                    form.Append(f.FieldValue);
                    contentType = "text/plain; charset=" + HtmEncoding.WebName;
                    break;
                }
                if (form.Length > 0)
                {
                    form.Append('&');
                }
                form.Append(HttpUtility.UrlEncode(f.FieldName, HtmEncoding)).Append('=')
                    .Append(HttpUtility.UrlEncode(f.FieldValue ?? string.Empty, HtmEncoding));
            }
            Request("POST", url, referer, headers, contentType, HtmEncoding.GetBytes(form.ToString()), ref html);
        }

        public void PostForm(string url, string referer, HousePostWebPage page, Dictionary<string, string> headers, out string html, bool outForm = true)
        {
            html = string.Empty;
            PostForm(url, referer, page, headers, ref html);
        }

        /// <summary>
        /// Multipart POST of every field; a FileTextField gives its extra fields, then a file part with the image's
        /// file (an empty part when there is no image).
        /// </summary>
        public void UploadImages(string url, string referer, HousePostWebPage page, Dictionary<string, string> headers, ref string html)
        {
            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
            var body = new MemoryStream();
            foreach (TextField f in page.GetPostFields())
            {
                var file = f as FileTextField;
                if (file == null)
                {
                    WritePart(body, boundary, f.FieldName, null, null, HtmEncoding.GetBytes(f.FieldValue ?? string.Empty));
                    continue;
                }
                if (file.ExtraFields != null)
                {
                    foreach (var p in file.ExtraFields)
                        WritePart(body, boundary, p.Key, null, null, HtmEncoding.GetBytes(p.Value ?? string.Empty));
                }
                string path = file.Image == null ? null : file.Image.LocalImage;
                byte[] data = string.IsNullOrEmpty(path) || !File.Exists(path) ? new byte[0] : File.ReadAllBytes(path);
                WritePart(body, boundary, f.FieldName, string.IsNullOrEmpty(path) ? string.Empty : Path.GetFileName(path),
                    file.ContentType ?? "application/octet-stream", data);
            }
            byte[] end = Encoding.ASCII.GetBytes("--" + boundary + "--\r\n");
            body.Write(end, 0, end.Length);
            Request("POST", url, referer, headers, "multipart/form-data; boundary=" + boundary, body.ToArray(), ref html);
        }

        public void UploadImages(string url, string referer, HousePostWebPage page, Dictionary<string, string> headers, out string html, bool outForm = true)
        {
            html = string.Empty;
            UploadImages(url, referer, page, headers, ref html);
        }

        /// <summary>Sends the page as a multipart form, the way its form uploads it.</summary>
        public void UploadData(string url, string referer, HousePostWebPage page, Dictionary<string, string> headers, ref string html)
        {
            UploadImages(url, referer, page, headers, ref html);
        }

        public Image GetImage(string url, string referer)
        {
            return GetImage(url, referer, null);
        }

        /// <summary>Downloads an image (a captcha) through the cookie jar; null when none came.</summary>
        public Image GetImage(string url, string referer, Dictionary<string, string> headers)
        {
            HttpWebResponse response;
            byte[] data = HttpClient.Send("GET", url, referer, headers, null, null, BrowseModel.Cookies, true, out response);
            if (response != null)
            {
                BrowseModel.Response = response;
            }
            try
            {
                return data == null ? null : Image.FromStream(new MemoryStream(data));
            }
            catch (ArgumentException ex)
            {
                LogManager.Error("GetImage " + url, ex);
                return null;
            }
        }

        public void SetCookie(Cookie c)
        {
            BrowseModel.Cookies.Add(c);
        }

        public void SetCookie(string path, string domain, string name, string value)
        {
            SetCookie(new Cookie(name, value, path, domain));
        }

        public Cookie FindCookie(string url, string name)
        {
            return BrowseModel.FindCookie(url, name);
        }

        /// <summary>Moves the cookies held for url onto domain (a host or ".parent" domain), path "/".</summary>
        public void ChangeCookieUrl(string url, string domain)
        {
            if (!domain.StartsWith(".") && !new Uri(url).Host.Equals(domain, StringComparison.OrdinalIgnoreCase))
            {
                domain = "." + domain;
            }
            foreach (Cookie c in BrowseModel.Cookies.GetCookies(new Uri(url)))
            {
                if (c.Domain.Equals(domain, StringComparison.OrdinalIgnoreCase) && c.Path == "/")
                {
                    continue;
                }
                c.Expired = true;
                SetCookie(new Cookie(c.Name, c.Value, "/", domain));
            }
        }

        /// <summary>
        /// Parses a Set-Cookie header (several cookies joined by commas, or a single ";" piece of one) into cookies
        /// for the host (a host name or a URL); attribute pieces alone give none.
        /// </summary>
        public CookieCollection GetCookiesFromReponseHead(string setCookieHeader, string hostOrUrl)
        {
            var result = new CookieCollection();
            if (string.IsNullOrEmpty(setCookieHeader))
            {
                return result;
            }
            string host = hostOrUrl.Contains("://") ? new Uri(hostOrUrl).Host : hostOrUrl;
            foreach (string one in CookieSplit.Split(setCookieHeader))
            {
                string[] parts = one.Split(';');
                string[] nv = parts[0].Split(new[] { '=' }, 2);
                string name = nv[0].Trim();
                if (name.Length == 0 || Array.IndexOf(CookieAttributes, name.ToLowerInvariant()) >= 0)
                {
                    continue;
                }
                string path = "/", domain = host;
                for (int i = 1; i < parts.Length; i++)
                {
                    string[] av = parts[i].Split(new[] { '=' }, 2);
                    string attr = av[0].Trim().ToLowerInvariant(), value = av.Length > 1 ? av[1].Trim() : string.Empty;
                    if (attr == "path" && value.Length > 0)
                    {
                        path = value;
                    }
                    else if (attr == "domain" && value.Length > 0)
                    {
                        domain = value.StartsWith(".") ? value : "." + value;
                    }
                }
                try
                {
                    result.Add(new Cookie(name, nv.Length > 1 ? nv[1].Trim() : string.Empty, path, domain));
                }
                catch (CookieException)
                {
                }
            }
            return result;
        }

        public CookieCollection GetCookiesFromReponseHeadEx(string setCookieHeader, string host)
        {
            return GetCookiesFromReponseHead(setCookieHeader, host);
        }

        private void WritePart(Stream s, string boundary, string name, string fileName, string contentType, byte[] data)
        {
            var head = new StringBuilder("--").Append(boundary)
                .Append("\r\nContent-Disposition: form-data; name=\"").Append(name).Append('"');
            if (fileName != null)
            {
                head.Append("; filename=\"").Append(fileName).Append("\"\r\nContent-Type: ").Append(contentType);
            }
            byte[] h = HtmEncoding.GetBytes(head.Append("\r\n\r\n").ToString());
            s.Write(h, 0, h.Length);
            s.Write(data, 0, data.Length);
            s.Write(new byte[] { 13, 10 }, 0, 2);
        }

        /// <summary>Sends one request; on a reply sets Response, Url and html (decoded with HtmEncoding).</summary>
        private bool Request(string method, string url, string referer, Dictionary<string, string> headers,
            string contentType, byte[] body, ref string html)
        {
            Url = url;
            HttpWebResponse response;
            byte[] data = HttpClient.Send(method, url, referer, headers, contentType, body, BrowseModel.Cookies,
                BrowseModel.Redirect, out response);
            if (response == null)
            {
                return false;
            }
            BrowseModel.Response = response;
            string location = response.Headers["Location"];
            int status = (int)response.StatusCode;
            Url = !BrowseModel.Redirect && status >= 300 && status < 400 && !string.IsNullOrEmpty(location)
                ? new Uri(response.ResponseUri, location).AbsoluteUri
                : response.ResponseUri.AbsoluteUri;
            if (data == null)
            {
                return false;
            }
            html = HtmEncoding.GetString(data);
            return true;
        }
    }
}
