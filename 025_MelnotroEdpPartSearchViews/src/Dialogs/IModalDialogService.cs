/*
 * Opens a modal dialog for a view model and returns a bool result.
 */
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.PartSearch.Views.Dialogs
{
    public interface IModalDialogService
    {
        bool Open(NotifyPropertyChangedBase viewModel);
    }
}
