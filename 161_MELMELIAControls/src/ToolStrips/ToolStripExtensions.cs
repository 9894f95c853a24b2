/*
 * Merges one tool strip's items into another by moving them. Separators, buttons, drop-down
 * buttons, labels and control hosts are inserted into the destination at their MergeIndex. A menu
 * item whose text matches an existing destination menu instead has its drop-down items merged
 * recursively into that menu. Items of any other type stay in the source.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.ToolStrips
{
    /// <summary>
    /// A collection of extension methods for ToolStrips.
    /// </summary>
    public static class ToolStripExtensions
    {
        /// <summary>
        /// Merges the specified source toolstrip into the specified
        /// destination toolstrip
        /// </summary>
        /// <param name="dst">The destination toolstrip.</param>
        /// <param name="src">The source toolstrip.</param>
        /// <exception cref="ArgumentNullException"> if <c>dst</c> or <c>src</c>
        /// are null.</exception>
        /// <remarks>Merges recursively using Merge Index and finds menu items without any "&amp;"
        /// characters in the text.</remarks>
        public static void Merge(this ToolStrip dst, ToolStrip src)
        {
            Guard.AgainstNull(dst, "dst");
            Guard.AgainstNull(src, "src");

            Merge(dst.Items, src.Items);
        }

        internal static void Merge(this ToolStripItemCollection dst, ToolStripItemCollection src)
        {
            // Adding an item to another collection removes it from its current owner, so the
            // source is copied to an array first instead of walking a collection that changes.
            var srcItems = src.OfType<ToolStripItem>().ToArray();

            foreach (var srcItem in srcItems)
            {
                if (srcItem is ToolStripSeparator)
                {
                    InsertMenuItem(dst, srcItem);
                    continue;
                }

                var srcMenuItem = srcItem as ToolStripMenuItem;
                if (srcMenuItem != null)
                {
                    // On a match the source menu item itself stays in the source; only its
                    // children move.
                    ToolStripMenuItem dstMenu = FindMenuItem(dst, srcMenuItem.Text);
                    if (dstMenu == null)
                    {
                        InsertMenuItem(dst, srcMenuItem);
                        continue;
                    }

                    Merge(dstMenu.DropDownItems, srcMenuItem.DropDownItems);

                    continue;
                }

                var srcButton = srcItem as ToolStripButton;
                if (srcButton != null)
                {
                    InsertMenuItem(dst, srcButton);
                    continue;
                }

                var srcDropDownButton = srcItem as ToolStripDropDownButton;
                if (srcDropDownButton != null)
                {
                    InsertMenuItem(dst, srcDropDownButton);
                    continue;
                }

                var srcLabel = srcItem as ToolStripLabel;
                if (srcLabel != null)
                {
                    InsertMenuItem(dst, srcLabel);
                    continue;
                }

                var srcHost = srcItem as ToolStripControlHost;
                if (srcHost != null)
                {
                    InsertMenuItem(dst, srcHost);
                }
            }
        }

        private static void InsertMenuItem(ToolStripItemCollection dst, ToolStripItem srcItem)
        {
            // MergeIndex defaults to -1, so such items are appended. With MergeIndex 2 and five
            // destination items, the item becomes the third; an index at or beyond Count also
            // appends. Earlier insertions shift where later items land.
            if (srcItem.MergeIndex >= 0 &&
                srcItem.MergeIndex < dst.Count)
            {
                dst.Insert(srcItem.MergeIndex, srcItem);
                return;
            }

            dst.Add(srcItem);
        }

        private static ToolStripMenuItem FindMenuItem(ToolStripItemCollection items, string text)
        {
            // The key lookup matches an item's Name; if that item is not a menu item, the cast
            // gives null and the text search is not tried.
            if (items.ContainsKey(text))
            {
                return items[text] as ToolStripMenuItem;
            }

            // Ampersands mark mnemonics, so "&File" matches "File"; the first match wins.
            var cleanText = text.Replace("&", "");

            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                if (item.Text.Replace("&", "") == cleanText)
                {
                    return item;
                }
            }

            return null;
        }
    }
}
