/*
 * Gives each FaultType value a GetDescription extension that delegates to
 * EnumStringAttribute.ToString.
 */
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
    public static class FaultTypeExtensions
    {
        public static string GetDescription(this FaultType value)
        {
            return EnumStringAttribute.ToString(value);
        }
    }
}
