namespace DiskCommon
{
    /// <summary>What happened to a house in one HouseDataVersion line; stored as its number.</summary>
    public enum HouseVersionAction
    {
        None = 0,
        Add = 1,
        Update = 2,
        Delete = 3,
    }
}
