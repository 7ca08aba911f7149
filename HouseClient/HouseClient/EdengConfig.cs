using HouseCommon;
using HouseCommon.Helper;
namespace HouseClient
{
    public class EdengConfig
    {
        public static readonly string LoginUrl = StringHelper.DecodeBase64Unicode("");
        public static readonly string LoginEndToUrl = StringHelper.DecodeBase64Unicode("aAB0AHQAcAA6AC8ALwA=") + EdengConfig.AreaCode + StringHelper.DecodeBase64Unicode("");
        public static readonly string SellUrl = StringHelper.DecodeBase64Unicode("aAB0AHQAcAA6AC8ALwB3AHcAdwAuAGUAZABlAG4AZwAuAGMAbgAvAGMAbwBkAGUALwBiAGkAbgAvAHAAbwBzAHQALwBjAGgAbwBpAGMAZQBfAGMAYQB0AF8AZwBlAG8ALgBwAGgAcAA/AGcAZQBvAHQAcgBhAGMAZQA9ADEAJgBjAGEAdAB0AHIAYQBjAGUAPQA3ADMAOAA=");
        public static readonly string RentUrl = StringHelper.DecodeBase64Unicode("aAB0AHQAcAA6AC8ALwB3AHcAdwAuAGUAZABlAG4AZwAuAGMAbgAvAGMAbwBkAGUALwBiAGkAbgAvAHAAbwBzAHQALwBjAGgAbwBpAGMAZQBfAGMAYQB0AF8AZwBlAG8ALgBwAGgAcAA/AGcAZQBvAHQAcgBhAGMAZQA9ADEAJgBjAGEAdAB0AHIAYQBjAGUAPQA3ADEAOQA=");

        public static string AreaCode
        {
            get
            {
                string areaName = null;
                AreaManager.Instance.CheckSite(StringHelper.DecodeBase64Unicode("ZQBkAGUAbgBnAA=="), ref areaName);

                return areaName;
            }
        }
    }
}
