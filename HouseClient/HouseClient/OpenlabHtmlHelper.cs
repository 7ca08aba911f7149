/*
 * Finds the first element of a tag under an HTML node: either any such element, or one whose class
 * or id matches a value by a chosen mode. Each ref overload leaves found unchanged on failure.
 * Each out overload sets found to null first and delegates to its ref twin. A null parent always
 * returns false.
 */
using System.Collections.Generic;
using Openlab.Utils.Html;

namespace HouseClient
{
    public static class OpenlabHtmlHelper
    {
        /// <summary>First descendant of parent with that tag matching value by mode; found is left as it
        /// was when nothing matches.</summary>
        public static bool TryGetHtmlElement(HtmlNode parent, TryGetHEByTagEnum mode, string tag, string value, ref HtmlElement found)
        {
            if (parent == null)
            {
                return false;
            }
            // Matches is applied to each collected element in order, and the first hit is taken.
            HtmlElement e = parent.Collect(tag).Find(delegate(HtmlElement x) { return Matches(x, mode, value); });
            if (e == null)
            {
                return false;
            }
            found = e;
            return true;
        }

        public static bool TryGetHtmlElement(HtmlNode parent, TryGetHEByTagEnum mode, string tag, string value, out HtmlElement found, bool outForm = true)
        {
            found = null;
            return TryGetHtmlElement(parent, mode, tag, value, ref found);
        }

        /// <summary>First descendant of parent with that tag.</summary>
        public static bool TryGetTopHtmlElement(HtmlNode parent, string tag, ref HtmlElement found)
        {
            if (parent == null)
            {
                return false;
            }
            // The first element in Collect's returned order is taken; an empty list counts as a
            // miss.
            List<HtmlElement> all = parent.Collect(tag);
            if (all.Count == 0)
            {
                return false;
            }
            found = all[0];
            return true;
        }

        public static bool TryGetTopHtmlElement(HtmlNode parent, string tag, out HtmlElement found, bool outForm = true)
        {
            found = null;
            return TryGetTopHtmlElement(parent, tag, ref found);
        }

        private static bool Matches(HtmlElement e, TryGetHEByTagEnum mode, string value)
        {
            string cls = e.CssClass;
            string id = e.GetAttributeString("id", string.Empty);
            // LikeClass means the class contains value; class_ENDWITH means it ends with value;
            // ByIdAttribute means the id equals value; Id属性 means the id or the whole class equals
            // value; any other mode means the whole class equals value. A missing id reads as
            // empty.
            switch (mode)
            {
                case TryGetHEByTagEnum.LikeClass:
                    return cls.Contains(value);
                case TryGetHEByTagEnum.class_ENDWITH:
                    return cls.EndsWith(value);
                case TryGetHEByTagEnum.ByIdAttribute:
                    return id == value;
                case TryGetHEByTagEnum.Id属性:
                    return id == value || cls == value;
                default:
                    return cls == value;
            }
        }
    }
}
