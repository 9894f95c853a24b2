/*
 * Shows a modal window with a message while a given task runs, and closes it when the task
 * finishes. ShowDialog builds a window with no close, maximise or minimise buttons, sizes it to
 * its TextBlock, and blocks in the modal loop. Once loaded, the window awaits the task, shows any
 * exception's message in an error box, and then always sets DialogResult to true and closes.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Melnotro.Controls.Wpf;
using Window = Melnotro.Controls.Wpf.Window;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;
using TextBlock = Melnotro.Controls.Wpf.TextBlock;

namespace Melnotro.Edp.ComponentSearch.View.Views.Settings
{
    public class CustomMessageWindow : Window
    {
        private readonly Task backgroundTask;

        private CustomMessageWindow(Task backgroundTask)
        {
            this.backgroundTask = backgroundTask;

            Loaded += CustomMessageWindow_Loaded;
        }

        private async void CustomMessageWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Resuming on the captured UI context is required because DialogResult and Close
                // must run on the window's thread. An already completed task closes the window
                // right after it loads.
                await backgroundTask.ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                MessageBox.ShowError(ex.Message, "Error");
            }
            finally
            {
                // This runs after both success and failure, so the dialog always ends with a true
                // result.
                DialogResult = true;
                Close();
            }
        }

        public static void ShowDialog(string message, Task backgroundTask)
        {
            var window = new CustomMessageWindow(backgroundTask)
            {
                HasCloseButton = false,
                HasMaxButton = false,
                HasMinButton = false,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            var textBlock = new TextBlock
            {
                Text = message,
                Margin = new Thickness(4)
            };
            window.Content = textBlock;
            // Blocks the caller until the task completes and the window closes itself.
            window.ShowDialog();
        }
    }
}
