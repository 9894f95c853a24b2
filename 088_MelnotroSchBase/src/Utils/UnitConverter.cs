/*
 * Formats internal integer coordinates as text in mils or millimetres depending on the unit
 * system.
 */
using System.Globalization;
using Rt_Schematic;

namespace Melnotro.Sch.Base.Utils
{
    public static class UnitConverter
    {
        //Coord: 1/10000 mil
        private static readonly string MilsUnit = Consts.cUnits[TUnit.cuMils];
        private static readonly string MmUnit = Consts.cUnits[TUnit.cuMm];
        private const double Inch2Meter = 0.0254;

        /// <summary>
        /// Imperial output keeps up to three decimals and any other system up to two, always with
        /// '.' as separator. 254000 gives "25.4" with the mils suffix, or "0.65" with the mm
        /// suffix.
        /// </summary>
        public static string CoordUnitToString(int coord, TUnitSystem unit)
        {
            if (unit == TUnitSystem.cusImperial)
            {
                return CoordToMils(coord).ToString("0.###", CultureInfo.InvariantCulture) + MilsUnit;
            }
            
            return CoordToMMs(coord).ToString("0.##", CultureInfo.InvariantCulture) + MmUnit;
        }

        private static double CoordToMils(int coord)
        {
            return coord / 10000.0;
        }

        private static double CoordToMMs(int coord)
        {
            // Dividing by 10000 gives mils, and a mil is 0.0254 mm, which is the same number as
            // the inch-to-metre factor.
            return coord * Inch2Meter / 10000.0;
        }
    }
}
