namespace MELMELIA.ConnectionTest
{
	/// <summary>
	/// Identifies the type of the error.
	/// </summary>
	[System.Flags]
	public enum CTErrorType
	{
		// NOTE: corresponiding values MUST be kept in sync with the C++ version in cte.h
		None = 0x00,
		/// <summary>
		/// One bit for each fault kind, so a pin can carry several faults at once.
		/// </summary>
		Short = 0x01,
		PossShort = 0x02,
		InvShort = 0x04,
		Stuck0 = 0x08,			/* Fault Insertion - Hard Zero'' */
		Stuck1 = 0x10,			/* Fault Insertion - Hard One '1' */
		Open = 0x20,
		Unknown = 0x40,			/* Not covered in any tests. */
		Pull = 0x80,
		DiffSignal = 0x100,
		LogicValue = 0x200
	}
}
