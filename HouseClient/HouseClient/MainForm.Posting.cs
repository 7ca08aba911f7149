/*
 * Runs the posting commands for the selected house. RunPosting picks the candidate sites for the
 * action, ChooseSites lets the user narrow them in a checklist, and ShowPostProgress starts a
 * PostDriver and fills a results list as each site finishes. Publishing offers every enabled site
 * that has an account. Delete and refresh offer only the sites the house was posted to that
 * support that action.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HousePost.Model;

namespace HouseClient
{
    /// <summary>Posting commands: post the selected house to chosen sites, delete or refresh it there, its history, site accounts.</summary>
    public partial class MainForm
    {
        private void btnPost_Click(object sender, EventArgs e)
        {
            RunPosting(PostStatus.发布);
        }

        private void btnPostDelete_Click(object sender, EventArgs e)
        {
            RunPosting(PostStatus.删除);
        }

        private void btnPostRefresh_Click(object sender, EventArgs e)
        {
            RunPosting(PostStatus.刷新);
        }

        private void btnPostHistory_Click(object sender, EventArgs e)
        {
            ShowPostHistory();
        }

        private void btnSiteAccount_Click(object sender, EventArgs e)
        {
            using (SiteAccountForm form = new SiteAccountForm())
            {
                form.ShowDialog(this);
            }
        }

        private HouseItem SelectedHouse()
        {
            HouseItem house = ChosenHouse;
            if (house == null)
            {
                // Warns and returns null when nothing is selected, so callers only need to return.
                MessageBox.Show(this, "请先选择一个房源", Text);
            }
            return house;
        }

        private void ShowPostHistory()
        {
            HouseItem house = SelectedHouse();
            if (house == null)
            {
                return;
            }
            PostDriver.EnsureTable();
            ShowHistory form = new ShowHistory();
            form.Text = "发布记录 - " + house.Data.Title;
            form.HouseId = house.Id;
            form.Show(this);
        }

        private void RunPosting(PostStatus action)
        {
            HouseItem house = SelectedHouse();
            if (house == null)
            {
                return;
            }
            List<PostWebSite> sites = new List<PostWebSite>();
            // For 发布, a site qualifies when its SiteUser is enabled and has a user name; other
            // actions draw from GetPostedSites, filtered by CanDelete for 删除 and by CanRefresh
            // otherwise.
            if (action == PostStatus.发布)
            {
                foreach (PostWebSite site in PostWebSiteManager.Instance.WebSites)
                {
                    SiteUser user = PostEnableSiteManage.Instance.GetSiteUser(site.SiteId);
                    if (user.Enabled && !string.IsNullOrEmpty(user.UserName))
                    {
                        sites.Add(site);
                    }
                }
            }
            else
            {
                foreach (PostWebSite site in PostDriver.GetPostedSites(house.Id))
                {
                    if (action == PostStatus.删除 ? site.CanDelete : site.CanRefresh)
                    {
                        sites.Add(site);
                    }
                }
            }
            if (sites.Count == 0)
            {
                // The message names the action through the enum's own text, such as 删除 or 刷新.
                MessageBox.Show(this, action == PostStatus.发布 ? "没有启用的网站，请先在“网站账号”中设置" : "该房源没有发布到支持" + action + "的网站", Text);
                return;
            }
            // Cancelling the checklist returns an empty list, so nothing runs.
            sites = ChooseSites(action + "房源：" + house.Data.Title, sites);
            if (sites.Count > 0)
            {
                ShowPostProgress(action, house, sites);
            }
        }

        private List<PostWebSite> ChooseSites(string title, List<PostWebSite> sites)
        {
            List<PostWebSite> chosen = new List<PostWebSite>();
            using (Form form = new Form())
            {
                form.Text = title;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new Size(320, 360);
                CheckedListBox list = new CheckedListBox();
                list.SetBounds(8, 8, 304, 310);
                list.CheckOnClick = true;
                foreach (PostWebSite site in sites)
                {
                    // Every site starts checked, and item indices follow the order of sites, which
                    // is how the checked indices map back to sites.
                    list.Items.Add(site.SiteName, true);
                }
                Button ok = new Button();
                ok.SetBounds(156, 326, 75, 26);
                ok.Text = "确定";
                ok.DialogResult = DialogResult.OK;
                Button cancel = new Button();
                cancel.SetBounds(237, 326, 75, 26);
                cancel.Text = "取消";
                cancel.DialogResult = DialogResult.Cancel;
                form.Controls.AddRange(new Control[] { list, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (int index in list.CheckedIndices)
                    {
                        chosen.Add(sites[index]);
                    }
                }
            }
            return chosen;
        }

        private void ShowPostProgress(PostStatus action, HouseItem house, List<PostWebSite> sites)
        {
            Form form = new Form();
            form.Text = action + "房源：" + house.Data.Title;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ClientSize = new Size(560, 300);
            ListView list = new ListView();
            list.Dock = DockStyle.Fill;
            list.View = View.Details;
            list.FullRowSelect = true;
            list.Columns.Add("网站", 140);
            list.Columns.Add("结果", 400);
            foreach (PostWebSite site in sites)
            {
                list.Items.Add(new ListViewItem(new string[] { site.SiteName, "等待..." }));
            }
            form.Controls.Add(list);
            bool running = true;
            // While running, a user's close is cancelled so the window can't go away while results
            // are still arriving; running becomes false only in the Finished callback.
            form.FormClosing += delegate(object sender, FormClosingEventArgs e) { e.Cancel = running && e.CloseReason == CloseReason.UserClosing; };
            form.Show(this);

            PostDriver driver = new PostDriver(form);
            // Driver callbacks update the form through BeginInvoke so the changes run on the
            // form's UI thread.
            driver.Finished += delegate { form.BeginInvoke((MethodInvoker)delegate { running = false; form.Text += " - 完成"; }); };
            driver.ItemFinished += delegate(PostWebSite site, HousePostStatus status)
            {
                // A status URL that already mentions the action is shown as it is; otherwise a
                // success or failure prefix is added, so a failed 刷新 with a null Url shows
                // "刷新失败：".
                string text = status.Url;
                if (text == null || !text.Contains(action.ToString()))
                {
                    text = (status.Success ? action + "成功 " : action + "失败：") + text;
                }
                // The row is found by the site's position in sites, which matches the order in
                // which rows were added.
                form.BeginInvoke((MethodInvoker)delegate { list.Items[sites.IndexOf(site)].SubItems[1].Text = text; });
            };
            driver.Start(house.Id, house.Data, sites, action);
        }
    }
}
