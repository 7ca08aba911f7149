/*
 * Reads a second layout of rental detail page into the given RemindHouseInfo. It requires the list
 * that starts at class="infotxt" and ends at "</ul>", and returns null without it. Price, layout,
 * area and address come from that list, while contact name and phone are searched in the whole
 * html. The address is built up in steps: the "域：" value replaces it, and the "址：" and "区：" values
 * are appended with '-'.
 */
using HouseClient;
using System;

namespace HouseClient.WebInfoExtracter.Website
{
    public class TC58HouseSpiderForRentTemplate2
    {
        public static RemindHouseInfo GetRentDetailResult(RemindHouseInfo data, string html)
        {
            string infoList = string.Empty;
            // A null return marks the page as not matching this template; data is left unchanged.
            if (!CrawlHelper.TrySubString1(html, "class=\"infotxt\"", "</ul>", ref infoList))
            {
                return null;
            }
            string priceText = string.Empty;
            float price;
            if (CrawlHelper.TrySubString1(infoList, "金：", "元", ref priceText))
            {
                priceText = CrawlHelper.ClearHTML(priceText);
                price = 0.0f;
                if (float.TryParse(priceText, out price))
                    data.Price = price;
            }
            string layoutText = string.Empty;
            if (CrawlHelper.TrySubString1(infoList, "型：", "</li>", ref layoutText))
            {
                string[] layoutParts = layoutText.Split('\x3000');
                if (layoutText.Length >= 0)
                    data.HouseType = new HouseClient.HouseType(CrawlHelper.ClearHTML(layoutParts[0]));
            }
            string areaText = string.Empty;
            // Uses the whole unsplit layout cell, so the area after the full-width space is still
            // found here.
            if (CrawlHelper.TrySubString1(layoutText, "", "㎡", ref areaText))
            {
                int cutIndex = -1;
                // Scans from the end for the last non-digit, so the area is the trailing run of
                // digits; "3室1厅 85㎡" keeps "85". A decimal point counts as part of the number, so
                // "85.5" keeps "85.5".
                for (int index = areaText.Length - 1; index >= 0; --index)
                {
                    int digit = 0;
                    if (areaText[index] != '.' && !int.TryParse(areaText[index].ToString(), out digit))
                    {
                        cutIndex = index;
                        break;
                    }
                }
                // If every character is a digit, the cut point stays -1 and the whole number is
                // kept.
                areaText = areaText.Substring(cutIndex + 1, areaText.Length - 1 - cutIndex);
                float area = 0.0f;
                if (float.TryParse(areaText, out area))
                    data.BuildArea = area;
            }
            string text = string.Empty;
            if (CrawlHelper.TrySubString1(infoList, "域：", "</li>", ref text))
            {
                // Replaces any incoming Address; if "域：" is absent, the appends below extend
                // whatever Address already held.
                data.Address = CrawlHelper.ClearHTML(text);
            }
            if (CrawlHelper.TrySubString1(infoList, "址：", "</li>", ref text))
            {
                string address = CrawlHelper.ClearHTML(text);
                // Empty pieces are skipped, so the separator never doubles; "A", "B", "C" gives
                // "A-B-C".
                if (!string.IsNullOrEmpty(address))
                    data.Address = data.Address + "-" + address;
            }
            if (CrawlHelper.TrySubString1(infoList, "区：", "</li>", ref text))
            {
                string community = CrawlHelper.ClearHTML(text);
                if (!string.IsNullOrEmpty(community))
                    data.Address = data.Address + "-" + community;
            }
            string contacterText = string.Empty;
            if (CrawlHelper.TrySubString1(html, "username:'", "'", ref contacterText))
                data.Contacter = contacterText.Trim();
            string phoneText = string.Empty;
            if (CrawlHelper.TrySubString1(html, "phone:'", "'", ref phoneText))
                data.ContacterTelNO = phoneText;
            else if (CrawlHelper.TrySubString1(html, "t_phone", "span", ref phoneText) && CrawlHelper.TrySubString1(phoneText, "'", "'", ref phoneText))
                data.ContacterTelNOImgUrl = phoneText;
            // Returns the same instance that was passed in, now filled.
            return data;
        }
    }
}
