using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Gipmis.Client.Controls;
using HouseCommon;
using HouseCommon.Plugin;
namespace HouseClient.WebInfoExtracter.UI
{
    public class SelectHouseList : BaseForm
    {
        private ButtonXP btnOk;
        private GroupBox groupBox1;
        private RadioButton rbHouseTypeRent;
        private RadioButton rbHouseTypeSell;
        private GroupBox groupBox2;
        private ScrollPanel scrollPanel;
        private ComboBox cbHouseType;
        private Label label28;
        public HouseDataSubType SubType;

        private WebSiteUrl _currentItem;

        private bool _isSelected = false;

        private System.ComponentModel.IContainer components = null;
        public SelectHouseList()
        {
            InitializeComponent();
            this.Load += new EventHandler(SelectHouseList_Load);
        }

        void SelectHouseList_Load(object sender, EventArgs e)
        {
            // This relies on cbHouseType's items being in HouseDataSubType order. Setting the
            // index fires cbHouseType_SelectedIndexChanged, which builds the site list. The combo
            // starts with no selection, so index 0 also fires it.
            this.cbHouseType.SelectedIndex = (int)SubType;
        }

        public bool IsSelected
        {
            get { return _isSelected; }
        }

        public void SetRent()
        {
            // Checking rent raises CheckedChanged, which rebuilds the list with rent sites.
            this.rbHouseTypeRent.Checked = true;
        }

        void ReSelectType()
        {
            // This is cleared first, so if no site matches the saved key, OK reports an error
            // instead of returning a site from the previous list.
            _currentItem = null;
            WebSiteType webSiteType;
            string key=null;

            if (rbHouseTypeSell.Checked)
            {
                webSiteType = WebSiteType.Sell;
                key = PostEnableSiteManage.Instance.LastSellSite;
            }
            else
            {
                webSiteType = WebSiteType.Rent;
                key = PostEnableSiteManage.Instance.LastRentSite;
            }


        
            // Subtypes not matched below keep 住宅.
            HouseDataMainType mainType=HouseDataMainType.住宅;
            switch (this.SubType)
            {
                case HouseDataSubType.其他:
                    mainType = HouseDataMainType.其他;
                    break;
                case HouseDataSubType.厂房:
                    mainType = HouseDataMainType.厂房;
                    break;
                case HouseDataSubType.商铺:
                    mainType = HouseDataMainType.商铺;
                    break;
                case HouseDataSubType.土地:
                    mainType = HouseDataMainType.土地;
                    break;
                case HouseDataSubType.仓库:
                    mainType = HouseDataMainType.仓库;
                    break;
                case HouseDataSubType.写字楼:
                    mainType = HouseDataMainType.写字楼;
                    break;
            }
            int type = (int)mainType;
            List<WebSiteUrl> webSiteUrls = WebSiteManager.Instance.QueryWebSiteUrl(webSiteType);
            this.scrollPanel.Controls.Clear();
            int xindex=0;
            int yindex = 0;
            int w = (this.scrollPanel.Width - 22) / 2;
            bool exSelected = false;
            RadioButton radio;

            foreach (WebSiteUrl webSiteUrl in webSiteUrls)
            {
                // Sites rejected by AreaManager.CheckSite are never shown.
                if (!AreaManager.Instance.CheckSite(webSiteUrl.WebSite.EnName)) continue;
                // ExpType is a bit set. A site is listed when it has every bit of type, e.g. 6 & 4
                // == 4 for a type of 4. For 住宅, an ExpType of 0 also lists the site.
                if ((webSiteUrl.ExpType & type) == type || (mainType == HouseDataMainType.住宅 && webSiteUrl.ExpType == 0))
                {
                    radio = new RadioButton();
                    radio.Text = string.IsNullOrEmpty(webSiteUrl.ListName) ? webSiteUrl.WebSite.Name : webSiteUrl.ListName;
                    radio.Tag = webSiteUrl;
                    radio.AutoSize = true;
                    // The saved key may hold either WebSite.EnName or Key, matching what box_Click
                    // stores. Only the first matching site is preselected.
                    if (webSiteUrl.WebSite.EnName == key || webSiteUrl.Key == key)
                    {
                        if (!exSelected)
                        {
                            radio.Checked = true;
                            _currentItem = webSiteUrl;
                            exSelected = true;
                        }
                    }

                    radio.Click += new EventHandler(box_Click);

                    // Double-clicking a site confirms it, the same as pressing OK.
                    radio.DoubleClick += new EventHandler(btnOk_Click);
                    // Radios are laid out in two columns of width w. With the designer width of
                    // 360, w is 169, so the first three radios land at (5,0), (174,0) and (5,25).
                    if (xindex > 0 && xindex % 2 == 0)
                    {
                        yindex++;
                        xindex = 0;
                    }
                    xindex++;
                    radio.Top = yindex * 25;
                    radio.Left = (xindex - 1) * w + 5;
                    this.scrollPanel.Controls.Add(radio);
                }
            }


        }
        void box_Click(object sender, EventArgs e)
        {
            RadioButton cb = sender as RadioButton;


            _currentItem = cb.Tag as WebSiteUrl;

            string webSiteKey = null;
            // Key takes precedence over EnName. The value is remembered separately for sell and
            // for rent.
            if (!string.IsNullOrEmpty(_currentItem.Key))
            {
                webSiteKey = _currentItem.Key;
            }
            else
            {
                webSiteKey = _currentItem.WebSite.EnName;
            }

            if (this.rbHouseTypeSell.Checked)
            {
                PostEnableSiteManage.Instance.LastSellSite = webSiteKey;
            }
            else
            {
                PostEnableSiteManage.Instance.LastRentSite = webSiteKey;
            }
        }

        public WebSiteUrl CurrentItem
        {
            get { return _currentItem; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {

            if (_currentItem != null)
            {
                // IsSelected becomes true only here, when the dialog closes with a site chosen.
                _isSelected = true;
                this.Close();
            }
            else
            {
                this.ShowError("请选择一个网站", this.btnOk);
            }
        }

        /// <summary>
        /// Both radios use this handler; the rebuild reads whichever one is checked.
        /// </summary>
        private void rbHouseTypeSell_CheckedChanged(object sender, EventArgs e)
        {
            ReSelectType();
        }

        private void cbHouseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SubType = (HouseDataSubType)this.cbHouseType.SelectedIndex;
            ReSelectType();
        }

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
            this.btnOk = new Gipmis.Client.Controls.ButtonXP();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbHouseTypeRent = new System.Windows.Forms.RadioButton();
            this.rbHouseTypeSell = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.scrollPanel = new HouseClient.ScrollPanel();
            this.cbHouseType = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.btnOk.DefaultScheme = true;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOk.Hint = "";
            this.btnOk.Location = new System.Drawing.Point(311, 250);
            this.btnOk.Name = "btnOk";
            this.btnOk.Scheme = Gipmis.Client.Controls.ButtonXP.Schemes.System;
            this.btnOk.Size = new System.Drawing.Size(67, 24);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "确认";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cbHouseType);
            this.groupBox1.Controls.Add(this.label28);
            this.groupBox1.Controls.Add(this.rbHouseTypeRent);
            this.groupBox1.Controls.Add(this.rbHouseTypeSell);
            this.groupBox1.Location = new System.Drawing.Point(12, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(366, 50);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "抓取类型";
            // 
            // rbHouseTypeRent
            // 
            this.rbHouseTypeRent.AutoSize = true;
            this.rbHouseTypeRent.Location = new System.Drawing.Point(84, 23);
            this.rbHouseTypeRent.Name = "rbHouseTypeRent";
            this.rbHouseTypeRent.Size = new System.Drawing.Size(71, 16);
            this.rbHouseTypeRent.TabIndex = 1;
            this.rbHouseTypeRent.Text = "出租信息";
            this.rbHouseTypeRent.UseVisualStyleBackColor = true;
            this.rbHouseTypeRent.CheckedChanged += new System.EventHandler(this.rbHouseTypeSell_CheckedChanged);
            // 
            // rbHouseTypeSell
            // 
            this.rbHouseTypeSell.AutoSize = true;
            this.rbHouseTypeSell.Checked = true;
            this.rbHouseTypeSell.Location = new System.Drawing.Point(7, 23);
            this.rbHouseTypeSell.Name = "rbHouseTypeSell";
            this.rbHouseTypeSell.Size = new System.Drawing.Size(71, 16);
            this.rbHouseTypeSell.TabIndex = 0;
            this.rbHouseTypeSell.TabStop = true;
            this.rbHouseTypeSell.Text = "出售信息";
            this.rbHouseTypeSell.UseVisualStyleBackColor = true;
            this.rbHouseTypeSell.CheckedChanged += new System.EventHandler(this.rbHouseTypeSell_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.scrollPanel);
            this.groupBox2.Location = new System.Drawing.Point(12, 69);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(366, 176);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "抓取网站";
            // 
            // scrollPanel
            // 
            this.scrollPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollPanel.AutoScroll = true;
            this.scrollPanel.Location = new System.Drawing.Point(3, 17);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(360, 156);
            this.scrollPanel.TabIndex = 0;
            this.scrollPanel.Text = "scrollPanel1";
            // 
            // cbHouseType
            // 
            this.cbHouseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHouseType.FormattingEnabled = true;
            this.cbHouseType.Items.AddRange(new object[] {
            "普通住宅",
            "别墅",
            "商铺",
            "写字楼",
            "厂房",
            "仓库",
            "土地",
            "车位"});
            this.cbHouseType.Location = new System.Drawing.Point(276, 19);
            this.cbHouseType.Name = "cbHouseType";
            this.cbHouseType.Size = new System.Drawing.Size(80, 20);
            this.cbHouseType.TabIndex = 274;
            this.cbHouseType.SelectedIndexChanged += new System.EventHandler(this.cbHouseType_SelectedIndexChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label28.Location = new System.Drawing.Point(210, 23);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(65, 12);
            this.label28.TabIndex = 273;
            this.label28.Text = "房源分类：";
            // 
            // SelectHouseList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 280);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOk);
            this.Name = "SelectHouseList";
            this.Text = "采集房源";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
