/*
 * Reads one listing page from a housing site and fills a HouseData with its type, title, price,
 * area, layout, floor, location and agent contact, by cutting text between fixed markers in the
 * page HTML. The browser overrides wrap the WebBrowser in a UTF-8 CollectContext and pass it to
 * the static GetData, which other code can also call with its own context and a separate
 * HouseData. Most panel fields are cut from one fragment taken once from the house_source_info
 * block, so every later panel lookup searches only that fragment. Fitment, orientation, age,
 * facilities, description and pictures are read only when the context reports IsBrowser.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Openlab.Utils.Html;
using HouseClient.WebInfoExtracter.FieldExtracters;
using System.Windows.Forms;
using HtmlElement = Openlab.Utils.Html.HtmlElement;

namespace HouseClient.WebInfoExtracter.Website
{
  public class CqqqSpiderForBrowser : HouseData
  {
    /// <summary>
    /// 获取售房数据
    /// </summary>
    public override void GetSellData(WebBrowser browser)
    {
      // Sale and rent pages share one layout here; the rent or sale type is decided from the URL
      // inside GetData, not by which override was called.
      GetData(browser);
    }

    /// <summary>
    /// 获取租房数据
    /// </summary>
    /// <param name="browser">网页浏览器控件</param>
    public override void GetRentData(WebBrowser browser)
    {
      GetData(browser);
    }

    #region

    /// <summary>
    /// 得到内容
    /// </summary>
    /// <param name="browser">网页浏览器控件</param>
    public void GetData(WebBrowser browser)
    {
      // The current instance is both the caller and the object that receives the extracted fields.
      CollectContext context = new CollectContext(browser, Encoding.UTF8);
      GetData(context, this);
    }

    public static void GetData(CollectContext context, HouseData data)
    {
      // A URL containing "=zu" marks a rental; every other URL is treated as a second-hand sale.
      if (context.PageUrl.Contains("=zu"))
      {
        data.DataType = HouseDataType.租赁;
      }
      else
      {
        data.DataType = HouseDataType.二手房;
      }

      #region 标题

      string title = string.Empty;
      // The title marker is an attribute value, so the second cut keeps only what follows the
      // first '>' before tags are stripped.
      if (CrawlHelper.TrySubString1(context.Html, "\"title\"", "</h2>", ref title))
      {
        if (CrawlHelper.TrySubString1(title, ">", "", ref title))
        {
          data.Title = CrawlHelper.ClearHTML(title);
        }
      }

      #endregion

      string houseInfoMain = string.Empty;
      // If the panel is not found, houseInfoMain stays empty and the panel lookups below fail to
      // match, leaving those fields unset.
      CrawlHelper.TrySubString1(context.Html, "house_source_info", "</ul>", ref houseInfoMain);//价格面板
      #region 价格

      string price = string.Empty;
      // The two price labels are matched by their last characters only, with rent stopping at a
      // half-width '(' and sale at a full-width '（'; when both match, the second parse runs last
      // on the same data.
      if (CrawlHelper.TrySubString1(houseInfoMain, "金：", "(", ref price))
      {
        PerDataExtracter.TryParsePrice(price, ref data);
      }

      if (CrawlHelper.TrySubString1(houseInfoMain, "价：", "（", ref price))
      {
        PerDataExtracter.TryParsePrice(price, ref data);
      }

      #endregion

      #region 面积

      string buildArea = string.Empty;
      if (CrawlHelper.TrySubString1(houseInfoMain, "积：", "</span>", ref buildArea))
      {
        PerDataExtracter.TryParseBuildArea(buildArea, ref data);
      }

      #endregion

      #region 户型
      string houseType = string.Empty;
      if (CrawlHelper.TrySubString1(houseInfoMain, "型：", "</li>", ref houseType))
      {
        PerDataExtracter.TryParseHouseType1(houseType, ref data);
      }
      #endregion

      #region 楼层
      string floor = string.Empty;
      if (CrawlHelper.TrySubString1(houseInfoMain, "楼层：", "</li>", ref floor))
      {
        PerDataExtracter.TryParseHouseFloor(floor, ref data);
      }
      #endregion

      #region 区属、小区、楼盘
      string area = string.Empty;
      string zone = string.Empty;
      string build = string.Empty;
      string wymc = string.Empty;
      if (CrawlHelper.TrySubString1(houseInfoMain, "楼盘名称：", "</li>", ref wymc))
      {
        // Link ends become ';' before tags are stripped; the name is the text before the
        // full-width '（' and the bracketed part becomes the address, e.g. "X（Y）" gives AreaName X
        // and Address Y.
        wymc = wymc.Replace("</a>", ";");
        wymc = CrawlHelper.ClearHTML(wymc);  //清除HTML标记
        string area_zone_build = wymc;
        CrawlHelper.TrySubString1(area_zone_build, "", "（", ref area);
        CrawlHelper.TrySubString1(area_zone_build, "（", "）", ref zone);
        data.AreaName = area;
        data.Address = zone;
      }

      #endregion

      #region 经纪人

      string customer = string.Empty;
      if (CrawlHelper.TrySubString1(context.Html, "full phone\"", "</li>", ref customer))
      {
        if (CrawlHelper.TrySubString1(customer, ">", "", ref customer))
        {
          data.CustomerData.CustomerTel = customer;
        }
      }

      #endregion

      #region html
      // The customer variable is reused here; if this block fails to match, the phone already
      // stored stays and only the agent name is left unset.
      if (CrawlHelper.TrySubString1(context.Html, "\"first mt10\"", "</p>", ref customer))
      {
        if (CrawlHelper.TrySubString1(customer, ">", "", ref customer))
        {
          // ClearHtmlAndStrings is also given ">" so that string is stripped along with the tags.
          customer = CrawlHelper.ClearHtmlAndStrings(customer, ">");
          data.CustomerData.Customer = customer;
        }
      }
      #endregion

      if (context.IsBrowser)
      {
        #region 装修
        string fitment = string.Empty;
        if (CrawlHelper.TrySubString1(houseInfoMain, "装修：", "</li>", ref fitment))
        {
          data.FitmentType = CrawlHelper.ClearHTML(fitment);
        }
        #endregion

        #region 朝向
        string orientation = string.Empty;
        if (CrawlHelper.TrySubString1(houseInfoMain, "朝向：", "</li>", ref orientation))
        {
          data.HouseOri = CrawlHelper.ClearHTML(orientation);
        }
        #endregion

        #region 房龄
        string fwnx = string.Empty;
        if (CrawlHelper.TrySubString1(houseInfoMain, "年代：", "</li>", ref fwnx))
        {
          data.HouseAge = PerDataExtracter.ParseHouseYear(fwnx);
        }
        #endregion

        #region 配套
        string have = string.Empty;
        if (CrawlHelper.TrySubString1(houseInfoMain, "配套设施：", "</li>", ref have))
        {
          have = CrawlHelper.ClearHTML(have);
          // Facilities are split on the Chinese enumeration comma and appended, so calling this
          // twice on the same data adds to the list rather than replacing it.
          data.RentData.HouseHave.AddRange(have.Split('、'));
        }
        #endregion
        #region 备注

        HtmlElement hDescription = null;
        if (OpenlabHtmlHelper.TryGetHtmlElement(context.HtmlDocument, TryGetHEByTagEnum.Id属性, "div", "mb15 detail f14", ref hDescription))
        {
          data.Content = hDescription.HTML;
        }
        #endregion

        #region 图片
        List<HtmlElement> detailPicDivHes = context.HtmlDocument.GetElementsByTagName("p");
        // Only paragraphs whose class is exactly "mb15" are photo holders; the first img inside
        // each becomes one picture, with an empty src if the attribute is missing.
        foreach (HtmlElement detailPicDivHe in detailPicDivHes)
        {
          if (CrawlHelper.EqualsString(detailPicDivHe.CssClass, "mb15"))
          {
            HtmlElement imgHe = null;
            if (OpenlabHtmlHelper.TryGetTopHtmlElement(detailPicDivHe, "img", ref imgHe))
            {
              HouseImage image = new HouseImage();
              image.Image = imgHe.GetAttributeString("src", "");
              data.AddPictureByHouseImage(image);
            }
          }
        }
        #endregion
      }

    }

    #endregion
  }
}
