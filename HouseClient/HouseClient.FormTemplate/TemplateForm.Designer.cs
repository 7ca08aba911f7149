namespace HouseClient.FormTemplate
{
	partial class TemplateForm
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
			this.WebBrowser = new System.Windows.Forms.WebBrowser();
			this.But_P = new System.Windows.Forms.Button();
			this.But_N = new System.Windows.Forms.Button();
			this.Lab_Page = new System.Windows.Forms.Label();
			this.But_GetMore = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// WebBrowser
			// 
			this.WebBrowser.Location = new System.Drawing.Point(8, 32);
			this.WebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.WebBrowser.Name = "WebBrowser";
			this.WebBrowser.Size = new System.Drawing.Size(701, 432);
			this.WebBrowser.TabIndex = 1;
			// 
			// But_P
			// 
			this.But_P.Location = new System.Drawing.Point(349, 3);
			this.But_P.Name = "But_P";
			this.But_P.Size = new System.Drawing.Size(94, 23);
			this.But_P.TabIndex = 2;
			this.But_P.Text = "上一页";
			this.But_P.UseVisualStyleBackColor = true;
			this.But_P.Click += new System.EventHandler(this.But_P_Click);
			// 
			// But_N
			// 
			this.But_N.Location = new System.Drawing.Point(249, 3);
			this.But_N.Name = "But_N";
			this.But_N.Size = new System.Drawing.Size(94, 23);
			this.But_N.TabIndex = 3;
			this.But_N.Text = "下一页";
			this.But_N.UseVisualStyleBackColor = true;
			this.But_N.Click += new System.EventHandler(this.But_N_Click);
			// 
			// Lab_Page
			// 
			this.Lab_Page.AutoSize = true;
			this.Lab_Page.Location = new System.Drawing.Point(217, 8);
			this.Lab_Page.Name = "Lab_Page";
			this.Lab_Page.Size = new System.Drawing.Size(29, 12);
			this.Lab_Page.TabIndex = 4;
			this.Lab_Page.Text = "Page";
			// 
			// But_GetMore
			// 
			this.But_GetMore.Location = new System.Drawing.Point(12, 3);
			this.But_GetMore.Name = "But_GetMore";
			this.But_GetMore.Size = new System.Drawing.Size(181, 23);
			this.But_GetMore.TabIndex = 5;
			this.But_GetMore.Text = "But";
			this.But_GetMore.UseVisualStyleBackColor = true;
			this.But_GetMore.Click += new System.EventHandler(this.But_GetMore_Click);
			// 
			// TemplateForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(721, 476);
			this.Controls.Add(this.But_GetMore);
			this.Controls.Add(this.Lab_Page);
			this.Controls.Add(this.But_N);
			this.Controls.Add(this.But_P);
			this.Controls.Add(this.WebBrowser);
			this.Name = "TemplateForm";
			this.Text = "HelperForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.WebBrowser WebBrowser;
		protected System.Windows.Forms.Button But_P;
		protected System.Windows.Forms.Button But_N;
		private System.Windows.Forms.Label Lab_Page;
		protected System.Windows.Forms.Button But_GetMore;
	}
}
