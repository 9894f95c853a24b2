/*
 * Disable value for a bus or pin. ErrorMultiple displays as "Multiple" and None as an empty
 * string.
 */
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.QueryProject
{
    public enum BusDisableValue
    {
        // ReSharper disable once UnusedMember.Global
        [EnumString("")] None,
        [EnumString("Low")] Low,
        [EnumString("High")] High,
        [EnumString("Input")] Input,
        [EnumString("Multiple")] ErrorMultiple
    }
}
