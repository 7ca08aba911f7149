namespace HouseClient.Updater
{
    partial class CheckUpdaterForm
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
            this.lab_ClientVersion = new System.Windows.Forms.Label();
            this.lab_ServerVersion = new System.Windows.Forms.Label();
            this.but_Updater = new System.Windows.Forms.Button();
            this.but_UpdaterAll = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lab_ClientVersion
            // 
            this.lab_ClientVersion.AutoSize = true;
            this.lab_ClientVersion.Location = new System.Drawing.Point(28, 27);
            this.lab_ClientVersion.Name = "lab_ClientVersion";
            this.lab_ClientVersion.Size = new System.Drawing.Size(101, 12);
            this.lab_ClientVersion.TabIndex = 0;
            this.lab_ClientVersion.Text = "当前版本号： XXX";
            // 
            // lab_ServerVersion
            // 
            this.lab_ServerVersion.AutoSize = true;
            this.lab_ServerVersion.Location = new System.Drawing.Point(28, 54);
            this.lab_ServerVersion.Name = "lab_ServerVersion";
            this.lab_ServerVersion.Size = new System.Drawing.Size(101, 12);
            this.lab_ServerVersion.TabIndex = 1;
            this.lab_ServerVersion.Text = "最新版本号： XXX";
            // 
            // but_Updater
            // 
            this.but_Updater.Location = new System.Drawing.Point(255, 91);
            this.but_Updater.Name = "but_Updater";
            this.but_Updater.Size = new System.Drawing.Size(75, 23);
            this.but_Updater.TabIndex = 2;
            this.but_Updater.Text = "升级";
            this.but_Updater.UseVisualStyleBackColor = true;
            this.but_Updater.Click += new System.EventHandler(this.but_Updater_Click);
            // 
            // but_UpdaterAll
            // 
            this.but_UpdaterAll.Location = new System.Drawing.Point(255, 121);
            this.but_UpdaterAll.Name = "but_UpdaterAll";
            this.but_UpdaterAll.Size = new System.Drawing.Size(75, 23);
            this.but_UpdaterAll.TabIndex = 3;
            this.but_UpdaterAll.Text = "全量升级";
            this.but_UpdaterAll.UseVisualStyleBackColor = true;
            this.but_UpdaterAll.Click += new System.EventHandler(this.but_UpdaterAll_Click);
            // 
            // CheckUpdaterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(343, 156);
            this.Controls.Add(this.but_UpdaterAll);
            this.Controls.Add(this.but_Updater);
            this.Controls.Add(this.lab_ServerVersion);
            this.Controls.Add(this.lab_ClientVersion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckUpdaterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "检查更新";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lab_ClientVersion;
        private System.Windows.Forms.Label lab_ServerVersion;
        private System.Windows.Forms.Button but_Updater;
        private System.Windows.Forms.Button but_UpdaterAll;
    }
}
