/*
 * Asks whether to save modified files by showing a modal ModifiedFilesDialog with the given
 * description and file names. It returns the dialog's DialogResult and disposes the dialog
 * afterwards.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autofac;

namespace MELMELIA.Controls.FileEditors
{
    [Lifetime(Lifetime.Singleton)]
    public class ModifiedFilesController : IModifiedFilesController
    {
        public DialogResult PromptUserToSaveChanges(string description, bool allowCancel, IEnumerable<string> filesWhichHaveBeenModified)
        {
            using (var dialog = new ModifiedFilesDialog(allowCancel))
            {
                dialog.Description = description;
                dialog.SetFileList(filesWhichHaveBeenModified);
                return dialog.ShowDialog();
            }
        }
    }
}
