/*
 * Undoable zoom to a user-drawn rectangle, replaying a saved end view.
 */
using System.Threading.Tasks;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class CommandZoomToRectangle : CommandViewChanged
	{
		public override string CommandText => "Zoom to rectangle";

		public CommandZoomToRectangle(RenderView oldView, RenderView newView, IViewManager viewManager) : base(oldView, viewManager)
		{
			m_newView = newView;
		}

		public override Task RedoAsync()
		{
			m_viewManager.UpdateView(m_newView);
			return Task.CompletedTask;
		}

		private readonly RenderView m_newView;
	}
}
