/*
 * Undoable rotation that switches the view between two saved directions. Unlike the view commands,
 * it awaits the view manager's rotation update.
 */
using System.Threading.Tasks;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	/// <summary>
	/// Never merges, so every rotation is a separate undo entry.
	/// </summary>
	class CommandRotate : ICommandUndoable
	{
		public CommandRotate(IViewManager viewManager, Direction oldDirection, Direction newDirection)
		{
			m_viewManager    = viewManager;
			m_oldDirection = oldDirection;
			m_newDirection = newDirection;
		}

		public string CommandText => "Rotation";

		public async Task UndoAsyc()
		{
			await m_viewManager.UpdateRotation(m_oldDirection);
		}

		public async Task RedoAsync()
		{
			await m_viewManager.UpdateRotation(m_newDirection);
		}

		public bool TryMerge(ICommandUndoable other)
		{
			return false;
		}

		private Direction m_oldDirection;
		private Direction m_newDirection;
		private IViewManager m_viewManager;
	}
}
