namespace HouseClientHelper.Ui
{
	partial class ContentTemplate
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
			this.cbEnabled = new System.Windows.Forms.CheckBox();
			this.btnOk = new Gipmis.Client.Controls.ButtonXP();
			this.pnlWeb = new System.Windows.Forms.Panel();
			this.btnClose = new Gipmis.Client.Controls.ButtonXP();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cbEnabled
			// 
			this.cbEnabled.AutoSize = true;
			this.cbEnabled.Checked = true;
			this.cbEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbEnabled.Location = new System.Drawing.Point(344, 310);
			this.cbEnabled.Name = "cbEnabled";
			this.cbEnabled.Size = new System.Drawing.Size(72, 16);
			this.cbEnabled.TabIndex = 0;
			this.cbEnabled.Text = "启用设置";
			this.cbEnabled.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnOk.BackColor = System.Drawing.Color.FromArgb(0, 212, 208, 200);
			this.btnOk.DefaultScheme = true;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnOk.Hint = "";
			this.btnOk.Location = new System.Drawing.Point(452, 306);
			this.btnOk.Name = "btnOk";
			this.btnOk.Scheme = default(Gipmis.Client.Controls.ButtonXP.Schemes);
			this.btnOk.Size = new System.Drawing.Size(77, 24);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "确认";
			this.btnOk.UseVisualStyleBackColor = false;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// pnlWeb
			// 
			this.pnlWeb.Location = new System.Drawing.Point(12, 12);
			this.pnlWeb.Name = "pnlWeb";
			this.pnlWeb.Size = new System.Drawing.Size(613, 284);
			this.pnlWeb.TabIndex = 4;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnClose.BackColor = System.Drawing.Color.FromArgb(0, 212, 208, 200);
			this.btnClose.DefaultScheme = true;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Hint = "";
			this.btnClose.Location = new System.Drawing.Point(548, 306);
			this.btnClose.Name = "btnClose";
			this.btnClose.Scheme = default(Gipmis.Client.Controls.ButtonXP.Schemes);
			this.btnClose.Size = new System.Drawing.Size(77, 24);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "取消";
			this.btnClose.UseVisualStyleBackColor = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 311);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(221, 12);
			this.label1.TabIndex = 5;
			this.label1.Text = "建议不要填写电话，网址链接，以免删帖";
			// 
			// ContentTemplate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(637, 338);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pnlWeb);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.cbEnabled);
			this.Name = "ContentTemplate";
			this.Text = "内容模板设置";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private HouseClient.UI.Controls.HtmlEditor htmlEditor1;
		private System.Windows.Forms.CheckBox cbEnabled;
		private Gipmis.Client.Controls.ButtonXP btnOk;
		private System.Windows.Forms.Panel pnlWeb;
		private Gipmis.Client.Controls.ButtonXP btnClose;
		private System.Windows.Forms.Label label1;
	}
}
