namespace MELMELIA.ConnectionTest
{
	/// <summary>
	/// Tells us which nets have what drive on them.
	/// </summary>
	public enum CTNetDrive
	{
		/// <summary>
		/// DRIVE_NONE is 0; later values number up in order from it.
		/// </summary>
		DRIVE_NONE = 0,
		DRIVE_1010,
		DRIVE_0101,
		DRIVE_1,
		DRIVE_0,
		DRIVE_01,
		DRIVE_UNKNOWN_BY_LOGIC,
		/// <summary>A differential pair leg driven high (low) against its pull.</summary>
		DrivenHighPull,
		DrivenLowPull,
		/// <summary>A net linking logic blocks that is found shorted.</summary>
		LinkLogicShort,

		// Names other parts use for the values above
		None = DRIVE_NONE,
		Free = DRIVE_NONE,
		Unused = DRIVE_NONE,
		UNDRIVEN = DRIVE_NONE,
		NotDriven = DRIVE_NONE,
		Never = DRIVE_NONE,
		Passive = DRIVE_NONE,
		Floating = DRIVE_NONE,
		CT_ND_FLOAT = DRIVE_NONE,
		ExpectedOff = DRIVE_NONE,
		Disabled = DRIVE_NONE,
		High = DRIVE_1,
		One = DRIVE_1,
		DriveHigh = DRIVE_1,
		Up = DRIVE_1,
		HiDrive = DRIVE_1,
		CT_ND_ONE = DRIVE_1,
		ExpectedHigh = DRIVE_1,
		MAXIMUM = DRIVE_1,
		Low = DRIVE_0,
		Zero = DRIVE_0,
		DriveLow = DRIVE_0,
		Down = DRIVE_0,
		LoDrive = DRIVE_0,
		CT_ND_ZERO = DRIVE_0,
		ExpectedLow = DRIVE_0,
		MINIMUM = DRIVE_0,
		// A net whose driver is enabled for a test toggles over its four sub-tests: starting low
		// (0101, the test value) or starting high (1010, its inverse).
		LowHigh = DRIVE_0101,
		DRIVEN = DRIVE_0101,
		DrivenLow = DRIVE_0101,
		DRIVEN_INVERTED = DRIVE_1010,
		DrivenHigh = DRIVE_1010,
		HighLow = DRIVE_1010,
		ExpectedOn = DRIVE_01,
	}
}
