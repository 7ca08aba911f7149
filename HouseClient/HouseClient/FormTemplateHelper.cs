/*
 * Loads "key|text" template lines once from a program file into a static cache, hands them out
 * page by page for a house's deal kind and subtype, and fills a chosen template's {Member}
 * placeholders from a HouseData by reflection. Templates() builds the cached list on first use and
 * every later call reuses it. GetTemplateList filters that list and keeps each kind-and-subtype's
 * paging position in the shared _next dictionary, so repeated calls step through the matching
 * templates. FormatContent then turns the text the caller picked into finished, HTML-encoded
 * content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;

namespace HouseClient
{
    /// <summary>The title and description templates of TemplateForm, read from the shipped Templates.txt.</summary>
    public class FormTemplateHelper
    {
        public const string TemplateFile = "Templates.txt";

        private static List<KeyValuePair<string, string>> _templates;
        /// <summary>
        /// Maps "kind:subtype" to the index where that pair's next page starts; it lives as long as
        /// the process.
        /// </summary>
        private static readonly Dictionary<string, int> _next = new Dictionary<string, int>();

        /// <summary>
        /// The next page of at most count templates for the kind of house: each call goes on from where the last one
        /// for the same kind stopped, and starts again after the last page.
        /// </summary>
        public static List<string> GetTemplateList(HouseDataType t, HouseDataSubType st, int count, bool isContent)
        {
            string kind = (t == HouseDataType.Rent ? "Lease_" : "Sale_") + (isContent ? "Content" : "Title");
            List<string> own = new List<string>(), general = new List<string>();
            foreach (KeyValuePair<string, string> line in Templates())
            {
                // A key is either a kind such as "Sale_Title" or a kind, a colon and
                // comma-separated subtype names.
                string[] key = line.Key.Split(':');
                if (key[0] != kind)
                {
                    continue;
                }
                // Keys without a subtype part are general. Otherwise the line belongs to st when
                // any listed name parses to it, and Enum.Parse throws on a name that
                // HouseDataSubType lacks.
                if (key.Length == 1)
                {
                    general.Add(line.Value);
                }
                else if (Array.Exists(key[1].Split(','),
                    delegate(string name) { return (HouseDataSubType)Enum.Parse(typeof(HouseDataSubType), name) == st; }))
                {
                    own.Add(line.Value);
                }
            }
            // Any subtype-specific template replaces the general ones entirely.
            List<string> all = own.Count > 0 ? own : general;
            string pageKey = kind + ":" + st;
            int start;
            _next.TryGetValue(pageKey, out start);
            // With 5 templates and count 2, calls return items 0-1, then 2-3, then 4 alone; the
            // next start of 5 resets to 0. An empty list gives an empty page and leaves the
            // position at 0.
            if (start >= all.Count)
            {
                start = 0;
            }
            List<string> page = all.GetRange(start, Math.Min(count, all.Count - start));
            _next[pageKey] = start + page.Count;
            return page;
        }

        /// <summary>The template with each {Member} or {Member.Member} replaced by the house's value, HTML-encoded.</summary>
        public static string FormatContent(HouseData hd, string template)
        {
            // Each dotted segment is looked up as a public field first, then as a public property.
            // An unknown segment leaves the whole placeholder unchanged, and a null partway along
            // ends the walk, so it is replaced by "".
            return Regex.Replace(template, @"\{([\w.]+)\}", delegate(Match m)
            {
                object value = hd;
                foreach (string name in m.Groups[1].Value.Split('.'))
                {
                    if (value == null)
                    {
                        break;
                    }
                    FieldInfo field = value.GetType().GetField(name);
                    PropertyInfo prop = field == null ? value.GetType().GetProperty(name) : null;
                    if (field == null && prop == null)
                    {
                        return m.Value;
                    }
                    value = field != null ? field.GetValue(value) : prop.GetValue(value, null);
                }
                return HttpUtility.HtmlEncode(Convert.ToString(value));
            });
        }

        private static List<KeyValuePair<string, string>> Templates()
        {
            if (_templates == null)
            {
                _templates = new List<KeyValuePair<string, string>>();
                foreach (string line in File.ReadAllLines(AppDataHelper.GetProgramFile(TemplateFile)))
                {
                    // Lines starting with "#" and lines with no "|" after the first character are
                    // skipped. The text is everything after the first bar, so any later bars stay
                    // in it.
                    int bar = line.IndexOf('|');
                    if (bar > 0 && !line.StartsWith("#"))
                    {
                        _templates.Add(new KeyValuePair<string, string>(line.Substring(0, bar), line.Substring(bar + 1)));
                    }
                }
            }
            return _templates;
        }
    }
}
