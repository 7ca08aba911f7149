using System;

namespace HouseClient
{
    /// <summary>The user of this program: the contact data put on listings and the city worked in.</summary>
    [Serializable]
    public class CurrentUserInfo
    {
        public string DisplayName;
        public string MobileNO;
        public string Telephone;
        public string Email;
        public string OICQ;
        public string City;
        public string CityArea;
        public string CompanyName;
        public bool IsCompanyUser;
    }
}
