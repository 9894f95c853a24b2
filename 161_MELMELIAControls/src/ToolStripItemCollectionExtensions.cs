/*
 * Tidies separators in a tool strip item collection and inserts a sequence of menu items at a
 * position.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public static class ToolStripItemCollectionExtensions
    {
        /// <summary>
        /// Updates the menu to ensure there is only ever one separator between two items,
        /// unless both separators are invisable in which case they are ignored
        /// </summary>
        public static void NormaliseSeparators(this ToolStripItemCollection items)
        {
            // previousVisible tracks whether an available non-separator has appeared since the
            // last separator; items that aren't available leave both flags alone.
            bool previousVisible = false;
            ToolStripItem lastVisible = null;
            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripSeparator sep)
                {
                    sep.Available = previousVisible;
                    if (previousVisible)
                    {
                        lastVisible = sep;
                    }
                    previousVisible = false;
                }
                else if (item.Available)
                {
                    previousVisible = true;
                    lastVisible = item;
                }
            }

            // A separator left as the last shown item is hidden too. Example: [Sep, A, Sep, Sep,
            // B, Sep] ends up showing only A, Sep, B.
            if (lastVisible is ToolStripSeparator)
            {
                lastVisible.Available = false;
            }
        }

        /// <summary>
        /// The index advances after each insert so the items keep their order: X and Y inserted at
        /// index 2 land at 2 and 3.
        /// </summary>
        public static void InsertRange(this ToolStripItemCollection collection, int index, IEnumerable<ToolStripMenuItem> items)
        {
            foreach (ToolStripMenuItem item in items)
            {
                collection.Insert(index, item);
                index++;
            }
        }
    }
}
