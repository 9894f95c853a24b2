using System.Windows;
using Melnotro.Controls.Wpf.Dialogs;

namespace Melnotro.Controls.Wpf
{
    /// <summary>Message boxes owned by the active window of the application.</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage image,
            MessageBoxResult defaultResult = MessageBoxResult.None, System.Windows.Window owner = null)
        {
            owner = owner ?? DialogWindow.ActiveWindow();
            return owner != null
                ? System.Windows.MessageBox.Show(owner, text ?? string.Empty, caption ?? string.Empty, button, image, defaultResult)
                : System.Windows.MessageBox.Show(text ?? string.Empty, caption ?? string.Empty, button, image, defaultResult);
        }

        /// <summary>A message box owned by a host (Win32) window.</summary>
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage image,
            MessageBoxResult defaultResult, System.IntPtr ownerHandle)
        {
            var owner = ownerHandle == System.IntPtr.Zero ? null : System.Windows.Interop.HwndSource.FromHwnd(ownerHandle)?.RootVisual as System.Windows.Window;
            return Show(text, caption, button, image, defaultResult, owner);
        }

        public static void ShowError(string text, string caption) => Show(text, caption, MessageBoxButton.OK, MessageBoxImage.Error);

        public static void ShowWarning(string text, string caption) => Show(text, caption, MessageBoxButton.OK, MessageBoxImage.Warning);

        public static void ShowInfo(string text, string caption) => Show(text, caption, MessageBoxButton.OK, MessageBoxImage.Information);

        /// <summary>Asks a Yes/No question with No as the default answer; true only for Yes.</summary>
        public static bool ConfirmNoYes(string text, string caption, System.Windows.Window owner = null)
        {
            return Show(text, caption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, owner) == MessageBoxResult.Yes;
        }
    }
}
