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
