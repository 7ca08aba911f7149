/*
 * Crawls listing pages of a housing site for rent or sale, turns each entry into a
 * RemindHouseInfo, and then fills one entry from its detail page. NextpageInit chooses the start
 * page by spider type and may move it to a district link. GetInfoList reads the entries on the
 * current page, GetNextPageUrl finds the next page, and GetInfo reuses
 * CzfcwSpiderForBrowser.GetData on the stored detail URL. Detail pages are read with the GB2312
 * encoding set in the constructor.
 */
using System;
using System.Collections.Generic;
using Openlab.Common.Utils;
using Openlab.Utils.Html;
using HouseClient.WebInfoExtracter.FieldExtracters;
using System.Text;

namespace HouseClient.WebInfoExtracter.Website
{
  public class CzfcwSpider : Spider
  {
    public CzfcwSpider(SpiderKey spiderKey)
      : base(spiderKey)
    {
      // The site is read as GB2312; this is the value GetInfo passes to each CollectContext.
      _encode = Encoding.GetEncoding("gb2312");
    }

    #region 

    protected override void NextpageInit(Listpager listpager)
    {
      base.NextpageInit(listpager);

      #region

      // Spider types other than rent or sale keep the URLs from the base initialization.
      switch (listpager.Key.SpiderType)
      {
        case SpiderType.租赁采集:
          listpager.RootUrl = "http://rent.czfcw.com/";
          listpager.ListPageStartUrl = "http://rent.czfcw.com/rent_0_0_0_0_0_2_0_0_0_0_0_0_0_0_0_0_0_0_0_2_1_0_0/";
          break;
        case SpiderType.出售采集:
          listpager.RootUrl = "http://second.czfcw.com/";
          listpager.ListPageStartUrl = "http://second.czfcw.com/sale_0_0_0_0_0_2_0_0_0_0_0_0_0_0_0_0_0_0_0_2_1_0_0/";
          break;

      }



      #endregion

      #region 记录正确的url

      if (!string.IsNullOrEmpty(listpager.Key.Wymc))
      {
        string url = string.Empty;
        // The district name is first matched as given and then with "区" appended, so a key "X" can
        // still find a link labelled "X区"; if neither is found, the start URL is kept and an error
        // is logged.
        if (!ToolSet.TryGetGoalAnchorUrl(listpager.ListPageStartUrl, Encode, listpager.Key.Wymc, out url))
        {
          ToolSet.TryGetGoalAnchorUrl(listpager.ListPageStartUrl, Encode, listpager.Key.Wymc + "区", out url);
        }
        if (!string.IsNullOrEmpty(url))
        {
          listpager.ListPageStartUrl = url;
        }
        else
        {
          RemindLogManager.Error(string.Format(
                       "NextpageInit-czfcw-{0}-{1} not find wymc:{2} url:{3}",
                       listpager.Key.SubType,
                       listpager.Key.SpiderType,
                       listpager.Key.Wymc,
                       listpager.ListPageStartUrl));
        }
      }

      #endregion
    }

    /// <summary>
    /// 获取下页地址
    /// </summary>
    protected override string GetNextPageUrl(Listpager listpager)
    {
      string nextUrl = string.Empty;


      HtmlElement nextTdHe = null;
      // The result is an empty string when there is no PageList block or no link whose text
      // contains "下页"; only the first such link is used, resolved against RootUrl.
      if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.Id属性, "div", "PageList", ref nextTdHe))
      {

        foreach (HtmlElement tdHe in nextTdHe.GetElementsByTagName("a"))
        {
          if (tdHe.Text.Contains("下页"))
          {
            nextUrl = ToolSet.GetAbsoluteUrl(tdHe.GetAttributeString("href", ""), listpager.RootUrl);
            break;
          }
        }
      }

      return nextUrl;
    }
    #endregion

    #region 第三步，主方法之二，得到新房信息列表
    /// <summary>
    /// 获取房屋信息并添加到infoList中
    /// </summary>
    /// <param name="listpager">列表页</param>
    /// <returns>得到新房信息列表</returns>
    protected override List<RemindHouseInfo> GetInfoList(Listpager listpager)
    {
      switch (listpager.Key.SpiderType)
      {
        case SpiderType.租赁采集:
          return GetRentResults(listpager);
        case SpiderType.出售采集:
          return GetSellResults(listpager);
        default:
          // Spider types other than rent or sale are rejected with an exception rather than
          // returning an empty list.
          throw new Exception(string.Format("Unsupport type: {0}", listpager.Key.SpiderType));
      }
    }

    #region 得到二手房出售信息列表
    /// <summary>
    /// 得到租赁信息列表
    /// </summary>
    /// <param name="listpager">列表页</param>
    /// <returns>新房信息列表</returns>
    public List<RemindHouseInfo> GetRentResults(Listpager listpager)
    {
      List<RemindHouseInfo> tmpInfoList = new List<RemindHouseInfo>();

      HtmlElement tableHe = null;   //主层
      if (OpenlabHtmlHelper.TryGetHtmlElement(listpager.CurrPageHtmlDoc, TryGetHEByTagEnum.Id属性, "div", "HouseList", ref tableHe))
      {
        foreach (HtmlElement trHe in tableHe.GetElementsByTagName("div"))
        {//内层
          // Only child divs whose class is exactly "HouseRow1" are entries; within each, links
          // whose HTML contains "strong" are the title links.
          if (!CrawlHelper.EqualsString(trHe.CssClass, "HouseRow1")) continue;

          foreach (HtmlElement aHe in trHe.GetElementsByTagName("a"))
          {
            if (!CrawlHelper.ContainsString(aHe.HTML, "strong"))
              continue;
            RemindHouseInfo info = new RemindHouseInfo(listpager.Key);
            info.PageURL = ToolSet.GetAbsoluteUrl(aHe.GetAttributeString("href", "").Trim(), listpager.RootUrl);
            info.Title = aHe.Text;

            string timeDetail = string.Empty;
            // The update time is cut from the whole row, so every title link in one row gets the
            // same time; an entry whose time is missing or fails to parse is dropped rather than
            // added without a time.
            if (CrawlHelper.TrySubString3(trHe.HTML, "更新时间：", "<", ref timeDetail))
            {
              if (PerDataExtracter.TryParseTime(timeDetail, ref info))
              {
                tmpInfoList.Add(info);
              }
            }
          }

        }
      }


      return tmpInfoList;

    }

    /// <summary>
    /// 得到二手房出售信息列表
    /// </summary>
    /// <param name="listpager">列表页</param>
    /// <returns>新房信息列表</returns>
    public List<RemindHouseInfo> GetSellResults(Listpager listpager)
    {
      // Sale lists share the rent list markup, so the same parser is used.
      return GetRentResults(listpager);
    }

    #endregion


    #endregion

    #region 第四步，到具体页面抓取相应的房源信息，返回抓到的值
    /// <summary>
    /// 到具体页面抓取相应的房源信息，返回抓到的值
    /// </summary>
    /// <param name="info">房源信息</param>
    /// <returns></returns>
    protected override RemindHouseInfo GetInfo(RemindHouseInfo info)
    {
      // The detail page is read through a context built from the listing entry and parsed into a
      // fresh HouseData, which is passed with info by reference to RemindHouseInfo.Adapter before
      // info is returned.
      CollectContext context = new CollectContext(info, _encode);

      HouseData data = new HouseData();
      CzfcwSpiderForBrowser.GetData(context, data);
      RemindHouseInfo.Adapter(data, ref info);
      return info;
    }

    #endregion
  }
}
