namespace HouseClient
{
    /// <summary>A picture of a listing: a local file (LocalImage) or, when collected, its address on the page (Image).</summary>
    public class HouseImage
    {
        public string LocalImage;
        public string Title;
        public string HouseTypeName;
        public string Image;
        public HouseImageEnum ImageType;
    }
}
