using System;

namespace MELMELIA.Win32
{
    /// <summary>
    /// These values form a bit mask. Continuous is combined with other flags to keep a state in
    /// force rather than set it for a single call.
    /// </summary>
    [Flags]
    public enum ExecutionState : uint
    {
        None = 0,

        AwayModeRequired = 0x00000040,
        DisplayRequired = 0x00000002,
        SystemRequired = 0x00000001,

        [Obsolete]
        UserPresent = 0x00000004,

        // Call this function with ES_CONTINUOUS to inform the system that the state being set 
        // should remain in effect until the next call that uses 
        // ES_CONTINUOUS and one of the other state flags is cleared.
        Continuous = 0x80000000,
    }
}
