/*
 * Disposable modal dialog that is given a set of file paths and then shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.PresentationLayer.Dialogs.SaveAs
{
    interface ISharedFilesDialog : IDisposable
    {
        void AddFiles(IEnumerable<string> files);
        DialogResult ShowDialog();
    }
}
