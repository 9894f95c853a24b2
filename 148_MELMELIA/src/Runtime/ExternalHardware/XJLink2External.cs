/*
 * Uses the spare PIO pins of an XJLink2 as external probing hardware, with each XJLinkPin standing
 * for one bit, given by its Index, of the link's PIO word. Changes queued in PinsToModify are
 * folded into high, low and PIO masks and written in a single PioAccess call. Reads test the pin's
 * bit in the word returned by PioRead. Drive sets are never split, and probe positioning does
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using MELMELIA.Hwif;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.Runtime.ExternalHardware
{
	/// <summary>
	/// Provides a mechanism to turn the XJLink2 into an externally controllable device to probe
	/// boards. XJLink2s can only be used in this way if they do not have target board connections.
	/// </summary>
	[ProtoContract(ImplicitFields = ImplicitFields.AllFields, AsReferenceDefault = true)]
	public class XJLink2External : ExternalHardwareMachine, IExternalHardware
	{
		private readonly HardwareHandle m_hh;

		/// <summary>The XJLink2's own spare pins change with its scans.</summary>
		public bool IsLinkSynchronised => true;

		/// <summary>
		/// An XJLink1 handle is rejected; SetupPins and the base availability filter have already
		/// run by then.
		/// </summary>
		public XJLink2External(IEnumerable<XJLinkPin> pins, HardwareHandle h) : this(pins)
		{
			if (h.Type == MELMELIA.Hwif.XJLinkType.XJLINK1)
				throw new XJLinkIncompatibleException("Cannot use XJLink1 as externally controllable device. An XJLink2 is required in order to use connections to the target board.");

			m_hh = h;
		}

		protected XJLink2External(IEnumerable<XJLinkPin> pins) : base(pins) {}

		protected override void SetupPins(IEnumerable<IActivePin> pins)
		{
			m_pins = pins.ToList();
			foreach (var linkPin in m_pins.OfType<XJLinkPin>())
			{
				linkPin.Hardware = this;
			    linkPin.ConnTest = new ConnTestArray<CTPinInfo>();
			}
		}

		protected override void DoSetSafeValues()
		{
			base.DoSetSafeValues();

			foreach (XJLinkPin xjp in AvailablePins)
			{
				if (xjp.Net.ConstantValueSourcePriority == ConstProviderPriority.ttk)
					continue;

				// A pin is enabled only if it is its net's default driver, or the net has none,
				// and the net has a 0 or 1 constant. Every other pin falls through and is
				// tristated.
				if (xjp.Net.DefaultDriverPin == xjp || xjp.Net.DefaultDriverPin == null)
				{
					if (xjp.Net.ConstantValue == DriveValue.VALUE1 || xjp.Net.ConstantValue == DriveValue.VALUE0)
					{
						xjp.SetSafeOutput(xjp.Net.ConstantValue == DriveValue.VALUE1);
						xjp.SetSafeEnable(true);
						continue;
					}
				}
				xjp.SetSafeEnable(false);
			}
			DoApplyChanges();
		}

		protected override DriveValue DoReadPin(IActivePin pin)
		{
			var linkPin = pin as XJLinkPin;
			var hwpinstates = m_hh.PioRead();

			// For example, Index 3 gives mask 0x8: a set bit reads as VALUE1 and a clear bit as
			// VALUE0.
			var mask = 1u << linkPin.Index;
			if ((hwpinstates & mask) != 0)
				return DriveValue.VALUE1;
			else
				return DriveValue.VALUE0;
		}

		protected override void DoShutdown()
		{
			AvailablePins.Clear();
		}

		protected override void DoPreloadData() { }

		protected override void DoApplyChanges()
		{
			// Enabled pins go into hi or lo by output value, with anything but VALUE1 counted as
			// low, and disabled pins go into pio. For example, pin 2 driving 1 and pin 5 disabled
			// give hi 0x4, lo 0 and pio 0x20.
			uint pio,lo,hi;
			pio = lo = hi = 0;

			foreach (XJLinkPin xjp in PinsToModify)
			{
				int i = xjp.Index;
				if (xjp.IsEnabled)
				{
					if (xjp.OutputValue == DriveValue.VALUE1)
						hi |= 1u << i;
					else
						lo |= 1u << i;
				}
				else
					pio |= 1u << i;
			}
			m_hh.PioAccess(hi, lo, pio, false);
			PinsToModify.Clear();
		}

		public IEnumerable<HashSet<IActivePin>> SplitIntoSimultaneousDriveSets(HashSet<IActivePin> points)
		{
			// All points are returned in one set, so they can all be driven at once.
			return new List<HashSet<IActivePin>>
			{
				points
			};
		}

		public void PositionProbes(IEnumerable<IActivePin> pins) { }

		public virtual bool IsPinDesignatedAsPioInPinmap(XJLinkPin p)
		{
			// With no handle, a pin is never treated as PIO; otherwise the pin map entry at the
			// pin's Index decides.
			if (m_hh != null && m_hh.PinMap.PinMap[p.Index].Usage == PinMap.PinUsage.PIO)
				return true;

			return false;
		}
	}
}
