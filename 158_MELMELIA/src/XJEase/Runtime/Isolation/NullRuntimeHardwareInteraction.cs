/*
 * Stands in for hardware when none is present, as one shared instance. Event subscriptions are
 * discarded, Disable, Release and SetPins do nothing, and TakeBack returns null. Every operation
 * that needs real hardware throws a HardwareException instead.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Hwif;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.XJEase.Runtime.Isolation {
	internal class NullRuntimeHardwareInteraction : IRuntimeHardwareInteraction {
		public static readonly IRuntimeHardwareInteraction Instance = new NullRuntimeHardwareInteraction();

		private NullRuntimeHardwareInteraction()
		{
		}

		/// <summary>
		/// Handlers are not stored, so the event never fires.
		/// </summary>
		public event EventHandler ButtonPressed {
			add { }
			remove { }
		}

		public event EventHandler<AsyncHardwareErrorEventArgs> AsyncError {
			add { }
			remove { }
		}

		public ILedControl Leds {
			get { return NullLedControl.Instance; }
		}

		public void Disable()
		{
		}

		public void Release()
		{
		}

		public ITeleportData TakeBack(bool permanent, uint targetProcessId = 0)
		{
			return null;
		}

		public void Teleport(ITeleportData teleportData)
		{
			throw new HardwareException("No hardware available");
		}

		public void ReOpen()
		{
			throw new HardwareException("No hardware available");
		}

		public void ReOpenIfCanNotAccess()
		{
			throw new HardwareException("No hardware available");
		}

		public void RunSequence(string sequence)
		{
			throw new HardwareException("No hardware available");
		}

		public void TmsReset()
		{
			throw new HardwareException("No hardware available");
		}

		public void SetPins(IEnumerable<SetStep> steps)
		{
		}
	}
}
