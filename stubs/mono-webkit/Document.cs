// Stand-in browser engine (see WebBrowser.cs): the page, parsed with HtmlAgilityPack into html/head/body as a browser
// would, and the element collections. It also implements the mshtml stand-in (mshtml.cs) whose createStyleSheet
// PersonalHouseListForm calls. InvokeScript runs no script; only an element's "click" (InvokeMember) is carried out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class Document : Node, IDocument, mshtml.IHTMLDocument2
    {
        private readonly ConditionalWeakTable<HtmlNode, Element> _elements = new ConditionalWeakTable<HtmlNode, Element>();
        private readonly WebBrowser _browser;
        private readonly HtmlNode _html;
        internal Element Target;

        internal Document(WebBrowser browser, string html, string url, string charset) : base(null, Parse(html))
        {
            Doc = this;
            _browser = browser;
            _html = N.Element("html");
            Url = url;
            Charset = charset;
        }

        private static HtmlNode Parse(string html)
        {
            var d = new HtmlAgilityPack.HtmlDocument { OptionOutputOriginalCase = true };
            d.LoadHtml(html ?? "");
            HtmlNode h = d.DocumentNode.Element("html") ?? Enclose(d.DocumentNode, "html", n => n.NodeType != HtmlNodeType.Comment);
            if (h.Element("head") == null)
            {
                h.PrependChild(d.CreateElement("head"));
            }
            if (h.Element("body") == null)
            {
                Enclose(h, "body", n => n.Name != "head");
            }
            return d.DocumentNode;
        }

        private static HtmlNode Enclose(HtmlNode parent, string name, Func<HtmlNode, bool> moved)
        {
            HtmlNode e = parent.OwnerDocument.CreateElement(name);
            foreach (HtmlNode n in parent.ChildNodes.Where(moved).ToList())
            {
                parent.RemoveChild(n);
                e.AppendChild(n);
            }
            parent.AppendChild(e);
            return e;
        }

        internal Element Wrap(HtmlNode n) => _elements.GetValue(n, k => new Element(this, k));

        internal static IEnumerable<HtmlNode> Fragment(string html)
        {
            var d = new HtmlAgilityPack.HtmlDocument();
            d.LoadHtml(html ?? "");
            HtmlNode root = d.DocumentNode, h = root.Element("html");
            return (h == null ? root : h.Element("body") ?? h).ChildNodes.ToList();
        }

        internal ElementCollection ByTag(HtmlNode node, string name) => new ElementCollection(node.Descendants()
            .Where(n => n.NodeType == HtmlNodeType.Element && (name == "*" || n.Name.Equals(name, StringComparison.OrdinalIgnoreCase))).Select(Wrap));

        internal void Replace(HtmlNode old, string html)
        {
            if (old == _html)
            {
                _browser.LoadHtml(html, "about:blank", null);
                return;
            }
            HtmlNode parent = old.ParentNode;
            if (parent == null)
            {
                return;
            }
            foreach (HtmlNode n in Fragment(html))
            {
                parent.InsertBefore(n, old);
            }
            parent.RemoveChild(old);
        }

        public override NodeType Type => NodeType.Document;
        public string Url { get; }
        public string Charset { get; set; }
        public IElement DocumentElement => Wrap(_html);
        public IElement Body => Wrap(_html.Element("body"));
        public IElement CreateElement(string tagName) => Wrap(N.OwnerDocument.CreateElement(tagName.ToLowerInvariant()));
        public IElementCollection GetElementsByTagName(string name) => ByTag(N, name);

        // IE finds an element by its id, and also by its name.
        public IElement GetElementById(string id)
        {
            HtmlNode n = N.Descendants().FirstOrDefault(e => e.NodeType == HtmlNodeType.Element
                && (string.Equals(e.GetAttributeValue("id", null), id, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(e.GetAttributeValue("name", null), id, StringComparison.OrdinalIgnoreCase)));
            return n == null ? null : Wrap(n);
        }

        public string Title
        {
            get => N.Descendants("title").FirstOrDefault() is HtmlNode t ? HtmlEntity.DeEntitize(t.InnerText).Trim() : "";
            // Setting the title throws here, while a real browser changes the page's title
            // element.
            set => throw new NotSupportedException();
        }

        public string Domain => Uri.TryCreate(Url, UriKind.Absolute, out Uri u) ? u.Host : "";

        public string Cookie
        {
            get => Uri.TryCreate(Url, UriKind.Absolute, out Uri u) && !u.IsFile ? WebBrowser.Cookies.GetCookieHeader(u) : "";
            set => WebBrowser.Cookies.SetCookies(new Uri(Url), value);
        }

        public string InvokeScript(string script)
        {
            Element target = Target;
            Target = null;
            if (target != null && Regex.IsMatch(script, @"^eval \('click\(\)'\);$"))
            {
                target.DoClick();
            }
            return null;
        }

        /// <summary>
        /// Both arguments are ignored here: IE's createStyleSheet links the sheet at bstrHref when
        /// one is given and uses lIndex for its place among the sheets, while this stub always
        /// appends an empty style element at the end of the head.
        /// </summary>
        public mshtml.IHTMLStyleSheet createStyleSheet(string bstrHref, int lIndex)
        {
            HtmlNode style = N.OwnerDocument.CreateElement("style");
            style.SetAttributeValue("type", "text/css");
            _html.Element("head").AppendChild(style);
            return new StyleSheet(style);
        }

        private class StyleSheet : mshtml.IHTMLStyleSheet
        {
            private readonly HtmlNode _style;

            public StyleSheet(HtmlNode style)
            {
                _style = style;
            }

            public string cssText
            {
                get => _style.InnerText;
                set
                {
                    _style.RemoveAllChildren();
                    _style.AppendChild(_style.OwnerDocument.CreateTextNode(value));
                }
            }
        }

        /// <summary>
        /// Always null here, while a browser gives the element that has the focus, or the body when
        /// none has it.
        /// </summary>
        public IElement Active => null;
        public IDocumentType DocType => null;
        /// <summary>
        /// Nothing is laid out, so no element is ever found at a point, where a real engine gives
        /// the one shown there.
        /// </summary>
        public IElement GetElement(int x, int y) => null;
        public event EventHandler LoadStopped;

        public IAttribute CreateAttribute(string name) => throw new NotSupportedException();
        /// <summary>
        /// Writing into the page throws here, unlike a browser, where document.write adds to the
        /// page.
        /// </summary>
        public void Write(string text) => throw new NotSupportedException();
        public string ActiveLinkColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IElementCollection Anchors => throw new NotSupportedException();
        public IElementCollection Applets => throw new NotSupportedException();
        public string Background { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string BackColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string ForeColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IElementCollection Forms => throw new NotSupportedException();
        public IElementCollection Images => throw new NotSupportedException();
        public IDOMImplementation Implementation => throw new NotSupportedException();
        public string LinkColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IElementCollection Links => throw new NotSupportedException();
        public IStylesheetList Stylesheets => throw new NotSupportedException();
        public string VisitedLinkColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IWindow Window => throw new NotSupportedException();
    }

    public class ElementCollection : ArrayList, IElementCollection
    {
        internal ElementCollection(IEnumerable<Element> elements)
        {
            foreach (Element e in elements)
            {
                Add(e);
            }
        }

        IElement IElementCollection.this[int index] { get => (IElement)this[index]; set => this[index] = value; }
        INode INodeList.this[int index] { get => (INode)this[index]; set => this[index] = value; }
    }
}
