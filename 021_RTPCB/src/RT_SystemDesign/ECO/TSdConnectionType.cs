namespace RT_SystemDesign.ECO
{
	/// <summary>
	/// The enum is stored in one byte, and the values run 0 to 5 in declaration order. Native code
	/// compares the raw numbers, so members must not be reordered or renumbered.
	/// </summary>
	public enum TSdConnectionType : byte
	{
		/// <summary>
		/// Because this member is 0, default(TSdConnectionType) and zeroed memory both read as
		/// unassigned.
		/// </summary>
		sdctUnassigned,
		sdctDirect,
		sdctWire,
		sdctWireGroup,
		sdctCable,
		sdctHarness
	}
}
