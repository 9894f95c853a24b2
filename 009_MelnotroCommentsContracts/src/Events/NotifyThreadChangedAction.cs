/*
 * Kinds of thread change. Delete and Clear have the same values as Remove and Reset, so they
 * compare equal.
 */
namespace Melnotro.Comments.Contracts.Events
{
    using Model;

    public enum NotifyThreadChangedAction
    {
        Add,
        Remove,
        Update,
        Reset,
        // Names the comments UI (012) uses.
        None,
        Undelete,
        Delete = Remove,
        Clear = Reset
    }
}
