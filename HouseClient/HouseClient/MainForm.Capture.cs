/*
 * Drives collecting listings from outside sites. The collect button lets the user pick a site
 * list, and OpenSiteList shows its list page and hooks each listing link so a click opens that
 * listing in HouseViewForm. From that view, CaptureHouse asks Capture to run the site's extractor
 * over the loaded page. Capture then saves the pictures and the phone picture into a Capture
 * folder through SavePicture and returns the data, which HouseEdit shows for saving. A saved edit
 * reloads the main list.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using HouseClient.WebInfoExtracter.UI;
using HouseCommon.Plugin;

namespace HouseClient
{
    /// <summary>
    /// Collecting a listing: choose a site list (SelectHouseList), open one of its listings from the list page
    /// (HouseViewForm), and capture it with the site's extractor into HouseEdit.
    /// </summary>
    public partial class MainForm
    {
        private void btnCollect_Click(object sender, EventArgs e)
        {
            CollectHouse();
        }

        private void CollectHouse()
        {
            WebSiteUrl list;
            using (SelectHouseList select = new SelectHouseList())
            {
                select.ShowDialog(this);
                // Closing the dialog without a choice ends the command with nothing opened.
                if (!select.IsSelected)
                {
                    return;
                }
                list = select.CurrentItem;
            }
            OpenSiteList(list);
        }

        /// <summary>Shows the site's list page in the browse window; a click on one of its listings opens it in HouseViewForm.</summary>
        public static HouseListForm OpenSiteList(WebSiteUrl list)
        {
            HouseListForm form = new HouseListForm();
            form.Text = "采集房源 - " + list.WebSite.Name;
            form.Icon = ResourceManager.Icon;
            // The status object pairs the form with its site list and is kept in Tag for later
            // handlers.
            form.Tag = new HouseListStatusObject(form, list);
            form.CurUrl = list.GetListUrl();
            // This runs after every page load, so links are hooked again on each new list page;
            // reg starts null each time and CheckIsRightUrl may fill it by ref for reuse across
            // the links of that page.
            form.Browser.DocumentCompleted += delegate
            {
                System.Text.RegularExpressions.Regex reg = null;
                foreach (HtmlElement a in form.Browser.Document.GetElementsByTagName("a"))
                {
                    Uri href;
                    // Relative hrefs are resolved against the current page, and hrefs that don't
                    // form a URL are skipped.
                    if (!Uri.TryCreate(form.Browser.Url, a.GetAttribute("href"), out href))
                    {
                        continue;
                    }
                    string url = href.ToString();
                    if (!list.WebSite.CheckIsRightUrl(url, list.WebSiteType, ref reg))
                    {
                        continue;
                    }
                    string title = a.InnerText;
                    a.Click += delegate(object sender, HtmlElementEventArgs e)
                    {
                        // ReturnValue false stops the browser from following the link, so the list
                        // page stays put and the listing opens in its own window.
                        e.ReturnValue = false;
                        HouseViewForm.Show(list, url, form.CurUrl, title, 1);
                    };
                }
            };
            form.Nav();
            form.Show();
            return form;
        }

        /// <summary>The capture button of HouseViewForm: reads the shown listing with its site's extractor and opens it in HouseEdit.</summary>
        private void CaptureHouse(HouseViewForm form)
        {
            HouseData data = Capture(form);
            if (data == null)
            {
                MessageBox.Show(form, "请先打开一条房源的详细页面", form.Text);
                return;
            }
            using (HouseEdit edit = new HouseEdit())
            {
                edit.DataType = data.DataType;
                edit.BindHouseData(data);
                if (edit.ShowDialog(form) == DialogResult.OK)
                {
                    LoadHouses();
                }
            }
        }

        /// <summary>The listing shown in the form, read by its site's extractor with its pictures saved locally; null when the page is no listing of the site.</summary>
        public static HouseData Capture(HouseViewForm form)
        {
            // The view form's Tag must be a HouseListStatusObject, or this cast throws.
            WebSiteUrl list = ((HouseListStatusObject)form.Tag).CurrentUrl;
            WebBrowser browser = form.Browser;
            // With no page loaded, or a URL that CurrentReg rejects, no listing is shown and the
            // caller reports it; with no CurrentReg, any loaded page is read.
            if (browser.Document == null || browser.Url == null
                || (form.CurrentReg != null && !form.CurrentReg.IsMatch(browser.Url.ToString())))
            {
                return null;
            }
            HouseData data = list.WebSite.CreateExtractor();
            data.CurrentUrl = browser.Url.ToString();
            // Rent lists use the rent reader, and every other type goes to the sale reader.
            if (list.WebSiteType == WebSiteType.Rent)
            {
                data.GetRentData(browser);
            }
            else
            {
                data.GetSellData(browser);
            }

            HousePostData http = new HousePostData(Encoding.UTF8, new HttpClient());
            string folder = AppDataHelper.GetDataFile("Capture");
            Directory.CreateDirectory(folder);
            // Only pictures with a source URL and no local copy yet are downloaded, with relative
            // sources resolved against the listing URL; a failed download leaves LocalImage null.
            foreach (HouseImage img in data.AllImages)
            {
                if (string.IsNullOrEmpty(img.LocalImage) && !string.IsNullOrEmpty(img.Image))
                {
                    img.LocalImage = SavePicture(http, ToolSet.GetAbsoluteUrl(img.Image, data.CurrentUrl), data, folder, false);
                }
            }
            CustomerData customer = data.CustomerData;
            if (!string.IsNullOrEmpty(customer.CustomerTelImgUrl))
            {
                // If the download fails, the original URL is kept so the data still points at the
                // phone picture.
                customer.CustomerTelImgUrl = SavePicture(http, customer.CustomerTelImgUrl, data, folder, true) ?? customer.CustomerTelImgUrl;
            }
            return data;
        }

        /// <summary>Downloads a picture of the page into the folder; the phone picture is cut where the extractor places the number.</summary>
        private static string SavePicture(HousePostData http, string url, HouseData data, string folder, bool phone)
        {
            try
            {
                using (Image image = http.GetImage(url, data.CurrentUrl))
                {
                    if (image == null)
                    {
                        return null;
                    }
                    // A fresh GUID name keeps files from overwriting each other; pictures are
                    // saved as JPEG and the phone picture as PNG.
                    string file = Path.Combine(folder, Guid.NewGuid().ToString("N") + (phone ? ".png" : ".jpg"));
                    if (!phone)
                    {
                        image.Save(file, ImageFormat.Jpeg);
                        return file;
                    }
                    int x = 0, y = 0;
                    // The extractor gives an offset, and the image is drawn shifted by it onto a
                    // canvas enlarged by the same amounts: a 100x20 picture with x=5, y=0 becomes
                    // a 105x20 PNG with a 5-pixel strip at the left.
                    data.GetCapturePostion(image, ref x, ref y);
                    using (Bitmap part = new Bitmap(image.Width + x, image.Height + y))
                    using (Graphics g = Graphics.FromImage(part))
                    {
                        g.DrawImage(image, x, y, image.Width, image.Height);
                        part.Save(file, ImageFormat.Png);
                    }
                    return file;
                }
            }
            catch (Exception ex)
            {
                LogManager.Error("采集图片 " + url, ex);
                return null;
            }
        }
    }
}
