using System;
using System.Windows.Forms;
using System.Collections.Generic;
using HouseClient.UI.Controls;
using Gipmis.Client.Controls;
using System.Windows.Forms.Design;
using HouseClient;

namespace HouseClientHelper.Ui
{
	public partial class ContentTemplate : BaseForm
	{
		public ContentTemplate()
		{
			InitializeComponent();
			ReloadHtmlEditor();
			Load += new EventHandler(ContentTemplate_Load);
		}
		/// <summary>
		/// IsTopContent must be set before the form loads, since it picks which stored text is
		/// shown. Null or empty stored text is replaced by the company name, the display name and a
		/// fixed greeting.
		/// </summary>
		void ContentTemplate_Load(object sender, EventArgs e)
		{
			string value = null;
			if (IsTopContent)
			{
				value = PostEnableSiteManage.Instance.TopContentValue;
			}
			else
			{
				value = PostEnableSiteManage.Instance.BottomContentValue;
			}
			if (string.IsNullOrEmpty(value))
			{
				value = HouseClient.HouseGlobal.CurrentUser.CompanyName +
				HouseClient.HouseGlobal.CurrentUser.DisplayName + "真诚为您服务。";
			}
			htmlEditor1.Text = value;
		}

		private bool _isTopContent;

		public bool IsTopContent
		{
			get { return _isTopContent; }
			set { _isTopContent = value; }
		}
		
		/// <summary>
		/// Saves into the same top or bottom slot that was loaded, with the checkbox as the enable
		/// flag. Closing any other way saves nothing.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			if (IsTopContent)
			{
				HouseClient.PostEnableSiteManage.Instance.UpdateTopContent(cbEnabled.Checked, htmlEditor1.Text);
			}
			else
			{
				HouseClient.PostEnableSiteManage.Instance.UpdateBottomContent(cbEnabled.Checked, htmlEditor1.Text);
			}
			Close();
		}


		/// <summary>
		/// 重新加载编辑器.
		/// <remarks>由于编辑器的Url需要重新设置.所以将编辑器加入窗体后.重新加载编辑器才能再次初始化编辑器的Url属性.</remarks>
		/// </summary>
		public void ReloadHtmlEditor()
		{
			// The old editor is removed first so that only one editor fills pnlWeb.
			if (htmlEditor1 != null)
			{
				pnlWeb.Controls.Remove(htmlEditor1);
			}
			htmlEditor1 = new HtmlEditor();
			htmlEditor1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
			  AnchorStyles.Left | AnchorStyles.Right;
			htmlEditor1.Name = "htmlEditor1";
			htmlEditor1.Dock = DockStyle.Fill;
			htmlEditor1.TabIndex = 0;
			pnlWeb.Controls.Add(htmlEditor1);
		}

		
	}
}
