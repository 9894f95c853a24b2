using System;
using System.Globalization;
using rt_basic;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    /// <summary>
    /// Coordinates shown in a sheet's unit (a coordinate is 1/10000 mil), and the corner of a wire
    /// bend placed in one of the line placement modes.
    /// </summary>
    public static partial class GeometryUtils
    {
        private static double CoordsPerUnit(TUnit unit)
        {
            switch (SchDataUtils.ConstraintUnit(unit))
            {
                case TUnit.eMM: return 10000 / 0.0254;
                case TUnit.eCM: return 100000 / 0.0254;
                case TUnit.eM: return 10000000 / 0.0254;
                case TUnit.eIN: return 10000000;
                case TUnit.eDXP: return 100000;
                default: return 10000;
            }
        }

        /// <summary>The value without its unit, e.g. 1000000 in mils gives "100".</summary>
        public static string CoordUnitToStringNoUnit(int coord, TUnit unit)
        {
            return (coord / CoordsPerUnit(unit)).ToString("0.####", CultureInfo.InvariantCulture);
        }

        /// <summary>The value without its unit, with the given number of decimals.</summary>
        public static string CoordUnitToStringFixedDecimals(int coord, TUnit unit, int decimals)
        {
            return (coord / CoordsPerUnit(unit)).ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        /// <summary>90 degrees, horizontal first: the corner is level with the previous point.</summary>
        public static void BreakPntForLine90Start(TLocation previous, TLocation next, ref TLocation point)
        {
            point = new TLocation { X = next.X, Y = previous.Y };
        }

        /// <summary>90 degrees, vertical first: the corner is above or below the previous point.</summary>
        public static void BreakPntForLine90End(TLocation previous, TLocation next, ref TLocation point)
        {
            point = new TLocation { X = previous.X, Y = next.Y };
        }

        /// <summary>45 degrees first, then straight on to the next point.</summary>
        public static void BreakPntForLine45Start(TLocation previous, TLocation next, ref TLocation point)
        {
            int dx = next.X - previous.X, dy = next.Y - previous.Y, d = Math.Min(Math.Abs(dx), Math.Abs(dy));
            point = new TLocation { X = previous.X + Math.Sign(dx) * d, Y = previous.Y + Math.Sign(dy) * d };
        }

        /// <summary>Straight first, then 45 degrees into the next point.</summary>
        public static void BreakPntForLine45End(TLocation previous, TLocation next, ref TLocation point)
        {
            int dx = next.X - previous.X, dy = next.Y - previous.Y, d = Math.Min(Math.Abs(dx), Math.Abs(dy));
            point = new TLocation { X = next.X - Math.Sign(dx) * d, Y = next.Y - Math.Sign(dy) * d };
        }
    }
}
