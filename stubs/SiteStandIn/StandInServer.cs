// Stand-in for the property websites, the update server and the other web hosts, used by runs and tests.
// An HTTP proxy on 127.0.0.1 that answers every absolute URL from <pages>/<host>/<path> and logs each request.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;

namespace SiteStandIn
{
    public class StandInServer : IDisposable
    {
        readonly string pages;
        readonly string logPath;
        readonly object logLock = new object();
        TcpListener listener;
        StreamWriter log;

        public StandInServer(int port, string pagesFolder, string logPath)
        {
            Port = port;
            pages = pagesFolder;
            Rules = new SiteRules(pagesFolder);
            this.logPath = logPath;
        }

        public int Port { get; private set; }

        // The sites' accounts, sessions, captchas and listings (SiteRules).
        public SiteRules Rules { get; private set; }

        // Self-signed, for api.baixing.com.cn and every host folder of the pages; also written to <log>.crt.
        public X509Certificate2 Certificate { get; private set; }

        public void Start()
        {
            var hosts = new List<string> { "api.baixing.com.cn" };
            if (Directory.Exists(pages))
                hosts.AddRange(Directory.GetDirectories(pages).Select(Path.GetFileName)
                    .Where(h => Regex.IsMatch(h, @"^[A-Za-z0-9][A-Za-z0-9.-]*$") && !hosts.Contains(h)));
            Certificate = MakeCertificate(hosts, logPath + ".crt");
            log = new StreamWriter(logPath, false, new UTF8Encoding(false));
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener?.Stop();
            lock (logLock)
                log?.Dispose();
        }

        public void Dispose() => Stop();

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream s = client.GetStream();
                    s.ReadTimeout = 60000;
                    Request req = Request.Read(s);
                    if (req == null)
                        return;
                    string origin = null;
                    // A real proxy would tunnel the bytes of a CONNECT through to the named host.
                    // This stub instead answers the CONNECT itself, ends TLS with its own
                    // self-signed certificate, and serves the one request that arrives inside, so
                    // the client must trust that certificate.
                    if (req.Method == "CONNECT")
                    {
                        origin = "https://" + req.Target.Split(':')[0];
                        Write(s, Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));
                        var ssl = new SslStream(s);
                        ssl.AuthenticateAsServer(Certificate, false, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
                        s = ssl;
                        if ((req = Request.Read(s)) == null)
                            return;
                    }
                    Answer(s, req, origin);
                }
                catch (IOException) { }
                catch (Exception e) { Console.Error.WriteLine("site stand-in: " + e); }
            }
        }

        void Answer(Stream s, Request req, string origin)
        {
            string url = req.Target.StartsWith("/") ? (origin ?? "http://" + req.Header("Host")) + req.Target : req.Target;
            var uri = new Uri(url);
            int q = url.IndexOf('?');
            string path = Uri.UnescapeDataString(uri.AbsolutePath);
            string file = Find(uri.Host, path, q < 0 ? "" : url.Substring(q + 1), req.Method == "POST");

            var rec = new Record { Method = req.Method, Url = url };
            foreach (var h in req.Headers)
                rec.Headers[h.Key] = rec.Headers.TryGetValue(h.Key, out string v) ? v + ", " + h.Value : h.Value;
            rec.SetBody(req.Header("Content-Type"), req.Body);

            SiteRules.Call call = null;
            if (file != null && File.Exists(file + ".do"))
            {
                call = new SiteRules.Call { Url = uri, File = file, Headers = req.Headers };
                foreach (string c in (req.Header("Cookie") ?? "").Split(';'))
                    if (c.Contains("="))
                        call.Cookies[c.Substring(0, c.IndexOf('=')).Trim()] = c.Substring(c.IndexOf('=') + 1).Trim();
                SiteRules.ReadFields(call, rec);
                Rules.Apply(call);
                file = call.File;
            }

            string status = "HTTP/1.1 404 Not Found";
            var headers = new List<string>();
            byte[] body = Encoding.ASCII.GetBytes("Not Found");
            if (file != null)
            {
                status = "HTTP/1.1 200 OK";
                body = call?.Image ?? (File.Exists(file) ? File.ReadAllBytes(file) : new byte[0]);
                if (call != null && call.Image == null)
                    body = SiteRules.Render(body, call);
                if (File.Exists(file + ".headers"))
                    foreach (string line in File.ReadAllLines(file + ".headers").Select(l => l.Trim()))
                    {
                        string h = call == null ? line : Encoding.UTF8.GetString(SiteRules.Render(Encoding.UTF8.GetBytes(line), call, Encoding.UTF8));
                        if (h.StartsWith("HTTP/"))
                            status = h;
                        else if (h.Contains(":"))
                            headers.Add(h);
                    }
                if (call?.Image != null)
                    headers.Add("Content-Type: image/png");
                if (!headers.Any(h => h.StartsWith("Content-Type:", StringComparison.OrdinalIgnoreCase)))
                    headers.Add("Content-Type: " + ContentType(path));
                if (call != null)
                    headers.AddRange(call.SetCookies.Select(c => "Set-Cookie: " + c));
            }
            else
                headers.Add("Content-Type: text/plain");

            rec.Status = int.Parse(status.Split(' ')[1]);
            lock (logLock)
            {
                log.WriteLine(JsonConvert.SerializeObject(rec, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
                log.Flush();
            }

            headers.Add("Content-Length: " + body.Length);
            // Every reply closes the connection, unlike HTTP/1.1, where connections stay open by
            // default, so each request needs a new connection.
            headers.Add("Connection: close");
            headers.Add("Proxy-Connection: close");
            Write(s, Encoding.UTF8.GetBytes(status + "\r\n" + string.Join("\r\n", headers) + "\r\n\r\n"));
            if (req.Method != "HEAD")
                Write(s, body);
        }

        // <pages>/<host>/<path>[@query], then the query cut before each "&" from the end (random tails such as
        // &nowtime=…), then without the query; a POST takes <file>.post first. At each step a "#" in a name stands for
        // the numbers (ids) of the query's values; where no name fits, for the path's last number as well.
        string Find(string host, string path, string query, bool post)
        {
            foreach (string p in new[] { path, Regex.Replace(path, @"\d+(?=\D*$)", "#") })
            {
                string local = Path.Combine(pages, host, p.TrimStart('/'));
                if (p.EndsWith("/") || Directory.Exists(local))
                    local = Path.Combine(local, "index.html");
                var names = new List<string>();
                for (string q = query; q.Length > 0; q = q.Substring(0, Math.Max(q.LastIndexOf('&'), 0)))
                {
                    names.Add(local + "@" + q);
                    names.Add(local + "@" + Regex.Replace(q, @"=\d+(?=&|$)", "=#"));
                }
                names.Add(local);
                foreach (string c in names)
                {
                    if (post && Exists(c + ".post"))
                        return c + ".post";
                    if (Exists(c))
                        return c;
                }
            }
            return null;
        }

        static bool Exists(string file) => File.Exists(file) || File.Exists(file + ".headers") || File.Exists(file + ".do");

        static string ContentType(string path)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            int dot = name.LastIndexOf('.');
            switch (dot < 0 ? "" : name.Substring(dot).ToLowerInvariant())
            {
                case "": case ".html": case ".htm": case ".aspx": case ".php": case ".asp": case ".jsp": case ".do":
                    return "text/html";
                case ".js": return "application/javascript";
                case ".json": return "application/json";
                case ".xml": return "text/xml";
                case ".css": return "text/css";
                case ".gif": return "image/gif";
                case ".jpg": case ".jpeg": return "image/jpeg";
                case ".png": return "image/png";
                case ".txt": return "text/plain";
                default: return "application/octet-stream";
            }
        }

        static void Write(Stream s, byte[] data)
        {
            s.Write(data, 0, data.Length);
            s.Flush();
        }

        // Mono's System.Core has no CertificateRequest, so openssl makes the key and the certificate.
        static X509Certificate2 MakeCertificate(List<string> hosts, string crtPath)
        {
            string dir = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                OpenSsl(dir, "req -x509 -newkey rsa:2048 -nodes -keyout k.pem -out c.pem -days 365 -subj /CN=" + hosts[0]
                    + " -addext subjectAltName=" + string.Join(",", hosts.Select(h => "DNS:" + h)));
                OpenSsl(dir, "pkcs12 -export -inkey k.pem -in c.pem -out c.pfx -passout pass: -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
                File.Copy(Path.Combine(dir, "c.pem"), crtPath, true);
                return new X509Certificate2(File.ReadAllBytes(Path.Combine(dir, "c.pfx")), "", X509KeyStorageFlags.Exportable);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        static void OpenSsl(string dir, string args)
        {
            var psi = new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true };
            using (Process p = Process.Start(psi))
            {
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException("openssl " + args + ": " + err);
            }
        }

        class Request
        {
            public string Method, Target;
            public List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
            public byte[] Body = new byte[0];

            public string Header(string name) =>
                Headers.FirstOrDefault(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)).Value;

            // Null when the connection closes before a request.
            public static Request Read(Stream s)
            {
                var head = new MemoryStream();
                for (uint last = 0; last != 0x0D0A0D0A;)
                {
                    int b = s.ReadByte();
                    if (b < 0)
                        return null;
                    head.WriteByte((byte)b);
                    last = (last << 8) | (uint)b;
                }
                string[] lines = Encoding.UTF8.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                string[] first = lines[0].Split(' ');
                var req = new Request { Method = first[0], Target = first[1] };
                foreach (string line in lines.Skip(1))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0)
                        req.Headers.Add(new KeyValuePair<string, string>(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim()));
                }
                if ((req.Header("Expect") ?? "").StartsWith("100", StringComparison.Ordinal))
                    Write(s, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                var body = new MemoryStream();
                if ((req.Header("Transfer-Encoding") ?? "").IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    int size;
                    while ((size = Convert.ToInt32(ReadLine(s).Split(';')[0].Trim(), 16)) > 0)
                    {
                        Copy(s, body, size);
                        ReadLine(s);
                    }
                    while (ReadLine(s).Length > 0) { }
                }
                else if (req.Header("Content-Length") != null)
                    Copy(s, body, long.Parse(req.Header("Content-Length")));
                req.Body = body.ToArray();
                return req;
            }

            static string ReadLine(Stream s)
            {
                var sb = new StringBuilder();
                int b;
                while ((b = s.ReadByte()) >= 0 && b != '\n')
                    if (b != '\r')
                        sb.Append((char)b);
                if (b < 0)
                    throw new IOException("connection closed");
                return sb.ToString();
            }

            static void Copy(Stream s, Stream to, long count)
            {
                var buf = new byte[8192];
                while (count > 0)
                {
                    int n = s.Read(buf, 0, (int)Math.Min(buf.Length, count));
                    if (n <= 0)
                        throw new IOException("connection closed");
                    to.Write(buf, 0, n);
                    count -= n;
                }
            }
        }
    }
}
