/*
 * Suggests and appends entries from a replaceable list as the user types, and raises
 * OnSelectTextEventHandler whenever the whole text equals one of them.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace HouseClient.UI.Controls
{
    public delegate void SelectTextEventHandler(string text);

    /// <summary>A text box that suggests names from AutoCompleteList and tells when one of them is chosen.</summary>
    public class AutoCompleteTextBox : TextBox
    {
        private List<string> _list = new List<string>();

        public event SelectTextEventHandler OnSelectTextEventHandler;

        public AutoCompleteTextBox()
        {
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            AutoCompleteSource = AutoCompleteSource.CustomSource;
        }

        public List<string> AutoCompleteList
        {
            get { return _list; }
            set
            {
                // A null list becomes empty. The suggestion source is filled from a copy, so later
                // edits to the list change matching but not the suggestions.
                _list = value ?? new List<string>();
                AutoCompleteCustomSource.Clear();
                AutoCompleteCustomSource.AddRange(_list.ToArray());
            }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // Matching is exact and case-sensitive, and it runs after the base call, so ordinary
            // TextChanged handlers see the text first.
            if (OnSelectTextEventHandler != null && _list.Contains(Text))
            {
                OnSelectTextEventHandler(Text);
            }
        }
    }
}
