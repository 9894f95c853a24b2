/*
 * Declares a server dialog for editing a comment, with an optional keep-checked-out option.
 */
using Melnotro.Dxp.Interfaces;

namespace Melnotro.VersionControl.Contracts.Interfaces.Dialogs
{
    public interface IEditCommentDialog : IWpfServerDialog
    {
        bool IsKeepCheckedOutVisible { get; set; }
        string Comment { get; set; }
    }
}
