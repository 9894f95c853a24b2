/*
 * Runs delegates on the main thread and blocks until they finish, or runs them inline when the
 * caller is already on the main thread. Off the main thread, a TaskFactory queues them to
 * SynchronizationContext.Instance.SyncContext. The static MainContextSync overloads always target
 * the main thread. An instance holds an ExecutionContext that Invoke reads on each call to choose
 * between running inline and marshaling.
 */
using System;
using System.Threading.Tasks;

namespace Melnotro.Sch.Base.Utils
{
    public class ContextSwitcher
    {
        private readonly TaskFactory taskFactory;

        public ExecutionContext Context { get; set; }

        /// <summary>
        /// The delegate receives null as its Task argument, and its result is discarded.
        /// </summary>
        public static void MainContextSync(Func<Task, object> action)
        {
            if (!SynchronizationContext.Instance.IsMainThread())
            {
                var taskFactory = new TaskFactory(SynchronizationContext.Instance.SyncContext);
                // GetAwaiter().GetResult() blocks the calling thread and rethrows the delegate's
                // own exception rather than an AggregateException. If the main thread is waiting
                // on this caller, the call never returns.
                taskFactory.StartNew(() => action.Invoke(null)).GetAwaiter().GetResult();
            }
            else
            {
                action.Invoke(null);
            }
            
        }

        public static void MainContextSync(Action action)
        {
            if (!SynchronizationContext.Instance.IsMainThread())
            {
                var taskFactory = new TaskFactory(SynchronizationContext.Instance.SyncContext);
                taskFactory.StartNew(action).GetAwaiter().GetResult();
            }
            else
            {
                action.Invoke();
            }
            
        }

        public static T MainContextSync<T>(Func<T> action)
        {
            if (!SynchronizationContext.Instance.IsMainThread())
            {
                var taskFactory = new TaskFactory(SynchronizationContext.Instance.SyncContext);
                return taskFactory.StartNew(action).GetAwaiter().GetResult(); 
            }
            return action.Invoke();
        }

        public ContextSwitcher(ExecutionContext context)
        {
            Context = context;
            // Built once per instance, while Context can be changed between calls.
            taskFactory = new TaskFactory(SynchronizationContext.Instance.SyncContext);
        }

        public void Invoke(Action action)
        {
            // Runs inline for OnBackgroundThread or when the caller is already on the main thread.
            // Off the main thread, only OnMainThread marshals, and any other context leaves the
            // action unrun.
            if (Context == ExecutionContext.OnBackgroundThread || SynchronizationContext.Instance.IsMainThread())
            {
                action.Invoke();
                return;
            }
            if (Context == ExecutionContext.OnMainThread)
            {
                taskFactory.StartNew(action).GetAwaiter().GetResult();
            }
        }

        public T Invoke<T>(Func<T> action)
        {
            if (Context == ExecutionContext.OnBackgroundThread || SynchronizationContext.Instance.IsMainThread())
            {
                return action.Invoke();
            }

            if (Context == ExecutionContext.OnMainThread)
            {
                return taskFactory.StartNew(action).GetAwaiter().GetResult();
            }

            // Unlike the void overload, which skips the action, this overload throws for any other
            // context off the main thread.
            throw new ArgumentException("Cannot call Invoke<T> method in OnlyIfOnMainThread context");
        }
    }
}
