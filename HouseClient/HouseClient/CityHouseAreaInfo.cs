namespace HouseClient
{
    /// <summary>
    /// Plain data holder for one city area; fields are public and unchecked.
    /// </summary>
    class CityHouseAreaInfo
    {
        public string AreaId;
        public string AreaName;
        public string Wymc;
        public string Address;
    }
}
