namespace HouseClient.WebInfoExtracter.UI.HouseList
{
    /// <summary>The page shown (1 = first); RecordCount is set by DataAccess.GetHouseInfoList.</summary>
    public class PagerArgs
    {
        public int PageIndex { get; set; } = 1;
        public int PageSize = 20;
        public int RecordCount;
    }
}
