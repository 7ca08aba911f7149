/*
 * Reads the tab-separated sections file on the first lookup and keeps it in a dictionary keyed by
 * site key and sub-type number, where each entry maps a city to its root. Every later call only
 * reads that cache.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace HouseClient
{
    /// <summary>
    /// Site sections whose root depends on the city, read from Data/WebsiteSubs.txt (lines "site, sub-type, city, root",
    /// tab separated).
    /// </summary>
    public static class WebsiteConfig
    {
        private static Dictionary<string, WebsiteSub> _subs;

        public static bool TryGetWebsiteSub(string siteKey, HouseDataSubType subType, out WebsiteSub sub)
        {
            // The data is built in a local dictionary and stored in _subs only once it is
            // complete. If reading or parsing throws, _subs stays null and the next call tries the
            // whole load again.
            if (_subs == null)
            {
                var subs = new Dictionary<string, WebsiteSub>();
                foreach (string line in File.ReadAllLines(AppDataHelper.GetProgramFile("WebsiteSubs.txt")))
                {
                    string[] f = line.Split('\t');
                    // Comment lines and lines with fewer than four fields are skipped, and any
                    // field after the fourth is ignored.
                    if (f.Length < 4 || line.StartsWith("#"))
                    {
                        continue;
                    }
                    // The sub-type name is parsed to the enum and stored as its number, so this
                    // key matches the one the lookup below builds from the enum value. A name that
                    // is not in the enum throws.
                    string key = f[0] + "|" + (int)(HouseDataSubType)Enum.Parse(typeof(HouseDataSubType), f[1]);
                    if (!subs.ContainsKey(key))
                    {
                        subs[key] = new WebsiteSub();
                    }
                    // When a site, sub-type and city repeat, the root from the later line wins.
                    subs[key].SupportCityListDic[f[2]] = f[3];
                }
                _subs = subs;
            }
            return _subs.TryGetValue(siteKey + "|" + (int)subType, out sub);
        }
    }
}
