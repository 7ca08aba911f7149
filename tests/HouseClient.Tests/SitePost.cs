using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HousePost.Model;
using Xunit;

namespace HouseClient.Tests
{
    /// <summary>Houses of the tests' making and a post through the program's own driver, against the stand-in.</summary>
    public static class SitePost
    {
        static SitePost()
        {
            if (Environment.GetEnvironmentVariable("HOUSECLIENT_DATA") == null)
                Environment.SetEnvironmentVariable("HOUSECLIENT_DATA", Path.Combine(Path.GetTempPath(), "hc-tests-" + Guid.NewGuid().ToString("N")));
        }

        /// <summary>A picture file in the data folder (a small JPEG).</summary>
        public static string ImageFile(string name)
        {
            string path = AppDataHelper.GetDataFile(name);
            if (!File.Exists(path))
                using (Bitmap bmp = new Bitmap(8, 8))
                    bmp.Save(path, ImageFormat.Jpeg);
            return path;
        }

        /// <summary>A sale (or rent) flat: 3室2厅1卫, floor 5 of 18, built 2008, two photos.</summary>
        public static HouseData NewHouse(bool sell = true)
        {
            HouseData house = new HouseData
            {
                DataType = sell ? HouseDataType.Sell : HouseDataType.Rent,
                SubType = HouseDataSubType.House,
                Title = sell ? "银海花园三房出售" : "银海花园三房出租",
                AreaName = "银海花园",
                Wymc = "银海区",
                CommName = "北部湾",
                Address = "北海大道8号",
                BuildArea = 100,
                UseArea = 90,
                Price = sell ? 120 : 2500,
                HouseAge = 2008,
                HouseOri = "南北",
                FitmentType = "精装修",
                Content = "<p>南北通透，交通方便</p>",
            };
            house.HouseType.RoomCount = 3;
            house.HouseType.OfficeCount = 2;
            house.HouseType.ToiletCount = 1;
            house.HouseFloor.ProFloor = 5;
            house.HouseFloor.FloorNum = 18;
            house.Images.Add(new HouseImage { LocalImage = ImageFile("photo1.jpg"), Title = "客厅", ImageType = HouseImageEnum.House });
            house.Images.Add(new HouseImage { LocalImage = ImageFile("photo2.jpg"), Title = "卧室", ImageType = HouseImageEnum.House });
            return house;
        }

        /// <summary>
        /// Sets the site's account and the user's contact data, then runs the driver as MainForm does (post, delete or
        /// refresh) and gives each finished item's status.
        /// </summary>
        public static List<HousePostStatus> Post(int houseId, HouseData house, int siteId, string user, string cityId,
            PostStatus action = PostStatus.发布, Control ui = null, string password = "pw")
        {
            StandIn.Start();
            SiteUser account = PostEnableSiteManage.Instance.GetSiteUser(siteId);
            account.UserName = user;
            account.Password = password;
            account.CityId = cityId;
            HouseGlobal.CurrentUser.MobileNO = "13800000000";
            HouseGlobal.CurrentUser.DisplayName = "张三";
            List<HousePostStatus> results = new List<HousePostStatus>();
            PostDriver driver = new PostDriver(ui);
            driver.ItemFinished += (site, status) => results.Add(status);
            driver.Run(houseId, house, new List<PostWebSite> { PostWebSiteManager.Instance.GetPostWebSite(siteId) }, action);
            return results;
        }
    
        /// <summary>A captcha answer: the code that the stand-in drew, as a user reads it off the image.</summary>
        public const string Shown = null;

        /// <summary>A captcha answer: click 换一张; the prompts get 换一张 when a new image is shown, else 同一张.</summary>
        public const string Another = "换一张";

        /// <summary>
        /// Runs work (given the window to hand to the driver) on a worker thread under a window that answers each captcha
        /// dialog it owns with the next code (the last one repeats; Shown types the code drawn); prompts, when given, gets each answered dialog's
        /// prompt. The work must end within the given seconds.
        /// </summary>
        public static T WithCaptcha<T>(int seconds, List<string> prompts, Func<Control, T> work, params string[] codes)
        {
            T result = default(T);
            int next = 0;
            Image before = null;
            Thread ui = new Thread(() =>
            {
                Form host = new Form { ShowInTaskbar = false };
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (InputImageCodeForm dialog in host.OwnedForms.OfType<InputImageCodeForm>())
                        if (dialog.txtCode.Text.Length == 0 && dialog.Controls.OfType<Button>().All(b => b.Enabled))
                        {
                            string code = codes[Math.Min(next, codes.Length - 1)];
                            if (code == Another)
                            {
                                Image picture = dialog.Controls.OfType<PictureBox>().First().Image;
                                if (before == null)
                                {
                                    before = picture;
                                    dialog.Controls.OfType<Button>().First(b => b.Text == Another).PerformClick();
                                    continue;
                                }
                                prompts?.Add(picture != before ? Another : "同一张");
                                before = null;
                                next++;
                                continue;
                            }
                            prompts?.Add(dialog.Controls.OfType<Label>().First().Text);
                            dialog.txtCode.Text = code ?? StandIn.Start().Rules.LastCaptcha;
                            next++;
                            dialog.btnOk.PerformClick();
                        }
                };
                host.Shown += (s, e) =>
                {
                    timer.Start();
                    new Thread(() =>
                    {
                        try { result = work(host); }
                        finally { host.BeginInvoke((MethodInvoker)host.Close); }
                    }).Start();
                };
                Application.Run(host);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(seconds * 1000));
            return result;
        }
}
}
