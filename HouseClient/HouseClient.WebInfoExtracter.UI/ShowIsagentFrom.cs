using System;
using System.Windows.Forms;

namespace HouseClient.WebInfoExtracter.UI
{
    /// <summary>去百度验证: the Baidu results for a listing's phone number, to see whether an agent uses it.</summary>
    public partial class ShowIsagentFrom : Form
    {
        public ShowIsagentFrom()
        {
            InitializeComponent();
        }

        public void Show(RemindHouseInfo d)
        {
            Text = "去百度验证 " + d.ContacterTelNO + " " + d.Contacter;
            wbBaidu.Navigate("http://www.baidu.com/s?wd=" + Uri.EscapeDataString(d.ContacterTelNO ?? ""));
        }
    }
}
