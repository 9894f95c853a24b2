/*
 * Tells whether a unit's Dimension equals the -1 value cast to Dimension in UnknownDimension.
 */
using Melnotro.Data.Dimensional;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    internal static class UnitsHelper
    {
        private const Dimension UnknownDimension = (Dimension)(-1);

        public static bool IsUnkown(this IDimUnit unit)
        {
            return unit.Dimension == UnknownDimension;
        }
    }
}
