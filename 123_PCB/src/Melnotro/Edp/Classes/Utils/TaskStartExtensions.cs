/*
 * Extension overloads on TaskFactory that run a delegate on a scheduler tied to the caller's
 * current SynchronizationContext, rather than on the thread pool. Each of the four delegate shapes
 * has short overloads that fill in CancellationToken.None and TaskCreationOptions.None and forward
 * to its full form. Only the plain Action form installs a WindowsFormsSynchronizationContext when
 * the thread has none. The other forms need a context to exist already, because
 * FromCurrentSynchronizationContext throws InvalidOperationException when it is null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Melnotro.Edp.Classes.Utils {
    public static class TaskStartExtensions {
        public static Task<T> StartInCurrentSyncContext<T>(this TaskFactory factory, Func<object, T> function, object state) {
            return StartInCurrentSyncContext(factory, function, state, CancellationToken.None);
        }

        public static Task<T> StartInCurrentSyncContext<T>(this TaskFactory factory, Func<object, T> function, object state, CancellationToken token) {
            return StartInCurrentSyncContext(factory, function, state, token, TaskCreationOptions.None);
        }

        public static Task<T> StartInCurrentSyncContext<T>(this TaskFactory factory, Func<object, T> function, object state, CancellationToken token, TaskCreationOptions options) {
            // The scheduler captures the calling thread's context at call time, so the delegate
            // runs wherever that context posts work, and not on the thread that later awaits it.
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            // The factory's own scheduler is replaced here; only the token and options given are
            // used.
            return factory.StartNew(function, state, token, options, uiScheduler);
        }

        public static Task<T> StartInCurrentSyncContext<T>(this TaskFactory factory, Func<T> function) {
            return StartInCurrentSyncContext(factory, function, CancellationToken.None);
        }

        public static Task<T> StartInCurrentSyncContext<T>(this TaskFactory factory, Func<T> function, CancellationToken token) {
            return StartInCurrentSyncContext(factory, function, token, TaskCreationOptions.None);
        }

        public static Task<T> StartInCurrentSyncContext<T>(this TaskFactory factory, Func<T> function, CancellationToken token, TaskCreationOptions options) {
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            return factory.StartNew(function, token, options, uiScheduler);
        }

        public static Task StartInCurrentSyncContext(this TaskFactory factory, Action<object> action, object state) {
            return StartInCurrentSyncContext(factory, action, state, CancellationToken.None);
        }

        public static Task StartInCurrentSyncContext(this TaskFactory factory, Action<object> action, object state, CancellationToken token) {
            return StartInCurrentSyncContext(factory, action, state, token, TaskCreationOptions.None);
        }

        public static Task StartInCurrentSyncContext(this TaskFactory factory, Action<object> action, object state, CancellationToken token, TaskCreationOptions options) {
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            return factory.StartNew(action, state, token, options, uiScheduler);
        }

        public static Task StartInCurrentSyncContext(this TaskFactory factory, Action action) {
            return StartInCurrentSyncContext(factory, action, CancellationToken.None);
        }

        public static Task StartInCurrentSyncContext(this TaskFactory factory, Action action, CancellationToken token) {
            return StartInCurrentSyncContext(factory, action, token, TaskCreationOptions.None);
        }

        public static Task StartInCurrentSyncContext(this TaskFactory factory, Action action, CancellationToken token, TaskCreationOptions options) {
            // The installed context stays on the current thread after this call. Work posted to it
            // runs only when that thread processes Windows messages.
            if (SynchronizationContext.Current == null)
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            return factory.StartNew(action, token, options, uiScheduler);
        }
    }
}
