/*
 * Turns a flags coverage value into a comma-separated list of the texts for the five display flags
 * it contains, or "None" when it contains none of them.
 */
using System.Linq;

using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
    public static class NcTestCoverageExtensions
    {
        /// <summary>
        /// The order of this array sets the order in the description; Open|Short gives Open's text,
        /// then Short's.
        /// </summary>
        private static readonly NcTestCoverage[] m_displayValues = new[] {
            NcTestCoverage.Open,
            NcTestCoverage.Short,
            NcTestCoverage.Stuck1,
            NcTestCoverage.Stuck0,
            NcTestCoverage.Functional,
        };

        public static string GetDescription(this NcTestCoverage coverage)
        {
            var displays = m_displayValues
                .Where(c => (c & coverage) != 0);
            return displays.Any() ? displays.Select(c => EnumStringAttribute.ToString(c)).StringJoin(", ") : "None";
        }
    }
}
