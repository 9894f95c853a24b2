/*
 * Represents one connector pin of an XJLink2 used as external hardware, identified by Index, its
 * bit in the link's PIO word. Every capability is fixed except input and output: both depend on
 * the connector pin number, and output also depends on the link's pin map.
 */
using System;
using ProtoBuf;
using MELMELIA.Common;

namespace MELMELIA.Runtime.ExternalHardware
{
	/// <summary>
	/// A pin of an XJLink2 used as an externally controllable device.
	/// </summary>
	[ProtoContract(SkipConstructor = true, AsReferenceDefault = true, ImplicitFields = ImplicitFields.AllFields)]
	public class XJLinkPin : ExternalPin<XJLink2External>, IActivePin, IHasKey
	{
		public readonly int Index;

		/// <summary>
		/// Passes false for limited concurrency, so XJLink pins never ask for it.
		/// </summary>
		public XJLinkPin(Circuit.RTSimpleNet simpleNet, Circuit.RTComponent comp, string pinNum, int index) : base(simpleNet, comp, pinNum, false)
		{
			Index = index;
		}

		#region IPinInfo
		public override string Name { get { return String.Empty; } }
		public override string DisplayName { get { return String.Format("{0}.{1}", m_component.DisplayName, m_pinNum); } }
		#endregion // IPinInfo
		#region IActivePin

		public override bool IsOutputCapable
		{
			get
			{
				// Connector pins "10" and "20" can neither drive nor read. Once Hardware is set,
				// output also needs the pin map to mark the pin as PIO, but a pin not yet attached
				// counts as output capable.
				if (m_pinNum == "10" || m_pinNum == "20")
					return false;

				if (Hardware != null && !Hardware.IsPinDesignatedAsPioInPinmap(this))
					return false;

				return true;
			}
		}
		public override bool IsInputCapable { get { return m_pinNum != "10" && m_pinNum != "20"; } }
		public override bool IsBufferPin { get { return false; } }
		public override bool IsTristateOutputPin { get { return true; } }
		public override bool IsBidir { get { return false; } }
		public override bool IsReadableBidir { get { return false; } }
		public override bool IsAcReadable { get { return false; } }
		public override bool IsAcPin { get { return false; } }

		#endregion // IActivePin

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
