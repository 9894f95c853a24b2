/*
 * Code-behind for a modal dialog. The OK button sets DialogResult to true before closing, so the
 * caller's ShowDialog returns true. On load, the window calls CenterWindowOnMouseScreen.
 */
using System.Windows;
using Melnotro.Controls.Wpf;
using Window = Melnotro.Controls.Wpf.Window;

namespace Melnotro.Edp.ComponentSearch.View.Views.FindSimilarComponents
{
    /// <summary>
    /// Interaction logic for FindSimilarComponentsDialog.xaml
    /// </summary>
    public partial class FindSimilarComponentsDialog : Window
    {
        public FindSimilarComponentsDialog()
        {
            InitializeComponent();
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Closing without this line would leave DialogResult unset, and ShowDialog would not
            // report acceptance.
            DialogResult = true;
            Close();
        }

        private void FindSimilarComponentsDialog_OnLoaded(object sender, RoutedEventArgs e)
        {
            this.CenterWindowOnMouseScreen();
        }
    }
}
