/*
 * An immutable one-dimensional interval of doubles in which an infinite end means that side is
 * open. It can be built from two ends, from a list of values or from one end, intersected with
 * another interval, and used to clamp values. The constructor maps a NaN end to the matching
 * infinity and rejects an end that is infinite in the wrong direction, so Min is never +infinity
 * and Max is never -infinity.
 */
using System;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.EdgeEditors
{
    public struct Bounds
    {
        /// <summary>
        /// The zero-width interval at 0. Intersect returns it when there is no overlap, and
        /// CreateByValues returns it when there are no values, so these results look the same as a
        /// real [0; 0].
        /// </summary>
        public static readonly Bounds Empty = new Bounds(0, 0);
        public static readonly Bounds Unrestricted = new Bounds(double.NegativeInfinity, double.PositiveInfinity);
        
        public double Min { get; }
        public double Max { get; }

        public bool IsMaxUnlimited => double.IsPositiveInfinity(Max);

        public bool IsMinUnlimited => double.IsNegativeInfinity(Min);

        /// <summary>
        /// An interval with an infinite side is never empty. The constructor does not order the
        /// ends, so this test only catches a width of exactly zero.
        /// </summary>
        public bool IsEmpty => !IsMaxUnlimited && !IsMinUnlimited && Max - Min == 0;

        public Bounds(double min, double max)
        {
            if (double.IsPositiveInfinity(min))
            {
                throw new ArgumentException("Min value can't be a PositiveInfinity");
            }
            if (double.IsNegativeInfinity(max))
            {
                throw new ArgumentException("Max value can't be a NegativeInfinity");
            }

            Min = double.IsNaN(min) ? double.NegativeInfinity : min;
            Max = double.IsNaN(max) ? double.PositiveInfinity : max;
        }

        public static Bounds CreateByValues(params double[] values)
        {
            if (values == null || values.Length == 0)
            {
                return Empty;
            }

            // CreateByValues(5, -2, 3) gives [-2; 5].
            var min = values.Min();
            var max = values.Max();

            return new Bounds(min, max);
        }

        public static Bounds CreateByMin(double min)
        {
            return new Bounds(min, double.PositiveInfinity);
        }

        public static Bounds CreateByMax(double max)
        {
            return new Bounds(double.NegativeInfinity, max);
        }

        public Bounds Intersect(Bounds other)
        {
            // Intervals that only touch, such as [0; 2] and [2; 5], pass this test and give [2;
            // 2].
            if (Min > other.Max || Max < other.Min)
            {
                return Empty;
            }

            return new Bounds(Math.Max(Min, other.Min), Math.Min(Max, other.Max));
        }
        
        public double Restrict(double value)
        {
            if (double.IsPositiveInfinity(value))
            {
                return Max;
            }

            if (double.IsNegativeInfinity(value))
            {
                return Min;
            }

            if (IsEmpty)
            {
                return Min;
            }

            // Clamps the value into the interval. With [0; 10], 15 gives 10, -3 gives 0 and 4
            // stays 4. An infinite input goes straight to the matching end, which may itself be
            // infinite.
            return value < Max ? Math.Max(value, Min) : Math.Min(value, Max);
        }

        public override string ToString()
        {
            return $"[{Min}; {Max}]";
        }
    }
}
