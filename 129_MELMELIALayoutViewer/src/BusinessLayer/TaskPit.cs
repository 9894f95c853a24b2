/*
 * Runs asynchronous work through the UI invoker. Begin posts a function, and StirAsync starts it
 * and keeps its task in a reusable slot of _Tasks, so DrainAsync can await whatever is still
 * running. Cancel blocks new work, both when it is posted and when the posted callback runs, but
 * leaves tasks already started alone. Failures go to ReportError, which shows ODB++ errors in a
 * dialog and writes out and rethrows any others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Autofac;

using MELMELIA.Common;
using MELMELIA.Controls.Threading;
using MELMELIA.LayoutViewer.PresentationLayer;
using MELMELIA.Odb;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    //
    // Runs tasks posted to the UI queue until cancelled, reporting any errors they raise.
    //
    [Lifetime(Lifetime.SingleInstance, LifetimeScope.Application)]
    internal class TaskPit : IDisposable
    {
        public TaskPit(ILayoutForm layoutForm, IUiInvoker uiInvoker)
        {
            _LayoutForm = layoutForm;
            _UiInvoker = uiInvoker;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the cancellation source is released here. The form and the invoker are left to
        /// their owners.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_IsDisposed)
            {
                if (disposing)
                {
                    _CancelSource.Dispose();
                }
            }

            _IsDisposed = true;
        }

        /// <summary>
        /// Running work can watch this token, because Cancel by itself only stops new work from
        /// starting.
        /// </summary>
        public CancellationToken CancelToken => _CancelSource.Token;

        public async Task DrainAsync()
        {
            // Takes a snapshot of the occupied slots; free slots hold null. A task started after
            // this call is not awaited. A faulted stored task makes this await throw, because it
            // awaits the tasks themselves rather than the StirAsync wrappers.
            var pendingTasks = _Tasks.Where(task => task != null).ToArray();
            await Task.WhenAll(pendingTasks);
        }

        public void Cancel()
        {
            _CancelSource.Cancel();
        }

        // Displays any ODB++ error in a message box; other errors are written out and rethrown
        private void ReportError(Exception e)
        {
            if (e is OdbException odbe)
            {
                DialogBoxHelper.Show(
                    () => MessageBox.Show(_LayoutForm as IWin32Window,
                                                                    "There was an error accessing the ODB++ project: " + odbe.Message,
                                                                    "Layout Viewer",
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Error),
                    PopupWindowType.Modal);
                return;
            }

            // Show the message in debug output and also in the log if possible
            string message = e.ToString();

            OutputSource.Print.WriteLine(message);
            OutputSource.Log.WriteLine(message);

            e.Rethrow();
        }

        // Posts the task to the UI queue unless cancellation has been requested.
        public void Begin(Func<Task> taskFunc)
        {
            // The flag is checked here and again in StirAsync, because cancellation can be
            // requested between posting and running.
            if ( _CancelSource.IsCancellationRequested)
                return;

            _UiInvoker.Post(async () => await StirAsync(taskFunc));
        }

        private async Task StirAsync(Func<Task> taskFunc)
        {
            if (_CancelSource.IsCancellationRequested)
            {
                return;
            }

            // add new slot to list if one isn't available
            if (!_UnusedSlots.Any())
            {
                // The new slot index equals the list position about to be filled. With slots 0 to
                // 2 all busy, slot 3 is recorded and a null placeholder is appended.
                _UnusedSlots.Add(_Tasks.Count);
                _Tasks.Add(null);
            }

            // get an unused slot
            var slot = _UnusedSlots.First();

            try
            {
                // call the provided function
                _UnusedSlots.Remove(slot);
                // The slot is removed from the free set before taskFunc runs, so work that starts
                // during the await gets a different slot.
                _Tasks[slot] = taskFunc();
                await _Tasks[slot];
            }
            catch (Exception e)
            {
                ReportError(e);
            }

            // Runs after success or after an ODB++ error has been reported, and returns the slot
            // for reuse.
            _Tasks[slot] = null;
            _UnusedSlots.Add(slot);
        }

        private readonly List<Task> _Tasks = new List<Task>();
        private readonly HashSet<int> _UnusedSlots = new HashSet<int>();
        private readonly CancellationTokenSource _CancelSource = new CancellationTokenSource();
        private readonly ILayoutForm _LayoutForm;
        private readonly IUiInvoker _UiInvoker;
        bool _IsDisposed;
    }
}
