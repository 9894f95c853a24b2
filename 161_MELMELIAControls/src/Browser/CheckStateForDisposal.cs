/*
 * Base for checks that wait until a browser state allows disposal. WaitAsync subscribes to the
 * subclass's StateChanged event and returns at once if CanDispose is already true. Otherwise it
 * blocks a thread-pool thread on an AutoResetEvent that OnStateChanged sets. A timeout, if given,
 * bounds the wait and is logged rather than thrown. Dispose releases the event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CefSharp.WinForms;
using JetBrains.Annotations;
using MELMELIA.Common;

namespace MELMELIA.Controls.Browser
{
    internal abstract class CheckStateForDisposal : IDisposable
    {
        private readonly TimeSpan? m_timeout;
        private readonly LazyDisposable<AutoResetEvent> m_resetEvent =
            new LazyDisposable<AutoResetEvent>(() => new AutoResetEvent(false));

        /// <summary>
        /// Protected so derived Dispose overrides can test it before this base sets it.
        /// </summary>
        protected bool m_isDisposed;

        protected CheckStateForDisposal([CanBeNull] TimeSpan? timeout = null)
        {
            m_timeout = timeout;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                m_resetEvent.Dispose();
            }

            m_isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected abstract bool CanDispose { get; }

        protected abstract string Description { get; }

        protected abstract event EventHandler StateChanged;

        public async Task WaitAsync()
        {
            // The handler is subscribed before CanDispose is read, so a change that happens
            // between the check and the wait still sets the event. The AutoResetEvent stays
            // signalled until WaitOne consumes it.
            StateChanged += OnStateChanged;

            try
            {
                if (CanDispose)
                {
                    return;
                }

                await Task.Run(() =>
                {
                    // Re-checked on the pool thread in case the state changed while the task was
                    // starting.
                    if (!CanDispose)
                    {
                        WaitOne();
                    }
                }).ConfigureAwait(false);
            }
            finally
            {
                StateChanged -= OnStateChanged;
            }
        }

        private bool WaitOne()
        {
            // With no timeout the wait is unbounded and ends only when a state change is
            // signalled.
            if (m_timeout == null)
            {
                return m_resetEvent.Value.WaitOne();
            }

            if (m_resetEvent.Value.WaitOne(m_timeout.Value))
            {
                return true;
            }

            // The false result is ignored by WaitAsync, so a timeout still lets disposal proceed.
            OutputSource.Log.WriteLine(
                $"Timeout whilst waiting for {nameof(ChromiumWebBrowser)} to {Description}");
            return false;
        }

        private void OnStateChanged(object sender, EventArgs e)
        {
            m_resetEvent.Value.Set();
        }
    }
}
