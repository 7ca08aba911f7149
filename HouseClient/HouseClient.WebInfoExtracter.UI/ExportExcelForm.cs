/*
 * Lets the user pick a listing kind and whether to export only unread listings, then writes all
 * matching listings through Export and reports the count and path. Init must run before use: it
 * fills the kinds and selects the first, and the export button reads the chosen kind from
 * SpiderTypeArgs.Kinds at the same position as in SpiderTypeArgs.Names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using HouseClient.WebInfoExtracter.UI.HouseList;

namespace HouseClient.WebInfoExtracter.UI
{
    /// <summary>导出房源: writes the collected listings of a kind to a CSV file (UTF-8 with BOM, which Excel opens).</summary>
    public partial class ExportExcelForm : Form
    {
        public ExportExcelForm()
        {
            InitializeComponent();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog { Filter = "Excel CSV 文件 (*.csv)|*.csv", FileName = "房源.csv" })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    lblMsg.Text = "已导出 " + Export(SpiderTypeArgs.Kinds[cbKind.SelectedIndex], chkUnread.Checked, dlg.FileName) + " 条房源到 " + dlg.FileName;
                }
            }
        }

        public void Init()
        {
            cbKind.Items.Clear();
            cbKind.Items.AddRange(SpiderTypeArgs.Names);
            cbKind.SelectedIndex = 0;
            lblMsg.Text = "";
        }

        /// <summary>Writes the listings of the kind, newest first; gives how many.</summary>
        public static int Export(SpiderType kind, bool unreadOnly, string path)
        {
            var args = new SearchArgs();
            args.ReSetSpiderType(kind);
            if (unreadOnly)
            {
                args.HouseArgs.IsRead = false;
            }
            // One page as large as possible, so every matching listing comes back from a single
            // query.
            args.PagerArgs.PageSize = int.MaxValue;
            List<RemindHouseInfo> list = DataAccess.GetHouseInfoList(args);
            var sb = new StringBuilder("标题,价格,面积,户型,楼层,区域,小区,地址,联系人,电话,发布时间,来源,网址\r\n");
            foreach (RemindHouseInfo d in list)
            {
                // A room count of 0 leaves 户型 blank, and a listing without a site object shows its
                // list-page key instead of the site name.
                object[] cells = { d.Title, d.Price, d.BuildArea, d.HouseType.RoomCount > 0 ? d.HouseType.ToString() : "", d.Floor, d.Wymc, d.AreaName,
                    d.Address, d.Contacter, d.ContacterTelNO, d.PublishTime.ToString("yyyy-MM-dd HH:mm"),
                    d.SpiderWebsite == null ? d.ListpagerKey.WebsiteKey : d.SpiderWebsite.WebsiteName, d.PageURL };
                for (int i = 0; i < cells.Length; i++)
                {
                    // Every cell is quoted with inner quotes doubled, so commas and line breaks
                    // stay inside one cell: 5"x becomes "5""x".
                    sb.Append(i == 0 ? "" : ",").Append("\"" + Convert.ToString(cells[i]).Replace("\"", "\"\"") + "\"");
                }
                sb.Append("\r\n");
            }
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(true));
            return list.Count;
        }
    }
}
