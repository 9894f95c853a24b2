/*
 * Code-behind for a modal search window. It centers itself on load and, when the view model has
 * AutoStartSearch set, immediately runs the embedded part search with the view model's
 * SearchString. OK closes it with a true result.
 */
using System.Windows;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;

namespace Melnotro.Edp.PartSearch.Views.Dialogs
{
    public partial class PartSearchDialog
    {
        public PartSearchDialogViewModel ViewModel => DataContext as PartSearchDialogViewModel;

        public PartSearchDialog()
        {
            InitializeComponent();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void PartSearchDialog_OnLoaded(object sender, RoutedEventArgs e)
        {
            this.CenterWindowOnMouseScreen();
            // The null check covers a DataContext of another type, for which ViewModel is null.
            if (ViewModel != null && ViewModel.AutoStartSearch)
            {
                ViewModel.PartSearchViewModel.Search(ViewModel.SearchString, false);
            }
        }
    }
}
