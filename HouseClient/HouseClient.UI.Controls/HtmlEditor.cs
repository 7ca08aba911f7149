/*
 * Wraps a docked multiline text box that keeps Enter and Tab as typed characters and scrolls
 * vertically; the control's Text reads and writes that box directly.
 */
using System.Windows.Forms;

namespace HouseClient.UI.Controls
{
    /// <summary>Edits a listing's HTML content as source text; Text is the HTML.</summary>
    public class HtmlEditor : UserControl
    {
        private readonly TextBox _box;

        public HtmlEditor()
        {
            _box = new TextBox();
            _box.Multiline = true;
            _box.AcceptsReturn = true;
            _box.AcceptsTab = true;
            _box.ScrollBars = ScrollBars.Vertical;
            _box.Dock = DockStyle.Fill;
            Controls.Add(_box);
        }

        public override string Text
        {
            get { return _box.Text; }
            set { _box.Text = value; }
        }
    }
}
