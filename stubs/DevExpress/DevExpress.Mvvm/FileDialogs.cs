// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm, DevExpress.Mvvm.UI): file dialog services over the WPF common dialogs.
using System;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;

namespace DevExpress.Mvvm
{
    public interface IFileDialogServiceBase
    {
        string Filter { get; set; }
        int FilterIndex { get; set; }
        string ResultFileName { get; }
    }

    public interface IOpenFileDialogService : IFileDialogServiceBase
    {
        bool ShowDialog(Action<CancelEventArgs> fileOK = null, string directoryName = null);
    }

    public interface ISaveFileDialogService : IFileDialogServiceBase
    {
        string DefaultFileName { get; set; }
        bool ShowDialog(Action<CancelEventArgs> fileOK = null, string directoryName = null, string fileName = null);
    }

    public static class FileDialogServiceExtensions
    {
        public static string GetFullFileName(this IFileDialogServiceBase service) => service.ResultFileName;
    }
}

namespace DevExpress.Mvvm.UI
{
    public abstract class FileDialogServiceBase : ServiceBase, IFileDialogServiceBase
    {
        public string Filter { get; set; }
        public int FilterIndex { get; set; } = 1;
        public string ResultFileName { get; private set; }

        /// <summary>Shows the dialog; on OK keeps the chosen file and filter.</summary>
        protected bool Show(FileDialog dialog, Action<CancelEventArgs> fileOK, string directoryName)
        {
            dialog.Filter = Filter ?? string.Empty;
            dialog.FilterIndex = FilterIndex;
            if (!string.IsNullOrEmpty(directoryName)) dialog.InitialDirectory = directoryName;
            if (fileOK != null) dialog.FileOk += (s, e) => fileOK(e);
            if (dialog.ShowDialog() != true) return false;
            ResultFileName = dialog.FileName;
            FilterIndex = dialog.FilterIndex;
            return true;
        }
    }

    public class OpenFileDialogService : FileDialogServiceBase, IOpenFileDialogService
    {
        public bool Multiselect { get; set; }

        public bool ShowDialog(Action<CancelEventArgs> fileOK = null, string directoryName = null)
            => Show(new OpenFileDialog { Multiselect = Multiselect }, fileOK, directoryName);
    }

    public class SaveFileDialogService : FileDialogServiceBase, ISaveFileDialogService
    {
        public string DefaultFileName { get; set; }

        public bool ShowDialog(Action<CancelEventArgs> fileOK = null, string directoryName = null, string fileName = null)
            => Show(new SaveFileDialog { FileName = fileName ?? DefaultFileName ?? string.Empty }, fileOK, directoryName);
    }
}
