/*
 * Shows a task dialog through DXP.Utils.RunTaskDialog and returns its result. It always uses the
 * fixed caption "Library Migrator" and no common buttons.
 */
using DXP;
using LibraryMigrator.Server.Services.Interfaces;
using System.Linq;

namespace LibraryMigrator.Server.Dialogs
{
    class TaskDialog : ITaskDialog
    {
        #region Public methods

        public TaskDialogResult Show(string title, string instruction, string[] optionList, TaskDialogIcon icon)
        {
            // optionList must not be null, because ToList on a null array throws
            // ArgumentNullException.
            var result = DXP.Utils.RunTaskDialog("Library Migrator", title, instruction, optionList.ToList(),
                icon,
                TaskDialogCommonButtons.None);

            return result;
        }

        #endregion Public methods
    }
}
