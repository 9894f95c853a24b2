/*
 * Scopes a batch of list view changes. It starts an update and turns off reselection on add and
 * remove. Dispose ends the update and restores the earlier reselection setting.
 */
using System;
using System.Windows.Forms;

namespace MELMELIA.Controls.Lists
{
    /// <summary>
    /// Encapsulates an Update on an MELMELIAListView. Will auto-reset on Dispose.
    /// </summary>
    public sealed class MELMELIAListViewUpdater : IDisposable
    {
        private MELMELIAListView m_xjlView;
        private bool m_isDisposed;
        private bool m_reselectOnAddRemoveBackup;

        public MELMELIAListViewUpdater(MELMELIAListView xjlview)
        {
            m_xjlView = xjlview;
            m_reselectOnAddRemoveBackup = m_xjlView.ReSelectOnAddRemove;
            m_xjlView.BeginUpdate();
            // The setting is saved before it is turned off, so Dispose can restore the caller's
            // choice.
            m_xjlView.ReSelectOnAddRemove = false;
        }

        public void Dispose()
        {
            // The flag makes repeated Dispose calls harmless and keeps EndUpdate from running
            // twice.
            if (!m_isDisposed)
            {
                m_xjlView.EndUpdate();
                m_xjlView.ReSelectOnAddRemove = m_reselectOnAddRemoveBackup;
                m_isDisposed = true;
            }
        }
    }
}
