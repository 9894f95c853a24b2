using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Models.Dialogs;

namespace Melnotro.VersionControl.Contracts.Interfaces.ViewModels
{
    /// <summary>
    /// View model behind IYesAllNoDialog; it has no Title because the dialog holds that.
    /// </summary>
    public interface IYesAllNoDialogViewModel : IDialogViewModel
    {
        /// <summary>
        /// User selection result.
        /// </summary>
        MultipleChoiceResult Result { get; }

        /// <summary>
        /// Message to display.
        /// </summary>
        string Message { get; set; }
    }
}
