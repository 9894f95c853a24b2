/*
 * Control with pending edits that can be committed or discarded, each returning a bool.
 */
namespace MELMELIA.AppsCommon.Screens
{
    public interface IEditableControl
    {
        bool IsDirty { get; }
        bool CommitChanges();
        bool DiscardChanges();
    }
}
