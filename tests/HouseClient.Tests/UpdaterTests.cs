/*
 * Tests drive the update-check form and the updater launcher through global settings (update URL
 * and client version), which each case sets before building the form or starting the updater.
 * Nothing restores them, so later code sees the last values.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using HouseClient.Updater;
using Xunit;

namespace HouseClient.Tests
{
    public class UpdaterTests
    {
        private static Control Find(Form form, string name)
        {
            // Searches child controls recursively; taking the first match throws if no control has
            // that name.
            return form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void UpgradeIsOfferedOnlyWhenTheServerVersionDiffers()
        {
            StandIn.Start();
            SystemSettingManager.UpdateUrl = "http://update.houseclient.test/version.xml";
            SystemSettingManager.Setting.ClientVersion = 20261101000000;
            using (CheckUpdaterForm form = new CheckUpdaterForm())
            {
                Assert.True(Find(form, "but_Updater").Enabled);
                // The label shows the server's version first, then the local one.
                Assert.Equal("最新版本号： 20261201000000,20261101000000", Find(form, "lab_ServerVersion").Text);
            }
            SystemSettingManager.Setting.ClientVersion = 20261201000000;
            using (CheckUpdaterForm form = new CheckUpdaterForm())
            {
                Assert.False(Find(form, "but_Updater").Enabled);
            }

            // A missing file and no URL at all must both give the failure text and a disabled
            // button.
            foreach (string url in new[] { "http://update.houseclient.test/missing.xml", null })
            {
                SystemSettingManager.UpdateUrl = url;
                using (CheckUpdaterForm form = new CheckUpdaterForm())
                {
                    Assert.False(Find(form, "but_Updater").Enabled);
                    Assert.Equal("最新版本号： 获取失败", Find(form, "lab_ServerVersion").Text);
                }
            }
        }

        [Fact]
        public void StartUpdaterSavesTheSettingAndStartsTheUpdater()
        {
            string log = AppDataHelper.GetDataFile("Updater.log");
            File.Delete(log);
            SystemSettingManager.UpdateUrl = "http://update.houseclient.test/version.xml";
            SystemSettingManager.Setting.ClientVersion = 0;
            UpdaterManager.StartUpdater();
            // Polls up to 100 times, 100 ms apart, so the updater has about ten seconds to write
            // its log.
            for (int i = 0; i < 100 && !File.Exists(log); i++) Thread.Sleep(100);

            Assert.Contains("http://update.houseclient.test/version.xml | 2011010101 | 0 |", File.ReadAllText(log));
            // Confirms the zeroed client version reached the settings file.
            Assert.Contains("ClientVersion=0", File.ReadAllText(AppDataHelper.GetDataFile(SystemSettingManager.FileName)));
        }
    }
}
