using Melnotro.Dxp.Interfaces;
using Melnotro.VersionControl.Contracts.Models.Dialogs;

namespace Melnotro.VersionControl.Contracts.Interfaces.Dialogs
{
    /// <summary>
    /// Dialog providing Yes / Yes to all / No options
    /// </summary>
    public interface IYesAllNoDialog : IWpfServerDialog
    {
        /// <summary>
        /// User selection result.
        /// </summary>
        MultipleChoiceResult Result { get; }
        
        /// <summary>
        /// Message title.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Message of the dialog.
        /// </summary>
        string Message { get; set; }
    }
}
