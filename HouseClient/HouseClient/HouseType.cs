using System.Text.RegularExpressions;

namespace HouseClient
{
    /// <summary>Layout of a home: rooms (室/房), halls (厅), toilets (卫), kitchens (厨), balconies (阳台).</summary>
    public class HouseType
    {
        private const string Number = @"(\d+|[零一二两三四五六七八九十]+)\s*";

        public int RoomCount;
        public int OfficeCount;
        public int ToiletCount;
        public int BalconyCount;
        public int CookroomCount;

        public HouseType()
        {
        }

        /// <summary>Reads a layout text such as "3室2厅1卫", "四室一厅 - 125㎡" or "3房2厅".</summary>
        public HouseType(string s)
        {
            ParseSouFun(s);
        }

        /// <summary>Sets every count from a layout text; a part the text does not name becomes 0.</summary>
        public void ParseSouFun(string s)
        {
            s = s ?? string.Empty;
            RoomCount = Count(s, "[室房]");
            OfficeCount = Count(s, "厅");
            ToiletCount = Count(s, "卫");
            CookroomCount = Count(s, "厨");
            BalconyCount = Count(s, "阳");
        }

        public override string ToString()
        {
            return RoomCount + "室" + OfficeCount + "厅" + (ToiletCount > 0 ? ToiletCount + "卫" : string.Empty);
        }

        private static int Count(string s, string unit)
        {
            Match m = Regex.Match(s, Number + unit);
            return m.Success ? ParseNumber(m.Groups[1].Value) : 0;
        }

        /// <summary>"3", "三", "两", "十二" as a number.</summary>
        internal static int ParseNumber(string s)
        {
            int n;
            if (int.TryParse(s, out n))
            {
                return n;
            }
            const string digits = "零一二三四五六七八九";
            s = s.Replace('两', '二');
            int ten = s.IndexOf('十');
            if (ten < 0)
            {
                return digits.IndexOf(s[s.Length - 1]);
            }
            int tens = ten == 0 ? 1 : digits.IndexOf(s[ten - 1]);
            int units = ten == s.Length - 1 ? 0 : digits.IndexOf(s[s.Length - 1]);
            return tens * 10 + units;
        }
    }
}
