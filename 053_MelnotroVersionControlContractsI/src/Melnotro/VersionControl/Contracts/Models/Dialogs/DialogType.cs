/*
 * Dialog modes; UpdateProject and AddProject share values with Update and Add.
 */
namespace Melnotro.VersionControl.Contracts.Models.Dialogs
{
    public enum DialogType
    {
        Add,
        Commit,
        Update,
        UpdateProject = Update,
        AddProject = Add
    }
}
