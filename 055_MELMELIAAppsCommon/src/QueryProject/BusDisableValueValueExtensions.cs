/*
 * Converts between enum kinds: a BusDisableValue becomes its display text through
 * EnumStringAttribute, and a DriveValue is mapped to the matching BusDisableValue.
 */
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.QueryProject
{
    public static class BusDisableValueValueExtensions
    {
        public static string GetDescription(this BusDisableValue value) => EnumStringAttribute.ToString(value);

        public static BusDisableValue ToDisableValue(this DriveValue value)
        {
            switch (value)
            {
                case DriveValue.One:
                    return BusDisableValue.High;
                case DriveValue.Zero:
                    return BusDisableValue.Low;
                case DriveValue.Z:
                    return BusDisableValue.Input;
                // X and any DriveValue not listed above both fall through to None, so an unmapped
                // value gives None instead of throwing.
                case DriveValue.X:
                default:
                    return BusDisableValue.None;
            }
        }
    }
}
