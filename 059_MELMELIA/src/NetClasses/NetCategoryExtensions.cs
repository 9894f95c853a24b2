/*
 * Gives the EnumStringAttribute text of a NetCategory and tests for two kinds of category: power
 * or ground, and termination reference.
 */
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
    public static class NetCategoryExtensions
    {
        public static string GetDescription(this NetCategory category)
        {
            return EnumStringAttribute.ToString(category);
        }

        /// <summary>
        /// True for Power and Ground alone; supernet naming uses this to rank power and ground nets
        /// first.
        /// </summary>
        public static bool IsPowerGround(this NetCategory cat)
        {
            return cat == NetCategory.Power || cat == NetCategory.Ground;
        }

        public static bool IsTermRef(this NetCategory cat)
        {
            return cat == NetCategory.TerminationRef;
        }
    }
}
