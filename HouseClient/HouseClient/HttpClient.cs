/*
 * Wraps HttpWebRequest in one static Send that builds a request, attaches a cookie jar, writes an
 * optional body and reads the whole reply into bytes. Instances only hold a cookie jar and a text
 * encoding for DownloadString. Cookies set by replies land in the container passed in, so calls
 * sharing a container share a session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace HouseClient
{
    /// <summary>
    /// Requests through HttpWebRequest with the system default proxy (under Mono: http_proxy) and a cookie jar.
    /// </summary>
    public class HttpClient : IDisposable
    {
        internal const string UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0)";

        internal readonly CookieContainer Cookies;
        private readonly Encoding _enc;

        public HttpClient() : this(null, Encoding.UTF8)
        {
        }

        public HttpClient(CookieContainer cookies, Encoding enc)
        {
            // A null container or encoding falls back to a new jar and UTF-8.
            Cookies = cookies ?? new CookieContainer();
            _enc = enc ?? Encoding.UTF8;
        }

        /// <summary>GET decoded with the client's encoding; "" when no reply came.</summary>
        public string DownloadString(string url)
        {
            HttpWebResponse response;
            byte[] body = Send("GET", url, null, null, null, null, Cookies, true, out response);
            // The body is decoded with the client's encoding whatever charset the reply declares.
            return body == null ? string.Empty : _enc.GetString(body);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Sends one request and returns the reply body, also of an error status (sites answer failures with pages);
        /// null, logged, when no reply came. The response is left open so its headers and URI stay readable.
        /// </summary>
        internal static byte[] Send(string method, string url, string referer, Dictionary<string, string> headers,
            string contentType, byte[] body, CookieContainer cookies, bool redirect, out HttpWebResponse response)
        {
            response = null;
            try
            {
                var req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = method;
                req.CookieContainer = cookies;
                // With redirect false the caller receives the 3xx reply itself and can read its
                // Location header from response.
                req.AllowAutoRedirect = redirect;
                // With Expect100Continue off, a POST body goes out at once instead of waiting for
                // a 100 Continue reply.
                req.ServicePoint.Expect100Continue = false;
                req.UserAgent = UserAgent;
                req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                if (!string.IsNullOrEmpty(referer))
                {
                    req.Referer = referer;
                }
                if (contentType != null)
                {
                    req.ContentType = contentType;
                }
                if (headers != null)
                {
                    foreach (var h in headers)
                        SetHeader(req, h.Key, h.Value);
                }
                if (body != null)
                {
                    req.ContentLength = body.Length;
                    using (Stream s = req.GetRequestStream())
                        s.Write(body, 0, body.Length);
                }
                try
                {
                    // An HTTP error status still yields a response through the filter below;
                    // failures with no response reach the outer catch, leaving response null and
                    // returning null.
                    response = (HttpWebResponse)req.GetResponse();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse)
                {
                    response = (HttpWebResponse)ex.Response;
                }
                using (Stream s = response.GetResponseStream())
                using (var ms = new MemoryStream())
                {
                    // The whole body is read into memory before returning.
                    s.CopyTo(ms);
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                LogManager.Error("HttpClient " + method + " " + url, ex);
                return null;
            }
        }

        private static void SetHeader(HttpWebRequest req, string name, string value)
        {
            // HttpWebRequest throws when Content-Type, Accept, User-Agent or Referer are set
            // through Headers, so those go through their properties; names are compared ignoring
            // case.
            switch (name.ToLowerInvariant())
            {
                case "content-type": req.ContentType = value; break;
                case "accept": req.Accept = value; break;
                case "user-agent": req.UserAgent = value; break;
                case "referer": req.Referer = value; break;
                default: req.Headers[name] = value; break;
            }
        }
    }
}
