/*
 * Checks three small parts of the client. HouseDataVersion's one-line text form is written by
 * ToString and read back by Create. ResourceManager serves embedded images and gives a fallback
 * for unknown names. UserInfoForm writes the user's city and mobile number to the settings file
 * that AppDataHelper.Load reads.
 */
using System;
using System.Drawing;
using DiskCommon;
using System.Windows.Forms;
using Xunit;

namespace HouseClient.Tests
{
    public class BuildTests
    {
        [Fact]
        public void HouseDataVersionLineRoundTripsAndBadLineGivesNull()
        {
            var v = new HouseDataVersion
            {
                HouseId = 12,
                Action = HouseVersionAction.Update,
                CDate = new DateTime(2026, 1, 2, 3, 4, 5),
                VDate = new DateTime(2026, 2, 3, 4, 5, 6),
            };
            // Round trip: every field read back must equal the one written, so the text form keeps
            // both dates down to the second.
            HouseDataVersion back = HouseDataVersion.Create(v.ToString());
            Assert.Equal(12, back.HouseId);
            Assert.Equal(v.Action, back.Action);
            Assert.Equal(v.CDate, back.CDate);
            Assert.Equal(v.VDate, back.VDate);

            // Create is expected to give null rather than throw in three cases: a line with only
            // three fields, a line whose HouseId is 0, and a line whose first date does not parse.
            Assert.Null(HouseDataVersion.Create("12|2026-01-02 03:04:05|2"));
            Assert.Null(HouseDataVersion.Create("0|2026-01-02 03:04:05|2|2026-01-02 03:04:05"));
            Assert.Null(HouseDataVersion.Create("12|not a date|2|2026-01-02 03:04:05"));
        }

        [Fact]
        public void ResourceManagerGivesEmbeddedImagesAndFallback()
        {
            Assert.NotNull(ResourceManager.Icon);
            Image spacer = ResourceManager.GetImage("Images.Spacer.png");
            Assert.Equal(16, spacer.Width);
            Image missing = ResourceManager.GetImage("Images.NoSuch.png");
            // A name with no embedded resource still yields an Image, 1 by 1 pixels, so callers
            // never get null here.
            Assert.Equal(new Size(1, 1), missing.Size);
        }
    
        [Fact]
        public void UserInfoIsSavedToTheSettingsFile()
        {
            // The data folder is set only when nothing chose one yet, so the settings file is
            // written under a fresh temp folder for this run.
            if (Environment.GetEnvironmentVariable("HOUSECLIENT_DATA") == null)
                Environment.SetEnvironmentVariable("HOUSECLIENT_DATA", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "hc-tests-" + Guid.NewGuid().ToString("N")));
            // HouseGlobal.CurrentUser is shared by every test in the process, so its values are
            // kept here and put back at the end.
            string city = HouseGlobal.CurrentUser.City, mobile = HouseGlobal.CurrentUser.MobileNO;
            using (UserInfoForm form = new UserInfoForm())
            {
                form.Show();
                // Controls.Find with false searches only the form's direct children, so both text
                // boxes must sit on the form itself.
                form.Controls.Find("txtCity", false)[0].Text = "常州";
                form.Controls.Find("txtMobileNO", false)[0].Text = "13912345678";
                // Pressing the AcceptButton is what writes the settings file read back below.
                form.AcceptButton.PerformClick();
            }
            CurrentUserInfo saved = AppDataHelper.Load<CurrentUserInfo>(HouseGlobal.CurrentUserFile);
            Assert.Equal("常州", saved.City);
            Assert.Equal("13912345678", saved.MobileNO);
            // Only the in-memory user is restored; the settings file keeps the values written by
            // this test.
            HouseGlobal.CurrentUser.City = city;
            HouseGlobal.CurrentUser.MobileNO = mobile;
        }
    }
}
