using System;

namespace MELMELIA.Common
{
    [Flags]
    public enum AccessMode
    {
        /// <summary>
        /// Zero tests only for existence.
        /// </summary>
        Exists = 0x0,
        /// <summary>
        /// Bit values match the access flags used by the file code: 4 read, 2 write.
        /// </summary>
        Read = 0x4,
        Write = 0x2,
        // Name the newer callers use for Exists.
        Exist = Exists,
        // Name the netlist check uses for Read.
        ReadFlags = Read,
    }
}
