/*
 * Passes JSON decoding straight to HouseClient.JSON.JsonDecode.
 */
namespace Openlab.Utils
{
    public static class JSON
    {
        public static object JsonDecode(string json)
        {
            return HouseClient.JSON.JsonDecode(json);
        }
    }
}
