using System;
using HouseClient.Updater;

namespace HouseClient
{
    public partial class MainForm
    {
        partial void InitUpdaterCommands()
        {
            AddCommand("用户信息", delegate
            {
                using (UserInfoForm form = new UserInfoForm())
                {
                    form.ShowDialog(this);
                }
            });
            AddCommand("检查更新", delegate
            {
                using (CheckUpdaterForm form = new CheckUpdaterForm())
                {
                    form.ShowDialog(this);
                }
            });
        }
    }
}
