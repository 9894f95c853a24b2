/*
 * Lets business code show input boxes, message boxes and file open or save dialogs, each driven by
 * a state object.
 */
using System.Windows.Forms;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    public interface IDisplayUserInteraction
    {
        IOutputHandler OutputHandler { get; }

        void DisplayInputBox(InputBoxState state);

        void DisplayMessageBox(MessageBoxState state);

        void DisplayOpenFileDialog(FileDialogState state);

        void DisplaySaveFileDialog(FileDialogState state);
    }
}
