/*
 * Wraps calls into the runtime so that AppDomain-unloaded and remoting failures surface as
 * XJEaseRuntimeException, with the original message prefixed and the original kept as inner
 * exception. All other exceptions pass through unchanged.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Hwif;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.XJEase.Runtime.Isolation {
	internal static class Remote {
		/// <summary>
		/// DebuggerStepThrough makes the debugger step over this wrapper straight into the action.
		/// </summary>
		[DebuggerStepThrough]
		public static void PerformSafeAction(Action action)
		{
			try {
				action();
			} catch (AppDomainUnloadedException ex) {
				throw new XJEaseRuntimeException("Error accessing runtime: " + ex.Message, ex);
			} catch (RemotingException ex) {
				throw new XJEaseRuntimeException("Error accessing runtime: " + ex.Message, ex);
			}
		}

		[DebuggerStepThrough]
		public static T PerformSafeAction<T>(Func<T> action)
		{
			try {
				return action();
			} catch (AppDomainUnloadedException ex) {
				throw new XJEaseRuntimeException("Error accessing runtime: " + ex.Message, ex);
			} catch (RemotingException ex) {
				throw new XJEaseRuntimeException("Error accessing runtime: " + ex.Message, ex);
			}
		}
	}
}
