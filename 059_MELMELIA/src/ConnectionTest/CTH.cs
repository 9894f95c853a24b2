namespace MELMELIA.ConnectionTest
{
	/// <summary>
	/// Identifies the type of the error.
	/// </summary>
	public enum CTHErrorType
	{
		/// <summary>
		/// ErrorStart and ErrorEnd bracket the real error kinds, so a range test between them picks
		/// out the faults.
		/// </summary>
		NoError,
		ErrorStart,
		DirectShort,
		IndirectShort,
		Stuck0,
		Stuck1,
		OpenPin,
		ErrorEnd
	}

	/// <summary>
	/// Identifies the type of signal being driven on the wire for rich reporting.
	/// </summary>
	/// <remarks>
	/// NOTE: Corresponding values MUST be kept in sync with the C++ version in ctvect.h
	/// </remarks>
	public enum CTHNetType
	{
		/// <summary>
		/// Single-bit values, so net types can be combined into a bit mask.
		/// </summary>
		Buffer = 0x1,
		Output = 0x2,
		InOut = 0x4,
		Input = 0x8,		/* Used when connected to an output via a termination resistor that generates a pull high or low, otherwise it is called an InOut pin */
		BuffIn = 0x10,		/* Used when the device model reports an opaque resistor form, in which case it cannot be classified as an input. */
		AsymDrive = 0x20,	/* Used when a device provides both output and opaque resistors. If tested for then at least one of them drove the line successfully. */
	}
}
