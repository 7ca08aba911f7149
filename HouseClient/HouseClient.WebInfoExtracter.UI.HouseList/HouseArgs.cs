/*
 * Holds the filter values of the listings screen and renders them as rows of clickable choices in
 * HTML, then applies a clicked choice or a typed range back onto those values. Each row pairs
 * display texts with delegates that set the matching fields. ToHtml rebuilds the rows and keeps
 * them in _rows, so SetIndex and SetCustomValue run the same delegates the page showed; they find
 * a row by the 'HouseOf'+name+'Args' string that the HTML uses as its name attribute. The chosen
 * index per row is kept separately for highlighting.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace HouseClient.WebInfoExtracter.UI.HouseList
{
    /// <summary>The filters of the personal listings screen; 0, null or empty = no filter.</summary>
    public class HouseArgs
    {
        public string Keyword { get; set; }
        /// <summary>Price range: 万 for sales, 元/月 for rents.</summary>
        public float MinPrice, MaxPrice;
        public float MinArea, MaxArea;
        public int RoomCount;
        public int MinFloor, MaxFloor;
        public bool? IsRead;
        public HouseDataSubType? SubType;
        public string Wymc;
        public string Common;
        public string WebsiteKey;
        /// <summary>The kind shown: sale kinds filter by SellPrice, rent kinds by RentPrice.</summary>
        public SpiderType SpiderType;
        /// <summary>The pager of the same search: a changed filter shows its first page.</summary>
        internal PagerArgs Pager;

        /// <summary>
        /// Labels for sub types, looked up by the enum's integer value when the 类型 row is built.
        /// </summary>
        public static readonly string[] SubTypeNames = { "住宅", "别墅", "商铺", "写字楼", "厂房", "仓库", "土地", "车位" };

        /// <summary>Chosen entry per row (0 = 不限, -1 = a custom range).</summary>
        private readonly Dictionary<string, int> _index = new Dictionary<string, int>();
        /// <summary>The rows as last shown, so that an index clicked on the page means what was shown.</summary>
        private List<Row> _rows;

        private class Row
        {
            public string Name, Title, Unit;
            public bool Custom;
            /// <summary>
            /// Entry 0 is always 不限, the choice that clears the row's filter.
            /// </summary>
            public List<KeyValuePair<string, Action>> Items = new List<KeyValuePair<string, Action>>();
            /// <summary>
            /// Set only on rows that take a typed range; receives the two typed values.
            /// </summary>
            public Action<float, float> SetRange;
        }

        public HouseArgs()
        {
        }

        public HouseArgs(SpiderType spiderType)
        {
            SpiderType = spiderType;
        }

        /// <summary>
        /// Ids of the start and end inputs of a custom range, e.g. 'HouseOfAreaArgs_S' and
        /// 'HouseOfAreaArgs_E', which the page reads back for SetCustomValue.
        /// </summary>
        public static string GetCustomSInputId(string name)
        {
            return name + "_S";
        }

        public static string GetCustomEInputId(string name)
        {
            return name + "_E";
        }

        public void SetIndex(string name, int index)
        {
            // Before any ToHtml the rows are built fresh, so an index then refers to the rows for
            // the current filters.
            Row row = (_rows ?? BuildRows()).Find(delegate(Row r) { return "HouseOf" + r.Name + "Args" == name; });
            // An unknown name or an out-of-range index is ignored, leaving filters and
            // highlighting unchanged.
            if (row == null || index < 0 || index >= row.Items.Count)
            {
                return;
            }
            row.Items[index].Value();
            _index[row.Name] = index;
            if (Pager != null)
            {
                Pager.PageIndex = 1;
            }
            // Choosing a 区域 clears the 小区 choice, because the 小区 row lists values fetched for the
            // chosen Wymc and its indexes shift when Wymc changes.
            if (row.Name != "Wymc")
            {
                return;
            }
            Common = null;
            _index.Remove("Common");
        }

        public void SetCustomValue(string name, int start, int end)
        {
            Row row = (_rows ?? BuildRows()).Find(delegate(Row r) { return "HouseOf" + r.Name + "Args" == name; });
            if (row == null || row.SetRange == null)
            {
                return;
            }
            row.SetRange(start, end);
            // Both ends 0 is the same as 不限, so index 0 is highlighted; anything else marks the
            // row custom (-1), which no entry matches.
            _index[row.Name] = start == 0 && end == 0 ? 0 : -1;
            if (Pager != null)
            {
                Pager.PageIndex = 1;
            }
        }

        public string ToHtml()
        {
            _rows = BuildRows();
            var sb = new StringBuilder();
            foreach (Row row in _rows)
            {
                string name = "HouseOf" + row.Name + "Args";
                int chosen;
                // A row that was never chosen reads 0 here, so 不限 is highlighted by default.
                _index.TryGetValue(row.Name, out chosen);
                sb.Append("<div style=\"position: relative;\"><div class=\"condition_title\">" + row.Title + "：</div><div class=\"containerprice\">");
                for (int i = 0; i < row.Items.Count; i++)
                {
                    // Entry texts include values from DataAccess, so &, < and > are escaped before
                    // they go into the markup.
                    string text = row.Items[i].Key.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
                    // The chosen entry is plain bold text. The others are anchors that carry the
                    // row name and their index for the page to send back to SetIndex.
                    sb.Append(i == chosen ? "<strong>" + text + "</strong>" : "<a name=\"" + name + "\" index=\"" + i + "\">" + text + "</a>");
                }
                if (row.Custom)
                {
                    float s = 0, e = 0;
                    // Inputs are prefilled only for a custom range and only with positive bounds,
                    // so an open end shows empty.
                    if (chosen == -1)
                    {
                        Range(row.Name, out s, out e);
                    }
                    sb.Append("<span class=\"pricecond\"><input type=\"text\" id=\"" + GetCustomSInputId(name) + "\" value=\"" + (s > 0 ? s.ToString() : "") +
                        "\" />-<input type=\"text\" id=\"" + GetCustomEInputId(name) + "\" value=\"" + (e > 0 ? e.ToString() : "") + "\" />" + row.Unit +
                        " <input type=\"button\" name=\"" + name + "\" class=\"smit\" value=\"确定\" /></span>");
                }
                sb.Append("</div></div>");
            }
            return sb.ToString();
        }

        private void Range(string rowName, out float s, out float e)
        {
            switch (rowName)
            {
                case "Area": s = MinArea; e = MaxArea; break;
                case "Floor": s = MinFloor; e = MaxFloor; break;
                // Both the SellPrice and RentPrice rows fall through to the shared price fields.
                default: s = MinPrice; e = MaxPrice; break;
            }
        }

        private List<Row> BuildRows()
        {
            // ToBuy is grouped with Sell, so both filter by sale price in 万.
            bool sale = SpiderType == SpiderType.Sell || SpiderType == SpiderType.ToBuy;
            var rows = new List<Row>();
            Row price = sale
                ? RangeRow("SellPrice", "售价", "万", new[] { 0, 50, 80, 100, 150, 200, 300, 0 })
                : RangeRow("RentPrice", "租金", "元", new[] { 0, 500, 1000, 1500, 2000, 3000, 5000, 0 });
            // Assigned after RangeRow returns. The row's entries call SetRange only when clicked,
            // so it must be set before the rows are used.
            price.SetRange = delegate(float s, float e) { MinPrice = s; MaxPrice = e; };
            rows.Add(price);
            Row area = RangeRow("Area", "面积", "㎡", new[] { 0, 50, 70, 90, 110, 130, 150, 200, 0 });
            area.SetRange = delegate(float s, float e) { MinArea = s; MaxArea = e; };
            rows.Add(area);

            Row type = NewRow("Type", "户型", delegate { RoomCount = 0; });
            foreach (string n in new[] { "一", "二", "三", "四", "五" })
            {
                // Counted before each add, so with 不限 at 0, 一室 sets RoomCount 1 and 五室 sets 5,
                // matching each entry's index.
                int rooms = type.Items.Count;
                type.Items.Add(new KeyValuePair<string, Action>(n + "室", delegate { RoomCount = rooms; }));
            }
            rows.Add(type);

            Row status = NewRow("Status", "状态", delegate { IsRead = null; });
            status.Items.Add(new KeyValuePair<string, Action>("未读", delegate { IsRead = false; }));
            status.Items.Add(new KeyValuePair<string, Action>("已读", delegate { IsRead = true; }));
            rows.Add(status);

            Row subType = NewRow("SubType", "类型", delegate { SubType = null; });
            Row website = NewRow("Website", "来源", delegate { WebsiteKey = null; });
            var subTypes = new List<HouseDataSubType>();
            // Only sites with at least one kind of this SpiderType appear under 来源, and 类型 lists
            // each sub type those sites crawl once, sorted by enum value.
            foreach (SpiderWebsite site in SpiderWebsite.All)
            {
                bool crawls = false;
                foreach (KeyValuePair<HouseDataSubType, SpiderType> kind in site.Kinds)
                {
                    if (kind.Value != SpiderType)
                    {
                        continue;
                    }
                    crawls = true;
                    if (!subTypes.Contains(kind.Key))
                    {
                        subTypes.Add(kind.Key);
                    }
                }
                string key = site.WebsiteKey;
                if (crawls)
                {
                    website.Items.Add(new KeyValuePair<string, Action>(site.WebsiteName, delegate { WebsiteKey = key; }));
                }
            }
            subTypes.Sort();
            foreach (HouseDataSubType t in subTypes)
                subType.Items.Add(new KeyValuePair<string, Action>(SubTypeNames[(int)t], delegate { SubType = t; }));
            rows.Add(subType);

            Row wymc = NewRow("Wymc", "区域", delegate { Wymc = null; });
            foreach (string w in DataAccess.GetValues("Wymc", SpiderType, null))
                wymc.Items.Add(new KeyValuePair<string, Action>(w, delegate { Wymc = w; }));
            rows.Add(wymc);
            // The 小区 row exists only once a Wymc is chosen, and its values are fetched for that
            // Wymc.
            if (!string.IsNullOrEmpty(Wymc))
            {
                Row common = NewRow("Common", "小区", delegate { Common = null; });
                foreach (string c in DataAccess.GetValues("Common", SpiderType, Wymc))
                    common.Items.Add(new KeyValuePair<string, Action>(c, delegate { Common = c; }));
                rows.Add(common);
            }

            Row floor = NewRow("Floor", "楼层", delegate { MinFloor = 0; MaxFloor = 0; });
            floor.Custom = true;
            floor.Unit = "层";
            // Typed floors are truncated to whole numbers, so 2.7 becomes 2.
            floor.SetRange = delegate(float s, float e) { MinFloor = (int)s; MaxFloor = (int)e; };
            floor.Items.Add(new KeyValuePair<string, Action>("1层", delegate { MinFloor = 1; MaxFloor = 1; }));
            foreach (int[] r in new[] { new[] { 2, 6 }, new[] { 7, 12 }, new[] { 13, 20 } })
                floor.Items.Add(new KeyValuePair<string, Action>(r[0] + "-" + r[1] + "层", delegate { MinFloor = r[0]; MaxFloor = r[1]; }));
            // A maximum of 0 means no upper bound, so this entry covers floor 21 and above.
            floor.Items.Add(new KeyValuePair<string, Action>("20层以上", delegate { MinFloor = 21; MaxFloor = 0; }));
            rows.Add(floor);
            rows.Add(website);
            return rows;
        }

        private static Row NewRow(string name, string title, Action clear)
        {
            var row = new Row { Name = name, Title = title };
            row.Items.Add(new KeyValuePair<string, Action>("不限", clear));
            return row;
        }

        /// <summary>A row of ranges between the given bounds; 0 at either end means "below"/"above".</summary>
        private Row RangeRow(string name, string title, string unit, int[] bounds)
        {
            var row = new Row { Name = name, Title = title, Unit = unit, Custom = true };
            row.Items.Add(new KeyValuePair<string, Action>("不限", delegate { row.SetRange(0, 0); }));
            // Price bounds 0,50,80,100,150,200,300,0 give 不限, 50万以下, 50-80万, 80-100万, 100-150万,
            // 150-200万, 200-300万 and 300万以上. The trailing 0 is never read, so the open-ended entry
            // starts at the second-last bound.
            for (int i = 1; i < bounds.Length - 1; i++)
            {
                int s = bounds[i - 1], e = bounds[i];
                string text = s == 0 ? e + unit + "以下" : s + "-" + e + unit;
                row.Items.Add(new KeyValuePair<string, Action>(text, delegate { row.SetRange(s, e); }));
            }
            int last = bounds[bounds.Length - 2];
            row.Items.Add(new KeyValuePair<string, Action>(last + unit + "以上", delegate { row.SetRange(last, 0); }));
            return row;
        }
    }
}
