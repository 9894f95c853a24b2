/*
 * Wraps an INetItem that has a pin number. Each property reads the underlying item again on every
 * access, so the values stay current with the item.
 */
using System;
using EDP;

namespace MELMELIA.Melnotro.BusinessLayer.NetClasses
{
    using RT_Workspace;
	/// <summary>
	/// Converts an Melnotro pin into an object with a consistent interface to a
	/// netlist MelnotroPin.
	/// </summary>
	internal class MelnotroPin
	{
		private readonly INetItem m_basePin;

		public MelnotroPin(INetItem pin)
		{
			// Items with a null pin number are rejected here, so Number is non-null at
			// construction.
			if (pin.DM_PinNumber() == null)
			{
				throw new ArgumentException("Cannot create an MelnotroPin with an INetItem that is not a pin.");
			}
			m_basePin = pin;
		}

		public string Number
		{
			get { return m_basePin.DM_PinNumber(); }
		}

		public string Component
		{
			get { return m_basePin.DM_PhysicalPartDesignator(); }
		}

		public string Reference
		{
			// For component "U1" and number "3" this gives "U1.3".
			get { return String.Format("{0}.{1}", Component, Number); }
		}

		public string ElectricalType
		{
			get { return m_basePin.DM_ElectricalString(); }
		}

		public string PhysicalNetName
		{
			get
			{
				// Null when the pin belongs to no physical net.
				if (m_basePin.DM_OwnerNetPhysical() == null)
					return null;
				return m_basePin.DM_OwnerNetPhysical().DM_NetName();
			}
		}

		public override string ToString()
		{
			return Reference;
		}
	}
}
