namespace HouseClient.WebInfoExtracter.UI.HouseList
{
    /// <summary>What the personal listings screen shows: the kind, the filters and keyword, and the page.</summary>
    public class SearchArgs
    {
        public HouseArgs HouseArgs = new HouseArgs(SpiderType.Rent);
        public SpiderTypeArgs SpiderTypeArgs = new SpiderTypeArgs(SpiderType.Rent);
        public PagerArgs PagerArgs = new PagerArgs();

        public SearchArgs()
        {
            HouseArgs.Pager = PagerArgs;
        }

        /// <summary>Shows another kind from its first page, with the filters cleared and the keyword kept.</summary>
        public void ReSetSpiderType(SpiderType t)
        {
            SpiderTypeArgs = new SpiderTypeArgs(t);
            HouseArgs = new HouseArgs(t) { Keyword = HouseArgs.Keyword };
            PagerArgs = new PagerArgs();
            HouseArgs.Pager = PagerArgs;
        }
    }
}
