/*
 * Asks the host client to open the component types settings page, then dismisses the dialog that
 * contains this control. The click handler posts a setup-preferences message with server and page
 * parameters through the client's IProcessLauncher, when the client implements it. It then walks
 * up the visual tree to the nearest Window and sets its DialogResult to false.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DXP;
using RT_ClientServerInterface;

namespace Melnotro.Edp.ComponentSearch.View.Views.Settings
{
    /// <summary>
    /// Interaction logic for GoToPreferencesControl.xaml
    /// </summary>
    public partial class GoToPreferencesControl : UserControl
    {
        #region Constructors

        public GoToPreferencesControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Walks up one visual parent at a time and returns the first Window found, or null once
        /// the root is passed without finding one.
        /// </summary>
        private static Window GetParentWindow(DependencyObject child)
        {
            var parent = VisualTreeHelper.GetParent(child);
            if (parent == null)
            {
                return null;
            }
            var parentWindow = parent as Window;
            if (parentWindow != null)
            {
                return parentWindow;
            }

            return GetParentWindow(parent);
        }

        #endregion

        #region Event Handlers

        private void GoToPreferencesClick(object sender, RoutedEventArgs e)
        {
            var client = GlobalVars.Client;

            var interfaceProcessLaunched = (client as IProcessLauncher);

            var message = new StringBuilder("Client:SetupPreferences");
            var param = new StringBuilder("Server=Melnotro.Edp.ComponentSearch.Plugin|PageName=ComponentTypesSettingsForm");
            // The parameter's character length is passed with it. If the client does not implement
            // IProcessLauncher, nothing is posted, but the window below is still dismissed.
            interfaceProcessLaunched?.PostMessage(message, param, param.Length, client.GetCurrentView());

            var window = GetParentWindow(this);
            if (window != null)
            {
                // Setting DialogResult closes a window shown with ShowDialog and makes that call
                // return false. WPF allows this only for windows shown modally.
                window.DialogResult = false;
            }
        }

        #endregion
    }
}
