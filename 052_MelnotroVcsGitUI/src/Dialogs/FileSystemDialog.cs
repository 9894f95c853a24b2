/*
 * Asks the user for a folder through the Windows common open-file dialog in folder-picker mode.
 */
using Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace Melnotro.Vcs.Git.UI.Dialogs
{
    internal class FileSystemDialog : IFileSystemDialog
    {
        public bool ChooseDirectory(string title, string initialDirectory, out string chosenFolder)
        {
            using (var dlg = new CommonOpenFileDialog())
            {
                dlg.Title = title;
                dlg.IsFolderPicker = true;
                dlg.ShowPlacesList = true;
                dlg.InitialDirectory = initialDirectory;
                bool success = dlg.ShowDialog() == CommonFileDialogResult.Ok;
                // On any result other than Ok, chosenFolder is null and the method returns false.
                // The dialog is disposed in both cases.
                chosenFolder = success ? dlg.FileName : null;
                return success;
            }
        }
    }
}
