/*
 * Undoable jump to the home view. Redo asks the view manager to go home, and undo restores the
 * saved previous view through the base class.
 */
using System.Threading.Tasks;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class CommandHomeView : CommandViewChanged
	{
		public override string CommandText => "Go to Home View";

		public CommandHomeView(IViewManager viewManager, RenderView oldView) : base(oldView, viewManager)
		{
		}

		public override Task RedoAsync()
		{
			m_viewManager.GoToHomeView();
			return Task.CompletedTask;
		}
	}
}
