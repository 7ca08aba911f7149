/*
 * Fixed message texts that the posting classes report for form, area, network and login failures;
 * because they are static fields, not constants, they can be reassigned at run time.
 */
namespace HouseClient
{
    /// <summary>Messages the posting classes report.</summary>
    public static class StringResource
    {
        public static string FormError = "表单错误，网站页面可能已改版";
        public static string AreaError = "小区或区域信息错误，未能在网站上找到对应的小区或区域";
        public static string NetError = "网络错误，请检查网络连接后重试";
        public static string LoginErrorUser = "登录失败，用户名或密码错误";
    }
}
