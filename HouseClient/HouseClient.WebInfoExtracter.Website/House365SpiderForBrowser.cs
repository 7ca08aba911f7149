/*
 * Extracts a listing from a housing portal's detail page into HouseData, where the page layout
 * differs by city and by rent or sale. GetData chooses between two parsers from substrings of the
 * URL: GetData1 reads the layout with the fy_name title and fy_tab2 panel, and GetData2 reads the
 * layout with the titleT title and houseInfoMain panel. Both parsers set the data type from
 * whether the URL contains "rent", cut one panel fragment that most field lookups search, and read
 * agent contact from the whole page. Fitment, description, pictures and similar fields are read
 * only when the context reports IsBrowser.
 */
using System;
using System.Text;

using Openlab.Utils.Html;
using HouseClient.WebInfoExtracter.FieldExtracters;
using System.Windows.Forms;
using HtmlElement = Openlab.Utils.Html.HtmlElement;

namespace HouseClient.WebInfoExtracter.Website
{
  public class House365SpiderForBrowser : HouseData
  {
    /// <summary>
    /// 获取售房数据
    /// </summary>
    public override void GetSellData(WebBrowser browser)
    {
      // The sale and rent overrides do the same work; the layout and data type are decided from
      // the URL.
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

    #region GetData
    /// <summary>
    /// 得到内容
    /// </summary>
    /// <param name="browser">网页浏览器控件</param>
    public void GetData(WebBrowser browser)
    {
      // GB2312 is used as the page encoding, and the instance itself receives the fields.
      CollectContext context = new CollectContext(browser, Encoding.GetEncoding("gb2312"));
      GetData(context, this);
    }

    public static void GetData(CollectContext context, HouseData data)
    {
      // A URL with "cz." uses GetData1 for rent and GetData2 for sale; one with "hz." always uses
      // GetData2; any other URL uses GetData2 for rent and GetData1 for sale. The "cz." test runs
      // first, so a URL containing both markers follows the "cz." rule.
      if (context.PageUrl.Contains("cz."))
      {
        if (context.PageUrl.Contains("rent"))
        {
          GetData1(context, data);
        }
        else
        {
          GetData2(context, data);
        }
      }
      else if (context.PageUrl.Contains("hz."))
      {
        if (context.PageUrl.Contains("rent"))
        {
          GetData2(context, data);
        }
        else
        {
          GetData2(context, data);
        }
      }
      else
      {
        if (context.PageUrl.Contains("rent"))
        {
          GetData2(context, data);
        }
        else
        {
          GetData1(context, data);
        }
      }

    }

    public static void GetData1(CollectContext context, HouseData data)
    {
      #region 类型
      // Any URL containing "rent" is a rental; every other URL is treated as a second-hand sale.
      if (context.PageUrl.Contains("rent"))
      {
        data.DataType = HouseDataType.租赁;
      }
      else
      {
        data.DataType = HouseDataType.二手房;
      }
      #endregion

      #region 标题

      string title = string.Empty;
      // The title marker is an attribute value, so only the text after the first '>' is kept
      // before tags are stripped.
      if (CrawlHelper.TrySubString1(context.Html, "\"fy_name\"", "</h1>", ref title))
      {
        if (CrawlHelper.TrySubString1(title, ">", "", ref title))
        {
          data.Title = CrawlHelper.ClearHTML(title);
        }
      }

      #endregion

      string houseInfoMain = string.Empty;
      // The panel runs from the fy_tab2 block up to the nav2 marker; if it is missing, the panel
      // lookups below find nothing and their fields stay unset.
      CrawlHelper.TrySubString1(context.Html, "\"fy_tab2\"", "\"nav2\"", ref houseInfoMain);//价格面板
      #region 价格

      string price = string.Empty;
      // The sale label and the rent label ending in "金：" are both tried; if both match, the rent
      // parse runs second on the same data.
      if (CrawlHelper.TrySubString1(houseInfoMain, "售价：", "</span>", ref price))
      {
        PerDataExtracter.TryParsePrice(price, ref data);
      }
      if (CrawlHelper.TrySubString1(houseInfoMain, "金：", "</span>", ref price))
      {
        PerDataExtracter.TryParsePrice(price, ref data);
      }
      #endregion

      #region 面积

      string buildArea = string.Empty;
      if (CrawlHelper.TrySubString1(houseInfoMain, "面积：", "</td>", ref buildArea))
      {
        PerDataExtracter.TryParseBuildArea(buildArea, ref data);
      }

      #endregion

      #region 户型
      string houseType = string.Empty;
      if (CrawlHelper.TrySubString1(houseInfoMain, "户型：", "</td>", ref houseType))
      {
        // Layouts written with "房" are rewritten with "室" first, e.g. "3房2厅" becomes "3室2厅",
        // before the shared layout parser reads them.
        houseType = houseType.Replace("房", "室");
        PerDataExtracter.TryParseHouseType1(houseType, ref data);
      }
      #endregion

      #region 楼层
      string floor = string.Empty;
      if (CrawlHelper.TrySubString1(houseInfoMain, "楼层：", "</td>", ref floor))
      {
        // 中银大厦2号楼/16-16 楼层 
        if (floor.Contains("-"))
        {
          // Only the text after the first '-' is passed to the floor parser, so the building part
          // and the first number are dropped.
          CrawlHelper.TrySubString1(floor, "-", "", ref floor);
        }
        PerDataExtracter.TryParseHouseFloor(floor, ref data);
      }
      #endregion

      #region 区属、小区、楼盘
      string area = string.Empty;
      // For rentals the district cell holds links that become ';'-separated once each "</a>" is
      // replaced: the first part becomes Wymc and the second CommName, and a single link fills
      // only Wymc.
      if (data.DataType == HouseDataType.租赁)
      {
        if (CrawlHelper.TrySubString1(houseInfoMain, "区属：", "</td>", ref area))
        {
          area = area.Replace("</a>", ";");
          area = CrawlHelper.ClearHTML(area);
          string[] strs = area.Split(';');
          if (strs.Length > 0)
          {
            data.Wymc = strs[0];
          }
          if (strs.Length > 1)
          {
            data.CommName = strs[1];
          }
        }
        if (CrawlHelper.TrySubString1(houseInfoMain, "小区：", "</td>", ref area))
        {
          data.AreaName = CrawlHelper.ClearHTML(area);
        }
        if (CrawlHelper.TrySubString1(houseInfoMain, "地址：", "</td>", ref area))
        {
          data.Address = CrawlHelper.ClearHTML(area);
        }
      }
      else
      {
        if (CrawlHelper.TrySubString1(houseInfoMain, "区属：", "</td>", ref area))
        {
          data.Wymc = CrawlHelper.ClearHTML(area);
        }
        if (CrawlHelper.TrySubString1(houseInfoMain, "板块：", "</td>", ref area))
        {
          data.CommName = CrawlHelper.ClearHTML(area);
        }
        if (CrawlHelper.TrySubString1(houseInfoMain, "小区：", "</td>", ref area))
        {
          data.AreaName = CrawlHelper.ClearHTML(area);
        }
        // The address comes from the rest of the 小区 row: the text after the first "</td>", then
        // after the first "</a>" in that tail, with remaining link ends turned into ';' and then
        // stripped along with tags.
        if (CrawlHelper.TrySubString1(houseInfoMain, "小区：", "</tr>", ref area))
        {
          if (CrawlHelper.TrySubString1(area, "</td>", "", ref area))
          {
            if (CrawlHelper.TrySubString1(area, "</a>", "", ref area))
            {
              area = area.Replace("</a>", ";");
              area = CrawlHelper.ClearHTML(area);
              area = CrawlHelper.ClearHtmlAndStrings(area, ";");
              data.Address = CrawlHelper.ClearHTML(area);
            }
          }

        }
      }
      #endregion

      #region 经纪人
      string customer = string.Empty;
      // The leading '>' in the label keeps the match on visible cell text.
      if (CrawlHelper.TrySubString1(context.Html, ">联系人：", "</td>", ref customer))
      {
        data.CustomerData.Customer = CrawlHelper.ClearHTML(customer);
      }

      #endregion

      #region 联系电话
      string customerTel = string.Empty;
      if (CrawlHelper.TrySubString1(context.Html, ">电话：", "</td>", ref customerTel))
      {
        data.CustomerData.CustomerTel = CrawlHelper.ClearHTML(customerTel);
      }
      else if (CrawlHelper.TrySubString1(context.Html, "\"tel_num1\"", "</td>", ref customerTel))
      {
        // This fallback runs only when no ">电话：" label was found; the number then comes from the
        // tel_num1 element.
        if (CrawlHelper.TrySubString1(customerTel, ">", "", ref customerTel))
        {
          data.CustomerData.CustomerTel = CrawlHelper.ClearHTML(customerTel);
        }
      }
      #endregion

      if (context.IsBrowser)
      {
        #region 租赁类型
        // Rent type is only ever set to 整租 here; a mode cell without "整" leaves RentType as it
        // was.
        if (data.DataType == HouseDataType.租赁)
        {
          string rentType = string.Empty;
          if (CrawlHelper.TrySubString1(houseInfoMain, "方式：", "</td>", ref rentType))
          {
            if (CrawlHelper.ContainsString(rentType, "整"))
            {
              data.RentData.RentType = RentType.整租;
            }
          }
        }
        #endregion

        #region 装修
        string fitment = string.Empty;
        if (CrawlHelper.TrySubString1(houseInfoMain, "装修：", "</td>", ref fitment))
        {
          // Fitment is stored as cut, without removing HTML tags.
          data.FitmentType = fitment;
        }
        #endregion

        #region 房龄
        string age = string.Empty;
        if (CrawlHelper.TrySubString1(houseInfoMain, "年代：", "</td>", ref age))
        {
          data.HouseAge = PerDataExtracter.ParseHouseYear(age);
        }
        #endregion

        #region 朝向
        string orientation = string.Empty;
        if (CrawlHelper.TrySubString1(houseInfoMain, "朝向：", "</td>", ref orientation))
        {
          data.HouseOri = CrawlHelper.ClearHTML(orientation);
        }
        #endregion

        #region 描述

        HtmlElement hDescription = null;
        // The description block is looked up by the name "remark" and stored with its markup.
        if (OpenlabHtmlHelper.TryGetHtmlElement(context.HtmlDocument, TryGetHEByTagEnum.名称, "div", "remark", ref hDescription))
        {
          data.Content = hDescription.HTML;
        }
        #endregion

        #region 图片
        // Every image on the page whose HTML contains "drawImage" is treated as a listing photo.
        foreach (HtmlElement imgHe in context.HtmlDocument.GetElementsByTagName("img"))
        {
          if (CrawlHelper.ContainsString(imgHe.HTML, "drawImage"))
          {
            data.AddPictureByHouseImage(PerDataExtracter.ParseHouseImageByImageHtmlElement(imgHe));
          }

        }
        #endregion
      }



    }

    public static void GetData2(CollectContext context, HouseData data)
    {
      #region 类型
      if (context.PageUrl.Contains("rent"))
      {
        data.DataType = HouseDataType.租赁;
      }
      else
      {
        data.DataType = HouseDataType.二手房;
      }
      #endregion

      #region 标题

      string title = string.Empty;
      // This layout puts the title in an h4 after the titleT marker.
      if (CrawlHelper.TrySubString1(context.Html, "\"titleT\"", "</h4>", ref title))
      {
        if (CrawlHelper.TrySubString1(title, ">", "", ref title))
        {
          data.Title = CrawlHelper.ClearHTML(title);
        }
      }

      #endregion

      string houseInfoMain = string.Empty;
      // The panel runs from houseInfoMain up to the functionIco marker; a missing panel leaves the
      // panel fields unset.
      CrawlHelper.TrySubString1(context.Html, "\"houseInfoMain\"", "\"functionIco\"", ref houseInfoMain);//价格面板
      #region 价格

      string price = string.Empty;
      // "价格：" and "总价：" are tried in turn; when both match, the total price is parsed last.
      if (CrawlHelper.TrySubString1(houseInfoMain, "价格：", "</span>", ref price))
      {
        PerDataExtracter.TryParsePrice(price, ref data);
      }
      if (CrawlHelper.TrySubString1(houseInfoMain, "总价：", "</span>", ref price))
      {
        PerDataExtracter.TryParsePrice(price, ref data);
      }
      #endregion

      #region 面积

      string buildArea = string.Empty;
      // The area cut stops at the ㎡ sign, so the unit is not passed to the area parser.
      if (CrawlHelper.TrySubString1(houseInfoMain, "面积：", "㎡", ref buildArea))
      {
        PerDataExtracter.TryParseBuildArea(buildArea, ref data);
      }

      #endregion

      #region 户型
      string houseType = string.Empty;
      if (CrawlHelper.TrySubString1(houseInfoMain, "户型：", "</dd>", ref houseType))
      {
        PerDataExtracter.TryParseHouseType1(houseType, ref data);
      }
      #endregion

      #region 楼层
      string floor = string.Empty;
      if (CrawlHelper.TrySubString1(houseInfoMain, "楼层：", "</dd>", ref floor))
      {
        PerDataExtracter.TryParseHouseFloor(floor, ref data);
      }
      #endregion

      #region 区属、小区、楼盘
      string area = string.Empty;
      if (data.DataType == HouseDataType.租赁)
      {
        if (CrawlHelper.TrySubString1(houseInfoMain, "区域：", "</dd>", ref area))
        {
          area = CrawlHelper.ClearHTML(area);
          // For rentals the cleaned 区域 text is split on '/', e.g. "A/B" gives Wymc A and CommName
          // B.
          string[] strs = area.Split('/');
          if (strs.Length > 0)
          {
            data.Wymc = strs[0];
          }
          if (strs.Length > 1)
          {
            data.CommName = strs[1];
          }
        }
        if (CrawlHelper.TrySubString1(houseInfoMain, "小区：", "</dd>", ref area))
        {
          // The 小区 cell also carries "更多租房" and an escaped '>', which are removed from the name
          // along with tags.
          data.AreaName = CrawlHelper.ClearHtmlAndStrings(area, "更多租房", "&gt;");
        }
      }
      else
      {
        if (CrawlHelper.TrySubString1(houseInfoMain, "小区：", "</dd>", ref area))
        {
          // For sales the estate name is the part before '(' when there is one; the district pair
          // sits inside the brackets.
          if (area.Contains("("))
          {
            CrawlHelper.TrySubString1(area, "", "(", ref area);
            data.AreaName = CrawlHelper.ClearHTML(area);
          }
          else
          {
            data.AreaName = CrawlHelper.ClearHTML(area);
          }
        }
        // The area variable was overwritten above, so the cell is cut again from the panel before
        // the bracketed part is read and split into Wymc and CommName at the link ends.
        if (CrawlHelper.TrySubString1(houseInfoMain, "小区：", "</dd>", ref area))
        {
          if (CrawlHelper.TrySubString1(area, "(", ")", ref area))
          {
            area = area.Replace("</a>", ";");
            area = CrawlHelper.ClearHTML(area);
            string[] strs = area.Split(';');
            if (strs.Length > 0)
            {
              data.Wymc = strs[0];
            }
            if (strs.Length > 1)
            {
              data.CommName = strs[1];
            }
          }
        }
      }
      #endregion

      #region 经纪人

      string customerTel = string.Empty;
      string customerName = string.Empty;
      // The agent box is cut up to the next "function" text and copied into customerTel before
      // customerName is narrowed, so both cuts start from the same fragment. The text from the
      // first "<p" to "<span" is stored as the phone, and the text inside the "name" element is
      // stored as the agent.
      if (CrawlHelper.TrySubString1(context.Html, "telephoneBox telephoneBoxBottom", "function", ref customerName))
      {
        customerTel = customerName;
        if (CrawlHelper.TrySubString1(customerName, "<p", "<span", ref customerName))
        {
          if (CrawlHelper.TrySubString1(customerName, ">", "", ref customerName))
          {
            data.CustomerData.CustomerTel = customerName;
          }
        }
        if (CrawlHelper.TrySubString1(customerTel, "\"name\"", "<", ref customerTel))
        {
          if (CrawlHelper.TrySubString1(customerTel, ">", "", ref customerTel))
          {
            data.CustomerData.Customer = customerTel;
          }
        }
      }
      else
      {
        // Without the agent box, the phone is the link text of the "telephone" element, and the
        // name follows the "name" marker inside the same cut.
        string telephone = string.Empty;
        CrawlHelper.TrySubString1(context.Html, "\"telephone\"", "</a>", ref telephone);
        if (CrawlHelper.TrySubString1(telephone, ">", "<", ref customerTel))
        {
          data.CustomerData.CustomerTel = customerTel;
        }
        if (CrawlHelper.TrySubString1(telephone, "name", "", ref customerName))
        {
          if (CrawlHelper.TrySubString3(customerName, ">", "", ref customerName))
          {
            data.CustomerData.Customer = customerName;
          }
        }
      }
      #endregion

      if (context.IsBrowser)
      {
        #region 租赁类型
        // Unlike GetData1, this test scans the whole page, so "整租" anywhere on it marks a
        // whole-flat rental.
        if (CrawlHelper.ContainsString(context.Html, "整租"))
        {
          data.RentData.RentType = RentType.整租;
        }
        #endregion

        #region 装修
        string fitment = string.Empty;
        if (CrawlHelper.TrySubString1(houseInfoMain, "装修：", "</dd>", ref fitment))
        {
          data.FitmentType = CrawlHelper.ClearHTML(fitment);
        }
        #endregion

        #region 描述
        HtmlElement hDescription = null;
        // Description and photos are both read from inside houseDetailsBox; without that block
        // neither is set.
        if (OpenlabHtmlHelper.TryGetHtmlElement(context.HtmlDocument, TryGetHEByTagEnum.Id属性, "div", "houseDetailsBox", ref hDescription))
        {
          HtmlElement htmlret = null;
          if (OpenlabHtmlHelper.TryGetHtmlElement(hDescription, TryGetHEByTagEnum.Id属性, "div", "text", ref htmlret))
          {
            data.Content = htmlret.HTML;
          }

          //图片
          foreach (HtmlElement imgHe in hDescription.GetElementsByTagName("div"))
          {
            // Each div whose class is exactly "photoBox" contributes the first img inside it as
            // one picture.
            if (CrawlHelper.EqualsString(imgHe.CssClass, "photoBox"))
            {
              HtmlElement imgchildHe = null;
              if (OpenlabHtmlHelper.TryGetTopHtmlElement(imgHe, "img", ref imgchildHe))
              {
                data.AddPictureByHouseImage(PerDataExtracter.ParseHouseImageByImageHtmlElement(imgchildHe));
              }
            }
          }

        }
        #endregion
      }



    }
    #endregion
  }
}
