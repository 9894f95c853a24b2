using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Melnotro.Controls.Wpf.Dialogs
{
    /// <summary>Shows modal dialogs around a given content, and a loading progress window.</summary>
    public static class DialogService
    {
        private static System.Windows.Window progressWindow;
        private static DispatcherTimer progressTimer;

        public static DialogResult ShowDialog(string title, object content, Action<System.Windows.Window> setupWindow, params DialogButtonViewModel[] buttons)
        {
            var window = new DialogWindow(title, content, buttons);
            setupWindow?.Invoke(window);
            return window.ShowModal(IntPtr.Zero);
        }

        /// <summary>
        /// Shows the content with the buttons named by <paramref name="cancelButton"/> and
        /// <paramref name="buttons"/>; the cancel button's result is also the result of closing the window.
        /// </summary>
        public static DialogResult ShowDialog(string title, DialogButtons defaultButton, object content, Action<System.Windows.Window> setupWindow,
            DialogButtons cancelButton, DialogButtons buttons, IntPtr owner)
        {
            var window = new DialogWindow(title, content, CreateButtons(buttons | cancelButton, defaultButton, cancelButton));
            setupWindow?.Invoke(window);
            return window.ShowModal(owner);
        }

        internal static IEnumerable<DialogButtonViewModel> CreateButtons(DialogButtons buttons, DialogButtons defaultButton, DialogButtons cancelButton)
        {
            return Enum.GetValues(typeof(DialogButtons)).Cast<DialogButtons>()
                .Where(b => b != DialogButtons.None && (b & (b - 1)) == 0 && buttons.HasFlag(b))
                .Select(b => DialogButtonViewModel.FromButton(b, defaultButton, cancelButton));
        }

        /// <summary>Shows a small progress window after the delay unless it is hidden before.</summary>
        public static void ShowLoadingProgressDialog(string title, string description, int delayMilliseconds)
        {
            HideLoadingProgressDialog();
            progressTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(Math.Max(delayMilliseconds, 0)) };
            progressTimer.Tick += (s, e) =>
            {
                progressTimer.Stop();
                progressTimer = null;
                var text = new System.Windows.Controls.StackPanel { Margin = new Thickness(16) };
                text.Children.Add(new System.Windows.Controls.TextBlock { Text = title, FontWeight = FontWeights.Bold });
                if (!string.IsNullOrEmpty(description))
                    text.Children.Add(new System.Windows.Controls.TextBlock { Text = description });
                text.Children.Add(new System.Windows.Controls.ProgressBar { IsIndeterminate = true, Height = 12, MinWidth = 240, Margin = new Thickness(0, 8, 0, 0) });
                progressWindow = new Window
                {
                    Content = text,
                    WindowStyle = WindowStyle.None,
                    ResizeMode = ResizeMode.NoResize,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    ShowInTaskbar = false,
                    Owner = DialogWindow.ActiveWindow(),
                };
                progressWindow.Show();
            };
            progressTimer.Start();
        }

        public static void HideLoadingProgressDialog()
        {
            progressTimer?.Stop();
            progressTimer = null;
            progressWindow?.Close();
            progressWindow = null;
        }
    }

    /// <summary>A message box with any of the standard buttons.</summary>
    public static class MessageBox
    {
        public static DialogResult Show(string caption, string text, DialogButtons defaultButton, MessageBoxImage image, params DialogButtons[] buttons)
        {
            var all = buttons == null || buttons.Length == 0 ? DialogButtons.OK : buttons.Aggregate(DialogButtons.None, (a, b) => a | b);
            var cancel = all.HasFlag(DialogButtons.Cancel) ? DialogButtons.Cancel : all.HasFlag(DialogButtons.No) ? DialogButtons.No : DialogButtons.None;
            var content = new InformationDialogViewModel(Converters.MessageBoxIconToPathConverter.GetIcon(image), text);
            return DialogService.ShowDialog(caption, defaultButton, content, null, cancel, all, IntPtr.Zero);
        }

        public static DialogResult Show(string text, string caption, MessageBoxImage image)
        {
            return Show(caption, text, DialogButtons.OK, image, DialogButtons.OK);
        }
    }
}
