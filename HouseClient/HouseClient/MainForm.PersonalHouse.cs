/*
 * Keeps a single personal-house window for the program's life, created on first use and afterwards
 * only hidden and shown again.
 */
using System;
using System.Windows.Forms;
using HouseClient.WebInfoExtracter.UI;

namespace HouseClient
{
    public partial class MainForm
    {
        /// <summary>One screen for the program's life: it subscribes to SpiderManager's hooks when made, so closing only hides it.</summary>
        private PersonalHouseListForm _personalHouseForm;

        private void btnPersonalHouse_Click(object sender, EventArgs e)
        {
            ShowPersonalHouses();
        }

        private PersonalHouseListForm ShowPersonalHouses()
        {
            if (_personalHouseForm == null)
            {
                _personalHouseForm = new PersonalHouseListForm();
                _personalHouseForm.Text = "个人房源";
                _personalHouseForm.Icon = Icon;
                _personalHouseForm.FormClosing += delegate(object sender, FormClosingEventArgs e)
                {
                    // Only a user's close is turned into hiding; closes for any other reason, such
                    // as the application exiting, go ahead.
                    if (e.CloseReason != CloseReason.UserClosing)
                    {
                        return;
                    }
                    e.Cancel = true;
                    _personalHouseForm.Hide();
                };
            }
            _personalHouseForm.Show();
            // Activate brings a window that is already open to the front.
            _personalHouseForm.Activate();
            return _personalHouseForm;
        }
    }
}
