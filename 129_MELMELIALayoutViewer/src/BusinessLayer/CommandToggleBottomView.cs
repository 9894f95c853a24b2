/*
 * Undoable bottom-view toggle. It stores only the state to switch to, and undo sets the opposite
 * of that state.
 */
using System.Threading.Tasks;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class CommandToggleBottomView : ICommandUndoable
	{
		public CommandToggleBottomView(IViewManager viewManager, bool bottomViewEnabled)
		{
			m_viewManager      = viewManager;
			m_bottomViewEnabled = bottomViewEnabled;
		}

		public string CommandText => "Toggle Bottom View";

		public Task RedoAsync()
		{
			m_viewManager.SetBottomView(m_bottomViewEnabled);
			return Task.CompletedTask;
		}

		public Task UndoAsyc()
		{
			// Assumes the view was in the opposite state before the toggle.
			m_viewManager.SetBottomView(!m_bottomViewEnabled);
			return Task.CompletedTask;
		}

		public bool TryMerge(ICommandUndoable other)
		{
			return false;
		}

		private readonly IViewManager m_viewManager;
		private readonly bool         m_bottomViewEnabled;
	}
}
