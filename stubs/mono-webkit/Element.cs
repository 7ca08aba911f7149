// Stand-in browser engine (see WebBrowser.cs): an element, with the IE behaviour the screens rely on:
// attribute names ignore case, GetAttribute("checked") gives "True"/"False", a missing attribute gives "", TagName is
// upper case, InnerText is the shown text (null when there is none), OuterHtml set replaces the element.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class Element : Node, IElement
    {
        private static readonly HashSet<string> Blocks = new HashSet<string>
        {
            "address", "blockquote", "center", "div", "dd", "dl", "dt", "fieldset", "form", "h1", "h2", "h3", "h4", "h5",
            "h6", "hr", "li", "ol", "p", "pre", "table", "tr", "ul"
        };

        internal Element(Document doc, HtmlNode node) : base(doc, node)
        {
        }

        public override NodeType Type => NodeType.Element;

        // HtmlElement.InvokeMember("click") asks the element for its Owner, then runs "eval ('click()');" there.
        public override IDocument Owner
        {
            get
            {
                Doc.Target = this;
                return Doc;
            }
        }

        public IElement AppendChild(IElement child) => (IElement)AppendChild((INode)child);
        public IElementCollection GetElementsByTagName(string name) => Doc.ByTag(N, name);
        public IElementCollection All => new ElementCollection(N.Descendants().Where(n => n.NodeType == HtmlNodeType.Element).Select(Doc.Wrap));
        public IElementCollection Children => new ElementCollection(N.ChildNodes.Where(n => n.NodeType == HtmlNodeType.Element).Select(Doc.Wrap));
        public string TagName => N.Name.ToUpperInvariant();

        private static string Map(string name)
        {
            name = name.ToLowerInvariant();
            return name == "classname" ? "class" : name == "htmlfor" ? "for" : name;
        }

        private static bool IsFlag(string name) => name == "checked" || name == "selected" || name == "disabled" || name == "readonly";

        public bool HasAttribute(string name) => N.Attributes.Contains(Map(name));

        public string GetAttribute(string name)
        {
            name = Map(name);
            HtmlAttribute a = N.Attributes[name];
            if (IsFlag(name))
            {
                return a != null ? "True" : "False";
            }
            string value = a == null ? "" : a.DeEntitizeValue;
            // Like IE, a link or picture address comes back resolved against the page.
            if ((name == "href" || name == "src") && a != null && Uri.TryCreate(Doc.Url, UriKind.Absolute, out Uri page)
                && page.Scheme != "about" && Uri.TryCreate(page, value, out Uri full))
            {
                return full.ToString();
            }
            return value;
        }

        public void SetAttribute(string name, string value)
        {
            name = Map(name);
            if (IsFlag(name) && (string.IsNullOrEmpty(value) || value.Equals("false", StringComparison.OrdinalIgnoreCase)))
            {
                N.Attributes.Remove(name);
            }
            else
            {
                N.SetAttributeValue(name, IsFlag(name) ? name : value);
            }
        }

        public string Style
        {
            get => N.GetAttributeValue("style", null);
            set => N.SetAttributeValue("style", value);
        }

        public bool Disabled
        {
            get => HasAttribute("disabled");
            set => SetAttribute("disabled", value ? "disabled" : "");
        }

        public int TabIndex
        {
            get => N.GetAttributeValue("tabindex", 0);
            set => N.SetAttributeValue("tabindex", value.ToString());
        }

        public string InnerHTML
        {
            get => N.InnerHtml;
            set
            {
                N.RemoveAllChildren();
                foreach (HtmlNode n in Document.Fragment(value))
                {
                    N.AppendChild(n);
                }
            }
        }

        public string OuterHTML
        {
            get => N.OuterHtml;
            set => Doc.Replace(N, value);
        }

        public string InnerText
        {
            get
            {
                var sb = new StringBuilder();
                Text(N, sb);
                string s = Regex.Replace(sb.ToString(), @"[ \n]*\n[ \n]*", "\n").Trim(' ', '\n').Replace("\n", "\r\n");
                s = Regex.Replace(s, " *\u0001 *", "\r\n");
                return s.Length == 0 ? null : s;
            }
            set => InnerHTML = WebUtility.HtmlEncode(value ?? "").Replace("\r\n", "<br>").Replace("\n", "<br>");
        }

        // White space collapses; a block element stands on its own lines, <br> breaks a line.
        private static void Text(HtmlNode node, StringBuilder sb)
        {
            foreach (HtmlNode c in node.ChildNodes)
            {
                if (c.NodeType == HtmlNodeType.Text)
                {
                    sb.Append(Regex.Replace(HtmlEntity.DeEntitize(((HtmlTextNode)c).Text), @"[ \t\r\n]+", " ").Replace('\u00a0', ' '));
                }
                else if (c.Name == "br")
                {
                    sb.Append('\u0001');
                }
                else if (c.NodeType == HtmlNodeType.Element && c.Name != "script" && c.Name != "style")
                {
                    bool block = Blocks.Contains(c.Name);
                    sb.Append(block ? "\n" : "");
                    Text(c, sb);
                    sb.Append(block ? "\n" : "");
                }
            }
        }

        public string OuterText
        {
            get => InnerText;
            // Setting the outer text throws here, while IE replaces the element with that text.
            set => throw new NotSupportedException();
        }

        // A click as IE makes it: a check box or radio button changes first, then the handlers run, bubbling up.
        internal void DoClick()
        {
            if (N.Name == "input")
            {
                string type = GetAttribute("type").ToLowerInvariant();
                if (type == "checkbox")
                {
                    SetAttribute("checked", GetAttribute("checked") == "True" ? "" : "true");
                }
                else if (type == "radio")
                {
                    // Every radio button with this name anywhere in the document is cleared, while
                    // a browser clears only those of the same group, that is with the same name in
                    // the same form.
                    foreach (Element e in Doc.ByTag(Doc.N, "input"))
                    {
                        if (e.GetAttribute("type").ToLowerInvariant() == "radio" && e.GetAttribute("name") == GetAttribute("name"))
                        {
                            e.SetAttribute("checked", "");
                        }
                    }
                    SetAttribute("checked", "true");
                }
            }
            Raise("click");
        }

        public void Blur() => Raise("blur");
        public void Focus() => Raise("focus");
        /// <summary>
        /// Does nothing here, while a browser scrolls the element into view.
        /// </summary>
        public void ScrollIntoView(bool alignWithTop)
        {
        }

        /// <summary>
        /// Sizes and offsets are always zero and the offset parent null, since nothing is laid out;
        /// a browser gives the measured layout.
        /// </summary>
        public int ClientWidth => 0;
        public int ClientHeight => 0;
        public int ScrollHeight => 0;
        public int ScrollWidth => 0;
        public int ScrollLeft { get => 0; set { } }
        public int ScrollTop { get => 0; set { } }
        public int OffsetHeight => 0;
        public int OffsetWidth => 0;
        public int OffsetLeft => 0;
        public int OffsetTop => 0;
        public IElement OffsetParent => null;
        public Stream ContentStream => throw new NotSupportedException();
    }
}
