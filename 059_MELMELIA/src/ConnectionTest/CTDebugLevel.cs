namespace MELMELIA.ConnectionTest
{
	/// <summary>
	/// CT Debug Flags
	/// </summary>
	[System.Flags]
	public enum CTDebugLevel : uint
	{
		/// <summary>
		/// All is 0, so a level of 0 has no flags set.
		/// </summary>
		All				= 0x00000000,

		ReadWrite		= 0x00000001,
		ListPins		= 0x00000002,
		ErrorTypes		= 0x00000003,
		ErrorCount		= 0x00000004,

		/// <summary>
		/// The top two bits are option flags; AllFlags is both of them set.
		/// </summary>
		SuppressProgressOutput	= 0x80000000,
		ReduceTestFixtureData	= 0x40000000,
		AllFlags			= 0xC0000000,

		// Name the project settings use for the value above
		Silent			= SuppressProgressOutput,

		// Names the XJEase CONNTEST statement uses for the values above
		HIDE_PROGRESS	= SuppressProgressOutput,
		MINIMAL			= ReduceTestFixtureData,
	}
}
