using System.Windows.Forms;

namespace Melnotro.Controls.Wpf.FileDialogs
{
    /// <summary>Lets the user pick a folder.</summary>
    public static class FolderChooserDialog
    {
        public static bool Show(string initialPath, out string selectedPath) => Show(null, initialPath, out selectedPath);

        public static bool Show(string description, string initialPath, out string selectedPath)
        {
            using (var dialog = new FolderBrowserDialog { Description = description ?? string.Empty, SelectedPath = initialPath ?? string.Empty, ShowNewFolderButton = true })
            {
                var ok = dialog.ShowDialog() == DialogResult.OK;
                selectedPath = ok ? dialog.SelectedPath : initialPath;
                return ok;
            }
        }
    }
}
