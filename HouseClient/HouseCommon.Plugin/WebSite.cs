using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using HouseClient;

namespace HouseCommon.Plugin
{
    /// <summary>A site listings are collected from (Data/CollectSites.txt): its key, its name and its page extractor.</summary>
    public class WebSite
    {
        public string EnName;
        public string Name;
        /// <summary>Full name of the extractor class (a HouseData subclass) that reads the site's listing pages.</summary>
        public string Extractor;
        internal readonly List<WebSiteUrl> Urls = new List<WebSiteUrl>();

        /// <summary>True when url is one of the site's listing pages of that type; reg then gets the pattern it matched.</summary>
        public bool CheckIsRightUrl(string url, WebSiteType type, ref Regex reg)
        {
            foreach (WebSiteUrl u in Urls)
            {
                if (u.WebSiteType == type && u.Detail.IsMatch(url ?? string.Empty))
                {
                    reg = u.Detail;
                    return true;
                }
            }
            return false;
        }

        public HouseData CreateExtractor()
        {
            return (HouseData)Activator.CreateInstance(Type.GetType(Extractor, true));
        }
    }
}
