/*
 * Keeps one process-wide stack of cleanup handlers and runs them when the application domain
 * unloads or the process exits. The single instance subscribes itself to both events in its
 * private constructor. AddHandler pushes handlers under a shared static lock, and
 * SingletonDomainUnload invokes them under the same lock. Because Stack enumerates from the top,
 * the most recently added handler runs first.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Permissions;
using System.Threading;


namespace CrtImplementationDetails
{
    internal class ModuleUninitializer : Stack
    {
        // Fields
        private static Object @lock = new Object();
        internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        // Methods
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            // flag records whether the lock was actually taken, so the finally block only releases
            // a lock that is held.
            bool flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref flag);
                // Prepares the handler ahead of time so it can run inside a constrained execution
                // region during unload.
                RuntimeHelpers.PrepareDelegate(handler);
                Push(handler);
            }
            finally
            {
                if (flag)
                    Monitor.Exit(@lock);
            }
        }
        [SecurityCritical]
        static ModuleUninitializer()
        {
        }
        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            // One handler serves both events, so the stack runs on each of these events that is
            // raised.
            EventHandler handler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }
        [PrePrepareMethod]
        [SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref flag);
                IEnumerator enumerator = this.GetEnumerator();
                try
                {
                    // Handlers run in reverse order of registration, and each stack entry is cast
                    // to EventHandler.
                    while (enumerator.MoveNext())
                    {
                        (enumerator.Current as EventHandler).Invoke(source, arguments);
                    }
                }
                finally
                {
                    // The enumerator is disposed only if it implements IDisposable.
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (flag)
                    Monitor.Exit(@lock);
            }
        }
    }

}
