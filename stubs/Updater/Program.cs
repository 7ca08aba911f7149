// Stand-in for the updater program that CheckUpdaterForm starts (the real updater is not part of this code).
// It appends one line with its arguments to Updater.log in the data folder (HOUSECLIENT_DATA, else
// %APPDATA%/HouseClient) and exits.
using System;
using System.IO;

namespace UpdaterStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string folder = Environment.GetEnvironmentVariable("HOUSECLIENT_DATA");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HouseClient");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "Updater.log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " started with: " + string.Join(" | ", args) + Environment.NewLine);
            return 0;
        }
    }
}
