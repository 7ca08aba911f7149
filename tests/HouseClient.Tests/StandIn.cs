// Starts the stand-in for the property websites (stubs/SiteStandIn) over stubs/sites once per test run,
// points every HttpWebRequest at it, trusts its certificate, and reads what it logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using SiteStandIn;

namespace HouseClient.Tests
{
    public static class StandIn
    {
        static readonly object gate = new object();
        static StandInServer server;
        static string logPath;

        // Call before the program's first request; starts the stand-in the first time.
        public static StandInServer Start()
        {
            lock (gate)
            {
                if (server != null)
                    return server;
                logPath = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N") + ".log");
                server = new StandInServer(0, Path.Combine(RepoRoot(), "stubs", "sites"), logPath);
                server.Start();
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port);
                // Every site shares the one proxy connection pool here.
                ServicePointManager.DefaultConnectionLimit = 64;
                string hash = server.Certificate.GetCertHashString();
                ServicePointManager.ServerCertificateValidationCallback = (s, cert, chain, errors) => cert != null && cert.GetCertHashString() == hash;
                return server;
            }
        }

        public static List<Record> Records()
        {
            Start();
            using (var stream = new FileStream(logPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd().Split('\n').Where(l => l.Trim().Length > 0)
                    .Select(JsonConvert.DeserializeObject<Record>).ToList();
        }

        public static List<Record> Find(string urlPart) => Records().FindAll(r => r.Url.Contains(urlPart));

        // The folder holding HouseClient.sln, above the test assembly or (for --artifacts-path builds) this source file.
        static string RepoRoot([CallerFilePath] string source = "")
        {
            foreach (string start in new[] { new Uri(typeof(StandIn).Assembly.CodeBase).LocalPath, source })
                for (string dir = Path.GetDirectoryName(start); dir != null; dir = Path.GetDirectoryName(dir))
                    if (File.Exists(Path.Combine(dir, "HouseClient.sln")))
                        return dir;
            throw new DirectoryNotFoundException("HouseClient.sln not found above " + source);
        }
    }
}
