/*
 * Holds one listing found by a crawler and prepares it for display. Adapter merges the results
 * from a detail page into a listing built from its list page, keeping the old value wherever the
 * extractor came back empty or zero. CreateKeywordEx then builds three HTML-encoded strings
 * (title, size and price summary, and place) with the search keyword wrapped in red font tags.
 */
using System;
using System.Collections.Generic;
using System.Net;
using HouseClient.WebInfoExtracter;

namespace HouseClient
{
    /// <summary>A personal listing found by a crawler: first from its list page (IsSimple), then from its detail page.</summary>
    public class RemindHouseInfo
    {
        public SpiderKey ListpagerKey;
        public string PageURL;
        public string Title;
        public string PageHtml;
        public DateTime PublishTime;
        public float Price;
        public float BuildArea;
        /// <summary>
        /// Starts as a fresh object, so CreateKeywordEx can read RoomCount before any detail page
        /// has been merged.
        /// </summary>
        public HouseType HouseType = new HouseType();
        /// <summary>This unit's floor (0 = not known).</summary>
        public int Floor;
        public string Wymc;
        public string Common;
        public string AreaName;
        public string Address;
        public string Contacter;
        public string ContacterTelNO;
        public string ContacterTelNOImgUrl;
        /// <summary>Row id in the listing store.</summary>
        public int HouseId;
        public bool IsSimple = true;
        public NewTypeEnum NewType;
        public SpiderWebsite SpiderWebsite;
        public KeywordEx KeywordEx;

        public RemindHouseInfo(SpiderKey listpagerKey)
        {
            ListpagerKey = listpagerKey;
        }

        public bool IsRead { get; set; }

        /// <summary>Copies what a detail extractor found into the listing; fields it did not find are kept.</summary>
        public static void Adapter(HouseData src, ref RemindHouseInfo dst)
        {
            dst.Title = Pick(src.Title, dst.Title);
            dst.Wymc = Pick(src.Wymc, dst.Wymc);
            dst.Common = Pick(src.CommName, dst.Common);
            dst.AreaName = Pick(src.AreaName, dst.AreaName);
            dst.Address = Pick(src.Address, dst.Address);
            dst.Contacter = Pick(src.CustomerData.Customer, dst.Contacter);
            dst.ContacterTelNO = Pick(src.CustomerData.CustomerTel, dst.ContacterTelNO);
            dst.ContacterTelNOImgUrl = Pick(src.CustomerData.CustomerTelImgUrl, dst.ContacterTelNOImgUrl);
            if (src.Price > 0)
            {
                dst.Price = src.Price;
            }
            if (src.BuildArea > 0)
            {
                dst.BuildArea = src.BuildArea;
            }
            // The whole HouseType is replaced only when the extractor found at least one room, so
            // a partial result with zero rooms cannot overwrite a known type.
            if (src.HouseType.RoomCount > 0)
            {
                dst.HouseType = src.HouseType;
            }
            // Any nonzero ProFloor replaces Floor, negative values included, while 0 keeps the
            // floor already known.
            if (src.HouseFloor.ProFloor != 0)
            {
                dst.Floor = src.HouseFloor.ProFloor;
            }
        }

        private static string Pick(string found, string old)
        {
            // A null or empty result keeps the old value, and a found value is trimmed, e.g. " 张三
            // " becomes "张三".
            return string.IsNullOrEmpty(found) ? old : found.Trim();
        }

        /// <summary>The row texts of the listings screen, HTML-encoded, with the keyword marked.</summary>
        public void CreateKeywordEx(string keyword)
        {
            // Rent and ToHire listings show the price per month in 元/月, and all others show it in
            // 万; with no key the listing counts as a sale.
            bool rent = ListpagerKey != null && (ListpagerKey.SpiderType == SpiderType.Rent || ListpagerKey.SpiderType == SpiderType.ToHire);
            var info = new List<string>();
            if (HouseType != null && HouseType.RoomCount > 0)
            {
                info.Add(HouseType.ToString());
            }
            if (BuildArea > 0)
            {
                info.Add(BuildArea + "㎡");
            }
            if (Price > 0)
            {
                // For example, a sale listing with BuildArea 89.5 and Price 120 gives "89.5㎡ 120万"
                // after the room type, and zero values are left out.
                info.Add(Price + (rent ? "元/月" : "万"));
            }
            var place = new List<string>();
            foreach (string s in new[] { Wymc, Common, AreaName })
                if (!string.IsNullOrEmpty(s))
                {
                    place.Add(s);
                }
            // For example, Wymc "A", an empty Common and AreaName "B" give "A-B", and an Address
            // "C" makes it "A-B C"; with only an Address, Trim drops the leading space.
            string address = string.Join("-", place.ToArray());
            if (!string.IsNullOrEmpty(Address))
            {
                address = (address + " " + Address).Trim();
            }
            KeywordEx = new KeywordEx
            {
                TitleHTML = Mark(Title, keyword),
                HouseInfoHTML = Mark(string.Join(" ", info.ToArray()), keyword),
                AddressHTML = Mark(address, keyword)
            };
        }

        private static string Mark(string text, string keyword)
        {
            // The text is encoded first so the font tags added below are its only markup. The
            // keyword is encoded the same way so it still matches, e.g. "A&B" finds "A&amp;B".
            // Replace is case-sensitive and marks every occurrence.
            string html = WebUtility.HtmlEncode(text ?? string.Empty);
            if (string.IsNullOrEmpty(keyword))
            {
                return html;
            }
            string kw = WebUtility.HtmlEncode(keyword);
            return html.Replace(kw, "<font color=\"red\">" + kw + "</font>");
        }
    }
}
