using System;
using System.Net;

namespace HouseClient
{
    /// <summary>State of a HousePostData: the last response, the cookie jar and the redirect switch.</summary>
    public class BrowseModel
    {
        public HttpWebResponse Response;
        public CookieContainer Cookies;
        public bool Redirect = true;

        public Cookie FindCookie(string url, string name)
        {
            return Cookies.GetCookies(new Uri(url))[name];
        }
    }
}
