using System;
using System.Reflection;
using System.Windows.Forms;

namespace MELMELIA.Test.Ui
{
    /// <summary>
    /// Test adaptor over an OpenFileDialog that reads and writes its chosen file names directly.
    /// </summary>
    internal class OpenFileDialogAdaptor : FileDialogAdaptor
    {
        static readonly Func<OpenFileDialog, string[]> m_filenamesGetter;

        static readonly Action<OpenFileDialog, string[]> m_filenamesSetter;

        static OpenFileDialogAdaptor()
        {
            // https://stackoverflow.com/a/20171172/3358285
            // The OpenFileDialog outputs multiple files on one line, separated by a special character.
            // There's no way to override the string, so fallback to reflection to access the unmanaged
            // array directly.
            var fileField = typeof(FileDialog).GetField("fileNames", BindingFlags.NonPublic | BindingFlags.Instance);

            if (fileField == null)
            {
                throw new InvalidOperationException("Could not find fileNames field of FileDialog class.");
            }

            m_filenamesGetter = dlg => (string[]) fileField.GetValue(dlg);
            m_filenamesSetter = (dlg, value) => fileField.SetValue(dlg, value);
        }

        readonly OpenFileDialog m_dialog;

        public override bool Multiselect => m_dialog.Multiselect;

        public override string[] FileNames
        {
            // Reads the private array, which may be null before any file has been set.
            get => m_filenamesGetter.Invoke(m_dialog);
            set => m_filenamesSetter.Invoke(m_dialog, value);
        }

        public OpenFileDialogAdaptor(OpenFileDialog dialog) : base(dialog)
        {
            m_dialog = dialog;
        }
    }
}
