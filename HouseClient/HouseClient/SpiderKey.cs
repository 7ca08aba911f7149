namespace HouseClient
{
    /// <summary>What one crawler run collects: the site, city, sub-type and kind of listing, optionally narrowed.</summary>
    public class SpiderKey
    {
        public string City;
        public string Keyword;
        /// <summary>District.</summary>
        public string Wymc;
        /// <summary>Business area.</summary>
        public string Comm;
        public string WebsiteKey;
        public HouseDataSubType SubType;
        public SpiderType SpiderType;
    }
}
