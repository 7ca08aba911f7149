/*
 * Shows the crawling state in a window that polls SpiderManager.Instance: on load and then on
 * every timer tick, RefreshState rebuilds the status label and the whole crawler list from
 * scratch.
 */
using System;
using System.Windows.Forms;
using HouseClient.WebInfoExtracter.UI.HouseList;

namespace HouseClient.WebInfoExtracter.UI
{
    /// <summary>What SpiderManager is doing: whether it runs, its crawlers, and the one running now.</summary>
    public partial class MonitorForm : Form
    {
        public MonitorForm()
        {
            InitializeComponent();
        }

        private void MonitorForm_Load(object sender, EventArgs e)
        {
            RefreshState();
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            RefreshState();
        }

        private void RefreshState()
        {
            SpiderManager manager = SpiderManager.Instance;
            Spider current = manager.Current;
            // There are three states: not running, running between rounds (no current spider), or
            // crawling now. When not running and the personal-house reminder is off, a note saying
            // so is appended.
            lblState.Text = !manager.IsRunning ? "采集未运行" + (ExtracterConfig.EnableRemindPersonalHouse ? "" : "(个人房源提醒未开启)")
                : current == null ? "等待下一轮采集(每" + SpiderManager.IntervalMinutes + "分钟一轮)" : "正在采集";
            // The list is cleared and refilled on every tick, so redraw is held off until
            // EndUpdate.
            lvSpiders.BeginUpdate();
            lvSpiders.Items.Clear();
            foreach (Spider spider in manager.CreateSpiders())
            {
                SpiderKey k = spider.Key;
                // A row is marked as running when its key matches the current spider's website,
                // sub-type and kind.
                bool running = current != null && current.Key.WebsiteKey == k.WebsiteKey && current.Key.SubType == k.SubType && current.Key.SpiderType == k.SpiderType;
                SpiderWebsite site = SpiderWebsite.Find(k.WebsiteKey);
                lvSpiders.Items.Add(new ListViewItem(new[] { site.WebsiteName, k.City, HouseArgs.SubTypeNames[(int)k.SubType], SpiderTypeArgs.Names[(int)k.SpiderType], running ? "正在采集" : "" }));
            }
            lvSpiders.EndUpdate();
        }
    }
}
