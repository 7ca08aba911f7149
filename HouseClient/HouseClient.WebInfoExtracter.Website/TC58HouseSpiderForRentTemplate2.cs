using HouseClient;
using System;

namespace HouseClient.WebInfoExtracter.Website
{
    public class TC58HouseSpiderForRentTemplate2
    {
        /// <summary>
        /// Fills data from a listing laid out as an "infotxt" list; returns null when that list is
        /// absent, leaving data untouched.
        /// </summary>
        public static RemindHouseInfo GetRentDetailResult(RemindHouseInfo data, string html)
        {
            string strInput1 = string.Empty;
            if (!CrawlHelper.TrySubString1(html, "class=\"infotxt\"", "</ul>", ref strInput1))
            {
                return (RemindHouseInfo)null;
            }
            string strInput2 = string.Empty;
            float result1;
            // The rent sits between the label ending "金：" and "元"; Price is kept when the text
            // does not parse.
            if (CrawlHelper.TrySubString1(strInput1, "金：", "元", ref strInput2))
            {
                strInput2 = CrawlHelper.ClearHTML(strInput2);
                result1 = 0.0f;
                if (float.TryParse(strInput2, out result1))
                    data.Price = result1;
            }
            string strInput3 = string.Empty;
            if (CrawlHelper.TrySubString1(strInput1, "型：", "</li>", ref strInput3))
            {
                string[] strArray = strInput3.Split('\x3000');
                if (strInput3.Length >= 0)
                    data.HouseType = new HouseClient.HouseType(CrawlHelper.ClearHTML(strArray[0]));
            }
            string strInput4 = string.Empty;
            // Cuts the layout text at the first "㎡"; when the layout label was not found this runs
            // on an empty string.
            if (CrawlHelper.TrySubString1(strInput3, "", "㎡", ref strInput4))
            {
                int num1 = -1;
                // Scans from the end for the last non-digit, so the area is the trailing run of
                // digits; "3室1厅 85㎡" keeps "85". A decimal point counts as part of the number, so
                // "85.5" keeps "85.5".
                for (int index = strInput4.Length - 1; index >= 0; --index)
                {
                    int result2 = 0;
                    if (strInput4[index] != '.' && !int.TryParse(strInput4[index].ToString(), out result2))
                    {
                        num1 = index;
                        break;
                    }
                }
                // If every character is a digit, the cut point stays -1 and the whole number is
                // kept.
                strInput4 = strInput4.Substring(num1 + 1, strInput4.Length - 1 - num1);
                float result3 = 0.0f;
                if (float.TryParse(strInput4, out result3))
                    data.BuildArea = result3;
            }
            string strInput5 = string.Empty;
            if (CrawlHelper.TrySubString1(strInput1, "域：", "</li>", ref strInput5))
            {
                string strInput6 = CrawlHelper.ClearHTML(strInput5);
                data.Address = strInput6;
            }
            // The address and community parts are only appended when non-empty, so a missing part
            // adds no stray "-".
            if (CrawlHelper.TrySubString1(strInput1, "址：", "</li>", ref strInput5))
            {
                string strInput6 = CrawlHelper.ClearHTML(strInput5);
                if (!string.IsNullOrEmpty(strInput6))
                    data.Address = data.Address + "-" + strInput6;
            }
            if (CrawlHelper.TrySubString1(strInput1, "区：", "</li>", ref strInput5))
            {
                string strInput6 = CrawlHelper.ClearHTML(strInput5);
                if (!string.IsNullOrEmpty(strInput6))
                    data.Address = data.Address + "-" + strInput6;
            }
            string strInput7 = string.Empty;
            if (CrawlHelper.TrySubString1(html, "username:'", "'", ref strInput7))
                data.Contacter = strInput7.Trim();
            string strInput8 = string.Empty;
            // A plain phone number is preferred; the phone image link is read only when no number
            // is present.
            if (CrawlHelper.TrySubString1(html, "phone:'", "'", ref strInput8))
                data.ContacterTelNO = strInput8;
            else if (CrawlHelper.TrySubString1(html, "t_phone", "span", ref strInput8) && CrawlHelper.TrySubString1(strInput8, "'", "'", ref strInput8))
                data.ContacterTelNOImgUrl = strInput8;
            return data;
        }
    }
}
