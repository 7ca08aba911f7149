namespace HouseClient.WebInfoExtracter
{
    /// <summary>Parameter type of PersonalHouseListForm's ShowHouseViewDetailForPersonalHouse delegate (the site's key).</summary>
    public class WebSiteKey
    {
        public string Key;
    }
}
