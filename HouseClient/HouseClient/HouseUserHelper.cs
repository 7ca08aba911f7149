namespace HouseClient
{
    public static class HouseUserHelper
    {
        /// <summary>Picture posted when a listing has none; null unless set.</summary>
        public static HouseImage DefaultImage;
    }
}
