using MELMELIA.Runtime.Circuit;
using MELMELIA.Common;

namespace MELMELIA.ConnectionTest
{
	// Represents the state of the interconnect after the harness has been scanned.
	public class HarnessPinData
	{
		// Reference to pin.
		public RTPin thisPin;
		// Did the pin produce an error during this scan and, if so, what type of error.
		public HarnessErrorType errorType;
		// The value that was read from the pin on the last scan.
		public DriveValue readValueLastScan;
		// The value that was read from the pin on this scan.
		public DriveValue readValueThisScan;
		// The value to write to the pin on this scan.
		public DriveValue writeValueThisScan;
		// Common cell index, if at least 2 output pins are on the same net
		public int commonCell = -1;
		// Did the pin drive a value out this scan.
		public bool drivenThisScan;
		// Did the pin drive a value out last scan.
		public bool drivenLastScan;
	}
}
