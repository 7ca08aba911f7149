/*
 * Reads a sale listing's detail HTML by plain substring search and copies price, layout, area,
 * floor, location, address and contact into the given RemindHouseInfo. Most fields come from the
 * 'suUl' list block, while the floor, contact name and phone are searched in the whole page. A
 * field is set only when its markers are found.
 */
using System;
using System.Linq;
using Openlab.Utils;
using Openlab.Utils.Html;
using Openlab.Utils.Http;

namespace HouseClient.WebInfoExtracter.Website
{
    public class TC58HouseSpiderForSellTemplate1
    {
        /// <summary>
        /// Returns null when the page has no 'suUl' list, so callers must check for it. Otherwise
        /// it returns the same data object, changed in place.
        /// </summary>
        public static RemindHouseInfo GetDetailResult(RemindHouseInfo data, string html)
        {
            string s = string.Empty;
            if (!CrawlHelper.TrySubString1(html, "class=\"suUl\"", "</ul>", out s))
            {
                return null;
            }

            #region 价格
            {
                string s1 = string.Empty;
                float price;
                // The price is the text between '售价：' and '万' with tags removed. For example,
                // '售价：<b>120</b>万' gives 120. A non-numeric value leaves Price unchanged.
                if (CrawlHelper.TrySubString1(s, "售价：", "万", out s1))
                {
                    s1 = CrawlHelper.ClearHTML(s1);
                    price = 0;
                    if (float.TryParse(s1, out price))
                    {
                        data.Price = price;
                    }
                }
            }
            #endregion

            #region 户型
            {
                string s1 = string.Empty;
                if (CrawlHelper.TrySubString1(s, "型：", "</li>", out s1))
                {
                    s1 = CrawlHelper.ClearHTML(s1);
                    data.HouseType = new HouseType(s1);
                }
            }
            #endregion

            #region 面积
            {
                string s1 = string.Empty;
                // Uses the same start marker as the layout block but ends at '㎡', so the span also
                // holds the room counts. Taking the last number keeps only the area: '3室2厅 89'
                // gives 89.
                if (CrawlHelper.TrySubString1(s, "型：", "㎡", out s1))
                {
                    data.BuildArea = CrawlHelper.SubLastFloatFromString(s1);
                }
            }
            #endregion

            #region 楼层
            {
                string s1 = string.Empty;
                // This searches the whole page, not just the list, and takes the part between the
                // last "&nbsp;" and "层".
                if (CrawlHelper.TrySubString1(html, "类型：", "</li>", out s1))
                {
                    if (CrawlHelper.TrySubString3(s1, "&nbsp;", "层", out s1))
                    {
                       PerDataExtracter.TryParseHouseFloor(s1, ref data);
                    }
                }
            }
            #endregion

            #region 小区、区域
            {
                string s1 = string.Empty;
                if (CrawlHelper.TrySubString1(s, "位置：", "</li>", out s1))
                {
                    s1 = CrawlHelper.ClearHTML(s1);
                    if (s1.Contains("(")) CrawlHelper.TrySubString1(s1, "", "(", out s1);
                    // After tags are removed and the text is cut before an ASCII '(', the location
                    // is split on '-'. Part one goes to Wymc, part two to Common, and part three
                    // to AreaName after a further cut before a full-width '（'. For example,
                    // 'A-B-C（x）' gives Wymc 'A', Common 'B' and AreaName 'C'.
                    string[] ss = s1.Split(new Char[] { '-' });
                    if (ss.Length > 0)
                    {
                        data.Wymc = ss[0];
                    }
                    if (ss.Length > 1)
                    {
                        data.Common = ss[1];
                    }
                    if (ss.Length > 2)
                    {
                        s1 = ss[2];
                        if (ss[2].Contains("（")) CrawlHelper.TrySubString1(s1, "", "（", out s1);
                        data.AreaName = s1;
                    }
                }
            }
            #endregion

            #region 地址
            {
                string s1 = string.Empty;
                if (CrawlHelper.TrySubString1(s, "地址：", "</li>", out s1))
                {
                    s1 = CrawlHelper.ClearHTML(s1);
                    data.Address = s1;
                }

                // Runs even when no address row was found, working from whatever data already
                // holds.
                PerDataExtracter.ParseAddress(ref data);
            }
            #endregion

            #region 联系人
            {
                string ss = string.Empty;
                if (CrawlHelper.TrySubString1(html, "username:'", "'", out ss))
                {
                    data.Contacter = ss.Trim();
                }
            }
            #endregion

            #region 联系方式
            {
                string s1 = string.Empty;
                // A plain-text phone in the page is preferred. Only when it is absent is the image
                // src from the 't_phone' element stored, so at most one of the two phone fields is
                // set here.
                if (CrawlHelper.TrySubString1(html, "phone:'", "'", out s1))
                {
                    data.ContacterTelNO = s1;
                }
                else
                {
                    if (CrawlHelper.TrySubString1(html, "\"t_phone\"", "span", out s1))
                    {
                        if (CrawlHelper.TrySubString1(s1, "src='", "'", out s1))
                        {
                            data.ContacterTelNOImgUrl = s1;
                        }
                    }
                }
            }
            #endregion

            return data;
        }
    }
}
