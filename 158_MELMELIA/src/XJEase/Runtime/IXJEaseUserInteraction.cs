/*
 * Extends IUserInteraction with the dialogs a script can raise: input box, open and save file
 * dialogs, and message box. It adds a flag for keyboard interaction and callbacks that receive
 * connection-test errors and waveform scan data. WaveformScanAppend takes the same pin scans as
 * WaveformScan.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reactive.Subjects;
using MELMELIA.Common;
using MELMELIA.Runtime;
using System.Reactive.Linq;
using MELMELIA.Runtime.IO;

namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// The standardised XJ-Ease implementation APIs, such as for keyboard monitoring and reporting alerts.
    /// </summary>
    public interface IXJEaseUserInteraction : IUserInteraction
    {
        bool KeyboardInteractionEnabled { get; }

        string InputBox(InputBoxEventArgs e);
        string ShowOpenFileDialog(FileDialogEventArgs e);
        string ShowSaveFileDialog(FileDialogEventArgs e);

        DialogResult MessageBox(MessageBoxEventArgs e);

        void ConnTestFinished(List<SimpleConnTestError> errors);

        void WaveformScan (IEnumerable<WaveformScan> pins);
        void WaveformScanAppend (IEnumerable<WaveformScan> pins);
    }
}
