#region Using Directives


using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using MELMELIA.Runtime.Circuit;

#endregion // Using Directives

namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// Per-net bookkeeping for a connection test scan: error results, last driven and read levels,
    /// driver counts and any constant the net is tied to.
    /// </summary>
    public class CTHarnessNetData
    {
        #region Fields

        // This net
        public RTNet thisNet;

        // Error data
        public CTHErrorType errorType = 0;
        public RTNet shortedTo = null;
        public RTNet dominantNet = null;

        // -- Resistance --

        public DriveValue valueLastScan;
        public DriveValue lastReadValue;
        public RTPin openPin = null;

        // -- Current --

        // Single driver
        public RTPin driver = null; // driver

        // Multiple drivers
        public int nDrivers = 0;
        /// <summary>
        /// Kept apart from nDrivers so diagnostics can compare the starting driver count with the
        /// count actually in use.
        /// </summary>
        public int defaultnDrivers = 0;  // initial count, used for diagnostics
        //                                  in cases where not all driver pins could be taken over from the original rthardware

        // -- General --
        public bool drivenLastScan = false;

        public bool constantNet = false; // Net is referenced to a constant
        public CTValue constantValue; // Net is referenced to a constant
        public CTHNetType netType;

        #endregion // Fields

        #region Methods
        /// <summary>
        /// Resets only the error fields; scan values, driver data and constant settings survive
        /// between runs.
        /// </summary>
        public void Clear()
        {
            errorType = 0;
            shortedTo = null;
            dominantNet = null;
        }

        #endregion // Methods
    }

    /// <summary>
    /// Per-pin scan state; the LastScan and ThisScan pairs let a pin's value be compared across two
    /// scans.
    /// </summary>
    public class CTHarnessPinData
    {
        // This pin
        public RTPin thisPin;

        // -- Resistance --
        public int commonCell = -1;

        // Error data
        public CTHErrorType errorType = 0;

        public DriveValue readValueLastScan;
        public DriveValue readValueThisScan;
        public DriveValue writeValueThisScan ;
        public bool drivenThisScan;
        public bool drivenLastScan;
    }
}
