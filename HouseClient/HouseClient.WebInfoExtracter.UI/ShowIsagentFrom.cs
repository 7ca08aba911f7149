using System;
using System.Drawing;
using System.Windows.Forms;

namespace HouseClient.WebInfoExtracter.UI
{
    /// <summary>去百度验证: the Baidu results for a listing's phone number, to see whether an agent uses it.</summary>
    public class ShowIsagentFrom : Form
    {
        private WebBrowser wbBaidu;

        public ShowIsagentFrom()
        {
            Text = "去百度验证";
            ClientSize = new Size(900, 600);
        }

        public void Show(RemindHouseInfo d)
        {
            Text = "去百度验证 " + d.ContacterTelNO + " " + d.Contacter;
            wbBaidu = new WebBrowser { Dock = DockStyle.Fill };
            Controls.Add(wbBaidu);
            wbBaidu.Navigate("http://www.baidu.com/s?wd=" + Uri.EscapeDataString(d.ContacterTelNO ?? ""));
        }
    }
}
