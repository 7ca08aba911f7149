namespace HouseClient
{
    partial class SiteAccountForm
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
            this.dgvSites = new System.Windows.Forms.DataGridView();
            this.dcEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dcSiteName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dcUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dcPassword = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dcCityId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblHouseNo = new System.Windows.Forms.Label();
            this.txtHouseNo = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSites)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvSites
            // 
            this.dgvSites.AllowUserToAddRows = false;
            this.dgvSites.AllowUserToDeleteRows = false;
            this.dgvSites.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSites.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dcEnabled,
            this.dcSiteName,
            this.dcUserName,
            this.dcPassword,
            this.dcCityId});
            this.dgvSites.Location = new System.Drawing.Point(8, 8);
            this.dgvSites.Name = "dgvSites";
            this.dgvSites.RowHeadersVisible = false;
            this.dgvSites.Size = new System.Drawing.Size(624, 400);
            this.dgvSites.TabIndex = 0;
            // 
            // dcEnabled
            // 
            this.dcEnabled.HeaderText = "启用";
            this.dcEnabled.Name = "dcEnabled";
            this.dcEnabled.Width = 40;
            // 
            // dcSiteName
            // 
            this.dcSiteName.HeaderText = "网站";
            this.dcSiteName.Name = "dcSiteName";
            this.dcSiteName.ReadOnly = true;
            this.dcSiteName.Width = 160;
            // 
            // dcUserName
            // 
            this.dcUserName.HeaderText = "用户名";
            this.dcUserName.Name = "dcUserName";
            this.dcUserName.Width = 140;
            // 
            // dcPassword
            // 
            this.dcPassword.HeaderText = "密码";
            this.dcPassword.Name = "dcPassword";
            this.dcPassword.Width = 140;
            // 
            // dcCityId
            // 
            this.dcCityId.HeaderText = "城市代码";
            this.dcCityId.Name = "dcCityId";
            this.dcCityId.Width = 100;
            // 
            // lblHouseNo
            // 
            this.lblHouseNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblHouseNo.Location = new System.Drawing.Point(8, 424);
            this.lblHouseNo.Name = "lblHouseNo";
            this.lblHouseNo.Size = new System.Drawing.Size(70, 20);
            this.lblHouseNo.TabIndex = 1;
            this.lblHouseNo.Text = "房源编号：";
            // 
            // txtHouseNo
            // 
            this.txtHouseNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtHouseNo.Location = new System.Drawing.Point(80, 420);
            this.txtHouseNo.Name = "txtHouseNo";
            this.txtHouseNo.Size = new System.Drawing.Size(120, 24);
            this.txtHouseNo.TabIndex = 2;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(476, 418);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 28);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "保存";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(557, 418);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 28);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            // 
            // SiteAccountForm
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(640, 460);
            this.Controls.Add(this.dgvSites);
            this.Controls.Add(this.lblHouseNo);
            this.Controls.Add(this.txtHouseNo);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "SiteAccountForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "网站账号设置";
            ((System.ComponentModel.ISupportInitialize)(this.dgvSites)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvSites;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dcEnabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn dcSiteName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dcUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dcPassword;
        private System.Windows.Forms.DataGridViewTextBoxColumn dcCityId;
        private System.Windows.Forms.Label lblHouseNo;
        private System.Windows.Forms.TextBox txtHouseNo;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
