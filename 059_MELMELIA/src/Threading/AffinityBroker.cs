using System;
using System.Collections.Generic;
using System.Diagnostics;
using MELMELIA.Common;
using MELMELIA.Win32;

namespace MELMELIA.Threading
{
	/// <summary>
	/// Gives each registering thread its own bits of the process affinity mask. It takes back the
	/// bits of threads that have exited, so that no two live threads share a processor.
	/// </summary>
	public class AffinityBroker
	{
		private readonly IAppConfig m_appConfig;
		private readonly object m_lock = new object();
		private readonly ulong m_initialProcessors;
		private readonly LinkedList<ThreadProcessorAffinity> m_currentThreads = new LinkedList<ThreadProcessorAffinity>();
		private ulong m_availableProcessors;

		private static readonly AffinityBroker m_broker;
		private static ulong? m_lastValue;

		/// <summary>
		/// Diagnostic switch that completely disables thread affinity processor assignment. To use this set
		/// the <c>disableThreadAffinity</c> diagnostic switch to <c>1</c> in any XJEASE.exe.config files.
		/// </summary>
		/// <remarks>
		/// <para>WARNING! This is a debugging tool. It is to be used carefully as the consequences can be high
		/// personal cost.</para>
		/// </remarks>
		private static readonly BooleanSwitch m_affinityBlockingSwitch = new BooleanSwitch("disableThreadAffinity", "Disable XJEase code execution thread affinity");

		/// <summary>
		/// Returns whether this instance of the assignment mechanism is enabled or not.
		/// </summary>
		/// <remarks>
		/// Thread-affinity assignment would do absolutely nothing if this process was restricted to a single core. This
		/// code, then, must not try to change the thread-affinity of anything, especially not expecting it to succeed.
		/// </remarks>
		public bool IsEnabled { get; }

		/// <summary>
		/// Static constructor. Called implicitly before the first call to <see cref="SetThreadAffinity"/>.
		/// </summary>
		static AffinityBroker()
		{
			using (Process currentProcess = Process.GetCurrentProcess())
			{
				// On failure both masks are zero, so CountBits gives 0 and the broker stays
				// disabled.
				if (!Kernel.GetProcessAffinityMask(Kernel.GetCurrentProcess(), out UIntPtr processAffinity, out UIntPtr systemAffinity))
					processAffinity = systemAffinity = UIntPtr.Zero;

				m_broker = new AffinityBroker(new AppConfig(), processAffinity.ToUInt64(), systemAffinity.ToUInt64());
				if (m_affinityBlockingSwitch.Enabled)
					OutputSource.Log.WriteLine("Affinity assignment blocked by diagnostic switch");
			}
		}

		internal AffinityBroker(IAppConfig appConfig, ulong processAffinity, ulong systemAffinity)
		{
			m_appConfig = appConfig;
			// At the start every processor in the process mask is free to hand out.
			m_availableProcessors = m_initialProcessors = processAffinity;
			IsEnabled = GetIsEnabled(processAffinity, systemAffinity);
		}

		/// <summary>
		/// Declares to the broker which OS thread the current code is running on. If the system is
		/// sufficiently wide (3+ cores), each thread this method is called from is assigned a dedicated
		/// processor, which ensures the OS doesn't schedule more than one of them at once on the same core,
		/// while also limiting the impact of context switching.
		/// </summary>
		/// <remarks>
		/// Amidst fears that this may be too restrictive in favour of context-switching in this environment,
		/// it is currently <i>off</i> unless specifically requested with a setting in an XJEASE.exe.config file.
		/// Use the following to switch it on:
		/// <code><![CDATA[
		/// <configuration>
		///   <appSettings>
		///     <add key="EnableThreadAffinity" value="true" />
		///   </appSettings>
		/// </configuration>
		/// ]]></code>
		/// </remarks>
		/// <returns>The processor mask set, if any.</returns>
		internal ulong? GetAffinity(uint threadId)
		{
			if (IsEnabled)
			{
				lock (m_lock)
				{
					// Take back processors from exited threads before choosing one, or the pool
					// would run dry as threads come and go.
					CollectTerminatedThreads();
					if (m_availableProcessors != 0)
					{
						ulong nextAffinity = m_availableProcessors.SelectTopBit();
						if (nextAffinity != 0)
						{
							// A Synchronize-only handle is enough for CollectTerminatedThreads to
							// wait on. If it cannot be opened, no processor is handed out and null
							// is returned.
							var handle = Kernel.OpenThread(ThreadAccess.Synchronize, false, threadId);
							if (!handle.IsInvalid)
							{
								m_currentThreads.AddLast(new ThreadProcessorAffinity
								{
									ThreadHandle = handle,
									Affinity = nextAffinity
								});
								// Remove the bits just given out from the pool, so the next thread
								// gets a different processor.
								m_availableProcessors &= ~nextAffinity;
								return nextAffinity;
							}
						}
					}
				}
			}
			return null;
		}

		private bool GetIsEnabled(ulong processAffinity, ulong systemAffinity)
		{
			// Don't configure thread affinity if only a single CPU is available to this process
			int processProcessors = processAffinity.CountBits();
			int systemProcessors = systemAffinity.CountBits();
			if (processProcessors <= 1)
			{
				OutputSource.Log.WriteLine($"Affinity assignment not enabled (ProcessProcessors={processProcessors})");
				return false;
			}

			// See if affinity have been locked in config in either direction
			string setting = m_appConfig.AppSettings["EnableThreadAffinity"];
			// A missing or unparsable value falls through to the disabled default.
			if (setting != null && Boolean.TryParse(setting, out bool result))
			{
				OutputSource.Log.WriteLine($"Affinity assignment explicitly {(result ? "requested" : "disabled")} in config file");
				return result;
			}

			// Default to disabled
			OutputSource.Log.WriteLine($"Affinity assignment disabled by default.");
			return false;
		}

		private void CollectTerminatedThreads()
		{
			var node = m_currentThreads.First;
			while (node != null)
			{
				// Read Next before Remove, because a removed node no longer links to the rest of
				// the list.
				var next = node.Next;
				var handle = node.Value.ThreadHandle;

				// A zero timeout only tests the handle without blocking. Signalled means the
				// thread has ended.
				if (Kernel.WaitForSingleObject(handle, 0) == WaitResult.Object0)
				{
					// Reclaim 
					m_availableProcessors |= node.Value.Affinity;

					// Remove from list
					handle.Close();
					m_currentThreads.Remove(node);
				}
				node = next;
			}
		}

		/// <summary>
		/// Must be called on the thread to be pinned, because it uses the current thread's id.
		/// </summary>
		public static void SetThreadAffinity()
		{
			uint threadId = Kernel.GetCurrentThreadId();
			ulong? value = m_broker.GetAffinity(threadId);

			// The broker has already reserved the processor, even when the diagnostic switch stops
			// it from being applied.
			if (!m_affinityBlockingSwitch.Enabled && value.HasValue)
			{
				using (var handle = Kernel.OpenThread(ThreadAccess.SetInformation | ThreadAccess.QueryInformation, false, threadId))
				{
					var oldAffinity = Kernel.SetThreadAffinityMask(handle, new UIntPtr(value.Value));
					// Read the error right after the call, before another call can overwrite it.
					int lastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();

					// A zero return from SetThreadAffinityMask means the call failed.
					if (oldAffinity == UIntPtr.Zero)
					{
						OutputSource.Log.WriteLine($"Assign affinity to thread 0x{threadId:x} failed: {lastError}");
					}
				}
			}
			m_lastValue = value;
		}

		private struct ThreadProcessorAffinity
		{
			public System.Runtime.InteropServices.SafeHandle ThreadHandle;
			public ulong Affinity;
		}
	}
}
