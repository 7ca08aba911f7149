/*
 * Opens the user-info and update-check dialogs from the main form's buttons; each dialog is modal,
 * owned by the main form, and disposed when it closes.
 */
using System;
using HouseClient.Updater;

namespace HouseClient
{
    public partial class MainForm
    {
        private void btnUserInfo_Click(object sender, EventArgs e)
        {
            using (UserInfoForm form = new UserInfoForm())
            {
                form.ShowDialog(this);
            }
        }

        private void btnCheckUpdate_Click(object sender, EventArgs e)
        {
            using (CheckUpdaterForm form = new CheckUpdaterForm())
            {
                form.ShowDialog(this);
            }
        }
    }
}
