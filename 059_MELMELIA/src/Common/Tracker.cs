/*
 * Records the uncategorised devices, errors and warnings that CircuitError reports while the
 * tracker exists. The constructor subscribes handlers to CircuitError's static events, and those
 * handlers append to or remove from three lists. Dispose unsubscribes them, and until then the
 * static events keep the tracker reachable. Callers see only read-only views of the lists.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.TestCode;

namespace MELMELIA.Common
{
	public class Tracker : ITracker, IDisposable
	{
		readonly List<UncategorisedDevice> m_devices = new List<UncategorisedDevice>();
		readonly List<Error> m_errors = new List<Error>();
		readonly List<Warning> m_warnings = new List<Warning>();

		bool m_disposed;

		readonly string m_debugInfo;

		public IList<UncategorisedDevice> Devices { get { return m_devices.AsReadOnly(); } }
		public IList<Error> Errors { get { return m_errors.AsReadOnly(); } }
		public IList<Warning> Warnings { get { return m_warnings.AsReadOnly(); } }

		#region Construction and Destruction

		public Tracker()
		{
			MemoryLeaks.RegisterInstance(this);
			m_debugInfo = TestCode.TestContext.Current + Environment.NewLine + new System.Diagnostics.StackTrace().ToString();

			CircuitError.OnUncategorisedDeviceFound += DeviceFound;
			CircuitError.OnUncategorisedDeviceRemoved += DeviceRemoved;

			CircuitError.OnErrorAdded += ErrorAdded;
			CircuitError.OnErrorRemoved += ErrorRemoved;

			CircuitError.OnWarningAdded += WarningAdded;
			CircuitError.OnWarningRemoved += WarningRemoved;
		}

		public void Dispose()
		{
			Dispose( true );
		}

		protected virtual void Dispose( bool disposing )
		{
			// The m_disposed flag turns a second Dispose into a no-op, so the handlers are not
			// detached twice.
			if( disposing && !m_disposed )
			{
				CircuitError.OnUncategorisedDeviceFound -= DeviceFound;
				CircuitError.OnUncategorisedDeviceRemoved -= DeviceRemoved;

				CircuitError.OnErrorAdded -= ErrorAdded;
				CircuitError.OnErrorRemoved -= ErrorRemoved;

				CircuitError.OnWarningAdded -= WarningAdded;
				CircuitError.OnWarningRemoved -= WarningRemoved;

				m_disposed = true;
			}
		}
		#endregion

		/// <summary>
		/// Add records the error only in this tracker and does not pass it to CircuitError.
		/// </summary>
		public void Add( Error error )
		{
			ErrorAdded( error );
		}

		/// <summary>
		/// Clear empties the lists but keeps the subscriptions, so later events are still recorded.
		/// </summary>
		public void Clear()
		{
			m_devices.Clear();
			m_errors.Clear();
			m_warnings.Clear();
		}

		private void DeviceFound( UncategorisedDevice device )
		{
			m_devices.Add( device );
		}

		private void DeviceRemoved( UncategorisedDevice device )
		{
			// List.Remove drops only the first matching entry and ignores an item that is not
			// present.
			m_devices.Remove( device );
		}

		private void ErrorAdded( Error error )
		{
			m_errors.Add( error );
		}

		private void ErrorRemoved( Error error )
		{
			m_errors.Remove( error );
		}

		private void WarningAdded( Warning error )
		{
			m_warnings.Add( error );
		}

		private void WarningRemoved( Warning error )
		{
			m_warnings.Remove( error );
		}
	}
}
