using System;

namespace HouseClient
{
    /// <summary>The current user (from the settings file of the data folder) and the clock.</summary>
    public static class HouseGlobal
    {
        public const string CurrentUserFile = "CurrentUser.xml";

        public static CurrentUserInfo CurrentUser = AppDataHelper.Load<CurrentUserInfo>(CurrentUserFile);

        public static DateTime SrvDateTime
        {
            get { return DateTime.Now; }
        }

        public static void SaveCurrentUser()
        {
            AppDataHelper.Save(CurrentUserFile, CurrentUser);
        }
    }
}
