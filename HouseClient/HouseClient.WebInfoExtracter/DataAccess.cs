/*
 * Stores crawled personal listings in table PersonalHouse. Every public method first makes sure
 * the table exists, then runs SQL through DbHelper with positional parameters @p0, @p1… that
 * follow the order of the value array. A listing enters through AddNew from a list page as a
 * "simple" row, and UpdateDetail completes it from its detail page. GetHouseInfoList returns one
 * page at a time, built by Read. Rows are flagged as read or deleted rather than removed, and only
 * ReCreateDB clears them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using HouseClient.WebInfoExtracter.UI.HouseList;

namespace HouseClient.WebInfoExtracter
{
    /// <summary>
    /// The collected personal listings, table PersonalHouse of the program's database. A deleted listing stays as a
    /// marked row so that the crawlers do not collect it again.
    /// </summary>
    public static class DataAccess
    {
        /// <summary>
        /// AddNew looks up PageURL, which is UNIQUE, to tell new listings from known ones. Deleted
        /// is set to 1 only by DeletePageInfoByHouseId.
        /// </summary>
        private const string CreateSql = "CREATE TABLE IF NOT EXISTS PersonalHouse (HouseId INTEGER PRIMARY KEY AUTOINCREMENT, " +
            "PageURL TEXT UNIQUE, WebsiteKey TEXT, City TEXT, SubType INTEGER, SpiderType INTEGER, PublishTime DATETIME, " +
            "IsSimple INTEGER, IsRead INTEGER, NewType INTEGER, Deleted INTEGER DEFAULT 0, Title TEXT, Price REAL, BuildArea REAL, " +
            "RoomCount INTEGER, OfficeCount INTEGER, ToiletCount INTEGER, Floor INTEGER, Wymc TEXT, Common TEXT, AreaName TEXT, " +
            "Address TEXT, Contacter TEXT, ContacterTelNO TEXT, ContacterTelNOImgUrl TEXT)";

        /// <summary>
        /// Must list the same fields in the same order as DetailValues, because the insert and the
        /// detail update pair them by position.
        /// </summary>
        private static readonly string[] DetailColumns = { "Title", "Price", "BuildArea", "RoomCount", "OfficeCount", "ToiletCount",
            "Floor", "Wymc", "Common", "AreaName", "Address", "Contacter", "ContacterTelNO", "ContacterTelNOImgUrl" };

        private static object[] DetailValues(RemindHouseInfo d)
        {
            // A listing without a HouseType stores the room, office and toilet counts of a fresh
            // HouseType.
            HouseType t = d.HouseType ?? new HouseType();
            return new object[] { d.Title, d.Price, d.BuildArea, t.RoomCount, t.OfficeCount, t.ToiletCount, d.Floor, d.Wymc, d.Common,
                d.AreaName, d.Address, d.Contacter, d.ContacterTelNO, d.ContacterTelNOImgUrl };
        }

        private static string Params(int from, int count)
        {
            // Builds a run of placeholders: Params(0, 3) gives "@p0, @p1, @p2".
            return string.Join(", ", Enumerable.Range(from, count).Select(delegate(int i) { return "@p" + i; }).ToArray());
        }

        /// <summary>
        /// Stores a listing read from a list page and gives it its HouseId. False when it is known already, unless its
        /// time moved forward by more than its age plus an hour (refreshed by its poster; relative times drift less).
        /// </summary>
        public static bool AddNew(RemindHouseInfo d)
        {
            DbHelper.EnsureTable(CreateSql);
            DataTable t = DbHelper.ExecuteQueryDataSet("SELECT HouseId, PublishTime, Deleted FROM PersonalHouse WHERE PageURL = @p0", d.PageURL).Tables[0];
            if (t.Rows.Count == 0)
            {
                SpiderKey key = d.ListpagerKey;
                // The 14 detail values come first, then the nine key and state values, 23 in all,
                // in the order of the column list. The row starts as simple, unread and new.
                var values = new List<object>(DetailValues(d))
                    { d.PageURL, key.WebsiteKey, key.City, (int)key.SubType, (int)key.SpiderType, d.PublishTime, 1, 0, (int)NewTypeEnum.New };
                d.HouseId = DbHelper.Insert("INSERT INTO PersonalHouse (" + string.Join(", ", DetailColumns) +
                    ", PageURL, WebsiteKey, City, SubType, SpiderType, PublishTime, IsSimple, IsRead, NewType) VALUES (" +
                    Params(0, values.Count) + ")", values.ToArray());
                d.NewType = NewTypeEnum.New;
                return true;
            }
            DataRow row = t.Rows[0];
            DateTime old = Convert.ToDateTime(row["PublishTime"]);
            // A deleted row is never revived. Otherwise the listing counts as refreshed only when
            // its time jumped by more than its age plus an hour. Stored at 10:00, now 14:00, new
            // time 13:30: the jump of 3.5h exceeds 0.5h+1h, so it is refreshed. With a new time of
            // 11:00, the jump of 1h does not exceed 3h+1h, so false is returned.
            if (Convert.ToInt32(row["Deleted"]) != 0 || d.PublishTime - old <= HouseGlobal.SrvDateTime - d.PublishTime + TimeSpan.FromHours(1))
            {
                return false;
            }
            d.HouseId = Convert.ToInt32(row["HouseId"]);
            d.NewType = NewTypeEnum.Refresh;
            // Resetting IsRead to 0 makes the refreshed listing count as unread again in
            // GetUnreadCounts and in IsRead filters.
            DbHelper.ExecuteNonQuery("UPDATE PersonalHouse SET PublishTime = @p0, NewType = @p1, IsRead = 0, IsSimple = 1 WHERE HouseId = @p2",
                d.PublishTime, (int)NewTypeEnum.Refresh, d.HouseId);
            return true;
        }

        /// <summary>Stores what the detail page gave.</summary>
        public static void UpdateDetail(RemindHouseInfo d)
        {
            DbHelper.EnsureTable(CreateSql);
            var values = new List<object>(DetailValues(d)) { d.HouseId };
            // Builds "Title = @p0, …, ContacterTelNOImgUrl = @p13, IsSimple = 0 WHERE HouseId =
            // @p14". HouseId is appended last, so its index equals DetailColumns.Length.
            DbHelper.ExecuteNonQuery("UPDATE PersonalHouse SET " +
                string.Join(", ", DetailColumns.Select(delegate(string c, int i) { return c + " = @p" + i; }).ToArray()) +
                ", IsSimple = 0 WHERE HouseId = @p" + DetailColumns.Length, values.ToArray());
        }

        /// <summary>One page of the listings of the chosen kind that pass the filters and contain the keyword, newest first.</summary>
        public static List<RemindHouseInfo> GetHouseInfoList(SearchArgs args)
        {
            DbHelper.EnsureTable(CreateSql);
            // Deleted rows are always excluded, and @p0 is always the kind.
            var where = new StringBuilder("Deleted = 0 AND SpiderType = @p0");
            var values = new List<object> { (int)args.SpiderTypeArgs.SpiderType };
            // Appends a condition only when it is on. Every "@p" in it is renamed to the next free
            // index, so a placeholder used several times shares one value. For example, the
            // keyword condition added first uses @p1 seven times with a single "%word%".
            Action<bool, string, object> add = delegate(bool on, string condition, object value)
            {
                if (!on)
                {
                    return;
                }
                where.Append(" AND ").Append(condition.Replace("@p", "@p" + values.Count));
                values.Add(value);
            };
            HouseArgs h = args.HouseArgs;
            add(!string.IsNullOrEmpty(h.Keyword), "(Title LIKE @p OR Address LIKE @p OR AreaName LIKE @p OR Wymc LIKE @p OR Common LIKE @p " +
                "OR Contacter LIKE @p OR ContacterTelNO LIKE @p)", "%" + h.Keyword + "%");
            // For price, area and rooms, zero or less means no bound. For floors, any non-zero
            // value, negative included, sets a bound.
            add(h.MinPrice > 0, "Price >= @p", h.MinPrice);
            add(h.MaxPrice > 0, "Price <= @p", h.MaxPrice);
            add(h.MinArea > 0, "BuildArea >= @p", h.MinArea);
            add(h.MaxArea > 0, "BuildArea <= @p", h.MaxArea);
            add(h.RoomCount > 0, "RoomCount = @p", h.RoomCount);
            add(h.MinFloor != 0, "Floor >= @p", h.MinFloor);
            add(h.MaxFloor != 0, "Floor <= @p", h.MaxFloor);
            // The value argument is evaluated even when the condition is off. This ternary and the
            // next one avoid reading .Value from a null.
            add(h.IsRead.HasValue, "IsRead = @p", h.IsRead == true ? 1 : 0);
            add(h.SubType.HasValue, "SubType = @p", h.SubType.HasValue ? (int)h.SubType.Value : 0);
            add(!string.IsNullOrEmpty(h.Wymc), "Wymc = @p", h.Wymc);
            add(!string.IsNullOrEmpty(h.Common), "Common = @p", h.Common);
            add(!string.IsNullOrEmpty(h.WebsiteKey), "WebsiteKey = @p", h.WebsiteKey);

            PagerArgs pager = args.PagerArgs;
            // The total count uses the same filters and values, before the paging values are
            // added.
            pager.RecordCount = Convert.ToInt32(DbHelper.ExecuteScalar("SELECT COUNT(*) FROM PersonalHouse WHERE " + where, values.ToArray()));
            int n = values.Count;
            values.Add(pager.PageSize);
            // PageIndex counts from 1, and anything below 1 is treated as 1. With size 20 and page
            // 3, the offset is 40.
            values.Add((Math.Max(1, pager.PageIndex) - 1) * pager.PageSize);
            var list = new List<RemindHouseInfo>();
            // Ties on PublishTime are broken by HouseId, so rows keep a fixed order across pages.
            foreach (DataRow r in DbHelper.ExecuteQueryDataSet("SELECT * FROM PersonalHouse WHERE " + where +
                " ORDER BY PublishTime DESC, HouseId DESC LIMIT @p" + n + " OFFSET @p" + (n + 1), values.ToArray()).Tables[0].Rows)
            {
                list.Add(Read(r));
            }
            return list;
        }

        private static RemindHouseInfo Read(DataRow r)
        {
            var key = new SpiderKey
            {
                WebsiteKey = r["WebsiteKey"] as string,
                City = r["City"] as string,
                SubType = (HouseDataSubType)Convert.ToInt32(r["SubType"]),
                SpiderType = (SpiderType)Convert.ToInt32(r["SpiderType"])
            };
            // Text columns read through "as string", so a database null becomes null. Numeric
            // columns go through Convert.
            var d = new RemindHouseInfo(key)
            {
                HouseId = Convert.ToInt32(r["HouseId"]),
                PageURL = r["PageURL"] as string,
                PublishTime = Convert.ToDateTime(r["PublishTime"]),
                IsSimple = Convert.ToInt32(r["IsSimple"]) != 0,
                NewType = (NewTypeEnum)Convert.ToInt32(r["NewType"]),
                SpiderWebsite = SpiderWebsite.Find(key.WebsiteKey),
                Title = r["Title"] as string,
                Price = Convert.ToSingle(r["Price"]),
                BuildArea = Convert.ToSingle(r["BuildArea"]),
                HouseType = new HouseType
                {
                    RoomCount = Convert.ToInt32(r["RoomCount"]),
                    OfficeCount = Convert.ToInt32(r["OfficeCount"]),
                    ToiletCount = Convert.ToInt32(r["ToiletCount"])
                },
                Floor = Convert.ToInt32(r["Floor"]),
                Wymc = r["Wymc"] as string,
                Common = r["Common"] as string,
                AreaName = r["AreaName"] as string,
                Address = r["Address"] as string,
                Contacter = r["Contacter"] as string,
                ContacterTelNO = r["ContacterTelNO"] as string,
                ContacterTelNOImgUrl = r["ContacterTelNOImgUrl"] as string
            };
            d.IsRead = Convert.ToInt32(r["IsRead"]) != 0;
            return d;
        }

        /// <summary>The values of a column (Wymc or Common) among the kind's listings, within a district when one is given.</summary>
        public static List<string> GetValues(string column, SpiderType t, string wymc)
        {
            DbHelper.EnsureTable(CreateSql);
            var values = new List<string>();
            // The column name is pasted into the SQL, not passed as a parameter, so it must be a
            // real column of this table. Empty values are skipped, and a null wymc means all
            // districts.
            foreach (DataRow r in DbHelper.ExecuteQueryDataSet("SELECT DISTINCT " + column + " FROM PersonalHouse WHERE Deleted = 0 AND SpiderType = @p0 AND " +
                column + " <> ''" + (wymc == null ? "" : " AND Wymc = @p1") + " ORDER BY " + column,
                wymc == null ? new object[] { (int)t } : new object[] { (int)t, wymc }).Tables[0].Rows)
            {
                values.Add((string)r[0]);
            }
            return values;
        }

        internal static Dictionary<int, int> GetUnreadCounts()
        {
            DbHelper.EnsureTable(CreateSql);
            var counts = new Dictionary<int, int>();
            foreach (DataRow r in DbHelper.ExecuteQueryDataSet(
                "SELECT SpiderType, COUNT(*) FROM PersonalHouse WHERE Deleted = 0 AND IsRead = 0 GROUP BY SpiderType").Tables[0].Rows)
            {
                // Keys are SpiderType values; a kind with no unread listings has no entry.
                counts[Convert.ToInt32(r[0])] = Convert.ToInt32(r[1]);
            }
            return counts;
        }

        public static void DeletePageInfoByHouseId(RemindHouseInfo d)
        {
            DbHelper.EnsureTable(CreateSql);
            // The row stays in the table, so AddNew finds its PageURL and returns false for it
            // from then on.
            DbHelper.ExecuteNonQuery("UPDATE PersonalHouse SET Deleted = 1 WHERE HouseId = @p0", d.HouseId);
        }

        public static void MarkPageAsReadByHouseId(RemindHouseInfo d)
        {
            DbHelper.EnsureTable(CreateSql);
            DbHelper.ExecuteNonQuery("UPDATE PersonalHouse SET IsRead = 1 WHERE HouseId = @p0", d.HouseId);
        }

        public static void UpdateContacterTelNOByHouseId(int houseId, string tel)
        {
            DbHelper.EnsureTable(CreateSql);
            DbHelper.ExecuteNonQuery("UPDATE PersonalHouse SET ContacterTelNO = @p0 WHERE HouseId = @p1", tel, houseId);
        }

        /// <summary>Empties the listing store ("修复"): the table is dropped and made anew.</summary>
        public static void ReCreateDB()
        {
            // Dropping the table also removes the deleted markers, so listings deleted earlier can
            // be collected again.
            DbHelper.ExecuteNonQuery("DROP TABLE IF EXISTS PersonalHouse");
            DbHelper.ExecuteNonQuery(CreateSql);
        }
    }
}
