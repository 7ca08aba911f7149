using System.Collections.Generic;

namespace HouseClient
{
    /// <summary>Per site, how many detail pages were read and how many of them gave each field (for the monitor).</summary>
    public static class HouseFieldStatistics
    {
        public static readonly string[] FieldNames = { "页面", "标题", "价格", "面积", "联系人", "电话" };

        private static readonly Dictionary<string, int[]> _counts = new Dictionary<string, int[]>();

        public static void Add(RemindHouseInfo info)
        {
            string site = info.ListpagerKey == null ? string.Empty : info.ListpagerKey.WebsiteKey ?? string.Empty;
            bool[] found = { true, !string.IsNullOrEmpty(info.Title), info.Price > 0, info.BuildArea > 0,
                !string.IsNullOrEmpty(info.Contacter),
                !string.IsNullOrEmpty(info.ContacterTelNO) || !string.IsNullOrEmpty(info.ContacterTelNOImgUrl) };
            lock (_counts)
            {
                int[] counts;
                if (!_counts.TryGetValue(site, out counts))
                {
                    _counts[site] = counts = new int[FieldNames.Length];
                }
                for (int i = 0; i < found.Length; i++)
                    if (found[i])
                    {
                        counts[i]++;
                    }
            }
        }

        /// <summary>The counts of a site in FieldNames order.</summary>
        public static int[] Get(string websiteKey)
        {
            lock (_counts)
            {
                int[] counts;
                return _counts.TryGetValue(websiteKey ?? string.Empty, out counts) ? (int[])counts.Clone() : new int[FieldNames.Length];
            }
        }
    }
}
