using System;
using System.Collections.Generic;
using System.Linq;

namespace HouseClient.WebInfoExtracter
{
    /// <summary>
    /// Settings of the personal listing reminder (ExtracterConfig.xml in the data folder): whether it runs, the
    /// keywords of the screen, its refresh mode, and what the crawlers collect (city, sites, sub-types and kinds).
    /// </summary>
    public static class ExtracterConfig
    {
        private const string FileName = "ExtracterConfig.xml";

        public class Settings
        {
            public bool EnableRemindPersonalHouse;
            public List<string> Keywords;
            public bool IsAutRefForGetNewHouse;
            public string City;
            public List<string> Websites;
            public List<string> SubTypes;
            public List<string> SpiderTypes;
        }

        public static bool EnableRemindPersonalHouse;
        public static IEnumerable<string> Keywords;
        /// <summary>The city crawled; empty = the current user's city.</summary>
        public static string City;
        /// <summary>Keys of the sites crawled (SpiderWebsite.WebsiteKey); empty = every site serving the city.</summary>
        public static List<string> Websites;
        /// <summary>Sub-types crawled; none chosen = House.</summary>
        public static List<HouseDataSubType> SubTypes;
        /// <summary>Kinds crawled; none chosen = Rent and Sell.</summary>
        public static List<SpiderType> SpiderTypes;
        private static bool _isAutRefForGetNewHouse;

        static ExtracterConfig()
        {
            Load();
        }

        public static bool IsAutRefForGetNewHouse
        {
            get { return _isAutRefForGetNewHouse; }
            set
            {
                _isAutRefForGetNewHouse = value;
                Save();
            }
        }

        public static string CurrentCity
        {
            get { return string.IsNullOrEmpty(City) ? HouseGlobal.CurrentUser.City : City; }
        }

        public static void Load()
        {
            Settings s = AppDataHelper.Load<Settings>(FileName);
            EnableRemindPersonalHouse = s.EnableRemindPersonalHouse;
            Keywords = s.Keywords ?? new List<string>();
            _isAutRefForGetNewHouse = s.IsAutRefForGetNewHouse;
            City = s.City;
            Websites = s.Websites ?? new List<string>();
            SubTypes = Or(s.SubTypes, "House").Select(delegate(string t) { return (HouseDataSubType)Enum.Parse(typeof(HouseDataSubType), t); }).ToList();
            SpiderTypes = Or(s.SpiderTypes, "Rent", "Sell").Select(delegate(string t) { return (SpiderType)Enum.Parse(typeof(SpiderType), t); }).ToList();
        }

        private static List<string> Or(List<string> chosen, params string[] usual)
        {
            return chosen == null || chosen.Count == 0 ? usual.ToList() : chosen;
        }

        public static void Save()
        {
            AppDataHelper.Save(FileName, new Settings
            {
                EnableRemindPersonalHouse = EnableRemindPersonalHouse,
                Keywords = (Keywords ?? new string[0]).ToList(),
                IsAutRefForGetNewHouse = _isAutRefForGetNewHouse,
                City = City,
                Websites = Websites,
                SubTypes = SubTypes.Select(delegate(HouseDataSubType t) { return t.ToString(); }).ToList(),
                SpiderTypes = SpiderTypes.Select(delegate(SpiderType t) { return t.ToString(); }).ToList()
            });
        }
    }
}
