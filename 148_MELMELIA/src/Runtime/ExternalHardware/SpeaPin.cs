/*
 * Represents one board test point reached through the SPEA tester as an active pin. It stores the
 * TestPoint the tester addresses and reports fixed capabilities: output-capable, input-capable and
 * tristate, but not bidirectional, buffered or AC. SpeaStateMachine reads, drives and positions
 * probes for the pin by handing this TestPoint to its ISpeaMachine.
 */
using System;
using ProtoBuf;
using MELMELIA.SpeaCommon;
using MELMELIA.Common;

namespace MELMELIA.Runtime.ExternalHardware
{
	/// <summary>
	/// An entry point on the board connected to the Spea external hardware machine.
	/// </summary>
	[ProtoContract(SkipConstructor = true, AsReferenceDefault = true, ImplicitFields =ImplicitFields.AllFields)]
	public class SpeaPin : ExternalPin<SpeaStateMachine>, IActivePin, IHasKey	{

		public TestPoint TestPoint { get; private set; }

		public SpeaPin(Circuit.RTSimpleNet simpleNet, Circuit.RTComponent comp, string pinNum, TestPoint testPoint, bool isLimitedConcurrency) : base(simpleNet, comp, pinNum, isLimitedConcurrency)
		{
			// The test point is the key SpeaStateMachine uses for reads, preloads, probe
			// positioning and drive-set splitting.
			TestPoint = testPoint;
		}
		
		#region IPinInfo
		public override string Name { get { return String.Empty;/*Unused*/} }
		public override string DisplayName { get { return String.Format("{0}.{1}", m_component.DisplayName, m_pinNum); } }
		#endregion // IPinInfo
		#region IActivePin

		public override bool IsOutputCapable { get { return true; } }
		public override bool IsInputCapable { get { return true; } }
		public override bool IsBufferPin { get { return false; } }
		public override bool IsTristateOutputPin { get { return true; } }
		public override bool IsBidir { get { return false; } }
		public override bool IsReadableBidir { get { return false; } }
		public override bool IsAcReadable { get { return false; } }
		public override bool IsAcPin { get { return false; } }

		#endregion // IActivePin
	}
}
