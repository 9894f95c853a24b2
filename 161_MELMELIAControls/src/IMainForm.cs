/*
 * Main window that can be invoked across threads and reports disposal.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public interface IMainForm : IWin32Window, ISynchronizeInvoke
    {
        bool IsDisposed { get; }
    }
}
