namespace HouseClient
{
    public static class HouseIdHelper
    {
        /// <summary>Text between the last start and the next end after it (to the end when there is none);
        /// string.Empty when s is null or has no start.</summary>
        public static string Substring(string s, char start, char end)
        {
            int i = s == null ? -1 : s.LastIndexOf(start);
            if (i < 0)
            {
                return string.Empty;
            }
            int j = s.IndexOf(end, i + 1);
            return j < 0 ? s.Substring(i + 1) : s.Substring(i + 1, j - i - 1);
        }
    }
}
