// Stand-in for the Fizzler.Systems.HtmlAgilityPack package, which NuGet does not serve here.
// It holds only the two extension methods the program calls, QuerySelectorAll and QuerySelector,
// for selectors of the form element.class (or element, or .class), walking the tree with
// HtmlAgilityPack.
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;

namespace Fizzler.Systems.HtmlAgilityPack
{
    public static class HtmlNodeSelection
    {
        /// <summary>
        /// The descendants of node, in document order, that match the selector.
        /// </summary>
        public static IEnumerable<HtmlNode> QuerySelectorAll(this HtmlNode node, string selector)
        {
            string[] parts = selector.Trim().Split(new char[] { '.' }, 2);
            string name = parts[0];
            string classname = parts.Length > 1 ? parts[1] : null;
            return node.Descendants().Where(delegate(HtmlNode d)
            {
                if (d.NodeType != HtmlNodeType.Element)
                {
                    return false;
                }
                if (name.Length > 0 && d.Name != name.ToLowerInvariant())
                {
                    return false;
                }
                return classname == null
                    || d.GetAttributeValue("class", "").Split(' ', '\t', '\r', '\n').Contains(classname);
            });
        }

        /// <summary>
        /// The first descendant of node that matches the selector, or null.
        /// </summary>
        public static HtmlNode QuerySelector(this HtmlNode node, string selector)
        {
            return node.QuerySelectorAll(selector).FirstOrDefault();
        }
    }
}
