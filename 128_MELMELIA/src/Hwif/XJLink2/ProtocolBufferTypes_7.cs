/*
 * Implements IAsyncResult for a queued delegate call with its arguments, and defines an exception
 * that carries an ErrorCode. An IoQueueAsyncState stores the method and arguments and later
 * receives a return value or an exception. When AsyncFinished runs, it signals a manual-reset
 * AbortableEvent that is created on first use and tied to an abort event. It also owns an 8-byte
 * native block holding a GCHandle to itself, exposed as GcThis so unmanaged code can reach the
 * object; AsyncFinished or Dispose releases that block.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace MELMELIA.Hwif.XJLink2
{
    internal class IoQueueAsyncState : IAsyncResult, IDisposable
    {
        private object m_retVal;
        private Exception m_exception;
        private Delegate m_method;
        private object[] m_args;
        private IntPtr m_gcThis;
        private AbortableEvent m_event;
        private EventWaitHandle m_abortEvent;
        private bool m_sync;
        private bool m_complete;

        public virtual object AsyncState
        {
            get { return null; }
        }

        public virtual WaitHandle AsyncWaitHandle
        {
            get { return Event; }
        }

        public virtual bool CompletedSynchronously
        {
            get { return m_sync; }
            internal set { m_sync = value; }
        }

        public virtual bool IsCompleted
        {
            get { return m_complete; }
            internal set { m_complete = value; }
        }

        /// <summary>
        /// Created on first use under lock(this), so callers running at the same time get the same
        /// event. AsyncWaitHandle and AsyncFinished both go through this getter.
        /// </summary>
        internal virtual EventWaitHandle Event
        {
            get
            {
                EventWaitHandle result;
                lock (this)
                {
                    if (m_event == null)
                        m_event = new AbortableEvent(m_abortEvent, false, EventResetMode.ManualReset);
                    result = m_event;
                }
                return result;
            }
        }

        /// <summary>
        /// Null when the native block was never allocated or has already been released.
        /// </summary>
        internal unsafe void* GcThis
        {
            get { return m_gcThis.ToPointer(); }
        }

        internal Delegate Method
        {
            get { return m_method; }
        }

        internal object[] Arguments
        {
            get { return m_args; }
        }

        internal object RetVal
        {
            get { return m_retVal; }
            set { m_retVal = value; }
        }

        internal Exception Exception
        {
            get { return m_exception; }
            set { m_exception = value; }
        }

        public unsafe IoQueueAsyncState(EventWaitHandle abortEvent, Delegate method, object[] args)
        {
            m_method = method;
            m_args = args;
            m_abortEvent = abortEvent;
            GCThisType* allocated = (GCThisType*)Module1.@new(8UL);
            bool constructed = false;
            GCThisType* thisType;
            try
            {
                if (allocated != null)
                {
                    IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(this));
                    *(void**)allocated = handle.ToPointer();
                    thisType = allocated;
                }
                else
                    thisType = null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete(allocated, 8UL);
            }
            IntPtr ptr = new IntPtr(thisType);
            m_gcThis = ptr;
            GC.KeepAlive(this);
        }

        private void ReleaseResources()
        {
            AbortableEvent currentEvent = m_event;
            if (currentEvent != null)
                currentEvent.Dispose();
            m_event = null;
            DeleteGcThis();
        }

        /// <summary>
        /// IsCompleted is set before the event is signalled, so a waiter that wakes already sees it
        /// as true. The event is created here if nothing has asked for it yet.
        /// </summary>
        internal void AsyncFinished()
        {
            IsCompleted = true;
            DeleteGcThis();
            Event.Set();
        }

        private unsafe void DeleteGcThis()
        {
            // Exchange hands the pointer to one caller only. So whether AsyncFinished is followed
            // by Dispose or two threads call at once, the block is released a single time.
            IntPtr handle = Interlocked.Exchange(ref m_gcThis, IntPtr.Zero);
            if (handle != IntPtr.Zero)
            {
                GCThisType* gcThis = (GCThisType*)handle.ToPointer();
                if (gcThis != null)
                {
                    Module1.DestroyGcRoot(gcThis);
                    Module1.delete(gcThis, 8UL);
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Only explicit disposal releases anything; the class has no finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                ReleaseResources();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// A HardwareException that also carries an ErrorCode, which every constructor sets.
    /// </summary>
    [Serializable]
    internal class IoQueueCancelException : HardwareException
    {
        private ErrorCode m_status;

        public ErrorCode Status
        {
            get { return m_status; }
        }

        public IoQueueCancelException(ErrorCode status, string message, Exception inner)
            : base(message,inner)
        {
            m_status = status;
        }

        public IoQueueCancelException(ErrorCode status, string message)
            : base(message)
        {
            m_status = status;
        }

        /// <summary>
        /// Calls the base parameterless constructor, so the message is whatever that constructor
        /// supplies.
        /// </summary>
        public IoQueueCancelException(ErrorCode status)
        {
            m_status = status;
        }
    }
}
