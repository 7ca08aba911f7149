using System;
using System.Drawing;
using System.Windows.Forms;

namespace HouseClient
{
    /// <summary>
    /// The browse-a-site window of collecting: a strip of step labels over a browser showing the site's page (CurUrl).
    /// HouseViewForm shows one listing in it.
    /// </summary>
    public class HouseListForm : Form
    {
        protected Panel pnlMain;
        protected Label label1;
        protected Label label2;
        private WebBrowser _browser;
        private Timer _blink;

        public HouseListForm()
        {
            pnlMain = new Panel();
            label1 = new Label();
            label2 = new Label();
            _browser = new WebBrowser();
            pnlMain.SuspendLayout();
            SuspendLayout();

            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Controls.Add(_browser);
            pnlMain.Controls.Add(label1);
            pnlMain.Controls.Add(label2);

            label1.Location = new Point(10, 4);
            label1.Size = new Size(300, 22);
            label1.TextAlign = ContentAlignment.MiddleLeft;
            label1.Text = "第一步：在网页中打开要采集的房源";

            label2.Location = new Point(320, 4);
            label2.Size = new Size(183, 22);
            label2.TextAlign = ContentAlignment.MiddleLeft;
            label2.Text = "第二步：点击按钮获取房源数据";

            _browser.Location = new Point(0, 28);
            _browser.Size = new Size(752, 496);
            _browser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _browser.ScriptErrorsSuppressed = true;

            ClientSize = new Size(752, 524);
            Controls.Add(pnlMain);
            Text = "采集房源";
            pnlMain.ResumeLayout(false);
            ResumeLayout(false);
        }

        public WebBrowser Browser
        {
            get { return _browser; }
        }

        /// <summary>The page the window opens.</summary>
        public string CurUrl { get; set; }

        public virtual void Nav()
        {
            Browser.Navigate(CurUrl);
        }

        /// <summary>Draws attention to a control: its background blinks to color a few times and stays so.</summary>
        public void StartChangeBgColor(Control c, Color color)
        {
            if (_blink != null) _blink.Dispose();
            Color old = c.BackColor;
            int ticks = 0;
            _blink = new Timer();
            _blink.Interval = 400;
            _blink.Tick += delegate
            {
                ticks++;
                c.BackColor = ticks % 2 == 1 ? color : old;
                if (ticks >= 7) _blink.Stop();
            };
            c.BackColor = color;
            _blink.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _blink != null) _blink.Dispose();
            base.Dispose(disposing);
        }
    }
}
