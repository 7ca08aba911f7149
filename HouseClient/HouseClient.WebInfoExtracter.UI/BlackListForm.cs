/*
 * Lets the user add and remove numbers in BlackList, and rebinds the list box from
 * BlackList.GetAll() after each change so it shows the stored list.
 */
using System;
using System.Windows.Forms;

namespace HouseClient.WebInfoExtracter.UI
{
    /// <summary>电话黑名单配置: listings with these phone numbers are not collected.</summary>
    public partial class BlackListForm : Form
    {
        public BlackListForm()
        {
            InitializeComponent();
            Reload();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            BlackList.Add(txtTel.Text);
            txtTel.Clear();
            Reload();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // When nothing is selected, as with an empty list, there is nothing to remove.
            if (lstTels.SelectedItem == null)
            {
                return;
            }
            BlackList.Remove((string)lstTels.SelectedItem);
            Reload();
        }

        private void Reload()
        {
            lstTels.DataSource = BlackList.GetAll();
        }
    }
}
