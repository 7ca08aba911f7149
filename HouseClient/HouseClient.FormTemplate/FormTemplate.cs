using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HouseClient.FormTemplate
{
	/// <summary>
	/// Receives the clicked cell's formatted HTML, not the raw template text.
	/// </summary>
	public delegate void SelectHandler(string content, TemplateType tt);

	public partial class TemplateForm : BaseForm
	{
		public int ShowCountOneTime = 10;
		public TemplateType TemplateType;
		public Dictionary<int,string> TemplateDic = null;
		private int[] TemplateDicIndexMap = null;
		public HouseData HouseData = null;
		public SelectHandler SelectHandler = null;
		private string borderStyle = "border-color:#BBD5F0;border-width:1px;border-style:Solid; font-size:14px;";
		
		/// <summary>
		/// hd must not be null. Navigating to about:blank creates the document, and its
		/// DocumentCompleted event runs the first ReLoadData, which needs Document.Body.
		/// </summary>
		public TemplateForm(HouseData hd, TemplateType tt)
		{
			if (hd == null)
			{
				throw new ArgumentException();
			}
			this.InitializeComponent();
			But_N.Visible = false;
			But_P.Visible = false;
			Lab_Page.Text = "";
			this.HouseData = hd;
			this.TemplateType = tt;
			this.SetButtonText();
			this.WebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.NavigateOver);
			WebBrowser.Navigate("about:blank");
		}

		protected void NavigateOver(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			this.ReLoadData();
		}

		/// <summary>
		/// All three buttons just rebuild the list; each call replaces the shown rows.
		/// </summary>
		private void But_P_Click(object sender, EventArgs e)
		{
			this.ReLoadData();
		}

		private void But_N_Click(object sender, EventArgs e)
		{
			this.ReLoadData();
		}

		private void But_GetMore_Click(object sender, EventArgs e)
		{
			this.ReLoadData();
		}

		protected void SetButtonText()
		{
			switch (this.TemplateType)
			{
				case TemplateType.Lease_Title:
					this.But_GetMore.Text = "获取更多出租标题描述";
					break;
				case TemplateType.Lease_Content:
					this.But_GetMore.Text = "获取更多出租内容描述";
					break;
				case TemplateType.Sale_Title:
					this.But_GetMore.Text = "获取更多出售标题描述";
					break;
				case TemplateType.Sale_Content:
					this.But_GetMore.Text = "获取更多出售内容描述";
					break;
			}
		}

		protected virtual void ReLoadData()
		{
			// Clears the previous rows before the new table is built.
			WebBrowser.Document.Body.InnerHtml = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html><body></body></html>";
			try
			{

				// Content types fetch description bodies; the two title types fetch titles.
				bool isContent = false;
				if (TemplateType == TemplateType.Lease_Content || TemplateType == TemplateType.Sale_Content)
				{
					isContent = true;
				}
				List<string> list = FormTemplateHelper.GetTemplateList(HouseData.DataType, HouseData.SubType, 10, isContent);
				if (list.Count > 0)
				{
					HtmlDocument doc = WebBrowser.Document;
					HtmlElement table = doc.CreateElement("table");
					table.SetAttribute("width", "100%");
					table.SetAttribute("border", "0");
					table.SetAttribute("cellpadding", "5");
					table.SetAttribute("cellspacing", "0");
					table.Style = "border-color:#BBD5F0;border-width:1px;border-style:Solid;border-collapse:collapse;";
					HtmlElement tbody = doc.CreateElement("tbody");
					foreach(string text in list)
					{
						// Every row gets key 1, so the td id does not tell rows apart; selection
						// reads the clicked element itself.
						KeyValuePair<int, string> tempItem = new KeyValuePair<int, string>(1, text);
						this.CreateItem(tempItem, tbody);
					}
					table.AppendChild(tbody);
					doc.Body.AppendChild(table);
					// Returning here skips the "no templates" text and keeps the More button
					// enabled.
					return;
				}
			}
			catch (Exception ex)
			{
				LogManager.Error("TemplateForm.ReLoadData", ex);
				Lab_Page.Text = "获取模板时发生异常.";
			}
			// Reached for an empty list and after an exception; disabling More stops further
			// fetches.
			Lab_Page.Text = "还没获取到相关的模板.";
			But_GetMore.Enabled = false;
		}

		/// <summary>
		/// The table parameter receives the tbody. Each cell shows the template filled in from
		/// HouseData and gets its own hover and click handlers.
		/// </summary>
		protected virtual void CreateItem(KeyValuePair<int, string> item, HtmlElement table)
		{
			HtmlDocument doc = WebBrowser.Document;
			HtmlElement tr = doc.CreateElement("tr");
			HtmlElement td = doc.CreateElement("td");
			td.Id = item.Key.ToString();
			td.InnerHtml = FormTemplateHelper.FormatContent(HouseData, item.Value);
			td.Style = "border-color:#BBD5F0;border-width:1px;border-style:Solid; font-size:14px;";
			tr.AppendChild(td);
			table.AppendChild(tr);

			td.MouseLeave += new HtmlElementEventHandler(MouseLeaveEventHandler);
			td.MouseEnter += new HtmlElementEventHandler(MouseEnterEventHandler);
			td.Click += new HtmlElementEventHandler(MouseClickEventHandler);
		}

		protected virtual void MouseEnterEventHandler(object sender, HtmlElementEventArgs e)
		{
			HtmlElement t = e.ToElement ?? sender as HtmlElement;
			t.Style = borderStyle + "background-color ='#D8E8F9'; color='red';cursor:hand;";
		}
		protected virtual void MouseLeaveEventHandler(object sender, HtmlElementEventArgs e)
		{
			HtmlElement t = e.FromElement ?? sender as HtmlElement;
			t.Style = borderStyle + "background-color ='#ffffff'; color='#000000';";
		}
		/// <summary>
		/// The form closes even when no SelectHandler is set.
		/// </summary>
		protected virtual void MouseClickEventHandler(object sender, HtmlElementEventArgs e)
		{
			HtmlElement t = sender as HtmlElement;
			if (this.SelectHandler != null)
			{
				this.SelectHandler(t.InnerHtml, TemplateType);
			}
			this.Close();
		}
	}


}
