/*
 * Code-behind for a modal window bound to an EditPartChoiceListDialogViewModel. On load it tells
 * the view model to start loading its dynamic data and then centers the window; the OK button
 * closes it with a true result.
 */
using System.Windows;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;

namespace Melnotro.Edp.PartSearch.Views.Dialogs
{
    public partial class EditPartChoiceListDialog
    {
        public EditPartChoiceListDialogViewModel Model => DataContext as EditPartChoiceListDialogViewModel;

        public EditPartChoiceListDialog()
        {
            InitializeComponent();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void EditPartChoiceListDialog_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Skipped when the DataContext is not this view model type, because Model is then
            // null.
            Model?.StartLoadingDynamicData();
            this.CenterWindowOnMouseScreen();
        }
    }
}
