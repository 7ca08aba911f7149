namespace HouseClient.WebInfoExtracter.UI
{
    partial class MonitorForm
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
            this.components = new System.ComponentModel.Container();
            this.lvSpiders = new System.Windows.Forms.ListView();
            this.colSite = new System.Windows.Forms.ColumnHeader();
            this.colCity = new System.Windows.Forms.ColumnHeader();
            this.colSubType = new System.Windows.Forms.ColumnHeader();
            this.colKind = new System.Windows.Forms.ColumnHeader();
            this.colState = new System.Windows.Forms.ColumnHeader();
            this.lblState = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lvSpiders
            // 
            this.lvSpiders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSite,
            this.colCity,
            this.colSubType,
            this.colKind,
            this.colState});
            this.lvSpiders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSpiders.FullRowSelect = true;
            this.lvSpiders.Location = new System.Drawing.Point(0, 24);
            this.lvSpiders.Name = "lvSpiders";
            this.lvSpiders.Size = new System.Drawing.Size(520, 296);
            this.lvSpiders.TabIndex = 0;
            this.lvSpiders.View = System.Windows.Forms.View.Details;
            // 
            // colSite
            // 
            this.colSite.Text = "网站";
            this.colSite.Width = 120;
            // 
            // colCity
            // 
            this.colCity.Text = "城市";
            this.colCity.Width = 80;
            // 
            // colSubType
            // 
            this.colSubType.Text = "类型";
            this.colSubType.Width = 100;
            // 
            // colKind
            // 
            this.colKind.Text = "内容";
            this.colKind.Width = 80;
            // 
            // colState
            // 
            this.colState.Text = "状态";
            this.colState.Width = 100;
            // 
            // lblState
            // 
            this.lblState.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblState.Location = new System.Drawing.Point(0, 0);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(520, 24);
            this.lblState.TabIndex = 1;
            this.lblState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // MonitorForm
            // 
            this.ClientSize = new System.Drawing.Size(520, 320);
            this.Controls.Add(this.lvSpiders);
            this.Controls.Add(this.lblState);
            this.Name = "MonitorForm";
            this.Text = "采集监控";
            this.Load += new System.EventHandler(this.MonitorForm_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView lvSpiders;
        private System.Windows.Forms.ColumnHeader colSite;
        private System.Windows.Forms.ColumnHeader colCity;
        private System.Windows.Forms.ColumnHeader colSubType;
        private System.Windows.Forms.ColumnHeader colKind;
        private System.Windows.Forms.ColumnHeader colState;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Timer timer;
    }
}
