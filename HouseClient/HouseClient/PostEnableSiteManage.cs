using System;
using System.Collections.Generic;

namespace HouseClient
{
    /// <summary>
    /// Posting settings kept in the data folder (PostEnableSite.xml): the account and switch per posting site, the
    /// house number part of new house codes, the default house types, the last collection sites, header and footer.
    /// </summary>
    [Serializable]
    public class PostEnableSiteManage
    {
        public const string SettingsFile = "PostEnableSite.xml";

        public static PostEnableSiteManage Instance = AppDataHelper.Load<PostEnableSiteManage>(SettingsFile);

        public List<SiteUser> SiteUsers = new List<SiteUser>();
        public string HouseNo = string.Empty;
        public int SellSearchType;
        public int RentSearchType;
        public string TopContentValue;
        public string BottomContentValue;
        public bool TopContentEnabled;
        public bool BottomContentEnabled;

        private string _lastSellSite;
        private string _lastRentSite;

        public string LastSellSite
        {
            get { return _lastSellSite; }
            set { _lastSellSite = value; SaveIfCurrent(); }
        }

        public string LastRentSite
        {
            get { return _lastRentSite; }
            set { _lastRentSite = value; SaveIfCurrent(); }
        }

        /// <summary>The account for a site; a new (disabled, empty) one when none is kept yet.</summary>
        public SiteUser GetSiteUser(int siteId)
        {
            SiteUser user = SiteUsers.Find(delegate(SiteUser u) { return u.SiteId == siteId; });
            if (user == null)
            {
                user = new SiteUser();
                user.SiteId = siteId;
                SiteUsers.Add(user);
            }
            return user;
        }

        public void UpdateTopContent(bool enabled, string html)
        {
            TopContentEnabled = enabled;
            TopContentValue = html;
            Save();
        }

        public void UpdateBottomContent(bool enabled, string html)
        {
            BottomContentEnabled = enabled;
            BottomContentValue = html;
            Save();
        }

        public void Save()
        {
            AppDataHelper.Save(SettingsFile, this);
        }

        // The XmlSerializer sets the properties while loading; only the loaded instance writes itself back.
        private void SaveIfCurrent()
        {
            if (Instance == this)
            {
                Save();
            }
        }
    }
}
