/*
 * Opens a modal window for a view model. The window type is chosen from the view model's runtime
 * type, the view model becomes the window's DataContext, and the window is shown modally. The
 * nullable dialog result is collapsed to a plain bool for the caller.
 */
using System;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;
using DevExpress.Mvvm.UI;

namespace Melnotro.Edp.PartSearch.Views.Dialogs
{
    public class DialogService : ServiceBase, IModalDialogService
    {
        bool IModalDialogService.Open(NotifyPropertyChangedBase viewModel)
        {
            // An unsupported view model type throws here, before any window is shown.
            var dialog = CreateDialog(viewModel);
            var res = dialog.ShowDialog();
            
            // ShowDialog returns bool?; a null result and a false result both become false, so
            // only an explicit true counts as accepted.
            if (res == null)
            {
                return false;
            }
            else if (res == true)
            {
                return true;
            }
            
            return false;
        }

        private static Window CreateDialog(NotifyPropertyChangedBase viewModel)
        {
            // Matching is by runtime type against the listed view model classes; each case builds
            // a new window, so windows are never reused between calls.
            switch (viewModel)
            {
                case AddPartChoiceDialogViewModel _:
                    return new AddPartChoiceDialog { DataContext = viewModel };
                case PartSearchDialogViewModel _:
                    return new PartSearchDialog { DataContext = viewModel };
                case EditSupplierLinksDialogViewModel _:
                    return new EditSupplierLnksDialog { DataContext = viewModel };
                case AddSupplierLinkDialogViewModel _:
                    return new AddSupplierLinkDialog { DataContext = viewModel };
                case EditPartChoiceListDialogViewModel _:
                    return new EditPartChoiceListDialog { DataContext = viewModel };
            }

            // Reached for a null view model or any type not listed above.
            throw new ArgumentOutOfRangeException();
        }
    }
}
