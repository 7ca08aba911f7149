namespace HouseClient
{
    /// <summary>The bare name the crawlers use for wex_Common.ToolSet.</summary>
    public class ToolSet : wex_Common.ToolSet
    {
    }
}
