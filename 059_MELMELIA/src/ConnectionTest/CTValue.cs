namespace MELMELIA.ConnectionTest
{
	/// <summary>
	/// Value type on a signal, kept as ASCII characters to be added to arrays.
	/// </summary>
	/// <remarks>
	/// NOTE: Corresponding values MUST be kept in sync with the C++ version in ctvect.h
	/// </remarks>
	public enum CTValue : byte
	{
		/// <summary>
		/// Each value is the ASCII code of its character, so a value array reads as a text string.
		/// </summary>
		VALUE_0 = (byte)'0',	/* '0' */
		VALUE_1 = (byte)'1',	/* '1' */
		VALUE_INVALID = (byte)'-',	/* Invalid value, should not be seen at time of use. */
		VALUE_BOTH = (byte)'#',	/* This means that both '1' and '0' will drive or expect that pin. */

		// Names other parts use for the values above
		Low = VALUE_0,
		Lo = VALUE_0,
		DETECT0 = VALUE_0,
		CT_ZERO = VALUE_0,
		High = VALUE_1,
		Hi = VALUE_1,
		DETECT1 = VALUE_1,
		CT_ONE = VALUE_1,
		FLOAT_VALUE = VALUE_INVALID,
		CT_FLOAT = VALUE_INVALID,
		NoTest = VALUE_INVALID,
		Void = VALUE_INVALID,
		Driven = VALUE_INVALID,
		NoInput = VALUE_INVALID,
		Dontcare = VALUE_INVALID,
		DontCare = VALUE_INVALID,
		Dontknow = VALUE_INVALID,
		DISABLE = VALUE_BOTH,
		Clashing = VALUE_BOTH,
		CT_TOGGLE = VALUE_BOTH,
		EdgeCase = VALUE_BOTH,
	}
}
