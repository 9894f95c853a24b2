/*
 * Moves the drop-down items of one menu item into another at each item's MergeIndex, and later
 * moves them back; the stack of insertion indexes is what lets Revert find them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public class TemporaryToolStripMenuMerge
    {
        public ToolStripMenuItem m_src;
        public ToolStripMenuItem m_dst;

        // Indexes of existing items in m_dst where items from m_src were inserted
        private readonly Stack<int> m_index;

        private TemporaryToolStripMenuMerge(ToolStripMenuItem src, ToolStripMenuItem dst)
        {
            m_src = src;
            m_dst = dst;
            m_index = new Stack<int>();
        }

        private void Merge()
        {
            // OrderBy buffers the items before the loop body runs, so removing them from m_src
            // inside the loop doesn't disturb the enumeration; ascending order puts each insert at
            // or after the earlier ones.
            foreach (ToolStripItem item in m_src.DropDownItems.OfType<ToolStripItem>().OrderBy(tli => tli.MergeIndex))
            {
                m_src.DropDownItems.Remove(item);

                if (item.MergeAction != MergeAction.Insert)
                {
                    throw new InvalidOperationException(
                        $"MergeAction {item.MergeAction} is not supported");
                }

                m_dst.DropDownItems.Insert(item.MergeIndex, item);
                m_index.Push(item.MergeIndex);
            }
        }

        public static TemporaryToolStripMenuMerge Merge(ToolStripMenuItem src, ToolStripMenuItem dst)
        {
            var merge = new TemporaryToolStripMenuMerge(src, dst);
            merge.Merge();
            return merge;
        }

        /// <summary>
        /// Pops indexes in reverse insertion order so each removal hits the item inserted there.
        /// Example: dst [A,B,C] with X at 1 and Y at 3 becomes [A,X,B,Y,C]; Revert removes index 3
        /// (Y), then 1 (X), appending them to m_src as Y, X.
        /// </summary>
        public void Revert()
        {
            int countItems = m_index.Count;

            for (var i = 0; i < countItems; i++)
            {
                // Stack pop - first in, last out
                int index = m_index.Pop();
                ToolStripItem item = m_dst.DropDownItems[index];
                m_dst.DropDownItems.RemoveAt(index);
                m_src.DropDownItems.Add(item);
            }
        }
    }
}
