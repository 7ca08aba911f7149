/*
 * Parses an HTML form into a flat list of TextField entries the way a browser collects them for
 * submission, then lets callers change that list before reading the fields to post. The
 * constructor walks the form's descendants once, so field order follows document order and
 * GetPostFields keeps it. Selects, radios and checkboxes are changed through Select, Pick and
 * Tick, which all rank candidates with Choose. A radio or checkbox group is the set of fields
 * sharing a name and input type, found through Group. Candidate texts come from option text, the
 * parent element's text, or NextText's walk after the input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Openlab.Utils.Html;
using Hap = HtmlAgilityPack;

namespace HouseClient
{
    /// <summary>
    /// A form and its fields, collected as a browser would, with setters that pick options, radios and
    /// checkboxes by their texts or values.
    /// Choosing by text: an exact match (trimmed, any case) searched from the end, then a match that
    /// contains the text (spaces ignored), then the default index n (-1 = the last one); an index out of
    /// range, or no default (the overloads without n), keeps the current state.
    /// </summary>
    public class HousePostWebPage
    {
        /// <summary>
        /// NoDefault is int.MinValue so that Choose returns a negative index when nothing matches,
        /// which every caller treats as leaving things as they are; -1 cannot serve because it
        /// means the last item.
        /// </summary>
        private const int NoDefault = int.MinValue;
        /// <summary>
        /// Tag names that become fields; NextText also stops at any of them.
        /// </summary>
        private static readonly string[] Controls = { "input", "select", "textarea" };
        /// <summary>
        /// Elements NextText will not climb out of, so text from the next cell, item or row never
        /// joins an input's label.
        /// </summary>
        private static readonly string[] Blocks = { "td", "th", "tr", "li", "p", "div", "dd", "dt", "table", "form", "ul", "ol", "dl", "body" };
        private readonly List<TextField> _fields = new List<TextField>();

        public HousePostWebPage()
        {
        }

        public HousePostWebPage(HtmlElement form)
        {
            Form = form;
            if (form == null)
            {
                return;
            }
            // Descendants runs in document order, so _fields lists controls in the order they
            // appear in the form.
            foreach (Hap.HtmlNode n in form.Node.Descendants())
            {
                if (n.NodeType != Hap.HtmlNodeType.Element || !Controls.Contains(n.Name))
                {
                    continue;
                }
                string name = n.GetAttributeValue("name", string.Empty);
                // Controls without a name are never submitted, so they get no field.
                if (name.Length == 0)
                {
                    continue;
                }
                HtmlElement e = (HtmlElement)HtmlNode.Wrap(n);
                // Non-input controls use their tag name as type, so "select" and "textarea" are
                // tested below like input types; an input without a type attribute counts as
                // "text".
                string type = n.Name == "input" ? n.GetAttributeValue("type", "text").ToLowerInvariant() : n.Name;
                // Button, reset and image inputs are left out; a submit input stays a field.
                if (type == "button" || type == "reset" || type == "image")
                {
                    continue;
                }
                bool box = type == "radio" || type == "checkbox";
                // A textarea's value is its text, a select's is its selected option, and anything
                // else uses its decoded value attribute; a radio or checkbox without a value gets
                // "on", as browsers send.
                string value = type == "textarea" ? e.Text
                    : type == "select" ? SelectedValue(e)
                    : Hap.HtmlEntity.DeEntitize(n.GetAttributeValue("value", box ? "on" : string.Empty));
                TextField f = new TextField(name, value, e, type);
                if (box)
                {
                    // Only the presence of the attribute counts, so checked="false" still ticks
                    // the box.
                    f.Checked = n.Attributes["checked"] != null;
                }
                _fields.Add(f);
            }
        }

        public HtmlElement Form { get; private set; }

        public List<TextField> Fields
        {
            get { return _fields; }
        }

        /// <summary>The page of the first form in html (Form null when there is none).</summary>
        public static HousePostWebPage Create(string html)
        {
            List<HtmlElement> forms = HtmlDocument.Create(html).GetElementsByTagName("form");
            return new HousePostWebPage(forms.Count > 0 ? forms[0] : null);
        }

        public static string GetFormHtmlByIndex(string html, int index)
        {
            List<HtmlElement> forms = HtmlDocument.Create(html).GetElementsByTagName("form");
            // An out-of-range index, negative included, gives an empty string rather than
            // throwing.
            return index >= 0 && index < forms.Count ? forms[index].HTML : string.Empty;
        }

        /// <summary>The fields to submit, in order: all but unchecked radios and checkboxes.</summary>
        public List<TextField> GetPostFields()
        {
            return _fields.FindAll(delegate(TextField f) { return f.Checked; });
        }

        /// <summary>Sets (and ticks) the field GetFieldByName gives, or adds a hidden field.</summary>
        public void SetValue(string name, string value)
        {
            TextField f = GetFieldByName(name);
            if (f == null)
            {
                // With no field of that name, a hidden field with no element is appended, so it is
                // never found by element or id.
                _fields.Add(new TextField(name, value, null, "hidden"));
                return;
            }
            f.FieldValue = value;
            // Ticking means a radio or checkbox found by name will be posted with the new value.
            f.Checked = true;
        }

        public void SetFieldValue(HtmlElement ele, string value)
        {
            TextField f = GetFieldByHtmlElement(ele);
            if (f != null)
            {
                f.FieldValue = value;
            }
        }

        /// <summary>First field of that name; for a radio or checkbox group the first ticked one if any.</summary>
        public TextField GetFieldByName(string name)
        {
            List<TextField> all = GetFieldsByName(name);
            // Example: radios a, b, c named "x" with b ticked give b; with none ticked they give
            // a; with no such field the result is null.
            return all.Find(delegate(TextField f) { return f.Checked; }) ?? all.FirstOrDefault();
        }

        public List<TextField> GetFieldsByName(string name)
        {
            return _fields.FindAll(delegate(TextField f) { return f.FieldName == name; });
        }

        public TextField GetFieldById(string id)
        {
            // Fields without an element, such as those added by SetValue, are skipped.
            return _fields.Find(delegate(TextField f) { return f.Ele != null && f.Ele.GetAttributeString("id", null) == id; });
        }

        public TextField GetFieldByHtmlElement(HtmlElement ele)
        {
            // The null guard keeps a null ele from matching the element-less hidden fields that
            // SetValue adds.
            return ele == null ? null : _fields.Find(delegate(TextField f) { return f.Ele == ele; });
        }

        public void AddField(TextField f)
        {
            _fields.Add(f);
        }

        public void Remove(string name)
        {
            // Every field of the name goes, so a whole radio or checkbox group is removed at once.
            _fields.RemoveAll(delegate(TextField f) { return f.FieldName == name; });
        }

        public void SetSelectByText(HtmlElement sel, string text)
        {
            SetSelectByText(sel, text, NoDefault);
        }

        public void SetSelectByText(HtmlElement sel, string text, int n)
        {
            // Option texts are matched loosely: exact first, then contains with spaces ignored.
            Select(sel, delegate(HtmlElement o) { return o.Text; }, text, true, n);
        }

        public void SetSelectByValue(HtmlElement sel, string value)
        {
            SetSelectByValue(sel, value, NoDefault);
        }

        public void SetSelectByValue(HtmlElement sel, string value, int n)
        {
            // Values are matched strictly, with no contains step, and an empty value still looks
            // for an option whose value is empty.
            Select(sel, OptionValue, value, false, n);
        }

        public void SelectRadioByNextText(HtmlElement radio, string text)
        {
            SelectRadioByNextText(radio, text, NoDefault);
        }

        public void SelectRadioByNextText(HtmlElement radio, string text, int n)
        {
            Pick(radio, NextText, text, true, n);
        }

        public void SelectedRadioByParentText(HtmlElement radio, string text)
        {
            SelectedRadioByParentText(radio, text, NoDefault);
        }

        public void SelectedRadioByParentText(HtmlElement radio, string text, int n)
        {
            Pick(radio, ParentText, text, true, n);
        }

        public void SelectedRadioByValue(HtmlElement ele, string value)
        {
            SelectedRadioByValue(ele, value, NoDefault);
        }

        /// <summary>On a select this picks by value; on any other non-radio field it sets the value.</summary>
        public void SelectedRadioByValue(HtmlElement ele, string value, int n)
        {
            TextField f = GetFieldByHtmlElement(ele);
            if (f == null)
            {
                return;
            }
            if (f.InputType == "select")
            {
                SetSelectByValue(ele, value, n);
            }
            else if (!f.IsBox)
            {
                f.FieldValue = value;
            }
            else
            {
                // Within the group, the box whose value equals value is ticked and all others
                // cleared, for checkboxes too.
                Pick(ele, delegate(TextField x) { return x.FieldValue; }, value, false, n);
            }
        }

        public void SelectedCheckboxByNextText(HtmlElement cb, List<string> texts)
        {
            SelectedCheckboxByNextText(cb, texts, false);
        }

        /// <summary>Ticks each box of the group whose following text matches one of texts; single = clear
        /// the group first and tick only the first match.</summary>
        public void SelectedCheckboxByNextText(HtmlElement cb, List<string> texts, bool single)
        {
            Tick(cb, NextText, texts, true, single);
        }

        public void SelectedCheckboxByParentText(HtmlElement cb, List<string> texts)
        {
            SelectedCheckboxByParentText(cb, texts, false);
        }

        public void SelectedCheckboxByParentText(HtmlElement cb, List<string> texts, bool single)
        {
            Tick(cb, ParentText, texts, true, single);
        }

        public void SelectedCheckboxByValues(HtmlElement cb, List<string> values)
        {
            SelectedCheckboxByValues(cb, values, false);
        }

        public void SelectedCheckboxByValues(HtmlElement cb, List<string> values, bool single)
        {
            // Checkbox values are matched exactly, not by contains.
            Tick(cb, delegate(TextField f) { return f.FieldValue; }, values, false, single);
        }

        private void Select(HtmlElement sel, Func<HtmlElement, string> key, string text, bool loose, int n)
        {
            // Only a select that is a listed field is changed; its options are read from the
            // element, not from _fields.
            TextField f = GetFieldByHtmlElement(sel);
            if (f == null)
            {
                return;
            }
            List<HtmlElement> options = sel.GetElementsByTagName("option");
            // Example: options "Any", "One room", "Two rooms" and text "tworooms": no exact match;
            // with spaces removed, "Tworooms" contains it ignoring case, so index 2 is chosen.
            int i = Choose(options, key, text, loose, n);
            if (i >= 0)
            {
                // Only the field's value changes; the element's selected attributes stay as
                // parsed.
                f.FieldValue = OptionValue(options[i]);
            }
        }

        private void Pick(HtmlElement radio, Func<TextField, string> key, string text, bool loose, int n)
        {
            List<TextField> group = Group(radio);
            int i = Choose(group, key, text, loose, n);
            if (i < 0)
            {
                return;
            }
            // Clearing the whole group first leaves exactly one ticked box; nothing changes when
            // Choose finds no index.
            group.ForEach(delegate(TextField g) { g.Checked = false; });
            group[i].Checked = true;
        }

        private void Tick(HtmlElement cb, Func<TextField, string> key, List<string> texts, bool loose, bool single)
        {
            List<TextField> group = Group(cb);
            // A null texts leaves the group untouched, even with single.
            if (texts == null)
            {
                return;
            }
            if (single)
            {
                // With single, the group is cleared even when no text then matches, leaving every
                // box unticked.
                group.ForEach(delegate(TextField g) { g.Checked = false; });
            }
            foreach (string t in texts)
            {
                // No default index is used, so a text without a match is simply skipped.
                int i = Choose(group, key, t, loose, NoDefault);
                if (i < 0)
                {
                    continue;
                }
                group[i].Checked = true;
                if (single)
                {
                    return;
                }
            }
        }

        private List<TextField> Group(HtmlElement ele)
        {
            TextField f = GetFieldByHtmlElement(ele);
            // An unknown element gives an empty group, so Pick and Tick then change nothing.
            return f == null ? new List<TextField>() : _fields.FindAll(delegate(TextField x) { return x.FieldName == f.FieldName && x.InputType == f.InputType; });
        }

        private static int Choose<T>(List<T> items, Func<T, string> key, string text, bool loose, int n)
        {
            // want is text with all whitespace removed; in loose mode an empty or blank text skips
            // both match steps and goes straight to the default.
            string want = Clear(text);
            int i = -1;
            if (!loose || want.Length > 0)
            {
                // FindLastIndex makes the last of several equal items win; both sides are trimmed
                // and compared ignoring case.
                i = items.FindLastIndex(delegate(T x) { return string.Equals((key(x) ?? string.Empty).Trim(), (text ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase); });
            }
            if (i < 0 && loose && want.Length > 0)
            {
                i = items.FindLastIndex(delegate(T x) { return Clear(key(x)).IndexOf(want, StringComparison.OrdinalIgnoreCase) >= 0; });
            }
            if (i < 0)
            {
                // Example with 4 items and no match: n = -1 gives 3; n = 5 gives 5, which becomes
                // -1 below; NoDefault stays int.MinValue.
                i = n == -1 ? items.Count - 1 : n;
            }
            // Only the upper bound is checked; a negative i passes through and callers treat it as
            // no choice.
            return i < items.Count ? i : -1;
        }

        private static string Clear(string s)
        {
            return s == null ? string.Empty : new string(s.Where(delegate(char c) { return !char.IsWhiteSpace(c); }).ToArray());
        }

        private static string OptionValue(HtmlElement option)
        {
            string v = option.GetAttributeString("value", null);
            // An option without a value attribute posts its trimmed text, as browsers do.
            return v == null ? option.Text.Trim() : Hap.HtmlEntity.DeEntitize(v);
        }

        private static string SelectedValue(HtmlElement sel)
        {
            List<HtmlElement> options = sel.GetElementsByTagName("option");
            // The last option marked selected wins; with none, the first is used; a select without
            // options gives "".
            HtmlElement o = options.LastOrDefault(delegate(HtmlElement x) { return x.Node.Attributes["selected"] != null; }) ?? options.FirstOrDefault();
            return o == null ? string.Empty : OptionValue(o);
        }

        private static string ParentText(TextField f)
        {
            // Boxes sharing one parent all get the same text, so an exact or contains match then
            // picks the last of them through FindLastIndex.
            return f.Ele == null || f.Ele.Parent == null ? string.Empty : f.Ele.Parent.Text;
        }

        /// <summary>Text after the input up to the next form control, not leaving the block (td, li, div...)
        /// the input sits in.</summary>
        private static string NextText(TextField f)
        {
            StringBuilder sb = new StringBuilder();
            // The walk starts at the input itself without entering it, because descend is false
            // for the first step.
            Hap.HtmlNode cur = f.Ele == null ? null : f.Ele.Node;
            bool descend = false;
            while (cur != null)
            {
                // From then on children come before siblings, giving a walk in document order.
                if (descend && cur.HasChildNodes)
                {
                    cur = cur.FirstChild;
                }
                else
                {
                    // Out of siblings, the walk climbs; reaching a Blocks element or the root ends
                    // it with the text gathered so far.
                    while (cur.NextSibling == null)
                    {
                        cur = cur.ParentNode;
                        if (cur == null || Blocks.Contains(cur.Name))
                        {
                            return sb.ToString();
                        }
                    }
                    cur = cur.NextSibling;
                }
                descend = true;
                // Example: "<td><input type=radio> Yes <input type=radio> No</td>" gives " Yes "
                // for the first radio and " No" for the second.
                if (cur.NodeType == Hap.HtmlNodeType.Element && Controls.Contains(cur.Name))
                {
                    break;
                }
                if (cur.NodeType == Hap.HtmlNodeType.Text)
                {
                    // Text nodes are decoded, so entities arrive as characters; Choose trims them
                    // and removes spaces later.
                    sb.Append(HtmlNode.Decode(cur));
                }
            }
            return sb.ToString();
        }
    }
}
