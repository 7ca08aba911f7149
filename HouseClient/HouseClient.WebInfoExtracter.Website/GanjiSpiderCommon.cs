/*
 * Stateless helpers for one listing site's result pages. They build a city's base URL, find the
 * next result page as an absolute URL, flag promoted or agent rows, and strip the site's fixed
 * contact sentence from text. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using Openlab.Utils;
using Openlab.Utils.Html;
using Openlab.Utils.Http;

namespace HouseClient.WebInfoExtracter.Website
{
    public class GanjiSpiderCommon
    {
        public static string GetCityUrl(string city)
        {
            //http://gz.ganji.com/ershoufang/1c0a1/
            //http://gz.ganji.com/ershoufang/0t1/
            string rootUrl = @"http://www.ganji.com/index.htm";
            string cityUrl = ToolSet.GetCityLink(rootUrl, city, "UTF-8");
            if (!string.IsNullOrEmpty(cityUrl))
            {
                // Ensures a trailing slash, so '…/gz' becomes '…/gz/'. A null or empty link is
                // returned unchanged.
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
                // The first link whose text is '下一页' wins. If there is none, the result is an
                // empty string and no URL resolution happens.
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

        public static bool IsAd(HtmlElement h)
        {
            // Any one of these markers anywhere in the row's HTML marks it as an ad, including
            // '经纪人' and either spacing of the gjalog attribute.
            if (CrawlHelper.ContainsString(h.HTML, "ico-tg") ||
                CrawlHelper.ContainsString(h.HTML, "ico-security") ||
                CrawlHelper.ContainsString(h.HTML, "ico-extension") ||
                CrawlHelper.ContainsString(h.HTML, "经纪人") ||
                CrawlHelper.ContainsString(h.HTML, " gjalog=") ||
                CrawlHelper.ContainsString(h.HTML, " gjalog ="))
            {
                return true;
            }

            return false;
        }

        public static string ClearGanjiText(string s)
        {
            // Removes the site's fixed contact sentence from the text.
            return CrawlHelper.ClearStrings(s, new string[]{"联系我时，请说是在赶集网上看到的，谢谢！"});
        } 
    }
}
