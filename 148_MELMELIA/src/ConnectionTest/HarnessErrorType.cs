namespace MELMELIA.ConnectionTest
{
	// Defines the type of error that occurred.
	public enum HarnessErrorType
	{
		// No error.
		NoError,
		// A direct short to another net.
		DirectShort,
		// An indirect short to another net.
		IndirectShort,
		// Net stuck at zero.
		Stuck0,
		// Net stuck at one.
		Stuck1,
		// Open pin.
		OpenPin
	}
}
