/*
 * Code-behind for a modal window: the OK button closes it with a true dialog result, and once
 * loaded it calls CenterWindowOnMouseScreen from Melnotro.Controls.Wpf.
 */
using System.Windows;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.PartSearch.Views.Dialogs
{
    public partial class AddPartChoiceDialog
    {
        public AddPartChoiceDialog()
        {
            InitializeComponent();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return true to the caller.
            DialogResult = true;
            Close();
        }

        private void AddPartChoiceDialog_OnLoaded(object sender, RoutedEventArgs e)
        {
            this.CenterWindowOnMouseScreen();
        }
    }
}
