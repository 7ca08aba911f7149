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
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(900, 25);
            this.toolStrip.TabIndex = 1;
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 560);
            this.Controls.Add(this.lvHouses);
            this.Controls.Add(this.toolStrip);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HouseClient";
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
    }
}
