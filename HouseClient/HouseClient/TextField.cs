using Openlab.Utils.Html;

namespace HouseClient
{
    /// <summary>Normal: a form field. Text and Image: the value is the whole raw request body.</summary>
    public enum TextFieldType
    {
        Normal,
        Text,
        Image
    }

    /// <summary>One submittable field of a form; one per radio/checkbox input, sent only when Checked.</summary>
    public class TextField
    {
        public TextField(string name, string value)
            : this(name, value, TextFieldType.Normal)
        {
        }

        public TextField(string name, string value, TextFieldType type)
        {
            FieldName = name;
            FieldValue = value;
            FieldType = type;
            Checked = true;
        }

        internal TextField(string name, string value, HtmlElement ele, string inputType)
            : this(name, value)
        {
            Ele = ele;
            InputType = inputType;
        }

        public string FieldName { get; private set; }
        public string FieldValue { get; set; }
        public TextFieldType FieldType { get; private set; }
        /// <summary>Source element; null for added fields.</summary>
        public HtmlElement Ele { get; private set; }
        public bool Checked { get; set; }
        /// <summary>input type ("text", "radio", ...), or "select" / "textarea"; null for added fields.</summary>
        public string InputType { get; private set; }

        internal bool IsBox
        {
            get { return InputType == "radio" || InputType == "checkbox"; }
        }
    }
}
