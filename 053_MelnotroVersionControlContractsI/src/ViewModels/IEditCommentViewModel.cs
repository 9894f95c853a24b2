using Melnotro.Dxp.Classes.Wpf;

namespace Melnotro.VersionControl.Contracts.Interfaces.ViewModels
{
    /// <summary>
    /// View Model to Edit the Comment, used for SVNDbLib EditObject on libraries
    /// </summary>
    public interface IEditCommentViewModel : IDialogViewModel
    {
        /// <summary>
        /// Comment entered by the user.
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Shows or hides the keep-checked-out choice.
        /// </summary>
        bool IsKeepCheckedOutVisible { get; set; }
    }
}
