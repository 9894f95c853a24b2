using System;
using System.Threading;
using MELMELIA.Threading;

namespace MELMELIA.Controls.Threading
{
    /// <summary>
    /// A UI thread invoker that is configured to treat the thread it is
    /// constructed on as the UI thread. This would typically be put into a
    /// composition root on the UI thread, so that code that depends on
    /// UiInvokers can run synchronously with respect to the UI thread.
    /// </summary>
    public class ThisThreadUiInvoker : IUiInvoker
    {
        public bool IsCaptured => m_context != null;

        private SynchronizationContext m_context;

        public ThisThreadUiInvoker()
        {
            // Null when built on a thread with no context; Send and Post would then throw until
            // Capture is called.
            m_context = SynchronizationContext.Current;
        }

        /// <summary>
        /// Forces the UiInvoker to re-read the thread's current synchronization context (if any)
        /// and use that for future Post/Send calls.
        /// </summary>
        public void Capture()
        {
            if (SynchronizationContext.Current == null)
            {
                // Capture refuses a null context so that IsCaptured stays true once set.
                throw new InvalidOperationException("No SynchronizationContext is set on this thread");
            }

            m_context = SynchronizationContext.Current;
        }

        /// <summary>
        /// Reference comparison: a different context instance on the same thread still counts as
        /// requiring an invoke.
        /// </summary>
        public bool InvokeRequired => SynchronizationContext.Current != m_context;


        public void Send(Action action)
        {
            m_context.Send(action);
        }

        public T Send<T>(Func<T> action)
        {
            T result = default(T);
            m_context.Send(() => result = action());
            return result;
        }

        public void Post(Action action)
        {
            m_context.Post(action);
        }
    }
}
