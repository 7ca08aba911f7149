using System.Collections.Generic;

namespace HouseClient
{
    /// <summary>One section of a site (e.g. SouFun's offices): its root address per supported city.</summary>
    public class WebsiteSub
    {
        public Dictionary<string, string> SupportCityListDic = new Dictionary<string, string>();
    }
}
