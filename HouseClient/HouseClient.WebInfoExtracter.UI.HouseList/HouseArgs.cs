namespace HouseClient.WebInfoExtracter.UI.HouseList
{
    /// <summary>The filters of the personal listings screen; 0, null or empty = no filter.</summary>
    public class HouseArgs
    {
        public string Keyword { get; set; }
        /// <summary>Price range: 万 for sales, 元/月 for rents.</summary>
        public float MinPrice, MaxPrice;
        public float MinArea, MaxArea;
        public int RoomCount;
        public int MinFloor, MaxFloor;
        public bool? IsRead;
        public HouseDataSubType? SubType;
        public string Wymc;
        public string Common;
        public string WebsiteKey;
    }
}
