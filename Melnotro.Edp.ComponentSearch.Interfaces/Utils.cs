using System;
using System.Threading;
using System.Threading.Tasks;

namespace Melnotro.Edp.ComponentSearch.Interfaces.Utils
{
    /// <summary>
    /// Runs asynchronous work to its end from synchronous code, off the caller's context so it
    /// cannot deadlock on it.
    /// </summary>
    public static class AsyncHelper
    {
        public static T RunSync<T>(Func<Task<T>> work)
        {
            return Task.Run(work).GetAwaiter().GetResult();
        }

        public static void RunSync(Func<Task> work)
        {
            Task.Run(work).GetAwaiter().GetResult();
        }
    }
}

namespace Melnotro.Edp.ComponentSearch.Interfaces.Utils
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Lets the task run on without waiting; a failure is traced rather than lost.
        /// </summary>
        public static async void FireAndForget(this Task task)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception);
            }
        }
    }
}

namespace Melnotro.Edp.ComponentSearch.Interfaces.Utils
{
    public static class ListExtensions
    {
        /// <summary>
        /// The item at the index, when the list (may be null) has one there.
        /// </summary>
        public static bool TryGetValue<T>(this System.Collections.Generic.IList<T> list, int index, out T value)
        {
            var found = list != null && index >= 0 && index < list.Count;
            value = found ? list[index] : default(T);
            return found;
        }
    }
}
