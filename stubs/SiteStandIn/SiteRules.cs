// Stand-in for the property websites, used by runs and tests: the sites' own work, driven by files.
// A page file <f> with a sidecar <f>.do is an action of its site; each line of the sidecar is one rule, run in order:
//   session FILE                 the request must carry a live session (a cookie, header, query or form value that a
//                                login of this site issued); else the answer is FILE
//   login USER PASS FILE         the fields USER and PASS must match an account of the site; else FILE. Starts a session
//   state STATE FILE             (with login) an account in STATE is answered FILE and gets no session
//   cookie NAME[;domain=.d]      sets the cookie NAME to the session's token
//   image                        the answer is a captcha image with a new code, kept for the client
//   captcha FIELD FILE           FIELD (or /regex/ over the URL) must equal the client's captcha code (any case);
//                                else FILE
//   when FIELD VALUE FILE        the answer is FILE when FIELD is VALUE (an ASP.NET postback re-renders its form)
//   kind FIELD VALUE KIND        the next post, delete or refresh is of KIND when FIELD is VALUE
//   post KIND TITLE FILE [F...]  a new listing of KIND titled by the field TITLE; FILE when TITLE or a field F is empty
//                                (F as K:FIELD counts only for a listing of kind K)
//   list KIND                    {each}…{/each} repeats for the account's listings of KIND (or all), newest first
//   delete ID FILE / refresh ID FILE
//                                act on the account's listing (of the kind given, if any) whose id is the field ID
//                                (or /regex/ over the URL); FILE when the account has no such listing
//   estates FIELD FILE           {each}…{/each} repeats for the estates of the site that contain FIELD's text; else FILE.
//                                FIELD may be /regex/ over the URL path+query and the body (a DWR call's lines), unescaped
// FILE is a path under the pages folder. A site is a registrable domain (yinsha.com, letfind.com.cn); its folder
// <pages>/<domain>/site.txt holds "account USER PASS [STATE]", "estate FIELD|FIELD|…" and "ids FIRST" lines.
// The answer and its .headers are templates: {user} {session} {id} {title} {time} {f:FIELD} and, in {each} blocks of
// estates, {1} {2} … for the estate's fields. An answer is in the charset of its .headers Content-Type, else as guessed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace SiteStandIn
{
    public class SiteRules
    {
        readonly string pages;
        readonly object gate = new object();
        readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        readonly Dictionary<string, string> captchas = new Dictionary<string, string>();
        readonly Dictionary<string, List<Listing>> listings = new Dictionary<string, List<Listing>>();
        readonly Dictionary<string, int> nextIds = new Dictionary<string, int>();
        readonly Random random = new Random();

        public SiteRules(string pagesFolder)
        {
            pages = pagesFolder;
        }

        // The code of the captcha image drawn last (for tests, which type it as a user reads it).
        public string LastCaptcha { get; private set; }

        public class Session
        {
            public string Site, User, Token;
        }

        public class Listing
        {
            public string Id, Site, User, Kind, Title;
            public DateTime Time;
            public Dictionary<string, string> Fields = new Dictionary<string, string>();
        }

        // What a request carries, and what the rules make of it.
        public class Call
        {
            public Uri Url;
            public Dictionary<string, string> Cookies = new Dictionary<string, string>();
            public List<KeyValuePair<string, string>> Headers;
            public Dictionary<string, string> Fields = new Dictionary<string, string>();
            public string Body;
            // Results: the answer file, cookies to set, template values, repeated items, or an image.
            public string File;
            public List<string> SetCookies = new List<string>();
            public Dictionary<string, string> Vars = new Dictionary<string, string>();
            public List<Dictionary<string, string>> Items;
            public byte[] Image;
        }

        public static string Domain(string host)
        {
            string[] parts = host.Split('.');
            int keep = parts.Length > 2 && parts[parts.Length - 1].Length == 2
                && new[] { "com", "net", "org", "gov", "edu" }.Contains(parts[parts.Length - 2]) ? 3 : 2;
            return string.Join(".", parts.Skip(Math.Max(0, parts.Length - keep)));
        }

        public void Apply(Call call)
        {
            string site = Domain(call.Url.Host);
            lock (gate)
            {
                Session session = sessions.Values.FirstOrDefault(s => s.Site == site && Carried(call, s.Token));
                Listing created = null;
                string kind = null;
                foreach (string line in System.IO.File.ReadAllLines(call.File + ".do"))
                {
                    string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (a.Length == 0 || a[0].StartsWith("#"))
                        continue;
                    string fail = null;
                    switch (a[0])
                    {
                        case "session":
                            if (session == null)
                                fail = a[1];
                            break;
                        case "login":
                            string[] account = Accounts(site).FirstOrDefault(x => x[1] == Field(call, a[1]) && x[2] == Field(call, a[2]));
                            if (account == null)
                                fail = a[3];
                            else if (account.Length > 3)
                                fail = Lines(call.File + ".do").Where(l => l.Length > 2 && l[0] == "state" && l[1] == account[3]).Select(l => l[2]).FirstOrDefault();
                            if (fail == null)
                            {
                                session = new Session { Site = site, User = account[1], Token = Guid.NewGuid().ToString("N") };
                                sessions[session.Token] = session;
                            }
                            break;
                        case "cookie":
                            string[] spec = a[1].Split(';');
                            call.SetCookies.Add(spec[0] + "=" + session?.Token + "; path=/" + (spec.Length > 1 ? "; " + spec[1] : ""));
                            break;
                        case "image":
                            string client = call.Cookies.TryGetValue("captcha_client", out string c) ? c : null;
                            if (client == null)
                            {
                                client = Guid.NewGuid().ToString("N");
                                call.SetCookies.Add("captcha_client=" + client + "; path=/; domain=." + site);
                            }
                            LastCaptcha = captchas[client] = random.Next(10000).ToString("D4");
                            call.Image = Draw(LastCaptcha);
                            break;
                        case "captcha":
                            string code = call.Cookies.TryGetValue("captcha_client", out string cc) && captchas.TryGetValue(cc, out string k) ? k : null;
                            if (code == null || !string.Equals(code, Value(call, a[1]).Trim(), StringComparison.OrdinalIgnoreCase))
                                fail = a[2];
                            break;
                        case "when":
                            if (Field(call, a[1]) == a[2])
                                fail = a[3];
                            break;
                        case "kind":
                            if (Field(call, a[1]) == a[2])
                                kind = a[3];
                            break;
                        case "post":
                            kind = kind ?? a[1];
                            if (new[] { a[2] }.Concat(a.Skip(4)).Where(f => !f.Contains(":") || f.StartsWith(kind + ":"))
                                .Any(f => Field(call, f.Substring(f.IndexOf(':') + 1)).Trim().Length == 0))
                            {
                                fail = a[3];
                                break;
                            }
                            created = new Listing { Id = NextId(site).ToString(), Site = site, User = session?.User, Kind = kind, Title = Field(call, a[2]), Time = DateTime.Now, Fields = call.Fields };
                            List(site).Add(created);
                            break;
                        case "list":
                            call.Items = List(site).Where(l => l.User == session?.User && (a[1] == "all" || l.Kind == a[1]))
                                .OrderByDescending(l => l.Time).Select(Vars).ToList();
                            break;
                        case "delete":
                        case "refresh":
                            string id = Value(call, a[1]);
                            Listing found = List(site).FirstOrDefault(l => l.Id == id && l.User == session?.User && (kind == null || l.Kind == kind));
                            if (found == null)
                                fail = a[2];
                            else if (a[0] == "delete")
                                List(site).Remove(found);
                            else
                                found.Time = DateTime.Now;
                            created = found ?? created;
                            break;
                        case "estates":
                            string text = (a[1].StartsWith("/") ? Uri.UnescapeDataString(Regex.Match(call.Url.PathAndQuery + "\n" + call.Body, a[1].Trim('/')).Groups[1].Value) : Field(call, a[1])).Trim();
                            call.Items = Lines(Path.Combine(pages, site, "site.txt")).Where(l => l[0] == "estate" && text.Length > 0 && l[1].Contains(text))
                                .Select(l => l[1].Split('|').Select((v, i) => new { v, i }).ToDictionary(x => (x.i + 1).ToString(), x => x.v)).ToList();
                            if (call.Items.Count == 0)
                                fail = a[2];
                            break;
                    }
                    if (fail != null)
                    {
                        call.File = Path.Combine(pages, fail);
                        break;
                    }
                }
                if (session != null)
                {
                    call.Vars["user"] = session.User;
                    call.Vars["session"] = session.Token;
                }
                if (created != null)
                    foreach (var v in Vars(created))
                        call.Vars[v.Key] = v.Value;
            }
        }

        // The page as a template: {each}…{/each} once per item, then the call's values.
        public static byte[] Render(byte[] page, Call call, Encoding enc = null)
        {
            Match charset = Regex.Match(System.IO.File.Exists(call.File + ".headers") ? System.IO.File.ReadAllText(call.File + ".headers") : "", @"charset=([\w-]+)");
            enc = enc ?? (charset.Success ? Encoding.GetEncoding(charset.Groups[1].Value) : Record.Guess(new[] { page }));
            string text = enc.GetString(page);
            text = Regex.Replace(text, @"\{each\}(.*?)\{/each\}", m => string.Concat((call.Items ?? new List<Dictionary<string, string>>()).Select(item => Fill(m.Groups[1].Value, item))), RegexOptions.Singleline);
            return enc.GetBytes(Fill(text, call.Vars));
        }

        static string Fill(string text, Dictionary<string, string> vars) =>
            Regex.Replace(text, @"\{([a-z0-9]+(:[^{}]+)?)\}", m => vars.TryGetValue(m.Groups[1].Value, out string v) ? v : m.Value);

        static Dictionary<string, string> Vars(Listing l)
        {
            var vars = l.Fields.ToDictionary(f => "f:" + f.Key, f => f.Value);
            vars["id"] = l.Id;
            vars["title"] = l.Title;
            vars["time"] = l.Time.ToString("yyyy-MM-dd HH:mm:ss");
            return vars;
        }

        static bool Carried(Call call, string token) =>
            call.Cookies.Values.Contains(token) || call.Fields.Values.Contains(token) || call.Headers.Any(h => h.Value == token);

        static string Field(Call call, string name) => call.Fields.TryGetValue(name, out string v) ? v : "";

        // The field NAME, or for /regex/ its first group over the URL's path and query.
        static string Value(Call call, string spec) =>
            spec.StartsWith("/") ? Regex.Match(call.Url.PathAndQuery, spec.Trim('/')).Groups[1].Value : Field(call, spec);

        List<Listing> List(string site)
        {
            if (!listings.TryGetValue(site, out List<Listing> list))
                listings[site] = list = new List<Listing>();
            return list;
        }

        int NextId(string site)
        {
            if (!nextIds.TryGetValue(site, out int id))
                id = Lines(Path.Combine(pages, site, "site.txt")).Where(l => l[0] == "ids").Select(l => int.Parse(l[1])).FirstOrDefault();
            nextIds[site] = id + 1;
            return id;
        }

        // "account" lines of the site: [account, user, password, state?].
        IEnumerable<string[]> Accounts(string site) => Lines(Path.Combine(pages, site, "site.txt")).Where(l => l[0] == "account" && l.Length > 2);

        static IEnumerable<string[]> Lines(string file) =>
            System.IO.File.Exists(file)
                ? System.IO.File.ReadAllLines(file).Select(l => l.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)).Where(l => l.Length > 1)
                : Enumerable.Empty<string[]>();

        // The query's, the form's and a JSON body's fields of a request.
        public static void ReadFields(Call call, Record rec)
        {
            string query = call.Url.Query.TrimStart('?');
            if (query.Length > 0)
                foreach (FormField f in Record.Pairs(query, null))
                    call.Fields[f.Name] = f.Value;
            foreach (FormField f in rec.Form ?? new List<FormField>())
                call.Fields[f.Name] = f.Value;
            call.Body = rec.Body;
            if (rec.Body != null && rec.Body.TrimStart().StartsWith("{"))
                try
                {
                    foreach (JProperty p in JObject.Parse(rec.Body).Properties())
                        call.Fields[p.Name] = p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString();
                }
                catch (Newtonsoft.Json.JsonException) { }
        }

        // Four digits, 3 px dots of a 5×7 font, on white with a few grey lines.
        static byte[] Draw(string code)
        {
            string[] font =
            {
                "01110100011001110101110011000101110", "00100011000010000100001000010001110", "01110100010000100010001000100011111",
                "11111000100010000010000011000101110", "00010001100101010010111110001000010", "11111100001111000001000011000101110",
                "00110010001000011110100011000101110", "11111000010001000100010000100001000", "01110100011000101110100011000101110",
                "01110100011000101111000010001001100",
            };
            using (var bmp = new Bitmap(code.Length * 18 + 8, 30))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    var rnd = new Random();
                    for (int i = 0; i < 3; i++)
                        g.DrawLine(Pens.LightGray, 0, rnd.Next(30), bmp.Width, rnd.Next(30));
                    for (int n = 0; n < code.Length; n++)
                        for (int p = 0; p < 35; p++)
                            if (font[code[n] - '0'][p] == '1')
                                g.FillRectangle(Brushes.DarkBlue, 5 + n * 18 + p % 5 * 3, 4 + p / 5 * 3, 3, 3);
                }
                using (var ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }
    }
}
