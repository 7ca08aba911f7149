// Stand-in browser engine (see WebBrowser.cs): the DOM node over an HtmlAgilityPack node, with the node events that
// System.Windows.Forms.HtmlElement/HtmlDocument subscribe to. Members no screen reaches throw NotSupportedException.
using System;
using HtmlAgilityPack;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public abstract class Node : INode
    {
        internal readonly HtmlNode N;
        internal Document Doc;

        protected Node(Document doc, HtmlNode node)
        {
            Doc = doc;
            N = node;
        }

        // Like IE: text made only of white space is no node; any other text node is no element (null).
        private Node Step(HtmlNode n, bool forward)
        {
            while (n != null && (n.NodeType == HtmlNodeType.Comment || (n.NodeType == HtmlNodeType.Text && string.IsNullOrWhiteSpace(n.InnerText))))
            {
                n = forward ? n.NextSibling : n.PreviousSibling;
            }
            return n != null && n.NodeType == HtmlNodeType.Element ? Doc.Wrap(n) : null;
        }

        public INode FirstChild => Step(N.FirstChild, true);
        public INode LastChild => Step(N.LastChild, false);
        public INode Next => Step(N.NextSibling, true);
        public INode Previous => Step(N.PreviousSibling, false);
        /// <summary>
        /// The html element's parent is the document node, which is no element, so Parent gives
        /// null for it here, while in a DOM the root element's parent node is the document.
        /// </summary>
        public INode Parent => N.ParentNode != null && N.ParentNode.NodeType == HtmlNodeType.Element ? Doc.Wrap(N.ParentNode) : null;
        public virtual IDocument Owner => Doc;
        private Node Up => N.ParentNode == null ? null : N.ParentNode.NodeType == HtmlNodeType.Document ? Doc : (Node)Doc.Wrap(N.ParentNode);
        public string LocalName => N.Name;
        public abstract NodeType Type { get; }

        public INode AppendChild(INode child)
        {
            HtmlNode n = ((Node)child).N;
            n.ParentNode?.RemoveChild(n);
            N.AppendChild(n);
            return child;
        }

        // RaiseEvent("onclick") and friends: the handlers run, bubbling up to the document, with no default action.
        public void FireEvent(string eventName)
        {
            string name = eventName.ToLowerInvariant();
            Raise(name.StartsWith("on") ? name.Substring(2) : name);
        }

        internal void Raise(string name)
        {
            for (Node n = this; n != null; n = n.Up)
            {
                var e = new NodeEventArgs(n);
                switch (name)
                {
                    case "click": n.Click?.Invoke(n, e); break;
                    case "dblclick": n.DoubleClick?.Invoke(n, e); break;
                    case "keydown": n.KeyDown?.Invoke(n, e); break;
                    case "keypress": n.KeyPress?.Invoke(n, e); break;
                    case "keyup": n.KeyUp?.Invoke(n, e); break;
                    case "mousedown": n.MouseDown?.Invoke(n, e); break;
                    case "mouseenter": n.MouseEnter?.Invoke(n, e); return;
                    case "mouseleave": n.MouseLeave?.Invoke(n, e); return;
                    case "mousemove": n.MouseMove?.Invoke(n, e); break;
                    case "mouseover": n.MouseOver?.Invoke(n, e); break;
                    case "mouseup": n.MouseUp?.Invoke(n, e); break;
                    case "focus": n.OnFocus?.Invoke(n, e); return;
                    case "blur": n.OnBlur?.Invoke(n, e); return;
                    default: return;
                }
            }
        }

        public event NodeEventHandler Click;
        public event NodeEventHandler DoubleClick;
        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseOver;
        public event NodeEventHandler MouseUp;
        public event NodeEventHandler OnFocus;
        public event NodeEventHandler OnBlur;

        public INode InsertBefore(INode newChild, INode refChild) => throw new NotSupportedException();
        public INode ReplaceChild(INode newChild, INode oldChild) => throw new NotSupportedException();
        public INode RemoveChild(INode child) => throw new NotSupportedException();
        public void AttachEventHandler(string eventName, EventHandler handler) => throw new NotSupportedException();
        public void DetachEventHandler(string eventName, EventHandler handler) => throw new NotSupportedException();
        public void AttachEventHandler(string eventName, Delegate handler) => throw new NotSupportedException();
        public void DetachEventHandler(string eventName, Delegate handler) => throw new NotSupportedException();
        public IAttributeCollection Attributes => throw new NotSupportedException();
        public INodeList ChildNodes => throw new NotSupportedException();
        public string Value { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IntPtr AccessibleObject => throw new NotSupportedException();
    }
}
