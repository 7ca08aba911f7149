using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace HouseClient
{
    /// <summary>Edits the current user (HouseGlobal.CurrentUser): the contact data put on listings and the city.</summary>
    public class UserInfoForm : Form
    {
        private static readonly string[][] Labels =
        {
            new[] { "DisplayName", "联系人" }, new[] { "MobileNO", "手机" }, new[] { "Telephone", "电话" },
            new[] { "Email", "邮箱" }, new[] { "OICQ", "QQ" }, new[] { "City", "城市" }, new[] { "CityArea", "区域" },
            new[] { "CompanyName", "公司" },
        };

        private readonly Dictionary<FieldInfo, TextBox> _boxes = new Dictionary<FieldInfo, TextBox>();
        private readonly CheckBox _company = new CheckBox { Text = "公司用户", AutoSize = true };

        public UserInfoForm()
        {
            Text = "用户信息";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 40 + Labels.Length * 28 + 70);
            CurrentUserInfo user = HouseGlobal.CurrentUser;
            int y = 16;
            foreach (string[] label in Labels)
            {
                FieldInfo field = typeof(CurrentUserInfo).GetField(label[0]);
                Controls.Add(new Label { Text = label[1], Location = new Point(16, y + 3), AutoSize = true });
                TextBox box = new TextBox { Name = label[0], Location = new Point(90, y), Width = 210, Text = (string)field.GetValue(user) };
                Controls.Add(box);
                _boxes[field] = box;
                y += 28;
            }
            _company.Location = new Point(90, y);
            _company.Checked = user.IsCompanyUser;
            Controls.Add(_company);
            Button ok = new Button { Text = "确定", Location = new Point(144, y + 34), DialogResult = DialogResult.OK };
            ok.Click += delegate
            {
                foreach (KeyValuePair<FieldInfo, TextBox> pair in _boxes)
                    pair.Key.SetValue(user, pair.Value.Text.Trim());
                user.IsCompanyUser = _company.Checked;
                HouseGlobal.SaveCurrentUser();
            };
            Button cancel = new Button { Text = "取消", Location = new Point(226, y + 34), DialogResult = DialogResult.Cancel };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
