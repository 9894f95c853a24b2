/*
 * Undoable zoom to the selection. Redo runs the zoom again instead of replaying a saved view.
 */
using System.Threading.Tasks;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class CommandZoomToSelection : CommandViewChanged
	{
		public CommandZoomToSelection(RenderView oldView, IViewManager viewManager) : base(oldView, viewManager)
		{
		}

		public override string CommandText => "Zoom to Selection";

		public override Task RedoAsync()
		{
			// The result depends on what is selected when redo runs.
			m_viewManager.ZoomToSelection();
			return Task.CompletedTask;
		}
	}
}
