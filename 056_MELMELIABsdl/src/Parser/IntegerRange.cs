/*
 * Describes an inclusive run of integers with a direction. From is the lower bound in both
 * directions, and the range is enumerated or printed in its direction. Unsigned input is
 * range-checked before it becomes int, and ranges can be tested for overlap or merged into one
 * spanning range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace MELMELIA.Bsdl.Parser
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal readonly record struct IntegerRange(int From, int To, RangeDirection Direction = RangeDirection.Up) :
        IEnumerable<int>
    {
        /// <summary>
        /// Counts inclusively, so 3..5 has 3 values. A range whose From is above To gives zero or
        /// less.
        /// </summary>
        public int Count => To - From + 1;
        public bool IsCorrectlyOrdered => From <= To;

        /// <summary>
        /// Exchanges the bounds and keeps Direction, so 7..0 becomes 0..7 and IsCorrectlyOrdered
        /// then holds.
        /// </summary>
        public IntegerRange Swap()
        {
            var result = this with { From = To, To = From };
            return result;
        }

        public IntegerRange(uint from, uint to, RangeDirection direction = RangeDirection.Up)
            : this(CastToInt(from), CastToInt(to), direction)
        {
        }

        /// <summary>
        /// Values above int.MaxValue would turn negative in the cast, so they are rejected with
        /// BsdlParseException.
        /// </summary>
        private static int CastToInt(uint value)
        {
            if (value > int.MaxValue)
            {
                throw new BsdlParseException($"The integer value {value} is too large for a range.");
            }
            return (int)value;
        }

        /// <summary>
        /// Checks whether the later-starting range begins no later than the other ends. Bounds are
        /// inclusive, so 1..3 and 3..5 overlap while 1..3 and 4..5 do not.
        /// </summary>
        public bool Overlaps(IntegerRange other)
        {
            if (From <= other.From)
                return other.From <= To;
            else
                return From <= other.To;
        }

        /// <summary>
        /// Gives the smallest upward range that covers both, filling any gap between them: 1..2 |
        /// 5..6 gives 1..6.
        /// </summary>
        public static IntegerRange operator |(IntegerRange left, IntegerRange right) =>
            new(Math.Min(left.From, right.From), Math.Max(left.To, right.To), RangeDirection.Up);

        private string DebuggerDisplay => $"{From}..{To}";

        /// <summary>
        /// A downward range prints its high bound first, so From 0 and To 7 give "7 downto 0". A
        /// one-element range prints just its value.
        /// </summary>
        public override string ToString()
        {
            if (Count != 1)
            {
                if (Direction == RangeDirection.Up)
                    return $"{From} to {To}";
                else
                    return $"{To} downto {From}";
            }
            else
            {
                return From.ToString();
            }
        }

        /// <summary>
        /// Every direction other than Up is walked from To down to From.
        /// </summary>
        public IEnumerator<int> GetEnumerator()
        {
            switch (Direction)
            {
                case RangeDirection.Up: return Enumerable.Range(From, Count).GetEnumerator();
                default: return RangeDown().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private IEnumerable<int> RangeDown()
        {
            for (int i = To; i >= From; i--)
            {
                yield return i;
            }
        }
    }
}
