using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace HouseClient
{
    public class HouseHelper
    {
        public static HouseHelper Instance = new HouseHelper();

        public static void SetDoubleBuffered(Control c, bool on)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, on, null);
        }

        public static string SubString(string s, int max)
        {
            return CrawlHelper.SubString(s, max);
        }

        /// <summary>0xRRGGBB to an opaque colour.</summary>
        public static Color GetColor(int rgb)
        {
            return Color.FromArgb(255, (rgb >> 16) & 0xff, (rgb >> 8) & 0xff, rgb & 0xff);
        }

        /// <summary>
        /// Value of a parameter in page text: a script assignment or property (name = '…', name: "…", "name":"…",
        /// name=…), else a hidden input named name; defaultValue when neither is there.
        /// </summary>
        public string GetValueByParamName(string html, string name, string defaultValue)
        {
            if (string.IsNullOrEmpty(html) || string.IsNullOrEmpty(name))
            {
                return defaultValue;
            }
            string n = Regex.Escape(name);
            Match m = Regex.Match(html, @"(?<!\w)[""']?" + n + @"[""']?\s*[:=](?!=)\s*(?:""([^""]*)""|'([^']*)'|([^\s&;,""'<>)}\]]*))");
            if (m.Success)
            {
                return m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
            }
            m = Regex.Match(html, @"<input\b[^>]*\b(?:name|id)\s*=\s*[""']?" + n + @"[""'\s/>][^>]*>", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                Match v = Regex.Match(m.Value, @"\bvalue\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]*))", RegexOptions.IgnoreCase);
                if (v.Success)
                {
                    return v.Groups[1].Success ? v.Groups[1].Value : v.Groups[2].Success ? v.Groups[2].Value : v.Groups[3].Value;
                }
            }
            return defaultValue;
        }

        /// <summary>Value (not decoded) of name=… in a URL or in text holding one; string.Empty when absent.</summary>
        public string GetUrlParamByName(string url, string name)
        {
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }
            Match m = Regex.Match(url, @"(?:^|[?&;#\s""'])" + Regex.Escape(name) + @"=([^&#""'\s<>]*)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : string.Empty;
        }

        /// <summary>Arguments of a script call f('a','b',3) (from the first "(", or from the start), quotes removed.</summary>
        public string[] ParseJsParam(string args, char quote)
        {
            var list = new List<string>();
            if (string.IsNullOrEmpty(args))
            {
                return list.ToArray();
            }
            var cur = new StringBuilder();
            bool inQuote = false, quoted = false;
            for (int i = args.IndexOf('(') + 1; i < args.Length; i++)
            {
                char c = args[i];
                if (inQuote)
                {
                    if (c == '\\' && i + 1 < args.Length)
                    {
                        cur.Append(args[++i]);
                    }
                    else if (c == quote)
                    {
                        inQuote = false;
                    }
                    else
                    {
                        cur.Append(c);
                    }
                }
                else if (c == quote)
                {
                    inQuote = quoted = true;
                }
                else if (c == ',' || c == ')')
                {
                    if (c == ',' || quoted || list.Count > 0 || cur.ToString().Trim().Length > 0)
                    {
                        list.Add(quoted ? cur.ToString() : cur.ToString().Trim());
                    }
                    cur.Length = 0;
                    quoted = false;
                    if (c == ')')
                    {
                        return list.ToArray();
                    }
                }
                else if (!quoted)
                {
                    cur.Append(c);
                }
            }
            if (quoted || cur.ToString().Trim().Length > 0)
            {
                list.Add(quoted ? cur.ToString() : cur.ToString().Trim());
            }
            return list.ToArray();
        }

        /// <summary>Body of a response in the charset it names (UTF-8 otherwise); null for no response.</summary>
        public string GetResponseBody(WebResponse r)
        {
            if (r == null)
            {
                return null;
            }
            using (r)
            {
                Encoding enc = Encoding.UTF8;
                Match m = Regex.Match(r.ContentType ?? string.Empty, @"charset\s*=\s*""?([\w-]+)", RegexOptions.IgnoreCase);
                if (m.Success)
                {
                    try { enc = Encoding.GetEncoding(m.Groups[1].Value); }
                    catch (ArgumentException) { }
                }
                using (var reader = new StreamReader(r.GetResponseStream(), enc))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public Queue<T> ListToQueue<T>(List<T> list)
        {
            return list == null ? new Queue<T>() : new Queue<T>(list);
        }

        /// <summary>Text of an HTML fragment: tags removed, entities decoded.</summary>
        public string GetInnerText(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }
            return HttpUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty)).Replace('\u00a0', ' ');
        }
    }
}
