/*
 * Creates preconfigured open and save dialogs for a FileDialogType. Options cover the starting
 * folder, a suggested name, multi-select, an extra all-files filter, overwrite prompting and
 * extension enforcement. Project-specific save dialogs and a check for existing project files are
 * offered as well.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public interface IFileDialogFactory
    {
        SaveFileDialog GetSaveMelmeliaProjectAsDialog();

        OpenFileDialog GetOpenDialog(string title,
            FileDialogType fileType,
            string initialDirectory = null,
            string initialFilename = null,
            bool multiSelect = false,
            bool allFilesFilter = false);

        SaveFileDialog GetSaveDialog(string title,
            FileDialogType fileType,
            string initialDirectory = null,
            string suggestedFileName = "",
            bool overwritePrompt = true,
            bool allFilesFilter = false,
            bool enforceExtension = false);

        /// <summary>
        /// Takes a DefaultSaveLocation in place of an explicit directory and suggested name.
        /// </summary>
        SaveFileDialog GetSaveDialog(string title,
            FileDialogType fileType,
            DefaultSaveLocation defaultLocation,
            bool overwritePrompt = true,
            bool allFilesFilter = false,
            bool enforceExtension = false);

        SaveFileDialog GetSaveProjectDialog(string title, string suggestedFileName, string initialDirectory = null);
        SaveFileDialog GetSaveProjectDialog(string title, DefaultSaveLocation defaultLocation);
        bool CheckForExistingProjectFiles(string filename, string operationDescription);
    }
}
