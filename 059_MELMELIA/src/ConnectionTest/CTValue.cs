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
		VALUE_BOTH = (byte)'#'	/* This means that both '1' and '0' will drive or expect that pin. */
	}
}
