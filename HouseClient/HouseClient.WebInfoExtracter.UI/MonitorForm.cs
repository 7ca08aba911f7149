using System;
using System.Drawing;
using System.Windows.Forms;
using HouseClient.WebInfoExtracter.UI.HouseList;

namespace HouseClient.WebInfoExtracter.UI
{
    /// <summary>What SpiderManager is doing: whether it runs, its crawlers, and the one running now.</summary>
    public class MonitorForm : Form
    {
        private readonly Label lblState = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ListView lvSpiders = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly Timer timer = new Timer { Interval = 1000 };

        public MonitorForm()
        {
            Text = "采集监控";
            ClientSize = new Size(520, 320);
            lvSpiders.Columns.Add("网站", 120);
            lvSpiders.Columns.Add("城市", 80);
            lvSpiders.Columns.Add("类型", 100);
            lvSpiders.Columns.Add("内容", 80);
            lvSpiders.Columns.Add("状态", 100);
            Controls.Add(lvSpiders);
            Controls.Add(lblState);
            timer.Tick += delegate { RefreshState(); };
            Load += delegate
            {
                RefreshState();
                timer.Start();
            };
            FormClosed += delegate { timer.Dispose(); };
        }

        private void RefreshState()
        {
            SpiderManager manager = SpiderManager.Instance;
            Spider current = manager.Current;
            lblState.Text = !manager.IsRunning ? "采集未运行" + (ExtracterConfig.EnableRemindPersonalHouse ? "" : "(个人房源提醒未开启)")
                : current == null ? "等待下一轮采集(每" + SpiderManager.IntervalMinutes + "分钟一轮)" : "正在采集";
            lvSpiders.BeginUpdate();
            lvSpiders.Items.Clear();
            foreach (Spider spider in manager.CreateSpiders())
            {
                SpiderKey k = spider.Key;
                bool running = current != null && current.Key.WebsiteKey == k.WebsiteKey && current.Key.SubType == k.SubType && current.Key.SpiderType == k.SpiderType;
                SpiderWebsite site = SpiderWebsite.Find(k.WebsiteKey);
                lvSpiders.Items.Add(new ListViewItem(new[] { site.WebsiteName, k.City, HouseArgs.SubTypeNames[(int)k.SubType], SpiderTypeArgs.Names[(int)k.SpiderType], running ? "正在采集" : "" }));
            }
            lvSpiders.EndUpdate();
        }
    }
}
