using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace MELMELIA.Controls.TreeList
{
    /// <summary>
    /// Simple class to call BeginUpdate from the constructor and EndUpdate from Dispose
    /// this allows wrapping BeginUpdate/EndUpdate calls in a ' using(new TreeListComboUpdater(treeList)){ }' block
    /// to ensure correct matching of BeginUpdate/EndUpdate calls
    /// There is no connection between BeginUpdate/EndUpdate calls on the TreeListCombo object and 
    /// the TreeListComboUpdater object so any calls to BeginUpdate/EndUpdate will interfere with the intended behaviour.
    /// </summary>
    internal class TreeListComboUpdater : IDisposable
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "m_treeList")]
        private readonly TreeListCombo m_treeList;
        /// <summary>
        /// Null means the constructor left ReSelectOnAddRemove untouched, so Dispose must not
        /// restore it.
        /// </summary>
        private bool? m_reselectOnAddRemoveBackup;
        private IComparer m_sorter;
        private bool   m_isDisposed;

        internal TreeListComboUpdater(TreeListCombo tlc, bool disableReselect)
        {
            m_treeList = tlc;
            m_treeList.BeginUpdate();
            // The sorter is saved and cleared for the whole update, and Dispose puts the same
            // instance back.
            m_sorter = m_treeList.ListViewItemSorter;
            m_treeList.ListViewItemSorter = null;
            if (disableReselect)
            {
                m_reselectOnAddRemoveBackup = m_treeList.ReSelectOnAddRemove;
                m_treeList.ReSelectOnAddRemove = false;
            }
        }

        ~TreeListComboUpdater()
        {
            // The finalizer path restores nothing and calls no EndUpdate, so a missed Dispose
            // leaves the list paused.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose must not call EndUpdate again without a matching BeginUpdate.
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    if (m_reselectOnAddRemoveBackup != null)
                    {
                        m_treeList.ReSelectOnAddRemove = m_reselectOnAddRemoveBackup.Value;
                    }

                    m_treeList.ListViewItemSorter = m_sorter;
                    m_treeList.EndUpdate();
                }
            }
            m_isDisposed = true;                    
        }
    }
}
