namespace HouseClient.WebInfoExtracter
{
    /// <summary>A listing's row texts as HTML with the search keyword marked (RemindHouseInfo.CreateKeywordEx).</summary>
    public class KeywordEx
    {
        public string TitleHTML;
        public string HouseInfoHTML;
        public string AddressHTML;
    }
}
