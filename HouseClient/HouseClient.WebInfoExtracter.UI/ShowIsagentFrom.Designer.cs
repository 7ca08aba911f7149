namespace HouseClient.WebInfoExtracter.UI
{
    partial class ShowIsagentFrom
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
            this.wbBaidu = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // wbBaidu
            // 
            this.wbBaidu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbBaidu.Location = new System.Drawing.Point(0, 0);
            this.wbBaidu.Name = "wbBaidu";
            this.wbBaidu.Size = new System.Drawing.Size(900, 600);
            this.wbBaidu.TabIndex = 0;
            // 
            // ShowIsagentFrom
            // 
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.wbBaidu);
            this.Name = "ShowIsagentFrom";
            this.Text = "去百度验证";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.WebBrowser wbBaidu;
    }
}
