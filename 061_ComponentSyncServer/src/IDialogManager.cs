using System.Collections.Generic;
using Melnotro.Controls.Wpf.ColumnSettings;
using ComponentSync.Server.ViewModels;

namespace ComponentSync.Server
{
    /// <summary>
    /// Keeps dialogs behind an interface so view models can use them without depending on concrete
    /// windows.
    /// </summary>
    public interface IDialogManager
    {
        void DisplaySelectColumnsDialog(IEnumerable<ColumnVisibilityViewModel> columnVisibilityViewModels);
        void DisplaySchedulerDialog(SchedulerViewModel schedulerViewModel);
        /// <summary>
        /// Opens dialog to get server account password
        /// </summary>
        /// <param name="securePassword">convert from SecurePassword to string and clean immediately</param>
        bool DisplayAccountPasswordDialog(out System.Security.SecureString securePassword);
        bool DisplayChangeDestinationConfirmation();
        /// <summary>
        /// Each confirmation returns true only when the user agrees to continue.
        /// </summary>
        bool DisplayRemoveMultipleSchedulesConfirmation();
        bool DisplayRemoveIncompatibleScheduleConfirmation();
    }
}
