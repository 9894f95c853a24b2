using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.Runtime.ExternalHardware
{
	public abstract class ExternalHardwareMachine : ExternalHardwareStateMachine
	{
		/// <summary>
		/// Get whether any of the available pins are required for setting a safe 
		/// value on another net. This is checked by ConnTestMgr.
		/// </summary>
		/// <remarks>This only indicates that the pin is included in safe bitstreams - it may
		/// not actually need a value in the specific case where it is used.</remarks>
		public bool RequiredForSafeBitstream  { get { return PinsUsedInSafeBitstreamCore().Any(); } }
		/// <summary>
		/// Get the available pins which are required for setting a safe 
		/// value on a net.
		/// </summary>
		/// <remarks>This only indicates that the pin is included in safe bitstreams - it may
		/// not actually need a value in the specific case where it is used.</remarks>
		private IEnumerable<IActivePin> PinsUsedInSafeBitstreamCore()
		{
			foreach (IActivePin pin in AvailablePins)
			{
				// A pin counts only when it is the net's default driver or the net has none, so a
				// net is never claimed by two drivers.
				if (pin.Net.DefaultDriverPin == pin || pin.Net.DefaultDriverPin == null)
					if (pin.Net.ConstantValue == DriveValue.VALUE1 || pin.Net.ConstantValue == DriveValue.VALUE0)
						yield return pin;
			}
		}

		protected override void DoInitialisation()
		{
		}

		/// <summary>
		/// Only nets whose constant comes from the ttk priority level are marked here; derived
		/// machines handle the other constant nets.
		/// </summary>
		protected override void DoSetSafeValues()
		{
			// Starts from an empty pending set so that no earlier queued change is applied
			// alongside the safe values.
			PinsToModify.Clear();
			foreach (IActivePin iap in m_pins)
			{
				if (iap.Net.ConstantValueSourcePriority == ConstProviderPriority.ttk)
				{
					if (iap.Net.ConstantValue == DriveValue.VALUE1 || iap.Net.ConstantValue == DriveValue.VALUE0)
					{
						bool bOutput = iap.Net.ConstantValue == DriveValue.VALUE1;
						iap.MarkTrstConstPinEnabled(bOutput);
					}
				}
			}
		}

		protected override void DoLoadPinValue(IActivePin pin)
		{
			// A pin already queued is skipped, so loading it twice never adds a duplicate entry.
			if (PinsToModify.Contains(pin))
				return;

			if (AvailablePins.Contains(pin))
			{
				PinsToModify.Add(pin);
			}
			else
			{
				// Power and ground nets are left out of AvailablePins on purpose, so a request for
				// one is ignored rather than treated as an error.
				if (pin.Net.IsPowerGround)
					return;

				throw new Circuit.CircuitException(string.Format("Cannot set value on pin {0} - not available (in use or invalid).", pin.DisplayName));
			}
		}

		protected override void DoDiscardChanges()
		{
			PinsToModify.Clear();
		}

		/// <summary>
		/// Subset of available pins which are essential to wiggle safe values.
		/// </summary>
		protected HashSet<IActivePin> PinsUsedInSafeBitstream()
		{
			return new HashSet<IActivePin>(PinsUsedInSafeBitstreamCore());
		}

		protected internal HashSet<IActivePin> AvailablePins = new HashSet<IActivePin>();
		protected List<IActivePin> PinsToModify = new List<IActivePin>();

		protected List<IActivePin> m_pins;

		protected abstract void SetupPins(IEnumerable<IActivePin> pins);

		/// <summary>
		/// SetupPins runs first because it fills m_pins, which the filter below reads; a derived
		/// class must set m_pins there.
		/// </summary>
		public ExternalHardwareMachine(IEnumerable<IActivePin> pins)
		{
			SetupPins(pins);

			AvailablePins.Clear();
			foreach (IActivePin p in m_pins)
			{
				if (p.Net.Category == NetClasses.NetCategory.Ignore_Net)
					continue;

				if (p.Net.IsPowerGround)
					continue;

				// Nets tied to a constant at ttk priority or above are never offered for driving.
				if (p.Net.ConstantValue != DriveValue.NONE && p.Net.ConstantValueSourcePriority >= ConstProviderPriority.ttk)
					continue;

				AvailablePins.Add(p);
			}
		}
	}
}
