/*
 * Undoable zoom step that switches the view manager between two fixed zoom levels. It never merges
 * with other commands, so each zoom is its own undo entry.
 */
using System.Threading.Tasks;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class CommandBasicZoom : ICommandUndoable
	{
		public CommandBasicZoom(float originalZoom, float newZoom, IViewManager viewManager)
		{
			m_newZoom   = newZoom;
			m_originalZoom = originalZoom;
			// Equal zoom levels count as zoom out, because the test is strictly greater.
			m_zoomIn    = m_newZoom > m_originalZoom;
			m_viewManager = viewManager;
		}

		public string CommandText => m_zoomIn ? "Zoom in" : "Zoom out";

		public Task RedoAsync()
		{
			m_viewManager.UpdateZoom(m_newZoom);
			return Task.CompletedTask;
		}

		public Task UndoAsyc()
		{
			m_viewManager.UpdateZoom(m_originalZoom);
			return Task.CompletedTask;
		}

		public bool TryMerge(ICommandUndoable other)
		{
			return false;
		}

		private readonly float        m_newZoom;
		private readonly float        m_originalZoom;
		private readonly IViewManager m_viewManager;
		private readonly bool         m_zoomIn;
	}
}
