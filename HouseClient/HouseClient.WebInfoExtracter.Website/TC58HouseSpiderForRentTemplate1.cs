/*
 * Reads one layout of rental detail page into the RemindHouseInfo that is passed in, and returns
 * that same object. It returns null if the summary block between "col_sub sumary" and "col_sub
 * description" cannot be found. District, address, price, layout and area come from that summary
 * block. Floor, contact name and phone are searched in the whole html. Order matters: the area is
 * cut from the layout text, and ParseAddress runs only after Address may have been set.
 */
using HouseClient;
using System;

namespace HouseClient.WebInfoExtracter.Website
{
    public class TC58HouseSpiderForRentTemplate1
    {
        public static RemindHouseInfo GetRentDetailResult(RemindHouseInfo data, string html)
        {
            string summary = string.Empty;
            // A null return leaves data untouched and marks the page as not matching this
            // template; every later field is optional.
            if (!CrawlHelper.TrySubString1(html, "col_sub sumary", "col_sub description", ref summary))
            {
                return null;
            }
            string text = string.Empty;
            if (CrawlHelper.TrySubString1(summary, "域：", "</li>", ref text))
            {
                string district = CrawlHelper.ClearHTML(text);
                // "A-B-C" sets Wymc to A, Common to B and AreaName to C; with fewer parts, the
                // later fields keep their earlier values.
                string[] districtParts = district.Split('-');
                if (districtParts.Length > 0)
                    data.Wymc = districtParts[0];
                if (districtParts.Length > 1)
                    data.Common = districtParts[1];
                if (districtParts.Length > 2)
                    data.AreaName = districtParts[2];
            }
            if (CrawlHelper.TrySubString1(summary, "址：", "</li>", ref text))
            {
                // The address keeps the text before the first "<span", with tags cleared; with no
                // span, it keeps the text after the first ">".
                if (CrawlHelper.TrySubString1(text, "", "<span", ref text))
                {
                    text = CrawlHelper.ClearHTML(text);
                }
                else
                    CrawlHelper.TrySubString1(text, ">", "", ref text);
                data.Address = text;
            }
            // Runs on data by reference whether or not an address was found above.
            PerDataExtracter.ParseAddress(ref data);
            string priceText = string.Empty;
            float price;
            if (CrawlHelper.TrySubString1(summary, "价格：", "元", ref priceText))
            {
                priceText = CrawlHelper.ClearHTML(priceText);
                price = 0.0f;
                // Price is only overwritten when the cleared text parses as a number.
                if (float.TryParse(priceText, out price))
                    data.Price = price;
            }
            string layoutText = string.Empty;
            // The three steps narrow the layout cell to the text of its first div, and HouseType
            // is only built when all three succeed.
            if (CrawlHelper.TrySubString1(summary, "型：", "</li>", ref layoutText) && CrawlHelper.TrySubString1(layoutText, "<div", "<", ref layoutText) && CrawlHelper.TrySubString1(layoutText, ">", "", ref layoutText))
                data.HouseType = new HouseClient.HouseType(layoutText);
            string areaText = string.Empty;
            // The area is searched in the narrowed layout text, so its "㎡" must sit inside that
            // first div's text.
            if (CrawlHelper.TrySubString1(layoutText, "", "㎡", ref areaText))
            {
                // Takes the trailing digits and decimal points before "㎡"; "2室1厅 90㎡" gives 90,
                // and an all-digit string is kept whole.
                int cutIndex = -1;
                for (int index = areaText.Length - 1; index >= 0; --index)
                {
                    int digit = 0;
                    if (areaText[index] != '.' && !int.TryParse(areaText[index].ToString(), out digit))
                    {
                        cutIndex = index;
                        break;
                    }
                }
                // For "2室1厅 90", cutIndex is 4 (the space), so this is Substring(5, 2), which
                // gives "90".
                areaText = areaText.Substring(cutIndex + 1, areaText.Length - 1 - cutIndex);
                float area = 0.0f;
                if (float.TryParse(areaText, out area))
                    data.BuildArea = area;
            }
            string floorText = string.Empty;
            if (CrawlHelper.TrySubString1(html, "所属楼层：", "</li>", ref floorText))
                PerDataExtracter.TryParseHouseFloor(floorText, ref data);
            string contacterText = string.Empty;
            if (CrawlHelper.TrySubString1(html, "username", ",", ref contacterText))
                data.Contacter = CrawlHelper.ClearStrings(contacterText, new string[2]
        {
          "'",
          ":"
        });
            string phoneText = string.Empty;
            // Prefers a plain-text phone; only if that is absent does it take the image src inside
            // the t_phone element, so only one of the two phone fields is set here.
            if (CrawlHelper.TrySubString1(html, "phone:'", "'", ref phoneText))
                data.ContacterTelNO = phoneText;
            else if (CrawlHelper.TrySubString1(html, "\"t_phone\"", "span", ref phoneText) && CrawlHelper.TrySubString1(phoneText, "src='", "'", ref phoneText))
                data.ContacterTelNOImgUrl = phoneText;
            return data;
        }
    }
}
