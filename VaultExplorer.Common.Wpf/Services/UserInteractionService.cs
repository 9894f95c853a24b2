using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Media;
using VaultExplorer.Common.Interfaces.Services;

namespace VaultExplorer.Common.Wpf.Services
{
    /// <summary>
    /// The explorer's messages and choices, as message boxes and dialogs.
    /// </summary>
    [Export(typeof(IUserInteractionService))]
    public class UserInteractionService : IUserInteractionService
    {
        public void ShowErrorMessage(string message)
        {
            MessageBox.Show(message, Application.Current?.MainWindow?.Title ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public void ShowMessage(string message)
        {
            MessageBox.Show(message, Application.Current?.MainWindow?.Title ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public bool ConfirmNoYes(string message)
        {
            return MessageBox.Show(message, Application.Current?.MainWindow?.Title ?? string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes;
        }

        public void ShowWarningMessage(string message, string details)
        {
            var text = string.IsNullOrEmpty(details) ? message : message + Environment.NewLine + details;
            MessageBox.Show(text, Application.Current?.MainWindow?.Title ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public bool SelectFolderSafe(string title, out string folder)
        {
            folder = string.Empty;
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { Description = title })
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }
                folder = dialog.SelectedPath;
                return true;
            }
        }

        public bool ConfirmNoYesWithNote(string message, string notePrompt, out string note, int maxNoteLength)
        {
            var noteBox = new System.Windows.Controls.TextBox { MaxLength = maxNoteLength, AcceptsReturn = true, Height = 60, Margin = new Thickness(0, 4, 0, 8) };
            var yes = new System.Windows.Controls.Button { Content = "Yes", Width = 75, Margin = new Thickness(0, 0, 8, 0) };
            var no = new System.Windows.Controls.Button { Content = "No", Width = 75, IsCancel = true, IsDefault = true };
            var buttons = new System.Windows.Controls.StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(yes);
            buttons.Children.Add(no);
            var panel = new System.Windows.Controls.StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new System.Windows.Controls.TextBlock { Text = message, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(new System.Windows.Controls.TextBlock { Text = notePrompt, Margin = new Thickness(0, 8, 0, 0) });
            panel.Children.Add(noteBox);
            panel.Children.Add(buttons);
            var window = new Window { Content = panel, Width = 400, SizeToContent = SizeToContent.Height, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterScreen, Title = Application.Current?.MainWindow?.Title ?? string.Empty };
            yes.Click += (s, e) => window.DialogResult = true;
            var accepted = window.ShowDialog() == true;
            note = accepted ? noteBox.Text : string.Empty;
            return accepted;
        }

        public void InvokedWithoutPathTooLongException(Action action, bool showError)
        {
            try
            {
                action();
            }
            catch (PathTooLongException e)
            {
                if (!showError)
                {
                    throw;
                }
                ShowErrorMessage(string.Format(VaultExplorer.Common.Properties.Resources.ErrorMsg_PathTooLong, e.Message));
            }
        }
    }

    [Export(typeof(IUiService))]
    public class UiService : IUiService
    {
        /// <summary>
        /// Tells where the documents went (and whether some were missing) and offers to open the folder.
        /// </summary>
        public void ShowDocumentsDownloadedDialog(string folder, bool notAllDownloaded)
        {
            var text = (notAllDownloaded ? "Some documents could not be downloaded." : "The documents were downloaded.") + Environment.NewLine + folder + Environment.NewLine + "Open the folder?";
            if (MessageBox.Show(text, string.Empty, MessageBoxButton.YesNo, notAllDownloaded ? MessageBoxImage.Warning : MessageBoxImage.Information) == MessageBoxResult.Yes)
            {
                Process.Start(folder);
            }
        }

        public Point GetScreenPosition(object element)
        {
            return element is Visual visual && PresentationSource.FromVisual(visual) != null ? visual.PointToScreen(new Point(0, 0)) : new Point();
        }
    }
}
