using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Test.Ui;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    /// <summary>
    /// Shows the file dialog a script asked for (title, filters, start folder and file) and gives the
    /// chosen full path to the state; a cancelled dialog gives an empty path.
    /// </summary>
    public abstract class FileDialogDisplay<TDialog> where TDialog : FileDialog, new()
    {
        private readonly FileDialogState m_state;
        private readonly TitleFormatter m_titleFormatter;

        protected FileDialogDisplay(FileDialogState state, TitleFormatter titleFormatter)
        {
            m_state = state;
            m_titleFormatter = titleFormatter ?? TitleFormatter.Default;
        }

        protected abstract IFileDialog ConvertDialog(TDialog dlg);

        public void Show()
        {
            var args = m_state.Args;
            using (var dlg = new TDialog())
            {
                dlg.Title = m_titleFormatter.FormatTitle(args.Title);
                dlg.Filter = args.Filters;
                dlg.InitialDirectory = args.InitialPaths.Directory;
                dlg.FileName = args.InitialPaths.Filename;

                DialogResult result = DialogBoxHelper.Show(DialogBoxHelper.FindOwner(), ConvertDialog(dlg));
                m_state.SetResult(result == DialogResult.OK ? dlg.FileName : string.Empty);
            }
        }
    }
}
