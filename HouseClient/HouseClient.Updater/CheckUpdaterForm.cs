using System;
using System.Windows.Forms;


namespace HouseClient.Updater
{
    public partial class CheckUpdaterForm : Form
    {
        public CheckUpdaterForm()
        {
            InitializeComponent();
            Icon = ResourceManager.Icon;
            LoadData();
        }

        /// <summary>
        /// The upgrade button starts disabled. It is enabled only when the server config loads and
        /// its LastVersion differs from the local ClientVersion, whether higher or lower. If
        /// fetching fails, the label reports failure and the button stays disabled.
        /// </summary>
        private void LoadData()
        {
            but_Updater.Enabled = false;
            lab_ServerVersion.Text = string.Empty;
            lab_ClientVersion.Text = string.Format("当前版本号： {0},{1}", SystemSettingManager.Setting.ClientVersion, SystemSettingManager.Setting.UpdaterVersion);
            try
            {
                UpdaterConfig updaterConfig = UpdaterManager.GetUpdaterConfig();
                if (updaterConfig != null)
                {
                    lab_ServerVersion.Text = string.Format("最新版本号： {0},{1}", updaterConfig.LastVersion, updaterConfig.UpdaterVersion);
                    if (SystemSettingManager.Setting.ClientVersion != updaterConfig.LastVersion)
                    {
                        but_Updater.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Error("Updater error.", ex);
                lab_ServerVersion.Text = "最新版本号： 获取失败";
            }
        }



        private void but_Updater_Click(object sender, EventArgs e)
        {
            Updater(false);
        }

        private void but_UpdaterAll_Click(object sender, EventArgs e)
        {
            Updater(true);
        }



        /// <summary>
        /// A full upgrade sets ClientVersion to 0 before the updater is started, and puts the saved
        /// value back if starting it throws. On success the process ends at once, so unsaved work
        /// is lost, as the prompt warns.
        /// </summary>
        private void Updater(bool updaterAll)
        {
            long clientVersion = 0;
            try
            {
                if (DialogResult.OK != MessageBox.Show("升级将关闭程序（可能会因此数据丢失），您确认要继续吗?", "升级", MessageBoxButtons.OKCancel))
                {
                    return;
                }
                if (updaterAll)
                {
                    clientVersion = SystemSettingManager.Setting.ClientVersion;
                    SystemSettingManager.Setting.ClientVersion = 0;
                }
                UpdaterManager.StartUpdater();
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                if (updaterAll)
                {
                    SystemSettingManager.Setting.ClientVersion = clientVersion;
                }
                LogManager.Error("Updater error.", ex);
                MessageBox.Show("升级失败，请联系客服.");
            }
        }
    }
}
