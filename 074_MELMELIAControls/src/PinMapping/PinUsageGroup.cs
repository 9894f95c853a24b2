/*
 * Classifies a pin as unused, a JTAG signal, or other.
 */
using MELMELIA.Collections;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Controls.PinMapping
{
    internal enum PinUsageGroup
    {
        None,
        TDI,
        TDO,
        TMS,
        TCK,
        Other
    }

}
