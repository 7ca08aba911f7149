using System;
using System.Reflection;
using System.Windows.Forms;

namespace HouseClient
{
    public static class DotNetHtmlHelper
    {
        /// <summary>First element of the browser document with that tag whose class is exactly cls; found is
        /// left as it was when none is.</summary>
        public static bool TryGetTopElementByClass(HtmlDocument doc, string tag, string cls, ref HtmlElement found)
        {
            if (doc == null)
            {
                return false;
            }
            foreach (HtmlElement e in doc.GetElementsByTagName(tag))
            {
                string c = e.GetAttribute("className");
                if (string.IsNullOrEmpty(c))
                {
                    c = e.GetAttribute("class");
                }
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

        /// <summary>The browser's own document object (HtmlDocument.DomDocument); Mono does not give it out, so
        /// there it is the engine document that the HtmlDocument wraps.</summary>
        public static object GetDomDocument(HtmlDocument doc)
        {
            try
            {
                return doc.DomDocument;
            }
            catch (NotSupportedException)
            {
                return typeof(HtmlDocument).GetField("document", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(doc);
            }
        }
    }
}
