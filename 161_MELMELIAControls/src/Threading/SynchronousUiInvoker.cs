using System;

namespace MELMELIA.Controls.Threading
{
    /// <summary>
    /// A UI thread invoker that runs the provided action synchronously but
    /// considers itself "on" the UI thread. Use this implementation for
    /// testing code that depends on an IUiInvoker implementation, when you just
    /// want things to run synchronously.
    /// </summary>
    public class SynchronousUiInvoker : IUiInvoker
    {
        /// <summary>
        /// Because this is always false, every IfRequired helper runs the action immediately.
        /// </summary>
        public bool InvokeRequired => false; // We are always considered to be on the "UI" thread

        /// <summary>
        /// Post runs the action synchronously too, so its effects are visible as soon as Post
        /// returns.
        /// </summary>
        public void Post(Action action) => action();

        public void Send(Action action) => action();

        public T Send<T>(Func<T> action) => action();
    }
}
