namespace HouseClient.WebInfoExtracter
{
    /// <summary>Why a listing is in the new list: first seen, or seen again with a later time (refreshed by its poster).</summary>
    public enum NewTypeEnum
    {
        New,
        Refresh
    }
}
