using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using HouseClient;
using HouseCommon.Plugin;
namespace HouseClient.WebInfoExtracter.UI
{
    public class HouseViewForm : HouseClient.HouseListForm
    {
        public const int ClientSizeWidth = 750;
        public const int ClientSizeHeight = 520;
        
        HouseClient.ImageButton btnCapture;

        string _viewUrl;

        public static Action<HouseViewForm> GetHouseInfoFromBrowserHandler;

        Regex CheckIsRightUrlReg=null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCapture = new HouseClient.ImageButton();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.btnCapture);
            this.pnlMain.Size = new System.Drawing.Size(752, 524);
            this.pnlMain.Controls.SetChildIndex(this.label2, 0);
            this.pnlMain.Controls.SetChildIndex(this.btnCapture, 0);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(550, 4);
            this.label2.Size = new System.Drawing.Size(183, 22);
            this.label2.Text = "第二步：点击按钮获取房源数据";
            // 
            // btnCapture
            // 
            this.btnCapture.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnCapture.BackColor = System.Drawing.Color.White;
            this.btnCapture.Checked = false;
            this.btnCapture.EnableChecked = true;
            this.btnCapture.FlatAppearance.BorderSize = 0;
            this.btnCapture.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCapture.IsGray = true;
            this.btnCapture.Location = new System.Drawing.Point(670, 29);
            this.btnCapture.Name = "btnCapture";
            this.btnCapture.Size = new System.Drawing.Size(60, 60);
            this.btnCapture.TabIndex = 2;
            this.btnCapture.Text = "抓取房源";
            this.btnCapture.UseVisualStyleBackColor = false;
            // 
            // HouseViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(752, 524);
            this.Name = "HouseViewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "HouseViewForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HouseViewForm_FormClosing);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public Regex CurrentReg {
            get { return CheckIsRightUrlReg; }
            set { CheckIsRightUrlReg = value; }
        }

        private System.ComponentModel.IContainer components = null;

        public EventHandler CaptureEventHandler = null;

        public HouseViewForm()
        {
            InitializeComponent();
            this.Icon = HouseClient.ResourceManager.Icon;

            this.btnCapture.Image = HouseClient.ResourceManager.GetImage("Images.Toolbar.006.png");

            this.btnCapture.Click += new EventHandler(btnCapture_Click);
            this.Browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(DocumentCompleted);
            this.ClientSize = new Size(ClientSizeWidth, ClientSizeHeight);
            // Places the window at the bottom right of the primary screen's working area, 10
            // pixels from the right edge and 30 from the bottom.
            this.Left = Screen.PrimaryScreen.WorkingArea.Width - Width - 10;
            this.Top = Screen.PrimaryScreen.WorkingArea.Height - Height - 30;
        }

        private void btnCapture_Click(object sender, EventArgs e)
        {
            if (CaptureEventHandler != null)
                CaptureEventHandler(sender, e);
        }

        public void SetRemindText(string info) {
            this.label2.Text = info;
        }

        public override void Nav()
        {
            try
            {
                string webSite = string.Empty;
                // Listing pages of the 0595qz site are not opened directly. Its home page loads
                // first, and the listing URL waits in _finalUrl. Any exception here falls back to
                // direct navigation.
                if (CrawlHelper.TrySubString1(_viewUrl, ".", ".", ref webSite))
                {
                    if (CrawlHelper.EqualsString(webSite, "0595qz") && CrawlHelper.ContainsString(_viewUrl, "info"))
                    {
                        _finalUrl = _viewUrl;
                        this.Browser.Navigate("http://www.0595qz.com/");
                        return;
                    }
                }
            }
            catch
            {
            }

            this.Browser.Navigate(_viewUrl);
        }

        //是否为预读页面
        string _finalUrl = string.Empty;
        private void DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
            // This runs on every completed document. Clearing _finalUrl right after navigating
            // makes the deferred listing load happen only once.
            if (!string.IsNullOrEmpty(_finalUrl)) {
                this.Browser.Navigate(_finalUrl);
                _finalUrl = string.Empty;
            }
        }

        public string ViewUrl
        {
            get
            {
                return _viewUrl;
            }
            set
            {
                _viewUrl = value;
            }
        }

        static int _MaxCount = 6;
        static List<HouseViewForm> _List = new List<HouseViewForm>();
        public static void Show(string websiteKey, WebSiteType webSiteType, string url, string parentUrl, string title, int showType)
        {
            WebSiteUrl viewWebSiteUrl = GetSiteUrl(websiteKey,webSiteType);
            Show(viewWebSiteUrl, url, parentUrl, title, showType);
        }

        public static void Show(WebSiteUrl webSiteUrl, string url, string parentUrl, string title, int showType)
        {
            HouseViewForm viewForm = Create();
            Regex tempReg = null;
            HouseListStatusObject status = new HouseListStatusObject(viewForm, webSiteUrl);
            if (status != null && status.CurrentUrl != null)
            {
                // Capture is wired only when the site's URL check accepts the url. Otherwise the
                // button stays visible but does nothing.
                if (status.CurrentUrl.WebSite.CheckIsRightUrl(url, status.CurrentUrl.WebSiteType, ref tempReg))
                {
                    viewForm.CurrentReg = tempReg;
                    viewForm.CaptureEventHandler = delegate(object sender1, EventArgs e1) {
                        try
                        {
                            // Any exception from the capture handler is logged rather than raised,
                            // including the one from an unassigned handler.
                            GetHouseInfoFromBrowserHandler(viewForm);
                        }
                        catch (Exception ex) { RemindLogManager.Error(ex.ToString()); }
                    };
                }
            }
            else
            { 
                // Without site data there is nothing to capture, so the hint label and the capture
                // button are hidden.
                viewForm.label2.Visible =false;
                viewForm.btnCapture.Visible=false;
            }
            // A showType of 0 selects the first label; any other value selects the second.
            viewForm.Text = string.Format("{0} - 查看房源明细 - {1}", showType == 0 ? "个人房源" : "采集房源", title);
            viewForm.Tag = status;
            viewForm.ViewUrl = url;
            viewForm.CurUrl= parentUrl;
            viewForm.StartChangeBgColor(viewForm.label2,HouseHelper.GetColor(0xffe396));
            viewForm.Nav();
            viewForm.Show();
        }

        /// <summary>
        /// 获取站点信息
        /// </summary>
        public static WebSiteUrl GetSiteUrl(string websiteKey, WebSiteType webSiteType)
        {
            WebSiteUrl viewWebSiteUrl = null;
            List<WebSiteUrl> viewWebSiteUrls = WebSiteManager.Instance.QueryWebSiteUrl(webSiteType);
            // Returns the first entry whose site EnName equals websiteKey, or null when none
            // match.
            foreach (WebSiteUrl webSiteUrl in viewWebSiteUrls)
            {
                if (webSiteUrl.WebSite.EnName == websiteKey)
                {
                    viewWebSiteUrl = webSiteUrl;
                    break;
                }
            }
            return viewWebSiteUrl;               
        }

        private static void Clear()
        {
            List<HouseViewForm> list = new List<HouseViewForm>();
            foreach (HouseViewForm item in _List)
            {
                if (item.IsDisposed)
                {
                    list.Add(item);
                }
            }
            foreach (HouseViewForm item in list)
            {
                item.Dispose();
                _List.Remove(item);
            }
            // Removes from the front, where the oldest forms are, while the count exceeds
            // _MaxCount. With 7 forms, 7 - 6 = 1 pass closes and disposes the first one, which
            // leaves 6.
            for (int i = 0; i < _List.Count - _MaxCount; i++)
            {
                _List[0].Close();
                _List[0].Dispose();
                _List.RemoveAt(0);
            }

            GC.Collect();
        }

        public static HouseViewForm Create()
        {
            HouseViewForm viewForm = new HouseViewForm();
            try
            {
                // The new form is added before trimming, so it counts toward the limit. Because it
                // is last, it is never the one removed. Any failure is logged and the form is
                // still returned.
                lock (_List)
                {
                    _List.Add(viewForm);
                    Clear();
                }
            }
            catch(Exception ex)
            {
                RemindLogManager.Error(ex.ToString());
            }
          

            return viewForm;
        }

        private void HouseViewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled and the form is only hidden, so closing never disposes it. It
            // stays in _List until Create trims it as one of the oldest.
            e.Cancel = true;
            this.Hide();
        }

    }
}
