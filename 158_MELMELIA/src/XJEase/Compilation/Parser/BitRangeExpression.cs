using System.CodeDom;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.XJEase.Target;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Compilation.Parser
{
    /// <summary>
    /// Start is always Integer-typed. End is null for a single bit and otherwise Integer-typed.
    /// </summary>
    internal struct BitRangeExpression
    {
        public readonly CodeExpression Start;
        public readonly CodeExpression End;

        // Converted to a constant that can be represented in src
        public bool IsConst => Start.IsConst() && (End == null || End.IsConst());

        public bool IsSingleBit => End == null;

        // Invariant: Returns null if not const, otherwise gets the width of the underlying bit range.
        public uint? Width
        {
            get
            {
                // Width needs both bounds to be constant; any non-constant bound gives null.
                if (IsConst)
                {
                    Unwrap().GetRangeValues(out uint start, out uint width);
                    return width;
                }

                return null;
            }
        }

        public BitRangeExpression(CodeExpression bit) : this(bit, null) { }

        public BitRangeExpression(CodeExpression start, CodeExpression end)
        {
            Guard.AgainstNull(start, nameof(start));
            // Both bounds are checked here, so the rest of the struct can treat them as Integer.
            if (start.GetXJEaseType() != ExpressionType.Integer ||
                (end != null && end.GetXJEaseType() != ExpressionType.Integer))
            {
                throw new InternalCompilerException("Range must be an integer");
            }

            Start = start;
            End = end;
        }

        public CodeExpression CreateExpression()
        {
            // Emits new BitRange(start) or new BitRange(start, end), the same two forms Unwrap
            // builds.
            CodeObjectCreateExpression expr = new CodeObjectCreateExpression(
                typeof(BitRange).Name,
                Start
            );
            if (End != null) {
                expr.Parameters.Add(End);
            }

            return expr;
        }

        public BitRange Unwrap()
        {
            // Only constant ranges can be unwrapped; anything else throws here.
            if (!IsConst)
            {
                throw new InternalCompilerException("Cannot unwrap a non const BitRangeExpression");
            }

            var startValue = Start.UnwrapConstInt();

            if (End == null)
            {
                return new BitRange(startValue);
            }

            var endValue = End.UnwrapConstInt();
            return new BitRange(startValue, endValue);
        }

        public override string ToString()
        {
            // End is printed first, so Start 0 and End 7 print as "7..0".
            return IsSingleBit
                ? $"{Start.GenerateCode()}"
                : $"{End.GenerateCode()}..{Start.GenerateCode()}";
        }
    }

    /// <summary>
    /// An array of bit ranges with optional dimensionality.
    /// When required, an empty array is represented with a list containing the empty list rather than just an empty list.
    /// </summary>
    class ArrayRange : List<List<BitRangeExpression>>
    {
        /// <summary>
        /// Creates an array range from a single bit range expression.
        /// </summary>
        public ArrayRange(BitRangeExpression bre)
        {
            // One inner list holding the single entry.
            Add(new List<BitRangeExpression> { bre });
        }

        /// <summary>
        /// Creates an array range from a list of bit range expressions.
        /// </summary>
        public ArrayRange(List<BitRangeExpression> bitRangeList)
        {
            // The given list becomes the only inner list, so an empty list gives [[ ]], the
            // empty-array form.
            Add(bitRangeList);
        }

        /// <summary>
        /// Creates an array range from a list of lists of bit range expressions.
        /// </summary>
        public ArrayRange(List<List<BitRangeExpression>> listOfBitRangeLists)
            : base(listOfBitRangeLists)
        { }
    }
}
