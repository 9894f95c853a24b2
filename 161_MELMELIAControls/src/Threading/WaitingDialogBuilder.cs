using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Win32;

namespace MELMELIA.Controls.Threading
{
    /// <summary>
    /// A class for dynamically building a process-waiting dialog.  The purpose is to display a modal window
    /// while a given task is being completed, usually because that task will spend some time talking to the UI thread.
    /// The modal window prevents the user from doing anything that would mess up the task's work.
    /// </summary>
    /// <remarks>
    /// If the task completes really fast, we hide the dialog, because displaying it really briefly is a bit ugly.
    /// For smoother visuals, the delay defaults to 200ms but can be customised via <see cref="WithDelay"/>.
    /// </remarks>
    public class WaitingDialogBuilder<T>
    {
        private readonly Task<T> m_task;
        private readonly IWin32Window m_parent;
        private CancellationTokenSource m_cts;
        private Stopwatch m_stopwatch;

        public WaitingDialogBuilder(Task<T> task, IWin32Window parent)
        {
            m_task = task;
            m_parent = parent;
        }

        public WaitingDialogBuilder<T> WithDelay(TimeSpan delay)
        {
            m_delay = delay;
            return this;
        }

        public WaitingDialogBuilder<T> WithMessage(string message)
        {
            m_message = message;
            return this;
        }

        public WaitingDialogBuilder<T> WithCancelButton(CancellationTokenSource cts)
        {
            m_cts = cts;
            return this;
        }

        public WaitingDialogBuilder<T> WhenDialogDisplayed(Action<WaitingDialog> action)
        {
            m_displayAction = action;
            return this;
        }

        public Task<T> Start()
        {
            m_stopwatch = Stopwatch.StartNew();

            // We always increase the latency through this method slightly, unless the task is already completed.
            // We wait synchronously - we block the UI thread. This is by design - if we're waiting on a task,
            // we don't want the user interacting with the UI. This implementation assumes that the task we're
            // blocking on runs on another thread - avoiding deadlock.

            (bool taskResolvedDuringFastWait, Task<T> resultTask) = WaitForFastCompletion();

            // On a fast finish the dialog is never created, so WhenDialogDisplayed is not called.
            if (taskResolvedDuringFastWait)
            {
                return resultTask;
            }

            using (var waitDialog = new WaitingDialog {Message = m_message})
            {
                if (m_cts != null)
                {
                    waitDialog.CancelButtonEnabled = true;
                    // A Cancel close is vetoed: the dialog stays open with "Cancelling..." until
                    // the task itself ends and Finished closes it.
                    waitDialog.FormClosing += (a, formClosingEvent) =>
                    {
                        if (waitDialog.DialogResult == DialogResult.Cancel)
                        {
                            formClosingEvent.Cancel = true;
                            waitDialog.CancelButtonEnabled = false;
                            waitDialog.Message = "Cancelling...";

                            m_cts.Cancel();
                        }
                    };
                }

                // Must be set up before ShowDialog, which blocks; the continuation then closes the
                // dialog from the UI loop.
                resultTask = WaitForResultInDialogAsync();

                // Called before the dialog is shown; the default action does nothing.
                m_displayAction(waitDialog);

                var dialogResult = waitDialog.ShowDialog(m_parent);

                return resultTask;

                async Task<T> WaitForResultInDialogAsync()
                {
                    try
                    {
                        // When cancellation is requested, the task's exception or cancellation is
                        // still surfaced through the returned task.
                        return await resultTask;
                    }
                    finally
                    {
                        waitDialog.Finished();
                    }
                }
            }
        }

        private (bool taskResolvedDuringFastWait, Task<T> resultTask) WaitForFastCompletion()
        {
            if (m_task.IsCompleted)
            {
                return (true, m_task);
            }

            // The handle lets the UI thread wait on task completion with
            // MsgWaitForMultipleObjectsEx while still pumping input.
            var eventHandle = new ManualResetEvent(false);
            var eventHandleSetNeeded = true;

            Task<T> waitTask = RunWhenTaskFinishedAsync(m_task);

            // Guards against the task finishing between the first IsCompleted check and the
            // continuation being attached.
            if (m_task.IsCompleted)
            {
                eventHandle.Set();
                eventHandleSetNeeded = false;
            }

            var waitHandles = new[] {eventHandle.SafeWaitHandle.DangerousGetHandle()};

            var elapsed = m_stopwatch.Elapsed;
            while (elapsed < m_delay)
            {
                // Waits only for the time left: with the default 200 ms and 50 ms already gone,
                // this waits up to 150 ms.
                var waitDuration = (uint) (m_delay - elapsed).TotalMilliseconds;

                var waitResult = User.MsgWaitForMultipleObjectsEx(
                    waitHandles.Length,
                    waitHandles,
                    waitDuration,
                    QueueStatus.ALLINPUT,
                    Mwmo.INPUTAVAILABLE
                );

                if (waitResult == WAIT_OBJECT_0)
                {
                    eventHandle.Dispose();
                    return (true, waitTask);
                }

                // A result equal to the handle count means input arrived, not that the handle was
                // signalled.
                if (waitResult == waitHandles.Length) // WM_INPUT
                {
                    while (User.PeekMessage(out var msg, IntPtr.Zero, 0, 0, PeekMessage.REMOVE))
                    {
                        const uint WM_QUIT = 0x0012;

                        if (msg.msg == WM_QUIT)
                        {
                            // WM_QUIT is re-posted so the outer message loop still sees it, and
                            // the dialog is skipped.
                            User.PostQuitMessage((int) msg.wParam);
                            return (true, waitTask);
                        }

                        // Gives message filter hooks a chance to handle the message before it is
                        // dispatched normally.
                        if (!User.CallMsgFilter(ref msg, MSGF_SLEEPMSG))
                        {
                            User.TranslateMessage(ref msg);
                            User.DispatchMessage(ref msg);
                        }
                    }
                }

                elapsed = m_stopwatch.Elapsed;
            }

            // The delay ran out; any completion found here still skips the dialog.
            return (waitTask.IsCompleted, waitTask);

            async Task<T> RunWhenTaskFinishedAsync(Task<T> task)
            {
                try
                {
                    return await task.ConfigureAwait(false);
                }
                finally
                {
                    // Flag is cleared once the handle is already set, so a completion right after
                    // attach does not set it twice.
                    if (eventHandleSetNeeded)
                    {
                        eventHandle.Set();
                    }
                }
            }
        }

        private const int MSGF_SLEEPMSG = 0x5300;
        private const int WAIT_OBJECT_0 = 0x0000;

        private string m_message = "Waiting for the operation to complete";
        private TimeSpan m_delay = TaskExtensions.DefaultDelay;
        private Action<WaitingDialog> m_displayAction = _ => {};
    }
}
