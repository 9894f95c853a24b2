/*
 * Context menu command kinds, covering placing and editing through revision, item and task
 * actions.
 */
namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Helpers
{
    public enum ContextMenuType
    {
        Place,
        Edit,
        Delete,
        Properties,
        LifeCycleStateChange,
        MakeNewRevision,
        MakeNewItem,
        TaskProcessed
    }
}
