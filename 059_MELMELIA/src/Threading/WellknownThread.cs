/*
 * Keeps a registry of named threads keyed by Win32 thread id, filled only in builds with
 * TESTING_ENABLED, and prunes dead threads from it under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using MELMELIA.Win32;

namespace MELMELIA.Threading
{
	public static class WellknownThread
	{
		public static void Register()
		{
			RegisterCore();
		}

		/// <summary>
		/// Calls to this method are omitted from Register unless TESTING_ENABLED is defined, so in
		/// other builds Register does nothing.
		/// </summary>
		[Conditional("TESTING_ENABLED")]
		private static void RegisterCore()
		{
			if (Thread.CurrentThread.Name == null)
			{
				throw new InvalidOperationException($"Thread is not named");
			}

			var id = Kernel.GetCurrentThreadId();

			lock (m_threads)
			{
				TrimCollection();

				// A thread whose id matches an existing key replaces the earlier record.
				m_threads[id] = new Record(Thread.CurrentThread, id);
			}
		}

		public static IEnumerable<Record> Current
		{
			get
			{
				lock (m_threads)
				{
					// Returns a copy so callers can enumerate it without holding the lock.
					return m_threads.Values.ToList();
				}
			}
		}

		private static readonly Dictionary<uint, Record> m_threads = new Dictionary<uint, Record>();

		private static int m_lastTrimSize;

		public class Record
		{
			public Record(Thread thread, uint id)
			{
				ManagedThread = thread;
				Id = id;
				Name = thread.Name;
			}

			public void Terminate()
			{
				if (IsAlive)
				{
					ManagedThread.Abort();
				}
			}

			public override string ToString() => $"{Name} (#{Id})";

			public Thread ManagedThread { get; }

			public uint Id { get; }

			public string Name { get; }

			public bool IsAlive => ManagedThread.IsAlive;
		}

		private static void TrimCollection()
		{
			lock (m_threads)
			{
				// Limit cleanup frequency
				if (m_threads.Count - m_lastTrimSize >= 5)
				{
					var toRemove = new List<uint>();

					foreach (var t in m_threads.Values)
					{
						if (!t.IsAlive)
						{
							toRemove.Add(t.Id);
						}
					}

					foreach (var id in toRemove)
					{
						m_threads.Remove(id);
					}

					m_lastTrimSize = m_threads.Count;
				}
			}
		}
	}
}
