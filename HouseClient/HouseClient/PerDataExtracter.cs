/*
 * Turns scraped field texts into values on RemindHouseInfo or HouseData records. Each Try method
 * writes its field only when the parse gives a usable value, and returns whether it did. Times are
 * resolved against the server clock HouseGlobal.SrvDateTime through ParseTime and At. Prices,
 * areas and ages share FirstNumber, while layouts and floors are handed to HouseType and
 * HouseFloor.Create1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Openlab.Utils.Html;

namespace HouseClient
{
    /// <summary>Reads the field texts of list and detail pages (times, prices, areas, layouts, floors, places).</summary>
    public static class PerDataExtracter
    {
        /// <summary>Listings published longer ago than this are not collected.</summary>
        public const int MaxAgeDays = 7;

        /// <summary>
        /// A list page's publish time: relative ("刚刚", "30分钟前", "2小时", "3天前", "今天 08:26", "昨天", "前天") or absolute
        /// ("2014-08-26 08:26", "2013.03.14", "2013年3月14日", "(2013.03.14)", "08-26", "08:26"). False when the text is none of
        /// these or the time lies more than MaxAgeDays back or in the future.
        /// </summary>
        public static bool TryParseTime(string s, ref RemindHouseInfo info)
        {
            // One server-time snapshot serves both the parse and the window check, so the two
            // agree.
            DateTime now = HouseGlobal.SrvDateTime;
            // Tags are removed and non-breaking spaces made plain. Surrounding spaces, full-width
            // spaces, brackets of both widths, tabs and line breaks are trimmed, so "(2013.03.14)"
            // reaches ParseTime as 2013.03.14.
            DateTime? t = ParseTime(CrawlHelper.ClearHTML(s ?? string.Empty).Replace('\u00a0', ' ').Trim(' ', '\u3000', '(', ')', '（', '）', '[', ']', '\r', '\n', '\t'), now);
            // Accepted window is at most 5 minutes ahead and at most MaxAgeDays back: "3天前"
            // passes, while "10天前" fails and leaves PublishTime unchanged.
            if (t == null || t.Value > now.AddMinutes(5) || t.Value < now.AddDays(-MaxAgeDays))
            {
                return false;
            }
            info.PublishTime = t.Value;
            return true;
        }

        private static DateTime? ParseTime(string s, DateTime now)
        {
            if (s.StartsWith("刚刚"))
            {
                return now;
            }
            if (s.StartsWith("半小时"))
            {
                return now.AddMinutes(-30);
            }
            // Relative amount is digits, a unit, an optional 钟 and an optional 前 or 以前; "30分钟前"
            // gives now minus 30 minutes. 分钟 is listed before 分 so the longer unit is taken, and
            // 个月 falls to the default, going back whole months.
            Match m = Regex.Match(s, @"^(\d+)\s*(秒|分钟|分|小时|天|周|个月)(钟)?(前|以前)?$");
            if (m.Success)
            {
                int n = int.Parse(m.Groups[1].Value);
                switch (m.Groups[2].Value)
                {
                    case "秒": return now.AddSeconds(-n);
                    case "分钟": case "分": return now.AddMinutes(-n);
                    case "小时": return now.AddHours(-n);
                    case "天": return now.AddDays(-n);
                    case "周": return now.AddDays(-7 * n);
                    default: return now.AddMonths(-n);
                }
            }
            // With a clock time, the time is set on that day, so "昨天 08:26" is yesterday at 08:26.
            // Without one, 今天 means now, while 昨天 and 前天 mean midnight of that day.
            Match day = Regex.Match(s, @"^(今天|昨天|前天)");
            if (day.Success)
            {
                int back = day.Value == "今天" ? 0 : day.Value == "昨天" ? 1 : 2;
                m = Regex.Match(s, @"(\d{1,2}):(\d{2})");
                if (!m.Success)
                {
                    return back == 0 ? now : now.Date.AddDays(-back);
                }
                return At(now.Date.AddDays(-back), m.Groups[1].Value, m.Groups[2].Value, null);
            }
            // Absolute date with an optional year, separators - . / or 年 and 月, an optional 日 and
            // an optional time. For example, "2013年3月14日" gives year 2013, month 3, day 14.
            m = Regex.Match(s, @"^(?:(\d{4})[-./年])?(\d{1,2})[-./月](\d{1,2})日?(?:\s*(\d{1,2}):(\d{2})(?::(\d{2}))?)?$");
            if (m.Success)
            {
                int month = int.Parse(m.Groups[2].Value), date = int.Parse(m.Groups[3].Value);
                int year = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : now.Year;
                // Out-of-range parts return null instead of letting the DateTime constructor
                // throw; "02-30" fails because February has fewer days.
                if (month < 1 || month > 12 || date < 1 || date > DateTime.DaysInMonth(year, month))
                {
                    return null;
                }
                DateTime d = new DateTime(year, month, date);
                // Without a year the current year is assumed, and a date later than today is moved
                // back a year, so a late-December text read in early January lands in the previous
                // year.
                if (!m.Groups[1].Success && d > now.Date)
                {
                    d = d.AddYears(-1);
                }
                return m.Groups[4].Success ? At(d, m.Groups[4].Value, m.Groups[5].Value, m.Groups[6].Value) : d;
            }
            // A bare clock time is taken as today's; if that is over 5 minutes ahead of now it
            // means yesterday, so "23:10" read at 07:00 becomes yesterday at 23:10.
            m = Regex.Match(s, @"^(\d{1,2}):(\d{2})$");
            if (m.Success)
            {
                DateTime? t = At(now.Date, m.Groups[1].Value, m.Groups[2].Value, null);
                return t > now.AddMinutes(5) ? t.Value.AddDays(-1) : t;
            }
            return null;
        }

        private static DateTime? At(DateTime date, string hour, string minute, string second)
        {
            // Hour and minute come from at most two digits each, so int.Parse cannot overflow. An
            // hour past 23 or a minute or second past 59 gives null, which fails the whole parse.
            int h = int.Parse(hour), mi = int.Parse(minute), sec = string.IsNullOrEmpty(second) ? 0 : int.Parse(second);
            if (h > 23 || mi > 59 || sec > 59)
            {
                return null;
            }
            return date.AddHours(h).AddMinutes(mi).AddSeconds(sec);
        }

        /// <summary>The first number of a price text ("120万(10996元/m2)" → 120, "2,500元/月" → 2500, "1.2亿" → 12000 万).</summary>
        public static bool TryParsePrice(string s, ref RemindHouseInfo info)
        {
            float price = ParsePrice(s);
            if (price <= 0)
            {
                return false;
            }
            info.Price = price;
            return true;
        }

        public static bool TryParsePrice(string s, ref HouseData data)
        {
            float price = ParsePrice(s);
            if (price <= 0)
            {
                return false;
            }
            data.Price = price;
            return true;
        }

        private static float ParsePrice(string s)
        {
            float n = FirstNumber(s);
            // Only the 亿 unit is scaled, by 10000; every other text keeps the number as written.
            return s != null && s.Contains("亿") ? n * 10000 : n;
        }

        public static bool TryParseBuildArea(string s, ref RemindHouseInfo info)
        {
            float area = FirstNumber(s);
            if (area <= 0)
            {
                return false;
            }
            info.BuildArea = area;
            return true;
        }

        public static bool TryParseBuildArea(string s, ref HouseData data)
        {
            float area = FirstNumber(s);
            if (area <= 0)
            {
                return false;
            }
            data.BuildArea = area;
            return true;
        }

        /// <summary>A layout text such as "3室2厅1卫", "四室一厅", "3房2厅".</summary>
        public static bool TryParseHouseType1(string s, ref RemindHouseInfo info)
        {
            // HouseType parses the cleaned text; a RoomCount of 0 or less counts as no layout and
            // leaves the target unchanged.
            HouseType type = new HouseType(CrawlHelper.ClearHTML(s ?? string.Empty));
            if (type.RoomCount <= 0)
            {
                return false;
            }
            info.HouseType = type;
            return true;
        }

        public static bool TryParseHouseType1(string s, ref HouseData data)
        {
            HouseType type = new HouseType(CrawlHelper.ClearHTML(s ?? string.Empty));
            if (type.RoomCount <= 0)
            {
                return false;
            }
            data.HouseType = type;
            return true;
        }

        /// <summary>A floor text such as "3/6", "第3层（共6层）", "高层 (共15层)".</summary>
        public static bool TryParseHouseFloor(string s, ref RemindHouseInfo info)
        {
            // info.Floor is written even when the text gives neither number, while the HouseData
            // overload below writes only on success.
            HouseFloor floor = HouseFloor.Create1(CrawlHelper.ClearHTML(s ?? string.Empty));
            info.Floor = floor.ProFloor;
            return floor.ProFloor != 0 || floor.FloorNum != 0;
        }

        public static bool TryParseHouseFloor(string s, ref HouseData data)
        {
            HouseFloor floor = HouseFloor.Create1(CrawlHelper.ClearHTML(s ?? string.Empty));
            if (floor.ProFloor == 0 && floor.FloorNum == 0)
            {
                return false;
            }
            data.HouseFloor = floor;
            return true;
        }

        /// <summary>Fills a missing district and business area from an address written "district-area-…".</summary>
        public static void ParseAddress(ref RemindHouseInfo info)
        {
            // Empty pieces are dropped, so "A--B" still gives district A and area B. Fewer than
            // two pieces leaves info untouched, and fields already filled are never overwritten.
            string[] parts = (info.Address ?? string.Empty).Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                return;
            }
            if (string.IsNullOrEmpty(info.Wymc))
            {
                info.Wymc = parts[0].Trim();
            }
            if (string.IsNullOrEmpty(info.Common))
            {
                info.Common = parts[1].Trim();
            }
        }

        /// <summary>A place given by levels (district, area, sub-area, finest): district and area fill Wymc and Common.</summary>
        public static void ParseAddress(string lvl1, string lvl2, string lvl3, string finest, ref RemindHouseInfo info)
        {
            var parts = new List<string>();
            // Blank levels are left out of Address: ("A", "", "C", "D") gives "A-C-D", with Common
            // "C" because lvl2 is empty.
            foreach (string p in new[] { lvl1, lvl2, lvl3, finest })
                if (!string.IsNullOrEmpty(p) && p.Trim().Length > 0)
                {
                    parts.Add(p.Trim());
                }
            if (parts.Count == 0)
            {
                return;
            }
            if (!string.IsNullOrEmpty(lvl1))
            {
                info.Wymc = lvl1.Trim();
            }
            string area = !string.IsNullOrEmpty(lvl2) ? lvl2 : lvl3;
            if (!string.IsNullOrEmpty(area))
            {
                info.Common = area.Trim();
            }
            info.Address = string.Join("-", parts.ToArray());
        }

        /// <summary>The build year in a text ("2005", "2005年建"); 0 when none.</summary>
        public static int ParseHouseYear(string s)
        {
            // The lookarounds require a standalone 19xx or 20xx, so the digits inside a longer
            // number such as 12005 are not taken.
            Match m = Regex.Match(s ?? string.Empty, @"(?<!\d)(19|20)\d\d(?!\d)");
            return m.Success ? int.Parse(m.Value) : 0;
        }

        /// <summary>The age in years of a text giving an age ("5") or a build year ("2005").</summary>
        public static int GetHouseAge(string s)
        {
            int n = (int)FirstNumber(s);
            // Numbers from 1900 up are read as a build year and turned into an age against the
            // server year, never below 0. Smaller numbers are already ages, so "5" gives 5, and no
            // number gives 0.
            return n >= 1900 ? Math.Max(0, HouseGlobal.SrvDateTime.Year - n) : n;
        }

        /// <summary>The picture of an img element, or of the first img inside the element; null when there is none.</summary>
        public static HouseImage ParseHouseImageByImageHtmlElement(HtmlElement e)
        {
            HtmlElement img = e;
            // An element with its own src is taken as the picture; otherwise the first img inside
            // it is used, and its alt becomes the title.
            if (string.IsNullOrEmpty(e.GetAttributeString("src", string.Empty)))
            {
                List<HtmlElement> imgs = e.GetElementsByTagName("img");
                if (imgs.Count == 0)
                {
                    return null;
                }
                img = imgs[0];
            }
            return new HouseImage { Image = img.GetAttributeString("src", string.Empty), Title = img.GetAttributeString("alt", string.Empty) };
        }

        private static float FirstNumber(string s)
        {
            // Commas are removed first, so "2,500" reads as 2500. The invariant culture keeps the
            // dot as the decimal point. No number gives 0, which the Try methods treat as failure.
            Match m = Regex.Match((s ?? string.Empty).Replace(",", string.Empty), @"\d+(\.\d+)?");
            float f;
            return m.Success && float.TryParse(m.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0;
        }
    }
}
