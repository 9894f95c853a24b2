/*
 * Lets callers wait on a task behind a WaitingDialogBuilder. A non-generic task is wrapped in one
 * that returns true once it finishes, so both overloads share the generic builder.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Win32;

namespace MELMELIA.Controls.Threading
{
    public static class TaskExtensions
    {
        /// <summary>
        /// The builder uses this as its delay unless WithDelay sets another.
        /// </summary>
        public static readonly TimeSpan DefaultDelay = TimeSpan.FromMilliseconds(200);

        public static WaitingDialogBuilder<bool> WaitWithDialog(this Task task, IWin32Window parent)
        {
            async Task<bool> AlwaysReturnTrue() { await task.ConfigureAwait(false); return true; }

            return WaitWithDialog(AlwaysReturnTrue(), parent);
        }

        public static WaitingDialogBuilder<T> WaitWithDialog<T>(this Task<T> task, IWin32Window parent)
        {
            return new WaitingDialogBuilder<T>(task, parent);
        }
    }
}
