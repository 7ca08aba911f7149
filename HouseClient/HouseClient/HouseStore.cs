/*
 * Stores houses in one table keyed by an integer id, keeping the whole HouseData as JSON in Data
 * and copying a few fields into their own columns. Save, Load, List and Delete each call
 * EnsureTable first, so the table is created on first use. On save, KeepImages gathers every
 * referenced picture into the house's own image folder and rewrites LocalImage, which is why the
 * JSON is written after it. Delete removes that folder together with the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Newtonsoft.Json;

namespace HouseClient
{
    /// <summary>
    /// The user's houses, in the House table of the program's database: the whole HouseData as JSON plus the columns
    /// the lists show. A house's pictures are copied into Images/&lt;id&gt;/ of the data folder.
    /// </summary>
    public static class HouseStore
    {
        private const string CreateSql = "CREATE TABLE IF NOT EXISTS [House] ([Id] INTEGER PRIMARY KEY, [DataType] INTEGER, [Title] TEXT, [Price] REAL, [BuildArea] REAL, [AreaName] TEXT, [Data] TEXT)";
        /// <summary>
        /// Replace makes Json.NET put in new lists instead of adding to lists a HouseData
        /// constructor may already fill, so loading does not double items.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

        public static void EnsureTable()
        {
            DbHelper.EnsureTable(CreateSql);
        }

        public static string GetImageFolder(int id)
        {
            return Path.Combine(AppDataHelper.GetDataFile("Images"), id.ToString());
        }

        /// <summary>Saves a new house (id 0) or the house with that id; gives its id.</summary>
        public static int Save(HouseData data, int id = 0)
        {
            EnsureTable();
            if (id == 0)
            {
                // A new house first gets a row just to obtain its id, since the image folder is
                // named after the id; the update below then fills every column.
                id = DbHelper.Insert("INSERT INTO [House] ([Data]) VALUES (@p0)", JsonConvert.SerializeObject(data, Settings));
            }
            // This runs before serialising, so the stored JSON holds the copied paths; it changes
            // the images' LocalImage in place, so the caller's object sees the new paths too.
            KeepImages(id, data.Images, data.HouseTypeImages, data.AreaImages);
            // For an id with no row the update matches nothing, yet the images are still copied
            // and the id is returned.
            DbHelper.ExecuteNonQuery("UPDATE [House] SET [DataType]=@p0,[Title]=@p1,[Price]=@p2,[BuildArea]=@p3,[AreaName]=@p4,[Data]=@p5 WHERE [Id]=@p6",
                (int)data.DataType, data.Title, data.Price, data.BuildArea, data.AreaName, JsonConvert.SerializeObject(data, Settings), id);
            return id;
        }

        /// <summary>The saved house, or null.</summary>
        public static HouseData Load(int id)
        {
            EnsureTable();
            object json = DbHelper.ExecuteScalar("SELECT [Data] FROM [House] WHERE [Id]=@p0", id);
            // Anything that is not a string, such as an empty result, gives null.
            return json is string ? Deserialize((string)json) : null;
        }

        public static List<HouseItem> List()
        {
            EnsureTable();
            List<HouseItem> list = new List<HouseItem>();
            foreach (DataRow row in DbHelper.ExecuteQueryDataSet("SELECT [Id],[Data] FROM [House] ORDER BY [Id]").Tables[0].Rows)
            {
                HouseItem item = new HouseItem();
                item.Id = Convert.ToInt32(row[0]);
                item.Data = Deserialize((string)row[1]);
                list.Add(item);
            }
            return list;
        }

        public static void Delete(int id)
        {
            EnsureTable();
            DbHelper.ExecuteNonQuery("DELETE FROM [House] WHERE [Id]=@p0", id);
            string folder = GetImageFolder(id);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        public static HouseData Deserialize(string json)
        {
            return JsonConvert.DeserializeObject<HouseData>(json, Settings);
        }

        /// <summary>Copies pictures from elsewhere into the house's folder and drops the files no picture uses any more.</summary>
        private static void KeepImages(int id, params List<HouseImage>[] lists)
        {
            // Full paths are used so the comparison below and the kept set use one form.
            string folder = Path.GetFullPath(GetImageFolder(id));
            HashSet<string> kept = new HashSet<string>();
            foreach (List<HouseImage> list in lists)
            {
                if (list == null)
                {
                    continue;
                }
                foreach (HouseImage img in list)
                {
                    // Missing files are skipped: they keep their old LocalImage and are not added
                    // to kept.
                    if (string.IsNullOrEmpty(img.LocalImage) || !File.Exists(img.LocalImage))
                    {
                        continue;
                    }
                    string path = Path.GetFullPath(img.LocalImage);
                    // Files already in the folder stay where they are; others are copied, never
                    // moved.
                    if (Path.GetDirectoryName(path) != folder)
                    {
                        string name = Path.GetFileNameWithoutExtension(path), ext = Path.GetExtension(path);
                        string target = Path.Combine(folder, name + ext);
                        // Example: if a.jpg is taken, the copy becomes a_1.jpg; if that is taken
                        // too, a_2.jpg.
                        for (int n = 1; File.Exists(target); n++)
                        {
                            target = Path.Combine(folder, name + "_" + n + ext);
                        }
                        Directory.CreateDirectory(folder);
                        File.Copy(path, target);
                        path = target;
                    }
                    img.LocalImage = path;
                    kept.Add(path);
                }
            }
            if (!Directory.Exists(folder))
            {
                return;
            }
            // Any file no picture refers to is deleted, so saving a house with no pictures empties
            // its folder.
            foreach (string file in Directory.GetFiles(folder))
            {
                if (!kept.Contains(Path.GetFullPath(file)))
                {
                    File.Delete(file);
                }
            }
        }
    }
}
