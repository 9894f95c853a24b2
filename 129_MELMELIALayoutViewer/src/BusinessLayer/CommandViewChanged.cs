/*
 * Base for commands that only change the view: it saves the view from before the change, and undo
 * restores it. Subclasses supply the text and the redo action. These commands never merge.
 */
using System.Threading.Tasks;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	abstract class CommandViewChanged : ICommandUndoable
	{
		protected readonly IViewManager m_viewManager;
		public abstract string CommandText { get; }

		protected CommandViewChanged(RenderView originalView, IViewManager viewManager)
		{
			m_originalView = originalView;
			m_viewManager    = viewManager;
		}

		/// <summary>
		/// Virtual so subclasses can restore extra state after restoring the view.
		/// </summary>
		public virtual Task UndoAsyc()
		{
			m_viewManager.UpdateView(m_originalView);
			return Task.CompletedTask;
		}

		public abstract Task RedoAsync();

		public bool TryMerge(ICommandUndoable other)
		{
			return false;
		}

		private readonly RenderView m_originalView;
	}
}
