/*
 * Asks BaixingAPI for Img.getConfig with no parameters and no token, and returns the reply text.
 */
namespace baixing.api
{
    public class Img
    {
        private Img() { }

        /// <summary>图片上传服务器的配置</summary>
        public static string getConfig()
        {
            return BaixingAPI.getInstance("").execute("Img.getConfig", "", "");
        }
    }
}
