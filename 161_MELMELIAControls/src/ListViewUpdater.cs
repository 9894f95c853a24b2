using System;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    /// <summary>Stops a list view redrawing until disposed (BeginUpdate / EndUpdate).</summary>
    public sealed class ListViewUpdater : IDisposable
    {
        private ListView m_listView;

        public ListViewUpdater(ListView listView)
        {
            m_listView = listView;
            m_listView.BeginUpdate();
        }

        public void Dispose()
        {
            m_listView?.EndUpdate();
            m_listView = null;
        }
    }
}
