using System;

namespace HouseClient.Updater
{
    /// <summary>The update server's version file (XML): the newest client and updater versions.</summary>
    [Serializable]
    public class UpdaterConfig
    {
        public long LastVersion;
        public long UpdaterVersion;
    }
}
