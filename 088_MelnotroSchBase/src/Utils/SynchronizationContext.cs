/*
 * Process-wide singleton that records the UI or main synchronization context. Init must run on the
 * thread that owns that context: it captures a TaskScheduler for posting work back to it and
 * remembers the thread id. IsMainThread then compares the calling thread with that id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Sch.Interfaces.Core;
using NLog;


namespace Melnotro.Sch.Base.Utils
{
    public class SynchronizationContext : ISynchronizationContext
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The only instance; the private constructor prevents others.
        /// </summary>
        public static ISynchronizationContext Instance { get; } = new SynchronizationContext();


        public TaskScheduler SyncContext { get; private set; }

        /// <summary>
        /// Managed id of the thread that succeeded in Init; meaningful only once SyncContext is
        /// set.
        /// </summary>
        private int mainThreadId;

        private SynchronizationContext()
        {
        }

        /// <summary>
        /// Returns false when the calling thread has no synchronization context. After a successful
        /// first call, later calls change nothing and report whether the caller is the recorded
        /// thread.
        /// </summary>
        public bool Init()
        {
            if (SyncContext != null)
            {
                return IsMainThread(); 
            }

            try
            {
                // Fully qualified because this class hides the framework type of the same name.
                if (System.Threading.SynchronizationContext.Current == null)
                {
                    return false;
                }

                // Captures the context of the calling thread, which is why Init must run on the
                // main thread.
                SyncContext = TaskScheduler.FromCurrentSynchronizationContext();
                mainThreadId = Thread.CurrentThread.ManagedThreadId;
                Logger.Info("Main context initialized");
            }
            catch (InvalidOperationException)
            {
                // No current SynchronizationContext context
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether the current thread is main Melnotro thread, associated with SynchronizationContext.
        /// </summary>
        public bool IsMainThread()
        {
            // Before a successful Init every thread counts as the main thread.
            return SyncContext == null
                || Thread.CurrentThread.ManagedThreadId == mainThreadId;
        }
    }
}
