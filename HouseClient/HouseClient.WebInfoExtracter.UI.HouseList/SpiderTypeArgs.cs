namespace HouseClient.WebInfoExtracter.UI.HouseList
{
    /// <summary>The kind of listings shown (rent, sale, wanted...).</summary>
    public class SpiderTypeArgs
    {
        public SpiderTypeArgs(SpiderType spiderType)
        {
            SpiderType = spiderType;
        }

        public SpiderType SpiderType { get; private set; }
    }
}
