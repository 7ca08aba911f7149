using System;
using System.Drawing;
using System.Windows.Forms;

namespace HouseClient
{
    /// <summary>The posting sites with the user's account on each (user name, password, city) and whether it is used.</summary>
    public class SiteAccountForm : Form
    {
        private readonly DataGridView dgvSites;
        private readonly TextBox txtHouseNo;

        public SiteAccountForm()
        {
            Text = "网站账号设置";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 460);
            MinimizeBox = false;

            dgvSites = new DataGridView();
            dgvSites.SetBounds(8, 8, 624, 400);
            dgvSites.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvSites.AllowUserToAddRows = false;
            dgvSites.AllowUserToDeleteRows = false;
            dgvSites.RowHeadersVisible = false;
            dgvSites.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = "启用", Width = 40 });
            dgvSites.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "网站", Width = 160, ReadOnly = true });
            dgvSites.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "用户名", Width = 140 });
            dgvSites.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "密码", Width = 140 });
            dgvSites.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "城市代码", Width = 100 });
            foreach (PostWebSite site in PostWebSiteManager.Instance.WebSites)
            {
                SiteUser user = PostEnableSiteManage.Instance.GetSiteUser(site.SiteId);
                int row = dgvSites.Rows.Add(user.Enabled, site.SiteName, user.UserName, user.Password, user.CityId);
                dgvSites.Rows[row].Tag = user;
            }

            Label lblHouseNo = new Label();
            lblHouseNo.SetBounds(8, 424, 70, 20);
            lblHouseNo.Text = "房源编号：";
            lblHouseNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            txtHouseNo = new TextBox();
            txtHouseNo.SetBounds(80, 420, 120, 24);
            txtHouseNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            txtHouseNo.Text = PostEnableSiteManage.Instance.HouseNo;
            Button btnOk = new Button();
            btnOk.SetBounds(476, 418, 75, 28);
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Text = "保存";
            Button btnCancel = new Button();
            btnCancel.SetBounds(557, 418, 75, 28);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { dgvSites, lblHouseNo, txtHouseNo, btnOk, btnCancel });
            CancelButton = btnCancel;
            btnOk.Click += btnOk_Click;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            dgvSites.EndEdit();
            foreach (DataGridViewRow row in dgvSites.Rows)
            {
                SiteUser user = (SiteUser)row.Tag;
                user.Enabled = Convert.ToBoolean(row.Cells[0].Value);
                user.UserName = Convert.ToString(row.Cells[2].Value);
                user.Password = Convert.ToString(row.Cells[3].Value);
                user.CityId = Convert.ToString(row.Cells[4].Value);
            }
            PostEnableSiteManage.Instance.HouseNo = txtHouseNo.Text.Trim();
            PostEnableSiteManage.Instance.Save();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
