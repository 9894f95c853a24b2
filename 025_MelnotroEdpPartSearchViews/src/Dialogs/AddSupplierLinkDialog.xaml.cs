/*
 * Code-behind for a modal window whose DataContext may be an AddSupplierLinkDialogViewModel. On
 * load it asks that view model to start its initial search, then centers the window; OK closes
 * with a true result.
 */
using System.Windows;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;

namespace Melnotro.Edp.PartSearch.Views.Dialogs
{
    public partial class AddSupplierLinkDialog
    {
        /// <summary>
        /// Null whenever the DataContext is missing or of another type.
        /// </summary>
        public AddSupplierLinkDialogViewModel Model => DataContext as AddSupplierLinkDialogViewModel;
     
        public AddSupplierLinkDialog()
        {
            InitializeComponent();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void AddSupplierLinkDialog_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The null-conditional call skips the search when no matching view model is attached,
            // so the window still opens and centers.
            Model?.StartInitialSearch();
            this.CenterWindowOnMouseScreen();
        }
    }
}
