/*
 * Reads estate names and the latest saved details of an estate from the House table. Each method
 * calls HouseStore.EnsureTable first so the table exists before the query runs.
 */
using System.Collections.Generic;
using System.Data;

namespace HouseClient
{
    /// <summary>The estates known from the saved houses.</summary>
    public class HouseDbHelper
    {
        public static List<string> GetAreaNameList()
        {
            HouseStore.EnsureTable();
            List<string> names = new List<string>();
            // The `<> ''` test also drops NULL names, so every row casts to string; the names come
            // back distinct and sorted.
            foreach (DataRow row in DbHelper.ExecuteQueryDataSet("SELECT DISTINCT [AreaName] FROM [House] WHERE [AreaName] <> '' ORDER BY [AreaName]").Tables[0].Rows)
            {
                names.Add((string)row[0]);
            }
            return names;
        }

        /// <summary>District, business area and address of the estate, from the last house saved in it ("" when unknown).</summary>
        public static Dictionary<string, string> GetHouseWymcInfo(string areaName)
        {
            HouseStore.EnsureTable();
            Dictionary<string, string> info = new Dictionary<string, string>();
            // The row with the highest Id counts as the latest house saved in the estate.
            object json = DbHelper.ExecuteScalar("SELECT [Data] FROM [House] WHERE [AreaName]=@p0 ORDER BY [Id] DESC LIMIT 1", areaName);
            // With no row, or a non-string Data value, data stays null and all three entries are
            // "".
            HouseData data = json is string ? HouseStore.Deserialize((string)json) : null;
            info["Wymc"] = data != null ? data.Wymc ?? "" : "";
            info["CommName"] = data != null ? data.CommName ?? "" : "";
            info["Address"] = data != null ? data.Address ?? "" : "";
            return info;
        }
    }
}
