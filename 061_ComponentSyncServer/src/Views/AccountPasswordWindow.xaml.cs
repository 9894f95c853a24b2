/*
 * Code-behind for the password window. A click sets DialogResult true, copies the password box's
 * SecurePassword into the AccountPasswordViewModel and closes the window; DialogManager reads that
 * value once ShowDialog returns true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Melnotro.Controls.Wpf;
using ComponentSync.Server.ViewModels;

namespace ComponentSync.Server.Views 
{
    public partial class AccountPasswordWindow : Melnotro.Controls.Wpf.Window
    {
        public AccountPasswordWindow()
        {
            InitializeComponent();
        }

        #region Event handlers

        private void OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            ((AccountPasswordViewModel)DataContext).Password = PasswordBox.SecurePassword;
            Close();
        }
        #endregion
    }
}
