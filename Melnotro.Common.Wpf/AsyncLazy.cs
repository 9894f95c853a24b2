using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Melnotro.Common.Wpf
{
    /// <summary>
    /// A value made once, asynchronously, on first await; the factory runs on the thread pool.
    /// </summary>
    public class AsyncLazy<T> : Lazy<Task<T>>
    {
        public AsyncLazy(Func<Task<T>> taskFactory)
            : base(() => Task.Factory.StartNew(taskFactory).Unwrap())
        {
        }

        public TaskAwaiter<T> GetAwaiter()
        {
            return Value.GetAwaiter();
        }
    }
}
