using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HouseClient.WebInfoExtracter.UI.HouseList;

namespace HouseClient.WebInfoExtracter.UI
{
    /// <summary>房源采集配置: whether the reminder runs, the shortcut keywords, and what is crawled (ExtracterConfig).</summary>
    public class PersonalHouseRemindCfgForm : Form
    {
        private static readonly HouseDataSubType[] SubTypes = { HouseDataSubType.House, HouseDataSubType.Shop, HouseDataSubType.Office };

        private readonly CheckBox chkEnable = new CheckBox { Text = "开启个人房源提醒", AutoSize = true };
        private readonly TextBox txtCity = new TextBox { Width = 150 };
        private readonly TextBox txtKeywords = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Size = new Size(150, 150) };
        private readonly CheckedListBox clbSites = new CheckedListBox { Size = new Size(150, 150), CheckOnClick = true };
        private readonly CheckedListBox clbSubTypes = new CheckedListBox { Size = new Size(150, 60), CheckOnClick = true };
        private readonly CheckedListBox clbKinds = new CheckedListBox { Size = new Size(150, 75), CheckOnClick = true };

        public PersonalHouseRemindCfgForm()
        {
            Text = "房源采集配置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 400);

            chkEnable.Location = new Point(12, 12);
            chkEnable.Checked = ExtracterConfig.EnableRemindPersonalHouse;
            txtCity.Text = ExtracterConfig.City;
            txtKeywords.Lines = ExtracterConfig.Keywords.ToArray();
            foreach (SpiderWebsite site in SpiderWebsite.All)
                clbSites.Items.Add(site.WebsiteName, ExtracterConfig.Websites.Count == 0 || ExtracterConfig.Websites.Contains(site.WebsiteKey));
            for (int i = 0; i < SubTypes.Length; i++)
                clbSubTypes.Items.Add(HouseArgs.SubTypeNames[(int)SubTypes[i]], ExtracterConfig.SubTypes.Contains(SubTypes[i]));
            foreach (SpiderType t in SpiderTypeArgs.Kinds)
                clbKinds.Items.Add(SpiderTypeArgs.Names[(int)t], ExtracterConfig.SpiderTypes.Contains(t));

            Controls.Add(chkEnable);
            Add("采集城市(空为用户城市):", txtCity, 12, 40);
            Add("快捷搜索关键词(每行一个):", txtKeywords, 12, 85);
            Add("采集网站:", clbSites, 190, 40);
            Add("房源类型:", clbSubTypes, 190, 210);
            Add("采集内容:", clbKinds, 12, 260);

            Button ok = new Button { Text = "确定", Location = new Point(190, 360) };
            Button cancel = new Button { Text = "取消", Location = new Point(275, 360), DialogResult = DialogResult.Cancel };
            ok.Click += delegate { Save(); };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void Add(string label, Control control, int x, int y)
        {
            Controls.Add(new Label { Text = label, AutoSize = true, Location = new Point(x, y) });
            control.Location = new Point(x, y + 18);
            Controls.Add(control);
        }

        private void Save()
        {
            ExtracterConfig.EnableRemindPersonalHouse = chkEnable.Checked;
            ExtracterConfig.City = txtCity.Text.Trim();
            ExtracterConfig.Keywords = txtKeywords.Lines.Select(k => k.Trim()).Where(k => k.Length > 0).ToList();
            ExtracterConfig.Websites = clbSites.CheckedIndices.Count == clbSites.Items.Count ? new List<string>()
                : clbSites.CheckedIndices.Cast<int>().Select(i => SpiderWebsite.All[i].WebsiteKey).ToList();
            ExtracterConfig.SubTypes = clbSubTypes.CheckedIndices.Cast<int>().Select(i => SubTypes[i]).ToList();
            ExtracterConfig.SpiderTypes = clbKinds.CheckedIndices.Cast<int>().Select(i => SpiderTypeArgs.Kinds[i]).ToList();
            ExtracterConfig.Save();
            ExtracterConfig.Load();
            DialogResult = DialogResult.OK;
        }
    }
}
