namespace HouseClient.WebInfoExtracter.UI
{
    partial class ExportExcelForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.cbKind = new System.Windows.Forms.ComboBox();
            this.chkUnread = new System.Windows.Forms.CheckBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "房源:";
            // 
            // cbKind
            // 
            this.cbKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKind.Location = new System.Drawing.Point(80, 12);
            this.cbKind.Name = "cbKind";
            this.cbKind.Size = new System.Drawing.Size(150, 21);
            this.cbKind.TabIndex = 1;
            // 
            // chkUnread
            // 
            this.chkUnread.AutoSize = true;
            this.chkUnread.Location = new System.Drawing.Point(80, 42);
            this.chkUnread.Name = "chkUnread";
            this.chkUnread.Size = new System.Drawing.Size(105, 19);
            this.chkUnread.TabIndex = 2;
            this.chkUnread.Text = "只导出未读房源";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(80, 72);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 3;
            this.btnExport.Text = "导出...";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(12, 105);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(0, 16);
            this.lblMsg.TabIndex = 4;
            // 
            // ExportExcelForm
            // 
            this.ClientSize = new System.Drawing.Size(330, 135);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbKind);
            this.Controls.Add(this.chkUnread);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.lblMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportExcelForm";
            this.Text = "导出房源";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbKind;
        private System.Windows.Forms.CheckBox chkUnread;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Label lblMsg;
    }
}
