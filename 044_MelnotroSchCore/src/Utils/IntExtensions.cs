using System;

namespace Melnotro.Sch.Core.Utils
{
    public static class IntExtensions
    {
        /// <summary>The nearest multiple of the grid; a grid of zero or less leaves the value as it is.</summary>
        public static int SnapToGrid(this int value, int grid) =>
            grid <= 0 ? value : (int)Math.Round((double)value / grid, MidpointRounding.AwayFromZero) * grid;
    }
}
