using HouseCommon;
using HouseCommon.Helper;

namespace HouseClient
{
    public class LaokeConfig
    {
        public static readonly string LoginSuccessUrl1 = StringHelper.DecodeBase64Unicode("aAB0AHQAcAA6AC8ALwA=") + LaokeConfig.AreaCode + StringHelper.DecodeBase64Unicode("");

        public static readonly string LoginSuccessUrl2 = StringHelper.DecodeBase64Unicode("");

        public static readonly string SellUrl1 = StringHelper.DecodeBase64Unicode("aAB0AHQAcAA6AC8ALwBwAG8AcwB0AC4AbABhAG8AawBlAC4AYwBvAG0ALwBwAG8AcwB0AC8AcwBlAGwAZQBjAHQAZABpAHMAdAByAGkAYwB0AC4AYQBzAHAAeAA/AGMAaQB0AHkAPQA=") + AreaCode + StringHelper.DecodeBase64Unicode("JgBjAD0AewAwAH0AJgBiAD0AMQAmAHMAPQA2AA==");

        public static readonly string RentUrl1 = StringHelper.DecodeBase64Unicode("aAB0AHQAcAA6AC8ALwBwAG8AcwB0AC4AbABhAG8AawBlAC4AYwBvAG0ALwBwAG8AcwB0AC8AcwBlAGwAZQBjAHQAZABpAHMAdAByAGkAYwB0AC4AYQBzAHAAeAA/AGMAaQB0AHkAPQA=") + AreaCode + StringHelper.DecodeBase64Unicode("JgBjAD0AewAwAH0AJgBiAD0AMQAmAHMAPQAxAA==");

        public static readonly string GetXiaoquUrl = StringHelper.DecodeBase64Unicode("aAB0AHQAcAA6AC8ALwA=") + LaokeConfig.AreaCode + StringHelper.DecodeBase64Unicode("");

        public static readonly string SelectClassUrl = StringHelper.DecodeBase64Unicode("aAB0AHQAcAA6AC8ALwBwAG8AcwB0AC4AbABhAG8AawBlAC4AYwBvAG0ALwBwAG8AcwB0AC8AcwBlAGwAZQBjAHQAYwBsAGEAcwBzAC4AYQBzAHAAeAA/AGMAaQB0AHkAPQA=") + LaokeConfig.AreaCode;

        public static readonly string UploadImageUrl = StringHelper.DecodeBase64Unicode("aAB0AHQAcAA6AC8ALwA=") + LaokeConfig.AreaCode + StringHelper.DecodeBase64Unicode("");

        public static readonly string UploadImageRefererUrl = StringHelper.DecodeBase64Unicode("aAB0AHQAcAA6AC8ALwA=") + LaokeConfig.AreaCode + StringHelper.DecodeBase64Unicode("");

        public static string AreaCode
        {
            get
            {
                string areaName = null;
                AreaManager.Instance.CheckSite(StringHelper.DecodeBase64Unicode(""), ref areaName);

                return areaName;
            }
        }

    }
}
