/*
 * Shows a titled task dialog with options and an icon, returning a DXP.TaskDialogResult.
 */
namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface ITaskDialog
    {
        DXP.TaskDialogResult Show(string title, string instruction, string[] optionList, DXP.TaskDialogIcon icon);
    }
}
