using System;
using System.Drawing;
using System.Windows.Forms;

namespace HouseClient
{
    /// <summary>
    /// The browse-a-site window of collecting: a strip of step labels over a browser showing the site's page (CurUrl).
    /// HouseViewForm shows one listing in it.
    /// </summary>
    public partial class HouseListForm : Form
    {
        private Control _blinkControl;
        private Color _blinkColor;
        private Color _blinkOld;
        private int _blinkTicks;

        public HouseListForm()
        {
            InitializeComponent();
        }

        public WebBrowser Browser
        {
            get { return webBrowser1; }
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
            tmrBlink.Stop();
            _blinkControl = c;
            _blinkColor = color;
            _blinkOld = c.BackColor;
            _blinkTicks = 0;
            c.BackColor = color;
            tmrBlink.Start();
        }

        private void tmrBlink_Tick(object sender, EventArgs e)
        {
            _blinkTicks++;
            _blinkControl.BackColor = _blinkTicks % 2 == 1 ? _blinkColor : _blinkOld;
            if (_blinkTicks >= 7)
            {
                tmrBlink.Stop();
            }
        }
    }
}
