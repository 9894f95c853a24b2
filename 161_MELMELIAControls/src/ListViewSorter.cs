/*
 * Compares ListView items by sub-item text according to a ListViewSortOrder, using
 * NumStringComparer.Instance for any comparer not supplied; Create copies the sorter with selected
 * parts replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
    public class ListViewSorter : IComparer
    {
        private readonly IComparer<string> m_comparer1;
        private readonly IComparer<string> m_comparer2;

        public ListViewSortOrder Settings { get; }

        public ListViewSorter(ListViewSortOrder order, IComparer<string> comparer1 = null, IComparer<string> comparer2 = null)
        {
            Settings = order;
            m_comparer1 = comparer1 ?? NumStringComparer.Instance;
            m_comparer2 = comparer2 ?? NumStringComparer.Instance;
        }

        /// <summary>
        /// Each null argument keeps this sorter's current order or comparer.
        /// </summary>
        public ListViewSorter Create(ListViewSortOrder order = null, IComparer<string> comparer1 = null, IComparer<string> comparer2 = null)
        {
            return new ListViewSorter(order ?? Settings, comparer1 ?? m_comparer1, comparer2 ?? m_comparer2);
        }

        /// <summary>
        /// Casts both arguments to ListViewItem. If Column1 is beyond either item's sub-items, the
        /// result is 0 and the secondary column is not tried. A descending column negates its
        /// result, e.g. 1 becomes -1. Column2 is used only to break a tie on Column1, and only when
        /// it is non-negative and present in both items.
        /// </summary>
        public int Compare(object x, object y)
        {
            // Default to 0, no swapping.
            int result = 0;

            ListViewItem.ListViewSubItemCollection xItems = ((ListViewItem)x).SubItems;
            ListViewItem.ListViewSubItemCollection yItems = ((ListViewItem)y).SubItems;

            // Ignore anything out of range!
            if (Settings.Column1 < xItems.Count && Settings.Column1 < yItems.Count)
            {
                result = m_comparer1.Compare(xItems[Settings.Column1].Text, yItems[Settings.Column1].Text);
                if (!Settings.Ascending1)
                {
                    result = -result;
                }

                // Try second sort column if first is the same.
                if (result == 0 && Settings.Column2 >= 0 && Settings.Column2 < xItems.Count && Settings.Column2 < yItems.Count)
                {
                    result = m_comparer2.Compare(xItems[Settings.Column2].Text, yItems[Settings.Column2].Text);
                    if (!Settings.Ascending2)
                    {
                        result = -result;
                    }
                }
            }

            // Default to matching order too.
            return result;
        }
    }
}
