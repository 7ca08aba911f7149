using System;
using System.Web;
using HouseClient.FormTemplate;
using HouseClientHelper.Ui;

namespace HouseClient
{
    public partial class HouseEdit
    {
        protected override void OnLoad(EventArgs e)
        {
            But_TitleHelper.Click += But_TitleHelper_Click;
            But_ContentHelper.Click += But_ContentHelper_Click;
            btnHader.Click += btnHeaderFooter_Click;
            btnBottom.Click += btnHeaderFooter_Click;
            base.OnLoad(e);
        }

        private void But_TitleHelper_Click(object sender, EventArgs e)
        {
            ShowTemplates(rbDataTypeRent.Checked ? TemplateType.Lease_Title : TemplateType.Sale_Title);
        }

        private void But_ContentHelper_Click(object sender, EventArgs e)
        {
            ShowTemplates(rbDataTypeRent.Checked ? TemplateType.Lease_Content : TemplateType.Sale_Content);
        }

        /// <summary>Lists the templates filled in with the values now in the form; the picked one replaces the title or the content.</summary>
        private void ShowTemplates(TemplateType type)
        {
            HouseData house = new HouseData();
            SaveHouseData(house);
            _badNumber = null;
            using (TemplateForm form = new TemplateForm(house, type))
            {
                form.SelectHandler = delegate(string content, TemplateType tt)
                {
                    if (tt == TemplateType.Lease_Title || tt == TemplateType.Sale_Title)
                    {
                        txtProName.Text = HttpUtility.HtmlDecode(content);
                    }
                    else
                    {
                        htmlEditor1.Text = content;
                    }
                };
                form.ShowDialog(this);
            }
        }

        private void btnHeaderFooter_Click(object sender, EventArgs e)
        {
            using (ContentTemplate form = new ContentTemplate())
            {
                form.IsTopContent = sender == btnHader;
                form.ShowDialog(this);
            }
        }
    }
}
