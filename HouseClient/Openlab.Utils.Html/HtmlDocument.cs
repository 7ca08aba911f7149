/*
 * Parses markup with HtmlAgilityPack and registers the result as the wrapper of the parsed root,
 * so HtmlNode.Wrap returns this same object for that node. Tag and id lookups walk all descendants
 * of the parsed tree.
 */
using HouseClient.SynolinHelpers;
using Hap = HtmlAgilityPack;

namespace Openlab.Utils.Html
{
    public class HtmlDocument : HtmlNode
    {
        private HtmlDocument(Hap.HtmlDocument doc)
            : base(doc.DocumentNode)
        {
        }

        /// <summary>Parses any markup, also fragments and XML-like replies.</summary>
        public static HtmlDocument Create(string html)
        {
            Hap.HtmlDocument doc = new Hap.HtmlDocument();
            // Output keeps tag and attribute names in the case they were written.
            doc.OptionOutputOriginalCase = true;
            // Null input is parsed as empty text instead of failing.
            doc.LoadHtml(html ?? string.Empty);
            HtmlDocument d = new HtmlDocument(doc);
            Register(d);
            return d;
        }

        /// <summary>The body, or for a fragment without one an element over the whole text.</summary>
        public HtmlElement BodyElement
        {
            get
            {
                HtmlElementCollection bodies = Collect("body");
                // The fallback element is created directly rather than through Wrap, so each call
                // returns a new object.
                return bodies.Count > 0 ? bodies[0] : new HtmlElement(Node);
            }
        }

        public HtmlElementCollection GetElementsByTagName(string tag)
        {
            return Collect(tag);
        }

        public HtmlElement GetElementById(string id)
        {
            // Returns the first element whose id equals the argument exactly, case-sensitively, or
            // null if none does. A null argument matches the first element that has no id at all.
            foreach (Hap.HtmlNode n in Node.Descendants())
            {
                if (n.NodeType == Hap.HtmlNodeType.Element && n.GetAttributeValue("id", null) == id)
                {
                    return (HtmlElement)Wrap(n);
                }
            }
            return null;
        }
    }
}
