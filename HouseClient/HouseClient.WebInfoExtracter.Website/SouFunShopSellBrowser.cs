/*
 * Fills a listing object from the HTML of a shop-for-sale detail page. The constructor removes two
 * style fragments before parsing and marks the listing as a shop sale. SetData then picks the page
 * layout by whether dl.price exists, and reads the title, description, labelled fact rows, contact
 * and pictures with selectors chosen for that layout. Each lookup is optional: a missing element
 * leaves its field as it was.
 */
using System.Collections.Generic;
using Openlab.Utils.Html;

namespace HouseClient.WebInfoExtracter.Website
{
    /// <summary>
    /// SouFun shop for sale: the two page layouts of its siblings (dl.price/dl.house/dl.card with input#mobile, or
    /// div.title/div.describe mt10/div.base_info with b#agentname and b#phone).
    /// </summary>
    public class SouFunShopSellBrowser
    {
        /// <summary>
        /// The listing being filled; the caller passes it in and reads the results after SetData.
        /// </summary>
        private readonly SouFunSpiderForBrowser _houseData;
        private readonly HtmlDocument _htmlDocument;

        public SouFunShopSellBrowser(SouFunSpiderForBrowser houseData, string html)
        {
            _houseData = houseData;
            // These fragments are removed from the raw text before HtmlDocument.Create parses it.
            html = CrawlHelper.ClearStrings(html, "</style=\"margin:>", "<style=\"MARGIN: 0px 0px 0px 6px\">");
            _htmlDocument = HtmlDocument.Create(html);
            _houseData.SubType = HouseDataSubType.ShopHouse;
            _houseData.DataType = HouseDataType.Sell;
        }

        public void SetData()
        {
            HtmlElement price = null;
            // layout1 is true only when a dl.price block exists, and every later step branches on
            // it.
            bool layout1 = OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "dl", "price", ref price);
            HtmlElement e = null;
            // e is reused: it first holds the title div, then TryGetTopHtmlElement replaces it
            // with that div's top h1.
            if (OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "div", layout1 ? "title flc" : "title", ref e)
                && OpenlabHtmlHelper.TryGetTopHtmlElement(e, "h1", ref e))
            {
                _houseData.Title = e.Text.Trim();
            }
            if (layout1 && OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "div", "beizhu", ref e))
            {
                _houseData.Content = e.HTML;
            }
            else if (!layout1 && OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "div", "describe mt10", ref e)
                && OpenlabHtmlHelper.TryGetTopHtmlElement(e, "div", ref e))
            {
                _houseData.Content = e.HTML;
            }

            var rows = new List<HtmlElement>();
            // In layout1 the fact rows come from dl.price and dl.house; otherwise they come from
            // div.base_info. A block that is not found is skipped.
            foreach (string[] block in layout1 ? new[] { new[] { "dl", "price" }, new[] { "dl", "house" } } : new[] { new[] { "div", "base_info" } })
            {
                if (!OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, block[0], block[1], ref e))
                {
                    continue;
                }
                // All dt rows of a block come first, then all dd rows; each row's text carries
                // both a label and a value.
                rows.AddRange(e.GetElementsByTagName("dt"));
                rows.AddRange(e.GetElementsByTagName("dd"));
            }
            foreach (HtmlElement row in rows)
            {
                string info = HouseData.GetInfo(row.Text);
                switch (CrawlHelper.ClearStrings(HouseData.GetTitle(row.Text), "　", " "))
                {
                    case "总价":
                        _houseData.Price = _houseData.GetPrice(info);
                        break;
                    case "建筑面积":
                        _houseData.BuildArea = _houseData.GetAreaSize(info);
                        break;
                    // Both name labels hold "name (district area)" text, which SetPlace splits up.
                    case "商铺名称":
                    case "楼盘名称":
                        SetPlace(info);
                        break;
                    case "地址":
                        _houseData.Address = info;
                        break;
                    case "楼层":
                        _houseData.GetFloor(info);
                        break;
                    case "装修":
                        _houseData.FitmentType = info;
                        break;
                    case "配套设施":
                        // The "暂无资料" placeholder adds nothing. Slashes and full-width commas
                        // become commas before splitting, so "a/b，c" adds a, b and c.
                        if (info != "暂无资料")
                        {
                            _houseData.RentData.HouseHave.AddRange(info.Replace('/', ',').Replace('，', ',').Split(','));
                        }
                        break;
                }
            }

            string customer = string.Empty;
            // The contact name is the text between "联系人：" and the next "<" in the card's HTML,
            // after spaces are removed.
            if (layout1 && OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameCssClass, "dl", "card", ref e)
                && CrawlHelper.TrySubString1(CrawlHelper.ClearStrings(e.HTML, "　", " "), "联系人：", "<", ref customer))
            {
                _houseData.CustomerData.Customer = customer;
            }
            if (layout1 && OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameId, "input", "mobile", ref e))
            {
                // The phone is read from the value attribute of input#mobile, or is empty when
                // that attribute is missing.
                _houseData.CustomerData.CustomerTel = e.GetAttributeString("value", string.Empty);
            }
            if (!layout1 && OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameId, "b", "agentname", ref e))
            {
                _houseData.CustomerData.Customer = CrawlHelper.ClearStrings(e.Text, "联系人:");
            }
            if (!layout1 && OpenlabHtmlHelper.TryGetHtmlElement(_htmlDocument, TryGetHEByTagEnum.TagNameId, "b", "phone", ref e))
            {
                _houseData.CustomerData.CustomerTel = CrawlHelper.ClearStrings(e.Text, "手机:");
            }

            // Pictures come from dl.xqpic in layout1 and from div.img otherwise. The class
            // attribute is compared as a whole string, so an element with more than one class is
            // skipped.
            foreach (HtmlElement gallery in _htmlDocument.GetElementsByTagName(layout1 ? "dl" : "div"))
            {
                if (gallery.GetAttributeString("class", string.Empty) != (layout1 ? "xqpic" : "img"))
                {
                    continue;
                }
                foreach (HtmlElement img in gallery.GetElementsByTagName("img"))
                    _houseData.AddPictureByHouseImage(HouseDataHelper.GetHouseImageByImageHE(img));
            }
        }

        /// <summary>"Estate (district business-area)" → AreaName, Wymc, CommName.</summary>
        private void SetPlace(string info)
        {
            // Splits at the first "(" only. "Plaza (East Center)" gives AreaName "Plaza". Then
            // "East Center)" is trimmed and loses its ")" before splitting at the first space,
            // giving Wymc "East" and CommName "Center". With no "(", only AreaName is set; with no
            // space inside, only Wymc is set.
            string[] parts = info.Split(new[] { '(' }, 2);
            _houseData.AreaName = parts[0].Trim();
            if (parts.Length < 2)
            {
                return;
            }
            string[] inner = parts[1].Trim().TrimEnd(')').Split(new[] { ' ' }, 2);
            _houseData.Wymc = inner[0].Trim();
            if (inner.Length == 2)
            {
                _houseData.CommName = inner[1].Trim();
            }
        }
    }
}
