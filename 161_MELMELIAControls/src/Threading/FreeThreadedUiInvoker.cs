using System;
using System.Threading;
using MELMELIA.Threading;

namespace MELMELIA.Controls.Threading
{
    /// <summary>
    /// A UI invoker that never blocks a thread. Work sent to it is executed
    /// synchronously with respect to the sender, and synchronously with respect
    /// to the thread that is currently in Send.
    ///
    /// Intended for use in situations where the
    /// full phase2 framework is not present (for instance, in the XJGlobalServer,
    /// which uses some phase2 DLLs).
    /// </summary>
    public class FreeThreadedUiInvoker : IUiInvoker
    {
        /// <summary>
        /// A plain SynchronizationContext runs Send inline on the caller and Post on the thread
        /// pool, so no UI thread is involved.
        /// </summary>
        private readonly SynchronizationContext m_context = new SynchronizationContext();

        /// <summary>
        /// Always false, so the IfRequired extensions run work inline on whatever thread calls
        /// them.
        /// </summary>
        public bool InvokeRequired => false;

        public void Send(Action action) => m_context.Send(action);

        public T Send<T>(Func<T> action)
        {
            // The lambda assigns the result before Send returns, because the base context's Send
            // is synchronous.
            var result = default(T);
            m_context.Send(() => result = action());
            return result;
        }

        public void Post(Action action) => m_context.Post(action);
    }
}
