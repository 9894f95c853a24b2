/*
 * Undoable "clear selection" that remembers the items that were selected and the component and net
 * opacities in effect when it was built. Redo unselects those items and resets both opacities to
 * 1.0. Undo reselects them and restores the saved opacities.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELMELIA.LayoutViewer.Shapes;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class CommandClearSelection : ICommandUndoable
	{
		public CommandClearSelection(IEnumerable<IHighlightable> oldSelected, ISelectionManager selectionManager, IOpacityManager opacityManager)
		{
			m_oldSelected         = oldSelected;
			m_selectionManager    = selectionManager;
			m_opacityManager      = opacityManager;
			// Opacities are read here, so the command must be built before the clear changes them,
			// or undo would restore the cleared values.
			m_oldComponentOpacity = m_opacityManager.ComponentOpacity;
			m_oldNetOpacity       = m_opacityManager.NetOpacity;
		}

		public string CommandText => "Clear Selection";

		public Task UndoAsyc()
		{
			// Reselects the old items, passing null for the items to unselect.
			m_selectionManager.SetSelected(m_oldSelected, null);
			m_opacityManager.ComponentOpacity = m_oldComponentOpacity;
			m_opacityManager.NetOpacity       = m_oldNetOpacity;
			return Task.CompletedTask;
		}

		public Task RedoAsync()
		{
			m_selectionManager.SetSelected(null, m_oldSelected);
			// Redo always forces full opacity rather than a saved "after" value.
			m_opacityManager.ComponentOpacity = 1.0f;
			m_opacityManager.NetOpacity       = 1.0f;
			return Task.CompletedTask;
		}

		public bool TryMerge(ICommandUndoable other)
		{
			return false;
		}

		private readonly ISelectionManager m_selectionManager;
		private readonly IOpacityManager m_opacityManager;
		private readonly IEnumerable<IHighlightable> m_oldSelected;
		private readonly float                       m_oldComponentOpacity;
		private readonly float                       m_oldNetOpacity;
	}
}
