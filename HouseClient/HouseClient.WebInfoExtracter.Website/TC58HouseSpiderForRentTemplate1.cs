using HouseClient;
using System;

namespace HouseClient.WebInfoExtracter.Website
{
    public class TC58HouseSpiderForRentTemplate1
    {
        /// <summary>
        /// Fills data from a listing laid out with a "col_sub sumary" block; returns null when that
        /// block is missing.
        /// </summary>
        public static RemindHouseInfo GetRentDetailResult(RemindHouseInfo data, string html)
        {
            string strInput1 = string.Empty;
            if (!CrawlHelper.TrySubString1(html, "col_sub sumary", "col_sub description", ref strInput1))
            {
                return (RemindHouseInfo)null;
            }
            string strInput2 = string.Empty;
            if (CrawlHelper.TrySubString1(strInput1, "域：", "</li>", ref strInput2))
            {
                string strInput3 = CrawlHelper.ClearHTML(strInput2);
                // District text is split on "-" into up to three parts in order; parts past the
                // third are ignored.
                string[] strArray = strInput3.Split('-');
                if (strArray.Length > 0)
                    data.Wymc = strArray[0];
                if (strArray.Length > 1)
                    data.Common = strArray[1];
                if (strArray.Length > 2)
                    data.AreaName = strArray[2];
            }
            if (CrawlHelper.TrySubString1(strInput1, "址：", "</li>", ref strInput2))
            {
                // The address text before a "<span" is kept with tags cleared; without one, only
                // the text after the first ">" is kept, uncleared.
                if (CrawlHelper.TrySubString1(strInput2, "", "<span", ref strInput2))
                {
                    string strInput3 = CrawlHelper.ClearHTML(strInput2);
                    strInput2 = strInput3;
                }
                else
                    CrawlHelper.TrySubString1(strInput2, ">", "", ref strInput2);
                data.Address = strInput2;
            }
            // Runs after the district and address fields are filled, so it sees both.
            PerDataExtracter.ParseAddress(ref data);
            string strInput4 = string.Empty;
            float result1;
            if (CrawlHelper.TrySubString1(strInput1, "价格：", "元", ref strInput4))
            {
                string strInput3 = CrawlHelper.ClearHTML(strInput4);
                strInput4 = strInput3;
                result1 = 0.0f;
                if (float.TryParse(strInput4, out result1))
                    data.Price = result1;
            }
            string strInput5 = string.Empty;
            if (CrawlHelper.TrySubString1(strInput1, "型：", "</li>", ref strInput5) && CrawlHelper.TrySubString1(strInput5, "<div", "<", ref strInput5) && CrawlHelper.TrySubString1(strInput5, ">", "", ref strInput5))
                data.HouseType = new HouseClient.HouseType(strInput5);
            string strInput6 = string.Empty;
            // Reuses the layout text; when any of the three layout steps fails, it holds whatever
            // the last successful step left.
            if (CrawlHelper.TrySubString1(strInput5, "", "㎡", ref strInput6))
            {
                // Takes the trailing digits and decimal points before "㎡"; "2室1厅 90㎡" gives 90,
                // and an all-digit string is kept whole.
                int num1 = -1;
                for (int index = strInput6.Length - 1; index >= 0; --index)
                {
                    int result2 = 0;
                    if (strInput6[index] != '.' && !int.TryParse(strInput6[index].ToString(), out result2))
                    {
                        num1 = index;
                        break;
                    }
                }
                strInput6 = strInput6.Substring(num1 + 1, strInput6.Length - 1 - num1);
                float result3 = 0.0f;
                if (float.TryParse(strInput6, out result3))
                    data.BuildArea = result3;
            }
            string strInput7 = string.Empty;
            // Floor, contact and phone are searched in the whole page, not just the summary block.
            if (CrawlHelper.TrySubString1(html, "所属楼层：", "</li>", ref strInput7))
                PerDataExtracter.TryParseHouseFloor(strInput7, ref data);
            string strInput8 = string.Empty;
            // The name runs from "username" to the next comma, with quotes and colons removed.
            if (CrawlHelper.TrySubString1(html, "username", ",", ref strInput8))
                data.Contacter = CrawlHelper.ClearStrings(strInput8, new string[2]
        {
          "'",
          ":"
        });
            string strInput9 = string.Empty;
            if (CrawlHelper.TrySubString1(html, "phone:'", "'", ref strInput9))
                data.ContacterTelNO = strInput9;
            else if (CrawlHelper.TrySubString1(html, "\"t_phone\"", "span", ref strInput9) && CrawlHelper.TrySubString1(strInput9, "src='", "'", ref strInput9))
                data.ContacterTelNOImgUrl = strInput9;
            return data;
        }
    }
}
