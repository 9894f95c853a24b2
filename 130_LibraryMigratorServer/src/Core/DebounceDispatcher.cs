/*
 * Queues an action on the current thread's dispatcher and aborts the previously queued operation,
 * so a quick burst of Debounce calls leaves only the last action pending.
 */
using System;
using System.Windows.Threading;

namespace LibraryMigrator.Server.Core
{
    public class DebounceDispatcher
    {
        #region Private fields

        private DispatcherOperation operation;

        #endregion Private fields

        #region Public methods

        public void Debounce(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            operation?.Abort();
            operation = Dispatcher.CurrentDispatcher.BeginInvoke((Delegate)action, priority);
        }
        #endregion Public methods
    }
}
