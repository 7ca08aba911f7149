/*
 * Keeps a set of phone numbers in table PhoneBlackList. Every number is normalized before it is
 * stored or looked up, so both sides agree on its spelling. Each method first creates the table if
 * needed. Exists checks a listing's contact number, Add and Remove change the set, and GetAll
 * returns it sorted by number.
 */
using System.Collections.Generic;
using System.Data;

namespace HouseClient.WebInfoExtracter
{
    /// <summary>Phone numbers whose listings are not wanted (agents); kept in the database.</summary>
    public static class BlackList
    {
        private const string CreateSql = "CREATE TABLE IF NOT EXISTS PhoneBlackList (Tel TEXT PRIMARY KEY)";

        public static bool Exists(RemindHouseInfo d)
        {
            string tel = Normalize(d.ContacterTelNO);
            // A number that is empty after normalizing never matches, so a listing without a phone
            // is never reported as blacklisted.
            if (tel.Length == 0)
            {
                return false;
            }
            DbHelper.EnsureTable(CreateSql);
            return System.Convert.ToInt32(DbHelper.ExecuteScalar("SELECT COUNT(*) FROM PhoneBlackList WHERE Tel = @p0", tel)) > 0;
        }

        public static void Add(string tel)
        {
            tel = Normalize(tel);
            if (tel.Length == 0)
            {
                return;
            }
            DbHelper.EnsureTable(CreateSql);
            // Tel is the primary key, and INSERT OR IGNORE makes adding a number twice a no-op.
            DbHelper.ExecuteNonQuery("INSERT OR IGNORE INTO PhoneBlackList (Tel) VALUES (@p0)", tel);
        }

        public static void Remove(string tel)
        {
            DbHelper.EnsureTable(CreateSql);
            DbHelper.ExecuteNonQuery("DELETE FROM PhoneBlackList WHERE Tel = @p0", Normalize(tel));
        }

        public static List<string> GetAll()
        {
            DbHelper.EnsureTable(CreateSql);
            var tels = new List<string>();
            foreach (DataRow row in DbHelper.ExecuteQueryDataSet("SELECT Tel FROM PhoneBlackList ORDER BY Tel").Tables[0].Rows)
                tels.Add((string)row[0]);
            return tels;
        }

        /// <summary>The number without spaces and dashes, so "139 1234-5678" and "13912345678" are one entry.</summary>
        private static string Normalize(string tel)
        {
            return CrawlHelper.ClearStrings(tel, " ", "-", "\u3000").Trim();
        }
    }
}
