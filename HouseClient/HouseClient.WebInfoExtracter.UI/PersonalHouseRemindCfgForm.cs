/*
 * Edits the crawl and reminder settings kept in the static ExtracterConfig. The constructor fills
 * the controls from it, and OK writes every control back, saves, reloads and closes with
 * DialogResult.OK. Each checked list maps by index onto SpiderWebsite.All, SubTypes or
 * SpiderTypeArgs.Kinds. Its items must therefore be added in the same order as those arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using HouseClient.WebInfoExtracter.UI.HouseList;

namespace HouseClient.WebInfoExtracter.UI
{
    /// <summary>房源采集配置: whether the reminder runs, the shortcut keywords, and what is crawled (ExtracterConfig).</summary>
    public partial class PersonalHouseRemindCfgForm : Form
    {
        /// <summary>
        /// Only these three sub-types are offered, and item i of clbSubTypes stands for
        /// SubTypes[i].
        /// </summary>
        private static readonly HouseDataSubType[] SubTypes = { HouseDataSubType.House, HouseDataSubType.Shop, HouseDataSubType.Office };

        public PersonalHouseRemindCfgForm()
        {
            InitializeComponent();
            chkEnable.Checked = ExtracterConfig.EnableRemindPersonalHouse;
            txtCity.Text = ExtracterConfig.City;
            txtKeywords.Lines = ExtracterConfig.Keywords.ToArray();
            foreach (SpiderWebsite site in SpiderWebsite.All)
            {
                // An empty Websites list means all sites, so in that case every site starts
                // checked.
                clbSites.Items.Add(site.WebsiteName, ExtracterConfig.Websites.Count == 0 || ExtracterConfig.Websites.Contains(site.WebsiteKey));
            }
            for (int i = 0; i < SubTypes.Length; i++)
            {
                clbSubTypes.Items.Add(HouseArgs.SubTypeNames[(int)SubTypes[i]], ExtracterConfig.SubTypes.Contains(SubTypes[i]));
            }
            foreach (SpiderType t in SpiderTypeArgs.Kinds)
            {
                clbKinds.Items.Add(SpiderTypeArgs.Names[(int)t], ExtracterConfig.SpiderTypes.Contains(t));
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            ExtracterConfig.EnableRemindPersonalHouse = chkEnable.Checked;
            ExtracterConfig.City = txtCity.Text.Trim();
            // Lines are trimmed and blank ones are dropped: " a ", "", "b" become ["a", "b"].
            ExtracterConfig.Keywords = txtKeywords.Lines.Select(delegate(string k) { return k.Trim(); }).Where(delegate(string k) { return k.Length > 0; }).ToList();
            // When every site is checked, an empty list is stored, the same "all" form the
            // constructor reads. With 3 of 3 sites checked, Websites becomes [], and with 2 of 3
            // it holds those two keys.
            ExtracterConfig.Websites = clbSites.CheckedIndices.Count == clbSites.Items.Count ? new List<string>()
                : clbSites.CheckedIndices.Cast<int>().Select(delegate(int i) { return SpiderWebsite.All[i].WebsiteKey; }).ToList();
            ExtracterConfig.SubTypes = clbSubTypes.CheckedIndices.Cast<int>().Select(delegate(int i) { return SubTypes[i]; }).ToList();
            ExtracterConfig.SpiderTypes = clbKinds.CheckedIndices.Cast<int>().Select(delegate(int i) { return SpiderTypeArgs.Kinds[i]; }).ToList();
            ExtracterConfig.Save();
            ExtracterConfig.Load();
            DialogResult = DialogResult.OK;
        }
    }
}
