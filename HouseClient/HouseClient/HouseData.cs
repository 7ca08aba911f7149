using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace HouseClient
{
    /// <summary>
    /// One listing (sale or rent) as edited in HouseEdit and posted by the site classes. The page extractors derive from
    /// it and fill it from a loaded page (GetSellData/GetRentData). Its parts and lists are never null.
    /// </summary>
    public partial class HouseData
    {
        private static readonly string[] SubTypeNames = { "普通住宅", "别墅", "商铺", "写字楼", "厂房", "仓库", "土地", "车位" };

        /// <summary>A copy of the house that shares its pictures and parts.</summary>
        public HouseData Clone()
        {
            return (HouseData)MemberwiseClone();
        }

        public HouseDataType DataType;
        public HouseDataSubType SubType;
        public HouseExtType HouseExtType;
        public string Title;
        /// <summary>Estate name.</summary>
        public string AreaName;
        /// <summary>Description as HTML.</summary>
        public string Content;
        /// <summary>Sale price in 万, or rent per month.</summary>
        public float Price;
        public float BuildArea;
        /// <summary>Build year (GanjiSpiderForBrowser stores an age).</summary>
        public int HouseAge;
        public string Address;
        /// <summary>District.</summary>
        public string Wymc;
        /// <summary>Business area.</summary>
        public string CommName;
        public string HouseOri;
        public string FitmentType;
        /// <summary>Comma list; HouseEdit keeps its tags here.</summary>
        public string Traffic;
        public string UserDefineCode;
        public string Jzjg;
        public string Privilege;
        public string PropCompany;
        public string City;
        public string HouseCode;
        public string BuildType;
        public string Jyxz;
        public string IsRent;
        public string JZWX;
        /// <summary>Address of the page the listing was collected from.</summary>
        public string CurrentUrl;
        public float UseArea;
        public float PropFee;
        public float ServiceCharge;
        public bool IsDivisi;
        public bool IsHaveKey;
        public bool IsOverFiveYear;
        public bool IsResidence;
        public bool IsNewHouse;
        public bool IsOtherAgent;
        public HouseType HouseType = new HouseType();
        public HouseFloor HouseFloor = new HouseFloor();
        public RentData RentData = new RentData();
        public VillaData VillaData = new VillaData();
        public ShopData ShopData = new ShopData();
        public OfficeData OfficeData = new OfficeData();
        public CustomerData CustomerData = new CustomerData();
        /// <summary>Photos.</summary>
        public List<HouseImage> Images = new List<HouseImage>();
        /// <summary>Floor plans.</summary>
        public List<HouseImage> HouseTypeImages = new List<HouseImage>();
        /// <summary>Estate pictures.</summary>
        public List<HouseImage> AreaImages = new List<HouseImage>();

        /// <summary>The sub-type as the sites name it: 普通住宅, 别墅, 商铺, 写字楼, 厂房, 仓库, 土地, 车位, else 其他.</summary>
        public string SubTypeName
        {
            get
            {
                int i = (int)SubType;
                return i >= 0 && i < SubTypeNames.Length ? SubTypeNames[i] : "其他";
            }
        }

        /// <summary>The description as plain text: line breaks for br/p/div/li ends, other tags dropped, entities decoded.</summary>
        public string ContentText
        {
            get { return CrawlHelper.ClearHTML(Regex.Replace(Content ?? string.Empty, @"<br\s*/?>|</(p|div|li)>", "\r\n", RegexOptions.IgnoreCase)); }
        }

        /// <summary>The description FccsPost sends (the same HTML as Content).</summary>
        public string CustomerContent
        {
            get { return Content; }
        }

        /// <summary>The orientation without "朝", "向", "通透" and spaces: "朝南" → "南", "南北通透" → "南北".</summary>
        public string ShortHouseOri
        {
            get { return CrawlHelper.ClearStrings(HouseOri, "朝", "向", "通透", " ", "\u3000"); }
        }

        /// <summary>The fitment level as 毛坯, 简装, 中装, 精装 or 豪装; any other text unchanged.</summary>
        public string ShortFitmentType
        {
            get
            {
                string level = ShortGanjiFitmentType;
                return level == "毛" ? "毛坯" : level.Length == 1 && "简中精豪".Contains(level) ? level + "装" : level;
            }
        }

        /// <summary>The fitment level as Ganji's one-letter key: 毛, 简, 中, 精 or 豪; any other text unchanged.</summary>
        public string ShortGanjiFitmentType
        {
            get
            {
                string s = FitmentType ?? string.Empty;
                foreach (string level in new[] { "豪", "精", "中", "简", "毛" })
                {
                    if (s.Contains(level))
                    {
                        return level;
                    }
                }
                return s;
            }
        }

        /// <summary>Photos, floor plans and estate pictures in one list.</summary>
        public List<HouseImage> AllImages
        {
            get
            {
                List<HouseImage> all = new List<HouseImage>();
                foreach (List<HouseImage> list in new[] { Images, HouseTypeImages, AreaImages })
                {
                    if (list != null)
                    {
                        all.AddRange(list);
                    }
                }
                return all;
            }
        }

        public virtual void GetSellData(System.Windows.Forms.WebBrowser browser)
        {
        }

        public virtual void GetRentData(System.Windows.Forms.WebBrowser browser)
        {
        }

        /// <summary>Offset of the screenshot crop; the default keeps x and y.</summary>
        public virtual void GetCapturePostion(Image portrait, ref int x, ref int y)
        {
        }

        /// <summary>FccsPost reports each picture it uploads; nothing in the program shows per-picture progress.</summary>
        public void UpdateImageState(HousePostBase post, SiteUser user, HouseImage img)
        {
        }

        /// <summary>The label of a "label：value" text, trimmed; "" when there is no "：".</summary>
        public static string GetTitle(string text)
        {
            int i = text == null ? -1 : text.IndexOf('：');
            return i < 0 ? string.Empty : text.Substring(0, i).Trim();
        }

        /// <summary>The value of a "label：value" text, trimmed; the whole text when there is no "：".</summary>
        public static string GetInfo(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }
            int i = text.IndexOf('：');
            return text.Substring(i + 1).Trim();
        }

        /// <summary>The first number of a price text: "120万元" → 120, "2,500元/月(押一付三)" → 2500; 0 when none.</summary>
        public float GetPrice(string s)
        {
            return FirstNumber(s);
        }

        /// <summary>The first number of an area text: "89.5平方米" → 89.5; 0 when none.</summary>
        public float GetAreaSize(string s)
        {
            return FirstNumber(s);
        }

        /// <summary>The four-digit year of a text such as "建筑年代：2005年"; 0 when none.</summary>
        public int GetHouseYear(string s)
        {
            Match m = Regex.Match(s ?? string.Empty, @"(?<!\d)(1[89]|20)\d\d(?!\d)");
            return m.Success ? int.Parse(m.Value) : 0;
        }

        /// <summary>Fills HouseFloor from a floor text (see HouseFloor.Create1).</summary>
        public void GetFloor(string s)
        {
            HouseFloor = HouseFloor.Create1(s);
        }

        /// <summary>Adds a collected picture to the list its ImageType names; pictures without an address and repeats are skipped.</summary>
        public void AddPictureByHouseImage(HouseImage image)
        {
            if (image == null || (string.IsNullOrEmpty(image.Image) && string.IsNullOrEmpty(image.LocalImage)))
            {
                return;
            }
            foreach (HouseImage old in AllImages)
            {
                if (old.Image == image.Image && old.LocalImage == image.LocalImage)
                {
                    return;
                }
            }
            List<HouseImage> list = image.ImageType == HouseImageEnum.Main ? HouseTypeImages
                : image.ImageType == HouseImageEnum.Area ? AreaImages : Images;
            list.Add(image);
        }

        /// <summary>Adds the pictures of a browser element (an img, or an a/dd/div holding img elements).</summary>
        public void AddPicture(System.Windows.Forms.HtmlElement e)
        {
            if (e == null)
            {
                return;
            }
            List<System.Windows.Forms.HtmlElement> imgs = new List<System.Windows.Forms.HtmlElement>();
            if (string.Equals(e.TagName, "img", StringComparison.OrdinalIgnoreCase))
            {
                imgs.Add(e);
            }
            else
            {
                foreach (System.Windows.Forms.HtmlElement img in e.GetElementsByTagName("img"))
                {
                    imgs.Add(img);
                }
            }
            foreach (System.Windows.Forms.HtmlElement img in imgs)
            {
                HouseImage image = new HouseImage();
                image.Image = img.GetAttribute("src");
                string title = img.GetAttribute("alt");
                image.Title = string.IsNullOrEmpty(title) ? img.GetAttribute("title") : title;
                AddPictureByHouseImage(image);
            }
        }

        private static float FirstNumber(string s)
        {
            Match m = Regex.Match((s ?? string.Empty).Replace(",", string.Empty), @"\d+(\.\d+)?");
            float f;
            return m.Success && float.TryParse(m.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : 0;
        }
    }
}
