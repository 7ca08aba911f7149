// Stand-in for Newtonsoft.Json.JavaScriptConvert, the Json.NET 1.x/2.x API that the Baixing client (baixing.api
// BxUtil, User) calls and that no current Json.NET package has. It hands both calls to Json.NET's JsonConvert.
namespace Newtonsoft.Json
{
    public static class JavaScriptConvert
    {
        public static string SerializeObject(object o)
        {
            return JsonConvert.SerializeObject(o);
        }

        public static object DeserializeObject(string s)
        {
            return JsonConvert.DeserializeObject(s);
        }
    }
}
