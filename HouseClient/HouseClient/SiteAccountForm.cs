/*
 * Shows each posting site together with the account that PostEnableSiteManage holds for it. Edits
 * are written back into those SiteUser objects and then saved. Each grid row keeps its SiteUser in
 * Tag, so the save handler can copy the cells back without looking the site up again.
 */
using System;
using System.Windows.Forms;

namespace HouseClient
{
    /// <summary>The posting sites with the user's account on each (user name, password, city) and whether it is used.</summary>
    public partial class SiteAccountForm : Form
    {
        public SiteAccountForm()
        {
            InitializeComponent();
            foreach (PostWebSite site in PostWebSiteManager.Instance.WebSites)
            {
                SiteUser user = PostEnableSiteManage.Instance.GetSiteUser(site.SiteId);
                int row = dgvSites.Rows.Add(user.Enabled, site.SiteName, user.UserName, user.Password, user.CityId);
                dgvSites.Rows[row].Tag = user;
            }
            txtHouseNo.Text = PostEnableSiteManage.Instance.HouseNo;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited, so the value just typed is the one read
            // below.
            dgvSites.EndEdit();
            foreach (DataGridViewRow row in dgvSites.Rows)
            {
                SiteUser user = (SiteUser)row.Tag;
                // Cell indexes follow the column order: enabled, site name, user name, password,
                // city. Column 1 is read-only and is not copied back.
                user.Enabled = Convert.ToBoolean(row.Cells[0].Value);
                user.UserName = Convert.ToString(row.Cells[2].Value);
                user.Password = Convert.ToString(row.Cells[3].Value);
                user.CityId = Convert.ToString(row.Cells[4].Value);
            }
            PostEnableSiteManage.Instance.HouseNo = txtHouseNo.Text.Trim();
            // SiteUser objects change only here, so closing with Cancel leaves the manager's data
            // as it was.
            PostEnableSiteManage.Instance.Save();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
