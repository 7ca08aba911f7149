// Stand-in for the property websites, the update server and the other web hosts, used by runs and tests.
// One line of the stand-in's log: what the program sent in one request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SiteStandIn
{
    public class Record
    {
        public string Method;
        public string Url;
        public int Status;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<FormField> Form;
        public List<FormFile> Files;
        public string Body;

        public string Field(string name) => Form?.Find(f => f.Name == name)?.Value;

        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        // Url-encoded bodies give Form, multipart bodies Form and Files, any other body its text.
        internal void SetBody(string contentType, byte[] body)
        {
            if (body.Length == 0)
                return;
            string ct = contentType ?? "";
            Encoding charset = null;
            Match m = Regex.Match(ct, @"charset=""?([^;""\s]+)", RegexOptions.IgnoreCase);
            if (m.Success)
                try { charset = Encoding.GetEncoding(m.Groups[1].Value); } catch (ArgumentException) { }
            if (ct.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                Form = Pairs(Latin1.GetString(body), charset);
            else if (ct.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && ct.Contains("boundary="))
                SetParts(body, Regex.Match(ct, @"boundary=""?([^;""]+)").Groups[1].Value.Trim(), charset);
            else
                Body = (charset ?? Guess(new[] { body })).GetString(body);
        }

        // The fields of a url-encoded text, in the charset given or guessed.
        internal static List<FormField> Pairs(string text, Encoding charset)
        {
            var pairs = text.Split('&').Where(p => p.Length > 0).Select(p =>
            {
                int eq = p.IndexOf('=');
                return new[] { Unescape(eq < 0 ? p : p.Substring(0, eq)), Unescape(eq < 0 ? "" : p.Substring(eq + 1)) };
            }).ToList();
            Encoding enc = charset ?? Guess(pairs.SelectMany(p => p));
            return pairs.Select(p => new FormField { Name = enc.GetString(p[0]), Value = enc.GetString(p[1]) }).ToList();
        }

        void SetParts(byte[] body, string boundary, Encoding charset)
        {
            byte[] delim = Latin1.GetBytes("--" + boundary);
            byte[] blank = { 13, 10, 13, 10 };
            var parts = new List<byte[][]>();
            int pos = IndexOf(body, delim, 0);
            while (pos >= 0 && pos + delim.Length + 2 <= body.Length && body[pos + delim.Length] != '-')
            {
                int start = pos + delim.Length + 2;
                int next = IndexOf(body, delim, start);
                if (next < 0)
                    break;
                int head = IndexOf(body, blank, start);
                if (head >= 0 && head + 4 <= next - 2)
                    parts.Add(new[] { Slice(body, start, head), Slice(body, head + 4, next - 2) });
                pos = next;
            }
            Encoding enc = charset ?? Guess(parts.SelectMany(p => Latin1.GetString(p[0]).Contains("filename=") ? new[] { p[0] } : p));
            Form = new List<FormField>();
            Files = new List<FormFile>();
            foreach (byte[][] p in parts)
            {
                string head = enc.GetString(p[0]);
                string name = Regex.Match(head, @"\bname=""([^""]*)""").Groups[1].Value;
                Match file = Regex.Match(head, @"\bfilename=""([^""]*)""");
                if (file.Success)
                    Files.Add(new FormFile { Name = name, FileName = file.Groups[1].Value, Size = p[1].Length });
                else
                    Form.Add(new FormField { Name = name, Value = enc.GetString(p[1]) });
            }
        }

        static byte[] Unescape(string s)
        {
            var bytes = new List<byte>(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '+')
                    bytes.Add(32);
                else if (s[i] == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2]))
                {
                    bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                    bytes.Add((byte)s[i]);
            }
            return bytes.ToArray();
        }

        // UTF-8 when every piece is valid UTF-8, else GBK.
        internal static Encoding Guess(IEnumerable<byte[]> pieces)
        {
            var strict = new UTF8Encoding(false, true);
            try
            {
                foreach (byte[] b in pieces)
                    strict.GetString(b);
                return Encoding.UTF8;
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding(936);
            }
        }

        static int IndexOf(byte[] data, byte[] what, int from)
        {
            for (int i = from; i <= data.Length - what.Length; i++)
            {
                int j = 0;
                while (j < what.Length && data[i + j] == what[j])
                    j++;
                if (j == what.Length)
                    return i;
            }
            return -1;
        }

        static byte[] Slice(byte[] data, int from, int to)
        {
            var r = new byte[to - from];
            Array.Copy(data, from, r, 0, r.Length);
            return r;
        }
    }

    public class FormField
    {
        public string Name;
        public string Value;
    }

    public class FormFile
    {
        public string Name;
        public string FileName;
        public long Size;
    }
}
