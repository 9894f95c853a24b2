using MELMELIA.Runtime.Circuit;
using MELMELIA.Common;

namespace MELMELIA.ConnectionTest
{
	/// <summary>
	/// Flags enum, so a net may combine roles, such as Buffer | AsymDrive.
	/// </summary>
	[System.Flags]
	public enum HarnessNetType
	{
		Buffer = 1,
		Output = 2,
		InOut = 4,
		Input = 8,
		BuffIn = 16,
		AsymDrive = 0x20,
	}

	// Represents the state of the interconnect after the harness has been scanned.
	public class HarnessNetData
	{
		// Reference to net.
		public RTNet thisNet;
		// Did the net produce an error during this scan and, if so, what type of error.
		public HarnessErrorType errorType;
		// Net shorted to/by.
		public RTNet shortedTo;
		// If this net is involved in a short that is exhibiting dominance, the dominant net.
		public RTNet dominantNet;
		// The value that was driven onto the net when it was scanned.
		public DriveValue valueLastScan;
		// The value that was read from the net's driver pin in the last scan.
		public DriveValue lastReadValue;
		// If there is an open pin for this net, the pin that is not connected.
		public RTPin openPin;
		// The pin driving the net (for PU and PD, the default driver).
		public RTPin driver;
		// The number of drivers driving the net.
		public int nDrivers;
		// The number of default drivers driving the net (for nets with pulls, to tell the difference between a net with 1 flying wire and 1 pull,
		// and a net with 1 driver and 1 pull).
		public int defaultnDrivers;
		// Did this net's driver drive a value in the last scan.
		public bool drivenLastScan;
		// Is this a constant level net, low or high in all states?
		public bool constantNet;
		// The level of a constant level net.
		public CTValue constantValue;
		// Which type of net is this?
		public HarnessNetType netType;

		/// <summary>
		/// Resets only the per-scan fault fields; net references, drive values, driver counts and
		/// net type keep their values across scans.
		/// </summary>
		public void Clear()
		{
			// Also clears shortedTo and dominantNet, so a short reported on a later scan never
			// keeps an earlier partner.
			errorType = HarnessErrorType.NoError;
			shortedTo = null;
			dominantNet = null;
		}
	}
}
