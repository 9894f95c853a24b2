/*
 * Wraps a netlist component and classifies it once, at construction, using the nets its pins
 * connect to. A private constructor makes a placeholder with no component, used to stand for a
 * "too many devices" entry. Equality needs the same component instance and the same two flags. The
 * static Comparer orders devices by component reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.NetClasses;
using MELMELIA.Common.Pins;

namespace MELMELIA.Common
{
	public class UncategorisedDevice
	{
		private readonly bool m_isPull;
		private readonly bool m_inputOnly;

		public NCComponent Component { get; set; }

		public bool IsPossiblePull { get { return m_isPull; } }

		public bool AttachedToInputOnly { get { return m_inputOnly; } }

		public UncategorisedDevice(NCComponent comp)
		{
			if (comp == null) throw new ArgumentNullException();

			Component = comp;

			if (comp.Pins.Count == 2)
			{
				var p1Pow = comp.Pins.ElementAt(0).Net.SuperNet.IsPowerGround;
				var p2Pow = comp.Pins.ElementAt(1).Net.SuperNet.IsPowerGround;

				// Exactly one of the two pins must be on a power/ground super net. For example,
				// power on one pin and a signal on the other gives true, while both on power gives
				// false.
				if ((p1Pow && !p2Pow) || (!p1Pow && p2Pow))
				{
					m_isPull = true;
				}
			}

			// This is true when any pin sits on a Normal-category net that has coupled output pins
			// or coupled grouped output pins. When no pin matches, the device is flagged
			// AttachedToInputOnly.
			var attachedToInput = comp.Pins.Any(pin => pin.Net.Category == NetCategory.Normal && (pin.Net.ConnectedCoupledOutputPins.Any() || pin.Net.ConnectedCoupledGroupedOutputPins.Any()));

			if (attachedToInput == false)
			{
				m_inputOnly = true;
			}
		}

		public static UncategorisedDevice CreateTooManyDevicesItem()
		{
			return new UncategorisedDevice();
		}
		
		private UncategorisedDevice()
		{
			this.Component = null;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as UncategorisedDevice);
		}

		public bool Equals(UncategorisedDevice other)
		{
			if (other == null) return false;

			// These are cast to object so the comparison is reference identity, not any overloaded
			// operator.
			if ((object)this.Component != (object)other.Component) return false;
			if (this.IsPossiblePull != other.IsPossiblePull) return false;
			if (this.AttachedToInputOnly != other.AttachedToInputOnly) return false;

			return true;
		}

		public override int GetHashCode()
		{
			if (Component != null)
			{
				return Component.Board.GetHashCode() ^ Component.Reference.GetHashCode();
			}
			// The placeholder has no component, so it hashes to 0.
			return 0;
		}

		#region Compare U Devices

		private class MyComparer : IComparer<UncategorisedDevice>
		{
			public int Compare(UncategorisedDevice x, UncategorisedDevice y)
			{
				// Both devices must have a non-null Component. The placeholder item cannot be
				// ordered here.
				return x.Component.Reference.CompareTo(y.Component.Reference);
			}
		}

		static private MyComparer comparer;

		static public IComparer<UncategorisedDevice> Comparer
		{
			get {
				// A single comparer is created lazily and shared by all callers.
				if (comparer == null) comparer = new MyComparer();
				return comparer;
			}
		}

		#endregion
	}
}
