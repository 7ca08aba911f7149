/*
 * Loads and saves the client type, the client and updater version numbers and the update address
 * as name=value lines in a data-folder file, and keeps them in static fields. The static
 * constructor loads once on first use. Load can run again to reread the file, and Save writes the
 * current values back.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace HouseClient.Updater
{
    /// <summary>
    /// The client's SystemSetting and the update server's address, kept in SystemSetting.txt in the data folder as
    /// name=value lines (SystemSetting's properties are not serialisable as XML).
    /// </summary>
    public class SystemSettingManager
    {
        public const string FileName = "SystemSetting.txt";

        public static SystemSetting Setting;

        /// <summary>The address of the update server's version file; none is set by default.</summary>
        public static string UpdateUrl;

        static SystemSettingManager()
        {
            Load();
        }

        public static void Load()
        {
            // Defaults are reset first, so a missing file or missing keys leave defaults rather
            // than stale values.
            Setting = new SystemSetting();
            UpdateUrl = null;
            string path = AppDataHelper.GetDataFile(FileName);
            if (!File.Exists(path))
            {
                return;
            }
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                // Splits at the first '=', so values may contain '='. Lines without one or with an
                // empty name are skipped, and a repeated name keeps its last value.
                int i = line.IndexOf('=');
                if (i > 0)
                {
                    values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
            }
            string value;
            long number;
            if (values.TryGetValue("ClientType", out value))
            {
                Setting.ClientType = value;
            }
            // A non-numeric version such as 'ClientVersion=abc' keeps the default;
            // 'ClientVersion=12' gives 12.
            if (values.TryGetValue("ClientVersion", out value) && long.TryParse(value, out number))
            {
                Setting.ClientVersion = number;
            }
            if (values.TryGetValue("UpdaterVersion", out value) && long.TryParse(value, out number))
            {
                Setting.UpdaterVersion = number;
            }
            if (values.TryGetValue("UpdateUrl", out value) && value.Length > 0)
            {
                UpdateUrl = value;
            }
        }

        public static void Save()
        {
            // A null UpdateUrl is written as 'UpdateUrl=', which Load reads back as null.
            File.WriteAllLines(AppDataHelper.GetDataFile(FileName), new string[]
            {
                "ClientType=" + Setting.ClientType,
                "ClientVersion=" + Setting.ClientVersion,
                "UpdaterVersion=" + Setting.UpdaterVersion,
                "UpdateUrl=" + UpdateUrl,
            });
        }
    }
}
