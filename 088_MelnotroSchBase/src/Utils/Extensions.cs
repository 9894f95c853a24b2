/*
 * Returns new rt_basic.TRect values that are moved or aligned to a grid edge by edge, plus
 * rounding helpers that send halves away from zero. When Bottom is below Top and Left below Right,
 * ExtendToGrid grows the rectangle outward to grid lines and ShrinkToGrid pulls it inward.
 */
using System;
using System.Runtime.CompilerServices;
using int_t = System.Int32;
using real_t = System.Double;

namespace Melnotro.Sch.Base.Utils
{
    public static class Extensions
    {
        public static rt_basic.TRect MoveBy(this rt_basic.TRect rect, int offsetX, int offsetY)
        {
            return new rt_basic.TRect
            {
                Bottom = rect.Bottom + offsetY,
                Left = rect.Left + offsetX,
                Right = rect.Right + offsetX,
                Top = rect.Top + offsetY
            };
        }

        /// <summary>
        /// With grid 10, Left 13 and Right 27 become Left 10 and Right 30. A gridSize of zero
        /// throws DivideByZeroException from the modulo.
        /// </summary>
        public static rt_basic.TRect ExtendToGrid(this rt_basic.TRect rect, int gridSize)
        {
            int_t Floor(int_t value)
            {
                // The remainder is taken as non-negative, so negative values round down too. For
                // example -13 with grid 10 gives -20.
                return value - (value % gridSize + gridSize) % gridSize;
            }
            
            int_t Ceil(int_t value)
            {
                // The remainder is taken as non-negative. For example -13 with grid 10 gives 7,
                // which gives -13 + 3 = -10.
                int_t modulo = (value % gridSize + gridSize) % gridSize;
                return modulo == 0 ? value : value + (gridSize - modulo);
            }

            return new rt_basic.TRect()
            {
                Bottom = Floor(rect.Bottom), Top = Ceil(rect.Top),
                Left = Floor(rect.Left), Right = Ceil(rect.Right)
            };
        }
        
        /// <summary>
        /// Applies the same Floor and Ceil to the opposite edges. With grid 10, Left 13 and Right
        /// 27 become Left 20 and Right 20. Left 13 and Right 17 become Left 20 and Right 10, so a
        /// span inside one cell comes out inverted.
        /// </summary>
        public static rt_basic.TRect ShrinkToGrid(this rt_basic.TRect rect, int gridSize)
        {
            int_t Floor(int_t value)
            {
                return value - (value % gridSize + gridSize) % gridSize;
            }
            
            int_t Ceil(int_t value)
            {
                int_t modulo = (value % gridSize + gridSize) % gridSize;
                return modulo == 0 ? value : value + (gridSize - modulo);
            }

            return new rt_basic.TRect()
            {
                Bottom = Ceil(rect.Bottom), Top = Floor(rect.Top),
                Left = Ceil(rect.Left), Right = Floor(rect.Right)
            };
        }
        
        /// <summary>
        /// Each edge is snapped on its own by GeomUtils.SnapToGrid.
        /// </summary>
        public static rt_basic.TRect SnapToGrid(this rt_basic.TRect rect, int gridSize)
        {
            return new rt_basic.TRect()
            {
                Bottom = GeomUtils.SnapToGrid(rect.Bottom, gridSize), Top = GeomUtils.SnapToGrid(rect.Top, gridSize),
                Left = GeomUtils.SnapToGrid(rect.Left, gridSize), Right = GeomUtils.SnapToGrid(rect.Right, gridSize)
            };
        }

        /// <summary>
        /// Halves round away from zero: 2.5 gives 3 and -2.5 gives -3, where plain Math.Round gives
        /// 2 and -2.
        /// </summary>
        public static double RoundStd(this double a)
        {
            return Math.Round(a, MidpointRounding.AwayFromZero);
        }
        
        /// <summary>
        /// Same rule at a given number of decimals, for example 1.25 to one digit gives 1.3.
        /// </summary>
        public static double RoundStd(this double a, int digits)
        {
            return Math.Round(a, digits, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The float is widened to double, rounded, and cast back, so 0.5f gives 1.
        /// </summary>
        public static float RoundStd(this float a)
        {
            return (float) Math.Round(a, MidpointRounding.AwayFromZero);
        }
    }
}
