/*
 * Stateless helpers for one listing site's pages. They build a city's base URL with a trailing
 * slash and find the absolute next-page link, or an empty string if there is none. They also
 * detect a no-results page, treat every row without a private-seller marker as an ad, choose a
 * rent-page template number, and remove the site's fixed contact sentence.
 */
using System;
using System.Collections.Generic;
using Openlab.Utils;
using Openlab.Utils.Html;
using Openlab.Utils.Http;

namespace HouseClient.WebInfoExtracter.Website
{
    public class TC58SpiderCommon
    {
        public static string GetCityUrl(string city)
        {
            //http://gz.58.com/fang/ershoufang/1c0a6/
            //http://gz.58.com/fang/ershoufang/0t1/
            string rootUrl = @"http://www.58.com/index.htm";
            string cityUrl = ToolSet.GetCityLink(rootUrl, city, "UTF-8");
            if (!string.IsNullOrEmpty(cityUrl))
            {
                if (!cityUrl.EndsWith(@"/")) cityUrl += "/";
            }
            return cityUrl;
        }

        /// <summary>
        /// 下一页地址
        /// </summary>
        public static string GetNextPageUrl(HtmlDocument doc, string rootUrl)
        {
            string s = string.Empty;
            List<HtmlElement> es = doc.GetElementsByTagName("a");
            foreach (HtmlElement e in es)
            {
                if (CrawlHelper.EqualsString(e.Text, "下一页"))
                {
                    s = e.GetAttributeString("href");
                    break;
                }
            }

            if (!string.IsNullOrEmpty(s))
            {
                s = ToolSet.GetAbsoluteUrl(s, rootUrl);
            }

            return s;
        }

        /// <summary>
        /// True only when both '很抱歉' and '没有找到' appear somewhere in the page text.
        /// </summary>
        public static bool HasNoSearchResultByKeywork(HtmlDocument doc)
        {
            if (CrawlHelper.ContainsString(doc.Text, "很抱歉") && CrawlHelper.ContainsString(doc.Text, "没有找到"))
            {
                return true;
            }

            return false;
        }

        public static bool IsAd(HtmlElement h)
        {
            // A row counts as an ad whenever its text lacks '(个人)'; only rows carrying that marker
            // are kept.
            if (!CrawlHelper.ContainsString(h.Text, "(个人)"))
            {
                return true;
            }

            return false;
        }

        public static int GetHouseForRentTemplateNO(string html)
        {
            int no = 1;
            if (!string.IsNullOrEmpty(html))
            {
                // Lowercasing lets the stylesheet paths match regardless of case. Only the ui6
                // stylesheet gives template 2. The ui7 stylesheet, any other page, and a null or
                // empty html all give 1.
                html = html.ToLower();
                if (CrawlHelper.ContainsString(html, @"/ui6/fang/detail_fang.css"))
                {
                    no = 2;
                }
                else if (CrawlHelper.ContainsString(html, @"/ui7/fang/detail/detail-fang.css"))
                {
                    no = 1;
                }
                else
                {
                    no = 1;
                }
            }

            return no;
        }

        public static string ClearContent(string content)
        {
            // Removes the site's fixed contact sentence from the description text.
            return CrawlHelper.ClearStrings(content, new string[]{"联系我时，请说是在58同城上看到的，谢谢！"});
        }
    }
}
