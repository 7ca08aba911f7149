/*
 * Puts wrappers over HtmlAgilityPack nodes: elements get an HtmlElement, and every other node gets
 * an HtmlNode. The wrappers are kept in a weak table so that each parsed node has exactly one
 * wrapper, and that wrapper goes away together with the node. The text getters decode entities as
 * they walk text children. The sibling and child getters pass over comments and whitespace-only
 * text. Collect gathers descendant elements by tag name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using HouseClient.SynolinHelpers;
using Hap = HtmlAgilityPack;

namespace Openlab.Utils.Html
{
    /// <summary>
    /// A node of a parsed page (HtmlAgilityPack underneath). One wrapper per parsed node, so elements
    /// found twice compare equal by reference.
    /// </summary>
    public class HtmlNode
    {
        /// <summary>
        /// The keys are weak, so an entry lasts only as long as its parsed node, and wrappers of
        /// discarded pages are not kept alive here.
        /// </summary>
        private static readonly ConditionalWeakTable<Hap.HtmlNode, HtmlNode> _wrappers = new ConditionalWeakTable<Hap.HtmlNode, HtmlNode>();
        internal readonly Hap.HtmlNode Node;

        internal HtmlNode(Hap.HtmlNode node)
        {
            Node = node;
        }

        internal static HtmlNode Wrap(Hap.HtmlNode n)
        {
            if (n == null)
            {
                return null;
            }
            // On the first request for a node, GetValue creates and stores its wrapper; every
            // later call for that node returns the stored object. Element nodes always get an
            // HtmlElement, which makes the casts in callers hold.
            return _wrappers.GetValue(n, delegate(Hap.HtmlNode x) { return x.NodeType == Hap.HtmlNodeType.Element ? new HtmlElement(x) : new HtmlNode(x); });
        }

        internal static void Register(HtmlNode wrapper)
        {
            // Add throws if the node already has a wrapper, so a node must be registered before it
            // is first wrapped.
            _wrappers.Add(wrapper.Node, wrapper);
        }

        /// <summary>Outer HTML: starts at the node's own tag.</summary>
        public string HTML
        {
            get { return Node.OuterHtml; }
        }

        /// <summary>All text inside, entities decoded, script text included.</summary>
        public string Text
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                AppendText(Node, sb, true);
                return sb.ToString();
            }
        }

        /// <summary>Text of the node itself: its own text, or an element's direct text children.</summary>
        public string NodeText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                AppendText(Node, sb, false);
                return sb.ToString();
            }
        }

        public HtmlElement Parent
        {
            get
            {
                Hap.HtmlNode p = Node.ParentNode;
                // The document node is not an element, so a top-level node gets null here rather
                // than a wrapper of the document.
                return p == null || p.NodeType != Hap.HtmlNodeType.Element ? null : (HtmlElement)Wrap(p);
            }
        }

        /// <summary>Next sibling, passing over comments and blank text.</summary>
        public HtmlNode Next
        {
            get { return Wrap(Visible(Node.NextSibling, true)); }
        }

        internal static Hap.HtmlNode Visible(Hap.HtmlNode n, bool forward)
        {
            // The blank test is made on the raw text before entities are decoded. A text node "\n
            // " is skipped, but "&nbsp;" counts as visible.
            while (n != null && (n.NodeType == Hap.HtmlNodeType.Comment
                || n.NodeType == Hap.HtmlNodeType.Text && string.IsNullOrWhiteSpace(((Hap.HtmlTextNode)n).Text)))
            {
                n = forward ? n.NextSibling : n.PreviousSibling;
            }
            return n;
        }

        internal static string Decode(Hap.HtmlNode textNode)
        {
            // DeEntitize turns entities such as &amp; into their characters; the parsed node
            // itself is left unchanged.
            return Hap.HtmlEntity.DeEntitize(((Hap.HtmlTextNode)textNode).Text);
        }

        /// <summary>
        /// With deep set, the text of every descendant is appended, script content included.
        /// Without it, only the node's direct text children are used. For
        /// &lt;p&gt;a&lt;b&gt;b&lt;/b&gt;c&lt;/p&gt;, Text gives "abc" and NodeText gives "ac". A
        /// text node passed in gives its own decoded text either way.
        /// </summary>
        private static void AppendText(Hap.HtmlNode n, StringBuilder sb, bool deep)
        {
            if (n.NodeType == Hap.HtmlNodeType.Text)
            {
                sb.Append(Decode(n));
                return;
            }
            foreach (Hap.HtmlNode c in n.ChildNodes)
            {
                if (deep || c.NodeType == Hap.HtmlNodeType.Text)
                {
                    AppendText(c, sb, deep);
                }
            }
        }

        internal HtmlElementCollection Collect(string tag)
        {
            HtmlElementCollection list = new HtmlElementCollection();
            foreach (Hap.HtmlNode n in Node.Descendants())
            {
                // Tag names are compared case-insensitively, and only descendants are searched, so
                // the node itself is never in the result even when its tag matches.
                if (n.NodeType == Hap.HtmlNodeType.Element && string.Equals(n.Name, tag, StringComparison.OrdinalIgnoreCase))
                {
                    list.Add((HtmlElement)Wrap(n));
                }
            }
            return list;
        }
    }
}
