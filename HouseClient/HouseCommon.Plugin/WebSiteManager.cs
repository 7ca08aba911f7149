/*
 * Reads the collect-sites file once, when Instance is first used. Lines that share a site key get
 * one shared WebSite object, and each line becomes a WebSiteUrl that is added both to its site's
 * Urls and to a flat list. QueryWebSiteUrl then filters that flat list by WebSiteType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using HouseClient;

namespace HouseCommon.Plugin
{
    /// <summary>
    /// The sites listings are collected from, read from Data/CollectSites.txt: per line the site key, name, extractor
    /// class, Sell or Rent, ExpType, list page and listing-page pattern (tab-separated).
    /// </summary>
    public class WebSiteManager
    {
        /// <summary>
        /// Built by the static initializer. If the file is missing, an error is logged and the list
        /// stays empty, so every query returns no URLs.
        /// </summary>
        public static WebSiteManager Instance = new WebSiteManager(AppDataHelper.GetProgramFile("CollectSites.txt"));

        private readonly List<WebSiteUrl> _urls = new List<WebSiteUrl>();

        public WebSiteManager(string file)
        {
            if (!File.Exists(file))
            {
                LogManager.Error("缺少采集网站列表: " + file);
                return;
            }
            Dictionary<string, WebSite> sites = new Dictionary<string, WebSite>();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] p = line.Split('\t');
                // Comment lines and lines with fewer than seven fields are skipped.
                if (line.StartsWith("#") || p.Length < 7)
                {
                    continue;
                }
                WebSite site;
                // A site's name and extractor come from the first line with its key; later lines
                // with the same key only add URLs to it.
                if (!sites.TryGetValue(p[0], out site))
                {
                    sites[p[0]] = site = new WebSite { EnName = p[0], Name = p[1], Extractor = p[2] };
                }
                // An unknown type name, an ExpType that is not a number, or an invalid pattern
                // throws out of the constructor and stops the file from loading.
                WebSiteUrl url = new WebSiteUrl
                {
                    WebSite = site,
                    WebSiteType = (WebSiteType)Enum.Parse(typeof(WebSiteType), p[3]),
                    ExpType = int.Parse(p[4]),
                    Url = p[5],
                    Detail = new Regex(p[6], RegexOptions.IgnoreCase)
                };
                site.Urls.Add(url);
                _urls.Add(url);
            }
        }

        public List<WebSiteUrl> QueryWebSiteUrl(WebSiteType type)
        {
            // Returns a new list in file order, but the WebSiteUrl objects in it are the shared
            // ones and are not copied.
            return _urls.FindAll(delegate(WebSiteUrl u) { return u.WebSiteType == type; });
        }
    }
}
