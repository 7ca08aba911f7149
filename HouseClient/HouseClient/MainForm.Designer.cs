namespace HouseClient
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lvHouses = new System.Windows.Forms.ListView();
            this.colTitle = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colPrice = new System.Windows.Forms.ColumnHeader();
            this.colArea = new System.Windows.Forms.ColumnHeader();
            this.colEstate = new System.Windows.Forms.ColumnHeader();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnNewSell = new System.Windows.Forms.ToolStripButton();
            this.btnNewRent = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.btnPost = new System.Windows.Forms.ToolStripButton();
            this.btnPostDelete = new System.Windows.Forms.ToolStripButton();
            this.btnPostRefresh = new System.Windows.Forms.ToolStripButton();
            this.btnPostHistory = new System.Windows.Forms.ToolStripButton();
            this.btnSiteAccount = new System.Windows.Forms.ToolStripButton();
            this.btnCollect = new System.Windows.Forms.ToolStripButton();
            this.btnPersonalHouse = new System.Windows.Forms.ToolStripButton();
            this.btnUserInfo = new System.Windows.Forms.ToolStripButton();
            this.btnCheckUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvHouses
            // 
            this.lvHouses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTitle,
            this.colType,
            this.colPrice,
            this.colArea,
            this.colEstate});
            this.lvHouses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvHouses.FullRowSelect = true;
            this.lvHouses.HideSelection = false;
            this.lvHouses.Location = new System.Drawing.Point(0, 25);
            this.lvHouses.MultiSelect = false;
            this.lvHouses.Name = "lvHouses";
            this.lvHouses.Size = new System.Drawing.Size(900, 535);
            this.lvHouses.TabIndex = 0;
            this.lvHouses.View = System.Windows.Forms.View.Details;
            this.lvHouses.DoubleClick += new System.EventHandler(this.lvHouses_DoubleClick);
            // 
            // colTitle
            // 
            this.colTitle.Text = "标题";
            this.colTitle.Width = 320;
            // 
            // colType
            // 
            this.colType.Text = "类型";
            this.colType.Width = 90;
            // 
            // colPrice
            // 
            this.colPrice.Text = "价格";
            this.colPrice.Width = 90;
            // 
            // colArea
            // 
            this.colArea.Text = "面积";
            this.colArea.Width = 90;
            // 
            // colEstate
            // 
            this.colEstate.Text = "小区";
            this.colEstate.Width = 180;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNewSell,
            this.btnNewRent,
            this.btnEdit,
            this.btnDelete,
            this.btnPost,
            this.btnPostDelete,
            this.btnPostRefresh,
            this.btnPostHistory,
            this.btnSiteAccount,
            this.btnCollect,
            this.btnPersonalHouse,
            this.btnUserInfo,
            this.btnCheckUpdate});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(900, 25);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip";
            // 
            // btnNewSell
            // 
            this.btnNewSell.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnNewSell.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNewSell.Name = "btnNewSell";
            this.btnNewSell.Size = new System.Drawing.Size(57, 22);
            this.btnNewSell.Text = "新增出售";
            this.btnNewSell.Click += new System.EventHandler(this.btnNewSell_Click);
            // 
            // btnNewRent
            // 
            this.btnNewRent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnNewRent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNewRent.Name = "btnNewRent";
            this.btnNewRent.Size = new System.Drawing.Size(57, 22);
            this.btnNewRent.Text = "新增出租";
            this.btnNewRent.Click += new System.EventHandler(this.btnNewRent_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(33, 22);
            this.btnEdit.Text = "编辑";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(33, 22);
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnPost
            // 
            this.btnPost.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnPost.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPost.Name = "btnPost";
            this.btnPost.Size = new System.Drawing.Size(57, 22);
            this.btnPost.Text = "发布房源";
            this.btnPost.Click += new System.EventHandler(this.btnPost_Click);
            // 
            // btnPostDelete
            // 
            this.btnPostDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnPostDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPostDelete.Name = "btnPostDelete";
            this.btnPostDelete.Size = new System.Drawing.Size(57, 22);
            this.btnPostDelete.Text = "删除房源";
            this.btnPostDelete.Click += new System.EventHandler(this.btnPostDelete_Click);
            // 
            // btnPostRefresh
            // 
            this.btnPostRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnPostRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPostRefresh.Name = "btnPostRefresh";
            this.btnPostRefresh.Size = new System.Drawing.Size(57, 22);
            this.btnPostRefresh.Text = "刷新房源";
            this.btnPostRefresh.Click += new System.EventHandler(this.btnPostRefresh_Click);
            // 
            // btnPostHistory
            // 
            this.btnPostHistory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnPostHistory.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPostHistory.Name = "btnPostHistory";
            this.btnPostHistory.Size = new System.Drawing.Size(57, 22);
            this.btnPostHistory.Text = "发布记录";
            this.btnPostHistory.Click += new System.EventHandler(this.btnPostHistory_Click);
            // 
            // btnSiteAccount
            // 
            this.btnSiteAccount.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSiteAccount.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSiteAccount.Name = "btnSiteAccount";
            this.btnSiteAccount.Size = new System.Drawing.Size(57, 22);
            this.btnSiteAccount.Text = "网站账号";
            this.btnSiteAccount.Click += new System.EventHandler(this.btnSiteAccount_Click);
            // 
            // btnCollect
            // 
            this.btnCollect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCollect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCollect.Name = "btnCollect";
            this.btnCollect.Size = new System.Drawing.Size(57, 22);
            this.btnCollect.Text = "采集房源";
            this.btnCollect.Click += new System.EventHandler(this.btnCollect_Click);
            // 
            // btnPersonalHouse
            // 
            this.btnPersonalHouse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnPersonalHouse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPersonalHouse.Name = "btnPersonalHouse";
            this.btnPersonalHouse.Size = new System.Drawing.Size(57, 22);
            this.btnPersonalHouse.Text = "个人房源";
            this.btnPersonalHouse.Click += new System.EventHandler(this.btnPersonalHouse_Click);
            // 
            // btnUserInfo
            // 
            this.btnUserInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnUserInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUserInfo.Name = "btnUserInfo";
            this.btnUserInfo.Size = new System.Drawing.Size(57, 22);
            this.btnUserInfo.Text = "用户信息";
            this.btnUserInfo.Click += new System.EventHandler(this.btnUserInfo_Click);
            // 
            // btnCheckUpdate
            // 
            this.btnCheckUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCheckUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckUpdate.Name = "btnCheckUpdate";
            this.btnCheckUpdate.Size = new System.Drawing.Size(57, 22);
            this.btnCheckUpdate.Text = "检查更新";
            this.btnCheckUpdate.Click += new System.EventHandler(this.btnCheckUpdate_Click);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 560);
            this.Controls.Add(this.lvHouses);
            this.Controls.Add(this.toolStrip);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HouseClient";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected System.Windows.Forms.ListView lvHouses;
        private System.Windows.Forms.ColumnHeader colTitle;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colPrice;
        private System.Windows.Forms.ColumnHeader colArea;
        private System.Windows.Forms.ColumnHeader colEstate;
        protected System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnNewSell;
        private System.Windows.Forms.ToolStripButton btnNewRent;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripButton btnPost;
        private System.Windows.Forms.ToolStripButton btnPostDelete;
        private System.Windows.Forms.ToolStripButton btnPostRefresh;
        private System.Windows.Forms.ToolStripButton btnPostHistory;
        private System.Windows.Forms.ToolStripButton btnSiteAccount;
        private System.Windows.Forms.ToolStripButton btnCollect;
        private System.Windows.Forms.ToolStripButton btnPersonalHouse;
        private System.Windows.Forms.ToolStripButton btnUserInfo;
        private System.Windows.Forms.ToolStripButton btnCheckUpdate;
    }
}
