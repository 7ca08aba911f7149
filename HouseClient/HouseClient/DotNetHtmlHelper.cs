using System.Windows.Forms;

namespace HouseClient
{
    public static class DotNetHtmlHelper
    {
        /// <summary>First element of the browser document with that tag whose class is exactly cls; found is
        /// left as it was when none is.</summary>
        public static bool TryGetTopElementByClass(HtmlDocument doc, string tag, string cls, ref HtmlElement found)
        {
            if (doc == null) return false;
            foreach (HtmlElement e in doc.GetElementsByTagName(tag))
            {
                string c = e.GetAttribute("className");
                if (string.IsNullOrEmpty(c)) c = e.GetAttribute("class");
                if (c == cls)
                {
                    found = e;
                    return true;
                }
            }
            return false;
        }

        public static bool TryGetTopElementByClass(HtmlDocument doc, string tag, string cls, out HtmlElement found, bool outForm = true)
        {
            found = null;
            return TryGetTopElementByClass(doc, tag, cls, ref found);
        }
    }
}
