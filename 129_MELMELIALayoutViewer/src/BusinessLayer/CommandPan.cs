/*
 * Undoable pan step holding the old and new offset at one zoom level.
 */
using System.Threading.Tasks;
using SharpDX;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class CommandPan : CommandViewChanged
	{
		public override string CommandText => "Pan";

		/// <summary>
		/// Both views share the same zoom, so only the offset changes between undo and redo.
		/// </summary>
		public CommandPan(float zoom, Vector2 originalOffset, Vector2 newOffset, IViewManager viewManager) : base(new RenderView(zoom, originalOffset), viewManager)
		{
			m_newView = new RenderView(zoom, newOffset);
		}

		public override Task RedoAsync()
		{
			m_viewManager.UpdateView(m_newView);
			return Task.CompletedTask;
		}

		private readonly RenderView m_newView;
	}
}
