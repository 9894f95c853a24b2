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
		DRIVE_UNKNOWN_BY_LOGIC
	}
}
