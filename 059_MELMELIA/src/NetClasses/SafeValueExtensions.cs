/*
 * Gives the BSDL text of a SafeValue and its bit: 0 for Low, 1 for High. Any other value throws
 * InvalidOperationException, so callers must rule it out before asking for a bit.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
    public static class SafeValueExtensions
    {
        public static string BsdlDescription(this SafeValue value)
        {
            return EnumStringAttribute.ToString(value);
        }

        public static byte GetBitValue(this SafeValue value)
        {
            switch (value)
            {
                case SafeValue.Low:
                    return 0;
                case SafeValue.High:
                    return 1;
                default:
                    throw new InvalidOperationException($"Can't get bit value of a safe value of {value}");
            }
        }
    }
}
