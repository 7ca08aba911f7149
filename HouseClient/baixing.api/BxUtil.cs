/*
 * Helpers for the API client: random UUID-shaped strings, the lowercase hex MD5 used to sign
 * requests, JSON serialization of parameter dictionaries, and file-type lookup by a file's first
 * two bytes.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace baixing.api
{
    public class BxUtil
    {

        /// <summary>
        /// 取得uuid.
        /// </summary>
        public static string GetUUID()
        {
            // Builds five groups of 8, 4, 4, 4 and 12 hex digits joined by hyphens, 36 characters
            // in all. Each digit is a random byte modulo 16, and because 256 is a multiple of 16,
            // every digit is equally likely.
            var builder = new StringBuilder();
            RNGCryptoServiceProvider rand = new RNGCryptoServiceProvider();
            byte[] one = new byte[1];
            int[] nLen = { 8, 4, 4, 4, 12 };
            for (int i = 0; i < 5; i++)
            {
                var builder_tmp = new StringBuilder();
                for (int j = 1; j <= nLen[i]; j++)
                {
                    rand.GetBytes(one);
                    builder_tmp.Append(Convert.ToString(one[0] % 16, 16));
                }
                if (i > 0)
                {

                    builder.Append("-");
                }
                builder.Append(builder_tmp);
            }
            return builder.ToString();
        }

        /// <summary>
        /// md5
        /// </summary>
        public static string GetMD5(string myString)
        {
            MD5 _alg = new MD5CryptoServiceProvider();

            //MD5算法加密 
            byte[] data = Encoding.UTF8.GetBytes(myString);
            byte[] result = _alg.ComputeHash(data);
            string rt = null;
            for (int i = 0; i < result.Length; i++)
            {
                // Pads each byte to two digits so the result is always 32 lowercase hex
                // characters, e.g. byte 10 gives 0a.
                if (result[i] < 16) rt += "0";
                rt += (result[i].ToString("x"));
            }
            return rt;
        }


        public static string Dictionary2Json(Dictionary<string, object> data)
        {
            var json = JavaScriptConvert.SerializeObject(data);
            return json;
        }

        /// <summary>
        /// Serializes exactly as Dictionary2Json does.
        /// </summary>
        public static string Dictionary2JsonFormat(Dictionary<string, object> data)
        {
            var json = JavaScriptConvert.SerializeObject(data);
            return json;
        }

        public static string CheckTrueFileName(String path)
        {
            Dictionary<String, String> FILE_TYPE_MAP = new Dictionary<String, String>();
            FILE_TYPE_MAP.Add("255216", "JPG");
            FILE_TYPE_MAP.Add("7173", "GIF");
            FILE_TYPE_MAP.Add("6677", "BMP");
            FILE_TYPE_MAP.Add("13780", "PNG");
            FILE_TYPE_MAP.Add("8297", "RAR");
            FILE_TYPE_MAP.Add("8075", "ZIP");
            FILE_TYPE_MAP.Add("6063", "XML");
            FILE_TYPE_MAP.Add("6033", "HTML");
            FILE_TYPE_MAP.Add("239187", "ASPX");
            FILE_TYPE_MAP.Add("117115", "CS");
            FILE_TYPE_MAP.Add("119105", "JS");
            FILE_TYPE_MAP.Add("210187", "TXT");
            FILE_TYPE_MAP.Add("64101", "BAT");
            FILE_TYPE_MAP.Add("10056", "BTSEED");
            FILE_TYPE_MAP.Add("5666", "PSD");
            FILE_TYPE_MAP.Add("3780", "PDF");
            FILE_TYPE_MAP.Add("7384", "CHM");
            FILE_TYPE_MAP.Add("70105", "LOG");
            FILE_TYPE_MAP.Add("8269", "REG");
            FILE_TYPE_MAP.Add("6395", "HLP");
            // Opening throws for a missing or unreadable file; only read errors inside the try are
            // caught.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            BinaryReader r = new BinaryReader(fs);
            string fileclass = " ";
            try
            {
                byte buffer;
                buffer = r.ReadByte();
                // The key is the decimal of the first byte followed by the decimal of the second,
                // e.g. bytes 12 and 34 give 1234.
                fileclass = buffer.ToString();
                buffer = r.ReadByte();
                fileclass += buffer.ToString();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            r.Close();
            fs.Close();
            string type;
            // Returns null for a key not in the map; a file shorter than two bytes leaves a
            // partial key of one byte or a space, which matches none of the entries.
            return FILE_TYPE_MAP.TryGetValue(fileclass, out type) ? type : null;


        }
    }
}
