/*
 * Wraps one element and adds attribute access, first and last children that skip comments and
 * blank text, and tag search below the element. Every node it returns comes from HtmlNode.Wrap, so
 * each parsed node maps to a single object.
 */
using HouseClient.SynolinHelpers;
using Hap = HtmlAgilityPack;

namespace Openlab.Utils.Html
{
    public class HtmlElement : HtmlNode
    {
        internal HtmlElement(Hap.HtmlNode node)
            : base(node)
        {
        }

        public string CssClass
        {
            get { return GetAttributeString("class", string.Empty); }
        }

        public HtmlNode FirstChild
        {
            // Null when the element has no children, or only comments and whitespace text.
            get { return Wrap(Visible(Node.FirstChild, true)); }
        }

        public HtmlNode LastChild
        {
            get { return Wrap(Visible(Node.LastChild, false)); }
        }

        /// <summary>
        /// Gives null for a missing attribute, whereas CssClass passes an empty string as its
        /// default.
        /// </summary>
        public string GetAttributeString(string name)
        {
            return GetAttributeString(name, null);
        }

        /// <summary>The attribute's value as written (entities not decoded), or dflt when absent.</summary>
        public string GetAttributeString(string name, string dflt)
        {
            Hap.HtmlAttribute a = Node.Attributes[name];
            return a == null ? dflt : a.Value;
        }

        public HtmlElementCollection GetElementsByTagName(string tag)
        {
            return Collect(tag);
        }
    }
}
