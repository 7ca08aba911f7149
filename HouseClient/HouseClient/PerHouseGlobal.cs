using System;

namespace HouseClient
{
    /// <summary>The clock under the name the collecting code uses (the same as HouseGlobal.SrvDateTime).</summary>
    public static class PerHouseGlobal
    {
        public static DateTime SrvDateTime
        {
            get { return HouseGlobal.SrvDateTime; }
        }
    }
}
