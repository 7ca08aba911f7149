/*
 * Parses JSON text into plain collection types using Json.NET. JsonDecode reads one value and
 * rejects any trailing content other than comments. It then hands the token tree to Convert, which
 * rebuilds it recursively as Hashtable, ArrayList and raw scalar values.
 */
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HouseClient
{
    public static class JSON
    {
        /// <summary>Arrays as ArrayList, objects as Hashtable, scalars as string/long/double/bool/null; null for bad text.</summary>
        public static object JsonDecode(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                // DateParseHandling.None keeps date-like strings as strings instead of turning
                // them into DateTime values.
                using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                {
                    JToken token = JToken.ReadFrom(reader);
                    // Anything after the first value except comments makes the whole text invalid,
                    // so "1 2" yields null rather than 1.
                    while (reader.Read())
                    {
                        if (reader.TokenType != JsonToken.Comment)
                        {
                            return null;
                        }
                    }
                    return Convert(token);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object Convert(JToken token)
        {
            if (token is JObject)
            {
                var table = new Hashtable();
                foreach (JProperty p in ((JObject)token).Properties())
                {
                    table[p.Name] = Convert(p.Value);
                }
                return table;
            }
            if (token is JArray)
            {
                var list = new ArrayList();
                foreach (JToken t in (JArray)token)
                {
                    list.Add(Convert(t));
                }
                return list;
            }
            // JValue.Value gives the raw scalar; any other token kind falls back to its JSON text.
            return token is JValue ? ((JValue)token).Value : token.ToString();
        }
    }
}
