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
