using System;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Threading;

namespace MELMELIA.Controls.Threading
{
    /// <summary>
    /// A UI thread invoker that provides Send(), Post(), and InvokeRequired
    /// functionality in a GUI setting. The implementation may be configured
    /// against a main form (suitable when using phase2.dll), or configured
    /// against an arbitrary synchronization context (suitable when working
    /// without a form, e.g. in XJGlobalServer).
    /// </summary>
    [Lifetime(Lifetime.SingleInstance, LifetimeScope.Application)]
    public class UiInvoker : IUiInvoker
    {
        /// <summary>
        /// The UI synchronization context. If you call this too early in construction, things will break, e.g.
        /// you won't get the right context if you don't call this from the UI thread.
        /// </summary>
        public SynchronizationContext Context
        {
            get
            {
                // Lazy setup is used only when neither Load nor an explicit
                // SetupFromCurrentContext has run yet.
                if (m_context == null)
                {
                    if (m_mainForm == null)
                    {
                        throw new InvalidOperationException("Trying to invoke to main form, but no main form has been activated");
                    }

                    OutputSource.Error.WriteLine("UiInvoker is not configured; doing synchronous invoke");
                    // Invoke runs SetupFromCurrentContext on the form's thread, so it captures the
                    // UI context and thread id, not the caller's.
                    m_mainForm.Invoke(new Action(SetupFromCurrentContext));
                }

                return m_context;
            }
        }

        /// <summary>
        /// Optional mode, useful where you have a main form: you can call this method
        /// to cause the UiInvoker to configure itself against the given main form (so that
        /// invocation work can be run on the main UI thread).
        /// </summary>
        public void SetupFromMainForm(Form mainForm)
        {
            m_mainForm = mainForm;
            // Load fires on the UI thread after the form's context is installed, which is why
            // setup is deferred until then.
            m_mainForm.Load += (_, __) => SetupFromCurrentContext(); 
        }

        /// <summary>
        /// Optional mode, useful where you don't have a main form, but have arranged for the
        /// current thread to be running on the UI thread. Typically done like this in a composition root:
        /// var uiInvoker = new UiInvoker();
        /// Program.MainForm.Load += (_, __) => uiInvoker.SetupFromCurrentContext();
        /// </summary>
        public void SetupFromCurrentContext()
        {
            m_context = SynchronizationContext.Current;
            m_threadId = Thread.CurrentThread.ManagedThreadId;
        }

        public bool InvokeRequired
        {
            get
            {
                // The thread-id check goes first so calls on the UI thread are cheap and correct
                // even if Current has since been replaced.
                if (m_threadId == Thread.CurrentThread.ManagedThreadId)
                {
                    return false;
                }

                if (m_context != null)
                {
                    return m_context != SynchronizationContext.Current;
                }

                // Before any setup, this falls back to the form's own check, and returns false
                // when no form is set.
                return m_mainForm != null && m_mainForm.InvokeRequired;
            }
        }
        public void Send(Action action)
        {
            Context.Send(action);
        }

        public T Send<T>(Func<T> action)
        {
            var result = default(T);
            Context.Send(() => result = action());
            return result;
        }

        public void Post(Action action)
        {
            Context.Post(action);
        }

        private Form m_mainForm;
        private SynchronizationContext m_context;
        private int m_threadId;
    }
}
