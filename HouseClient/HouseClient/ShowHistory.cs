using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.Drawing;

namespace HouseClient
{
	public class ShowHistory : BaseForm
	{
		private DataGridView dgvHistory;
		private DataGridViewImageColumn dcImage;
		private DataGridViewTextBoxColumn dcSiteName;
		private DataGridViewTextBoxColumn dcAccount;
		private DataGridViewTextBoxColumn dcPostTime;
		private DataGridViewLinkColumn dcUrl;
		
		/// <summary>
		/// 释放所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region 组件设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.dgvHistory = new System.Windows.Forms.DataGridView();
			this.dcImage = new System.Windows.Forms.DataGridViewImageColumn();
			this.dcSiteName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dcAccount = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dcPostTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dcUrl = new System.Windows.Forms.DataGridViewLinkColumn();
			((System.ComponentModel.ISupportInitialize)(this.dgvHistory)).BeginInit();
			this.SuspendLayout();
			// 
			// dgvHistory
			// 
			this.dgvHistory.AllowUserToAddRows = false;
			this.dgvHistory.AllowUserToDeleteRows = false;
			this.dgvHistory.AllowUserToResizeColumns = false;
			this.dgvHistory.AllowUserToResizeRows = false;
			this.dgvHistory.BackgroundColor = System.Drawing.Color.White;
			this.dgvHistory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvHistory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dcImage,
            this.dcSiteName,
            this.dcAccount,
            this.dcPostTime,
            this.dcUrl});
			this.dgvHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvHistory.Location = new System.Drawing.Point(0, 0);
			this.dgvHistory.Name = "dgvHistory";
			this.dgvHistory.RowHeadersVisible = false;
			this.dgvHistory.RowTemplate.Height = 23;
			this.dgvHistory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dgvHistory.Size = new System.Drawing.Size(673, 368);
			this.dgvHistory.TabIndex = 0;
			this.dgvHistory.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvHistory_CellClick);
			// 
			// dcImage
			// 
			this.dcImage.Frozen = true;
			this.dcImage.HeaderText = "网站";
			this.dcImage.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
			this.dcImage.Name = "dcImage";
			this.dcImage.ReadOnly = true;
			this.dcImage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// dcSiteName
			// 
			this.dcSiteName.FillWeight = 120F;
			this.dcSiteName.Frozen = true;
			this.dcSiteName.HeaderText = "网站名称";
			this.dcSiteName.Name = "dcSiteName";
			this.dcSiteName.ReadOnly = true;
			this.dcSiteName.Width = 120;
			// 
			// dcAccount
			// 
			this.dcAccount.FillWeight = 140F;
			this.dcAccount.Frozen = true;
			this.dcAccount.HeaderText = "账号";
			this.dcAccount.Name = "dcAccount";
			this.dcAccount.ReadOnly = true;
			this.dcAccount.Width = 140;
			// 
			// dcPostTime
			// 
			this.dcPostTime.FillWeight = 120F;
			this.dcPostTime.Frozen = true;
			this.dcPostTime.HeaderText = "发布时间";
			this.dcPostTime.Name = "dcPostTime";
			this.dcPostTime.ReadOnly = true;
			this.dcPostTime.Width = 120;
			// 
			// dcUrl
			// 
			this.dcUrl.Frozen = true;
			this.dcUrl.HeaderText = "发布地址";
			this.dcUrl.Name = "dcUrl";
			this.dcUrl.ReadOnly = true;
			// 
			// ShowHistory
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(673, 368);
			this.Controls.Add(this.dgvHistory);
			this.Name = "ShowHistory";
			this.Text = "ShowHistory";
			((System.ComponentModel.ISupportInitialize)(this.dgvHistory)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private IContainer components = null;

		private void dgvHistory_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Only the link column, index 4, opens a URL. Header clicks come with RowIndex -1.
			if (e.RowIndex > -1 && e.ColumnIndex == 4)
			{
				// The URL is kept in the row Tag; the cell itself only shows the link text.
				string url = dgvHistory.Rows[e.RowIndex].Tag as string;
				if (!string.IsNullOrEmpty(url))
				{
					try
					{
						// Process.Start passes the URL to the shell's default handler. Failures
						// are logged and shown, not rethrown.
						System.Diagnostics.Process.Start(url);
					}
					catch (Exception ex)
					{
						LogManager.Error("dgvHistory_CellClick", ex);
						this.ShowInfo(ex.Message);
					}
				}
				else
				{
					this.ShowError("发布成功，但地址没有保存", dgvHistory);
				}
			}
		}

		private int _houseId = 0;

		public ShowHistory()
		{
			InitializeComponent();
			HouseHelper.SetDoubleBuffered(this.dgvHistory, true);
		}

		public int HouseId
		{
			get { return _houseId; }
			// Only positive ids query the database. Rows are appended and the grid is not cleared
			// here.
			set
			{
				_houseId = value;
				if (value > 0)
				{
					DataSet ds = DbHelper.ExecuteQueryDataSet("SELECT [SiteId],[PostTime],[Title],[Url],[AccountName] FROM [HousePostTable] WHERE [HouseId]=" + value.ToString());
					foreach (DataRow dr in ds.Tables[0].Rows)
					{
						int siteId = Convert.ToInt32(dr[0]);
						string postTime = Convert.ToDateTime(dr[1]).ToString();
						string title = dr[2].ToString();
						string url = dr[3].ToString();
						// Posts whose site id is unknown to PostWebSiteManager are left out.
						PostWebSite pws = PostWebSiteManager.Instance.GetPostWebSite(siteId);
						if (pws != null)
						{
							dgvHistory.Rows.Add();
							DataGridViewRow row = dgvHistory.Rows[dgvHistory.Rows.Count - 1];
							Image img = pws.SiteImage;
							// Sites without an image get a spacer at the template height of 23.
							// Rows with a site image are raised to 40.
							if (img == null)
							{
								img = ResourceManager.GetImage("Images.Spacer.png");
							}
							else
							{
								row.Height = 40;
							}
							row.Cells[0].Value = img;
							row.Cells[1].Value = pws.SiteName;
							// A null account leaves the cell empty.
							if (dr[4] != DBNull.Value)
							{
								row.Cells[2].Value = dr[4].ToString();
							}
							row.Cells[3].Value = postTime;
							row.Cells[4].Value = "查看";
							row.Tag = url;
						}
					}
				}
			}
		}
	}
}
