/*
 * Moves the drop-down items of one menu into another at each item's MergeIndex, and can move them
 * back later. The static Merge creates the object and does the move, pushing each index it uses
 * onto a stack. Revert pops those indexes in reverse order, removes the item at each from the
 * destination, and appends it to the source. Because Revert removes by index, it relies on the
 * destination being unchanged between the two calls.
 */
namespace MELMELIA.Controls.Util
{
    using System; 
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Linq;

    public class TemporaryToolStripMenuMerge
    {
        public ToolStripMenuItem m_src;
        public ToolStripMenuItem m_dst;
        Stack<int> m_index;

        TemporaryToolStripMenuMerge(ToolStripMenuItem src, ToolStripMenuItem dst)
        {
            m_src = src;
            m_dst = dst;
            m_index = new Stack<int>();
        }

        /// Source menu uses MergeAction.Insert and specifies MergeIndex.
        /// Items are merged according to MergeIndex.
        void Merge()
        {
            // OrderBy buffers every item when enumeration starts, so removing items from m_src
            // inside the loop does not disturb it. Ascending order means later inserts land after
            // earlier ones; for example, indexes 1 then 3 end up at 1 and 3.
            var src = from tli in m_src.DropDownItems.OfType<ToolStripItem>()
                      orderby tli.MergeIndex
                      select tli;

            foreach (ToolStripItem item in src)
            {
                m_src.DropDownItems.Remove(item);

                if (item.MergeAction != MergeAction.Insert)
                {
                    throw new InvalidOperationException
                        (string.Format("MergeAction {0} is not supported", item.MergeAction));
                }

                m_dst.DropDownItems.Insert(item.MergeIndex, item);
                m_index.Push(item.MergeIndex);
            }
        }

        public static TemporaryToolStripMenuMerge Merge(ToolStripMenuItem src, ToolStripMenuItem dst)
        {
            var ans = new TemporaryToolStripMenuMerge(src, dst);
            ans.Merge();
            return ans;
        }

        public void Revert()
        {
            int count = m_index.Count;
            for (int i = 0; i < count; ++i)
            {
                // Pops run in reverse insert order, so the highest index is removed first and
                // lower positions still hold their merged items. For example, pushes of 1 then 3
                // pop as 3 then 1.
                int index = m_index.Pop();
                var item = m_dst.DropDownItems[index];
                m_dst.DropDownItems.RemoveAt(index);
                // Items are appended, so after Revert the source lists them in descending
                // MergeIndex order.
                m_src.DropDownItems.Add(item);
            }
        }
    }
}
