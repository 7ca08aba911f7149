namespace HouseClient
{
    /// <summary>Yes515Spider reports each detail record here; nothing in the program reads field statistics.</summary>
    public static class HouseFieldStatistics
    {
        public static void Add(RemindHouseInfo info)
        {
        }
    }
}
