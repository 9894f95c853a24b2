/*
 * Kinds of task action; Unknow comes first, so it is the default value zero.
 */
namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes
{
    /// <summary>
    /// Defines the TaskActionType.
    /// </summary>
    public enum TaskActionType
    {
        Unknow,
        Request,
        Approve,
        Reject,
        Cancel,
        Informing,
        Remind
    }
}
