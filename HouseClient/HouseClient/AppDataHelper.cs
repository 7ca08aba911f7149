using System;
using System.IO;
using System.Xml.Serialization;

namespace HouseClient
{
    /// <summary>
    /// Where the program keeps its own data (database, settings) and finds the data files it ships with.
    /// The data folder is %APPDATA%/HouseClient, or the folder named by HOUSECLIENT_DATA.
    /// </summary>
    public static class AppDataHelper
    {
        public static string DataFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("HOUSECLIENT_DATA");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HouseClient");
                }
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string GetDataFile(string name)
        {
            return Path.Combine(DataFolder, name);
        }

        /// <summary>A data file shipped with the program (the Data folder beside the exe).</summary>
        public static string GetProgramFile(string name)
        {
            return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), name);
        }

        /// <summary>Reads a settings file of the data folder; a missing or unreadable one gives a new T.</summary>
        public static T Load<T>(string name) where T : new()
        {
            string path = GetDataFile(name);
            try
            {
                if (File.Exists(path))
                {
                    using (FileStream stream = File.OpenRead(path))
                    {
                        return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Error("读取设置失败: " + path, ex);
            }
            return new T();
        }

        public static void Save<T>(string name, T value)
        {
            string path = GetDataFile(name);
            using (FileStream stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
        }
    }
}
