/*
 * Code-behind for a modal window: OK closes it with a true dialog result, and once loaded it is
 * positioned with CenterWindowOnMouseScreen.
 */
using System.Windows;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.PartSearch.Views.Dialogs
{
    public partial class EditSupplierLnksDialog 
    {
        public EditSupplierLnksDialog()
        {
            InitializeComponent();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void EditSupplierLnksDialog_OnLoaded(object sender, RoutedEventArgs e)
        {
            this.CenterWindowOnMouseScreen();
        }
    }
}
