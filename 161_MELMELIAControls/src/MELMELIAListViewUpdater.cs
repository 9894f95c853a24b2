using System;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Creates/begins and begins and updating a list view. When the object is disposed
    /// of (via a using clause) the MELMELIAListView.EndUpdate method is also called.
    /// </summary>
    public sealed class MELMELIAListViewUpdater : IDisposable
    {
        private MELMELIAListView m_xjlView;
        private bool m_isDisposed;
        private bool m_reselectOnAddRemoveBackup;

        public MELMELIAListViewUpdater(MELMELIAListView xjlview)
        {
            m_xjlView = xjlview;
            // The previous ReSelectOnAddRemove is kept and restored in Dispose. Nested updaters
            // therefore end with the outermost caller's setting.
            m_reselectOnAddRemoveBackup = m_xjlView.ReSelectOnAddRemove;
            m_xjlView.BeginUpdate();
            m_xjlView.ReSelectOnAddRemove = false;
        }

        public void Dispose()
        {
            // The guard keeps EndUpdate paired with exactly one BeginUpdate even if Dispose is
            // called more than once.
            if (!m_isDisposed)
            {
                m_xjlView.EndUpdate();
                m_xjlView.ReSelectOnAddRemove = m_reselectOnAddRemoveBackup;
                m_isDisposed = true;
            }
        }
    }
}
