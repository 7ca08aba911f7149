/*
 * Loads the posting-site list once, when the static Instance is created, from a pipe-separated
 * file located by AppDataHelper, and then serves lookups by site id. If the file is missing, an
 * error is logged and the list stays empty.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace HouseClient
{
    /// <summary>The posting sites, read from the data file shipped with the program (id|name|class|register page).</summary>
    public class PostWebSiteManager
    {
        public const string DataFile = "PostWebSites.txt";

        public static PostWebSiteManager Instance = new PostWebSiteManager();

        public readonly List<PostWebSite> WebSites = new List<PostWebSite>();

        public PostWebSiteManager()
        {
            string path = AppDataHelper.GetProgramFile(DataFile);
            if (!File.Exists(path))
            {
                LogManager.Error("缺少网站列表: " + path);
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('|');
                // Lines starting with # and lines with fewer than four fields are skipped, and
                // fields after the fourth are ignored.
                if (line.StartsWith("#") || parts.Length < 4)
                {
                    continue;
                }
                PostWebSite site = new PostWebSite();
                site.SiteId = int.Parse(parts[0]);
                site.SiteName = parts[1];
                site.ClassName = parts[2];
                site.RegUrl = parts[3];
                WebSites.Add(site);
            }
        }

        public PostWebSite GetPostWebSite(int siteId)
        {
            // Returns the first site with this id, or null when none matches, so duplicate ids
            // hide the later entries.
            return WebSites.Find(delegate(PostWebSite s) { return s.SiteId == siteId; });
        }
    }
}
