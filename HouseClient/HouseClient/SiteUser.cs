using System;

namespace HouseClient
{
    /// <summary>The user's account on one posting site, as kept in PostEnableSiteManage.</summary>
    [Serializable]
    public class SiteUser
    {
        public int SiteId;
        public string UserName;
        public string Password;

        /// <summary>The site's city (sub-domain or city key) for sites that need one.</summary>
        public string CityId;

        public bool Enabled;
    }
}
