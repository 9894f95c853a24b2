/*
 * Returns a wait cursor for the caller to dispose when a long operation ends on the application UI
 * thread, and TryFinally.Nothing() on any other thread.
 */
using System.Threading;
using Melnotro.Controls.Wpf;

namespace Melnotro.BOM.Common.UI.Utils
{
    public static class LongOperation
    {
        public static System.IDisposable BeginEnd()
        {
            return Thread.CurrentThread.GetIsAppUiThread()
                ? new WaitCursor()
                : (System.IDisposable)TryFinally.Nothing();
        }
    }
}
