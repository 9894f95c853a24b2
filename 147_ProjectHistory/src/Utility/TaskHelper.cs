/*
 * Lets a task run unawaited while keeping its failures visible: unless swallowed, an exception is
 * rethrown as the task's AggregateException on the calling thread's dispatcher.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace ProjectHistory.Utility
{
    internal static class TaskHelper
    {
        public static async void FireAndForget(this Task task, bool swallowException = false)
        {
            // Captured before the await, because after ConfigureAwait(false) the code may resume
            // on a pool thread whose current dispatcher is a different one.
            var dispatcher = Dispatcher.CurrentDispatcher;
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception)
            {
                if (!swallowException)
                {
                    await dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Rethrow in dispatcher context
                        throw task.Exception;
                    }));
                }
            }
        }
    }
}
