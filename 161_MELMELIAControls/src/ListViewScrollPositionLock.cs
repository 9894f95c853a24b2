/*
 * Remembers the item at the list view's top-left point on creation. On the first Dispose it
 * scrolls that item back into view, after changes made inside a using block.
 */
using System;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public sealed class ListViewScrollPositionLock : IDisposable
    {
        private bool m_isDisposed;
        private ListView m_list;
        private ListViewItem m_topVisibleElement;

        public ListViewScrollPositionLock(ListView list)
        {
            m_list = list;

            m_topVisibleElement = m_list.GetItemAt(0, 0);
        }

        public void Dispose()
        {
            if (!m_isDisposed)
            {
                if (m_topVisibleElement != null)
                {
                    m_topVisibleElement.EnsureVisible();
                }

                m_isDisposed = true;
            }
        }
    }
}
