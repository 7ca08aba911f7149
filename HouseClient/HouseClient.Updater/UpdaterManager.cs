using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace HouseClient.Updater
{
    /// <summary>Reads the update server's version file and starts the updater program beside the exe.</summary>
    public class UpdaterManager
    {
        public const string UpdaterExe = "Updater.exe";

        /// <summary>Throws when no update address is set or the server does not answer with a version file.</summary>
        public static UpdaterConfig GetUpdaterConfig()
        {
            if (string.IsNullOrEmpty(SystemSettingManager.UpdateUrl))
            {
                throw new InvalidOperationException("没有设置升级服务器地址");
            }
            string xml;
            using (HttpClient client = new HttpClient(null, Encoding.UTF8))
            {
                xml = client.DownloadString(SystemSettingManager.UpdateUrl);
            }
            if (string.IsNullOrEmpty(xml))
            {
                throw new InvalidOperationException("升级服务器没有应答: " + SystemSettingManager.UpdateUrl);
            }
            using (StringReader reader = new StringReader(xml))
            {
                return (UpdaterConfig)new XmlSerializer(typeof(UpdaterConfig)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Saves the setting (a full upgrade has set ClientVersion to 0) and starts the updater with the update
        /// address, the client's type and versions, and the program to start again afterwards.
        /// </summary>
        public static void StartUpdater()
        {
            SystemSettingManager.Save();
            string exe = new Uri(typeof(UpdaterManager).Assembly.CodeBase).LocalPath;
            string dir = Path.GetDirectoryName(exe);
            SystemSetting setting = SystemSettingManager.Setting;
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(dir, UpdaterExe),
                string.Format("\"{0}\" {1} {2} {3} \"{4}\"", SystemSettingManager.UpdateUrl, setting.ClientType,
                    setting.ClientVersion, setting.UpdaterVersion, exe));
            info.UseShellExecute = false;
            info.WorkingDirectory = dir;
            Process.Start(info);
        }
    }
}
