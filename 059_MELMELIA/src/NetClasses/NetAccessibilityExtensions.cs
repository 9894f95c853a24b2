/*
 * Gives the text that EnumStringAttribute assigns to a NetAccessibility value.
 */
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
    public static class NetAccessibilityExtensions
    {
        public static string GetDescription(this NetAccessibility accessibility)
        {
            return EnumStringAttribute.ToString(accessibility);
        }
    }
}
