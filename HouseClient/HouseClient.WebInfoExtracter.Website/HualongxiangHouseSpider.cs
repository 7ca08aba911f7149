/*
 * Crawls listing pages of a housing site for rent or sale, turning each entry into a
 * RemindHouseInfo and filling it from its detail page. NextpageInit sets one root URL and a start
 * page per spider type, and may move the start page to a district link. GetInfoList reads the
 * entries on the current page, and GetInfo reuses HualongxiangSpiderForBrowser.GetData on the
 * detail URL. GetNextPageUrl returns an empty string, so this class supplies no next page link.
 */
using System;
using System.Collections.Generic;
using Openlab.Common.Utils;
using Openlab.Utils.Html;
using HouseClient.WebInfoExtracter.FieldExtracters;

namespace HouseClient.WebInfoExtracter.Website
{
  public class HualongxiangHouseSpider : Spider
  {
    public HualongxiangHouseSpider(SpiderKey spiderKey)
      : base(spiderKey)
    {
    }

    #region 初始化NextPage

    /// <summary>
    /// 初始化NextPage
    /// </summary>
    protected override void NextpageInit(Listpager listpager)
    {
      // RootUrl is shared by both spider types and only the start page differs; other spider types
      // keep the start page from the base initialization.
      base.NextpageInit(listpager);

      #region
      listpager.RootUrl = "http://fang.hualongxiang.com/";
      switch (listpager.Key.SpiderType)
      {
        case SpiderType.租赁采集:
          listpager.ListPageStartUrl = "http://fang.hualongxiang.com/zf/a1";
          break;
        case SpiderType.出售采集:
          listpager.ListPageStartUrl = "http://fang.hualongxiang.com/esf/a1";
          break;

      }
      #endregion

      #region 记录正确的url

      if (!string.IsNullOrEmpty(listpager.Key.Wymc))
      {
        string url = string.Empty;
        // The district name is tried as given and then with "区" appended; if neither link is found
        // on the start page, the start URL is kept and an error is logged.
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
                       "NextpageInit-hualongxiang-{0}-{1} not find wymc:{2} url:{3}",
                       listpager.Key.SubType,
                       listpager.Key.SpiderType,
                       listpager.Key.Wymc,
                       listpager.ListPageStartUrl));
        }
      }

      #endregion
    }

    #endregion

    protected override string GetNextPageUrl(Listpager listpager)
    {
      // No next link is read from the page; the result is always empty.
      string nextUrl = string.Empty;

      return nextUrl;
    }
    #region

    #region 得到房屋信息列表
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
          // Spider types other than rent or sale raise an exception rather than returning an empty
          // list.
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

      //得到需要的房屋信息列表
      foreach (HtmlElement hDiv in listpager.CurrPageHtmlDoc.GetElementsByTagName("div"))
      {
        //只找需要的层次 
        if (!CrawlHelper.EqualsString(hDiv.GetAttributeString("class", ""), "house_list")) continue;

        HtmlElement hDl = null;
        if (OpenlabHtmlHelper.TryGetTopHtmlElement(hDiv, "dl", ref hDl))
        {
          HtmlElement hLi = null;
          if (OpenlabHtmlHelper.TryGetTopHtmlElement(hDl, "li", ref hLi))
          {
            HtmlElement hA = null;
            if (OpenlabHtmlHelper.TryGetTopHtmlElement(hLi, "a", ref hA))
            {
              RemindHouseInfo info = new RemindHouseInfo(listpager.Key);
              info.PageURL = ToolSet.GetAbsoluteUrl(hA.GetAttributeString("href", "").Trim(), listpager.RootUrl);
              info.Title = hA.Text;

              string timeDetail = string.Empty;
              // The time is the first span text in the dl; an entry whose time is missing or
              // cannot be parsed is skipped.
              if (CrawlHelper.TrySubString3(hDl.HTML, "<span>", "</span>", ref timeDetail))
              {
                if (PerDataExtracter.TryParseTime(timeDetail, ref info))
                {
                  tmpInfoList.Add(info);
                }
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
      // Sale lists use the same markup as rent lists, so the same parser is used.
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
      // This class sets no encoding of its own, so the context reads the page with the _encode the
      // spider already holds.
      CollectContext context = new CollectContext(info, _encode);
      
      HouseData data = new HouseData();
      HualongxiangSpiderForBrowser.GetData(context, data);
      RemindHouseInfo.Adapter(data, ref info);
      return info;
    }

    #endregion

    #endregion
  }
}
