/*
 * Exposes caption text and a command for each of a dialog's accept and cancel buttons, for a view
 * to bind to.
 */
using System.Windows.Input;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels
{
    public interface IDialogViewModel
    {
        string AcceptButtonContent { get; }
        string CancelButtonContent { get; }
        ICommand AcceptCommand { get; }
        ICommand CancelCommand { get; }
    }
}
