/*
 * Queues the action on the current thread's dispatcher at Background priority, below input and
 * rendering, and awaits its completion.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace LibraryMigrator.Engine.Helpers
{
    public static class DispatchHelper
    {
        public static async Task RunPostponedToUpdateUI(Action action)
        {
            await Dispatcher.CurrentDispatcher.InvokeAsync(action, DispatcherPriority.Background);
        }
    }
}
