/*
 * Wraps a hardware interaction object that lives in another application domain so that local code
 * can use it. Method calls are forwarded through Remote.PerformSafeAction. The server's
 * ButtonPressed and AsyncError events arrive through two remotable stubs and are raised again
 * here, with this object as sender. The stubs are reported as nested marshal-by-ref objects
 * alongside the base class's objects.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.PinMap.Sequences;
using MELMELIA.Win32;

namespace MELMELIA.XJEase.Runtime.Isolation
{
	/// <summary>
	/// Adapts remote hardware interaction to be suitable for the local domain.
	/// </summary>
	internal class ClientRuntimeHardwareInteraction : DeterministicMarshalByRefObject, IRuntimeHardwareInteraction
	{
		private readonly IRuntimeHardwareInteraction m_serverHardware;

		private readonly RemoteEventStub m_buttonPressedStub;
		private readonly RemoteEventStub<AsyncHardwareErrorEventArgs> m_asyncErrorStub;

		public event EventHandler ButtonPressed;
		public event EventHandler<AsyncHardwareErrorEventArgs> AsyncError;

		public ILedControl Leds
		{
			get
			{
				try
				{
					// If the server's domain has been unloaded or remoting fails, callers get
					// NullLedControl instead of an exception, so an LED control is returned
					// whatever state the server is in.
					return m_serverHardware.Leds;
				}
				catch (AppDomainUnloadedException)
				{
					return NullLedControl.Instance;
				}
				catch (System.Runtime.Remoting.RemotingException)
				{
					return NullLedControl.Instance;
				}
			}
		}

		internal ClientRuntimeHardwareInteraction(IRuntimeHardwareInteraction serverHardware)
		{
			m_serverHardware = serverHardware;

			// The server raises its events in the AppDomain in which it is running, so our handlers are
			// attached to it through stubs which can be invoked remotely.
			m_buttonPressedStub = new RemoteEventStub(OnButtonPressed);
			// The server holds a reference to the stub's handler, not to this object, so each
			// server event goes through the stub to OnButtonPressed or OnAsyncError.
			serverHardware.ButtonPressed += m_buttonPressedStub.Handler;

			m_asyncErrorStub = new RemoteEventStub<AsyncHardwareErrorEventArgs>(OnAsyncError);
			serverHardware.AsyncError += m_asyncErrorStub.Handler;
		}

		protected override IEnumerable<MarshalByRefObject> NestedMarshalByRefObjects
		{
			get
			{
				// The base class's nested objects come first, and then the two stubs, so whatever
				// the base class does with its nested objects also covers the event stubs.
				foreach (MarshalByRefObject mbro in base.NestedMarshalByRefObjects)
					yield return mbro;

				yield return m_buttonPressedStub;
				yield return m_asyncErrorStub;
			}
		}

		public void Disable()
		{
			Remote.PerformSafeAction(() => m_serverHardware.Disable());
		}

		public void Release()
		{
			Remote.PerformSafeAction(() => m_serverHardware.Release());
		}

		public ITeleportData TakeBack(bool permanent, uint targetProcessId = 0)
		{
			// Zero stands for the caller's own process, so it is replaced with this process's id
			// before the call is forwarded.
			if (targetProcessId == 0)
				targetProcessId = Kernel.GetCurrentProcessId();

			return Remote.PerformSafeAction(() => m_serverHardware.TakeBack(permanent, targetProcessId));
		}

		public void Teleport(ITeleportData teleportData)
		{
			Remote.PerformSafeAction(() => m_serverHardware.Teleport(teleportData));
		}

		public void ReOpen()
		{
			Remote.PerformSafeAction(() => m_serverHardware.ReOpen());
		}

		public void ReOpenIfCanNotAccess()
		{
			Remote.PerformSafeAction(() => m_serverHardware.ReOpenIfCanNotAccess());
		}

		public void RunSequence(string sequence)
		{
			Remote.PerformSafeAction(() => m_serverHardware.RunSequence(sequence));
		}

		public void TmsReset()
		{
			Remote.PerformSafeAction(() => m_serverHardware.TmsReset());
		}

		public void SetPins(IEnumerable<SetStep> steps)
		{
			Remote.PerformSafeAction(() => m_serverHardware.SetPins(steps));
		}

		private void OnButtonPressed()
		{
			// Local handlers see this wrapper as the sender, not the remote server.
			ButtonPressed?.Invoke(this, EventArgs.Empty);
		}

		private void OnAsyncError(object sender, AsyncHardwareErrorEventArgs e)
		{
			AsyncError?.Invoke(this, e);
		}
	}
}
