using System;
using System.Drawing;
using System.Windows.Forms;

namespace HouseClient.WebInfoExtracter.UI
{
    /// <summary>电话黑名单配置: listings with these phone numbers are not collected.</summary>
    public class BlackListForm : Form
    {
        private readonly ListBox lstTels = new ListBox { Location = new Point(12, 40), Size = new Size(200, 220) };
        private readonly TextBox txtTel = new TextBox { Location = new Point(12, 12), Width = 200 };

        public BlackListForm()
        {
            Text = "电话黑名单配置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(310, 275);

            Button add = new Button { Text = "添加", Location = new Point(222, 10) };
            Button remove = new Button { Text = "删除", Location = new Point(222, 40) };
            Button close = new Button { Text = "关闭", Location = new Point(222, 237), DialogResult = DialogResult.OK };
            add.Click += delegate
            {
                BlackList.Add(txtTel.Text);
                txtTel.Clear();
                Reload();
            };
            remove.Click += delegate
            {
                if (lstTels.SelectedItem == null) return;
                BlackList.Remove((string)lstTels.SelectedItem);
                Reload();
            };
            Controls.AddRange(new Control[] { txtTel, lstTels, add, remove, close });
            AcceptButton = add;
            CancelButton = close;
            Reload();
        }

        private void Reload()
        {
            lstTels.DataSource = BlackList.GetAll();
        }
    }
}
