/*
 * Lists connection kinds stored in one byte. The six base members take 0 to 5 implicitly, and
 * every other name either aliases one of them or takes a distinct explicit value from 6 to 17.
 */
namespace RT_SystemDesign.ECO
{
	public enum TSdConnectionType : byte
	{
		sdctUnassigned,
		sdctDirect,
		sdctWire,
		sdctWireGroup,
		sdctCable,
		sdctHarness,
		// Names the callers use for these members.
		ECO_UNDEFINED = sdctUnassigned,
		/// <summary>
		/// Aliases share a value: ecnWire, CT_Wire and Wire all equal sdctWire, 2. Enum.ToString on
		/// such a value may return any of its names.
		/// </summary>
		Bus = 6,
		CABLE = sdctCable,
		CT_Cable = sdctCable,
		CT_Direct = sdctDirect,
		CT_Harness = sdctHarness,
		CT_Wire = sdctWire,
		CT_WireGroup = sdctWireGroup,
		Cable = sdctCable,
		CableConnection = sdctCable,
		DIRECT = sdctDirect,
		Default = 7,
		DesignBus = 8,
		DesignWire = 9,
		Direct = sdctDirect,
		DirectConnection = sdctDirect,
		HARNESS = sdctHarness,
		Harness = sdctHarness,
		HarnessConnection = sdctHarness,
		Integral = 10,
		Line = 11,
		Net = 12,
		OneWire = 13,
		Overall = 14,
		Unassigned = sdctUnassigned,
		WIRE = sdctWire,
		Wire = sdctWire,
		WireGroup = sdctWireGroup,
		connMethod = 15,
		connOutput = 16,
		ctyPortToPort = 17,
		ecnCable = sdctCable,
		ecnDirect = sdctDirect,
		ecnHarness = sdctHarness,
		ecnWire = sdctWire,
		ecnWireGroup = sdctWireGroup,
	}
}
