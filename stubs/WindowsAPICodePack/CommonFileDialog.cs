// Stand-in for the Windows API Code Pack: common file dialogs shown through the WinForms dialogs.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    public class CommonFileDialogFilter
    {
        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            DisplayName = displayName;
            ExtensionList = extensionList;
        }

        public string DisplayName { get; }
        public string ExtensionList { get; }

        public override string ToString() => $"{DisplayName} ({ExtensionList})|{ExtensionList.Replace(',', ';')}";
    }

    public abstract class CommonFileDialog : IDisposable
    {
        public string Title { get; set; }
        public string InitialDirectory { get; set; }
        public string DefaultExtension { get; set; }
        public string DefaultFileName { get; set; }
        public bool EnsureFileExists { get; set; }
        public bool ShowPlacesList { get; set; }
        public Collection<CommonFileDialogFilter> Filters { get; } = new Collection<CommonFileDialogFilter>();
        public string FileName { get; protected set; }

        public CommonFileDialogResult ShowDialog()
        {
            using (var dialog = CreateDialog())
            {
                var ok = dialog.ShowDialog() == DialogResult.OK;
                if (ok)
                    FileName = SelectedName(dialog);
                return ok ? CommonFileDialogResult.Ok : CommonFileDialogResult.Cancel;
            }
        }

        protected abstract CommonDialog CreateDialog();

        protected virtual string SelectedName(CommonDialog dialog) => ((FileDialog)dialog).FileName;

        protected void Fill(FileDialog dialog)
        {
            dialog.Title = Title;
            dialog.InitialDirectory = InitialDirectory;
            dialog.DefaultExt = DefaultExtension;
            dialog.FileName = DefaultFileName;
            dialog.CheckFileExists = EnsureFileExists;
            dialog.Filter = string.Join("|", Filters.Select(f => f.ToString()));
        }

        public void Dispose()
        {
        }
    }

    public class CommonOpenFileDialog : CommonFileDialog
    {
        public bool IsFolderPicker { get; set; }

        protected override CommonDialog CreateDialog()
        {
            if (IsFolderPicker)
                return new FolderBrowserDialog { Description = Title, SelectedPath = InitialDirectory };
            var dialog = new OpenFileDialog();
            Fill(dialog);
            return dialog;
        }

        protected override string SelectedName(CommonDialog dialog)
            => dialog is FolderBrowserDialog folder ? folder.SelectedPath : base.SelectedName(dialog);
    }

    public class CommonSaveFileDialog : CommonFileDialog
    {
        protected override CommonDialog CreateDialog()
        {
            var dialog = new SaveFileDialog();
            Fill(dialog);
            return dialog;
        }
    }
}
