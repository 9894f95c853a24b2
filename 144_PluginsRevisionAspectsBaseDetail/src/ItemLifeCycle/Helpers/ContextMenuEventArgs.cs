/*
 * Carries a context menu request: a menu type and an optional parameter, both fixed at
 * construction, with the parameter null by default.
 */
namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Helpers
{
	public class ContextMenuEventArgs
	{
		public ContextMenuType MenuItemTypeCommand { get; }
		public object CommandParameter { get; }
		public ContextMenuEventArgs(ContextMenuType type, object commandParam = null)
		{
			MenuItemTypeCommand = type;
			CommandParameter = commandParam;
		}
	}
}
