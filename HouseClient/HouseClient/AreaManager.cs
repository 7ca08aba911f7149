using System;
using System.Collections.Generic;
using System.IO;

namespace HouseClient
{
    /// <summary>
    /// Which sites serve the user's city, and under which area code. Data/SiteAreas.txt holds one line per site and
    /// city: site key, city, the site's code for that city (tab-separated). A site with no line serves every city.
    /// </summary>
    public class AreaManager
    {
        public static AreaManager Instance = new AreaManager(AppDataHelper.GetProgramFile("SiteAreas.txt"));

        private readonly Dictionary<string, Dictionary<string, string>> _sites =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public AreaManager(string file)
        {
            if (!File.Exists(file))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length < 3 || line.StartsWith("#"))
                {
                    continue;
                }
                Dictionary<string, string> cities;
                if (!_sites.TryGetValue(parts[0], out cities))
                {
                    _sites[parts[0]] = cities = new Dictionary<string, string>();
                }
                cities[parts[1]] = parts[2];
            }
        }

        public bool CheckSite(string siteKey)
        {
            string areaName = null;
            return CheckSite(siteKey, ref areaName);
        }

        /// <summary>True when the site serves the user's city; areaName then gets the site's code for it.</summary>
        public bool CheckSite(string siteKey, ref string areaName)
        {
            Dictionary<string, string> cities;
            if (siteKey == null || !_sites.TryGetValue(siteKey, out cities))
            {
                return true;
            }
            string city = HouseGlobal.CurrentUser.City;
            string code;
            if (city == null || !cities.TryGetValue(city, out code))
            {
                return false;
            }
            areaName = code;
            return true;
        }
    }
}
