using System;
using System.Collections.Generic;

namespace MELMELIA.Common
{
    /// <summary>
    /// Comparer for numeric strings that sorts based on preceding dotted integer sequences.
    /// That is, when treated as a sequence of dotted integers, the first difference between a pair
    /// of strings is the one that is larger.
    /// For example:
    /// - "2.2" comes before "10.0" because 2 comes before 10.
    /// - "a.2.2b" comes before "a.2.5" because 2b comes before 5.
    /// - "test1" comes before "test.2" becuase 1 comes before .2.
    /// If there are no digits in the string, then a normal string compare is used.
    /// </summary>
    public class NumStringComparer : IComparer<string>
    {
        public static NumStringComparer Instance { get; } = new NumStringComparer();

        /// <summary>
        /// Constructs a new instance with the default StringComparison value to use for substrings.
        /// </summary>
        public NumStringComparer() : this(StringComparison.OrdinalIgnoreCase)
        { }

        /// <summary>
        /// Constructs a new instance with a specific StringComparison value to use for substrings.
        /// </summary>
        /// <param name="comparison">StringComparison value to use for substrings.</param>
        public NumStringComparer(StringComparison comparison)
        {
            Comparison = comparison;
        }

        /// <summary>
        /// The StringComparison value used for substring comparisons in this comparer.
        /// </summary>
        public StringComparison Comparison { get; }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public int Compare(string x, string y)
        {
            // Same deal as String.Compare for null and empty strings
            if (null == x && null == y)
            {
                return 0;
            }

            if (null == x)
            {
                return -1;
            }

            if (null == y)
            {
                return 1;
            }

            if (x.Length == 0 && y.Length == 0)
            {
                return 0;
            }

            if (x.Length == 0)
            {
                return -1;
            }

            if (y.Length == 0)
            {
                return 1;
            }

            // Shortcut equals strings
            if (x.Length == y.Length && string.Equals(x, y, Comparison))
            {
                return 0;
            }

            return CompareCore(x, y);
        }

        private int CompareCore(string x, string y)
        {
            int yI = 0, xI = 0;
            // The scan alternates between digit runs and text runs, starting with whichever kind x
            // begins with. If y starts with the other kind, the first step decides the result.
            bool digits = Char.IsDigit(x[0]);
            int trailingZerosCompare = 0;

            for (; xI < x.Length && yI < y.Length; digits = !digits)
            {
                int xETextRunLength = 0, yETextRunLength = 0;

                if (digits)
                {
                    int zeroRunLength = 0, digitRunLength = 0;
                    while (xI + zeroRunLength < x.Length && x[xI + zeroRunLength] == '0') zeroRunLength++;
                    while (xI + zeroRunLength + digitRunLength < x.Length && Char.IsDigit(x[xI + zeroRunLength + digitRunLength])) digitRunLength++;

                    int zeroRunLengthY = 0, digitRunLengthY = 0;
                    while (yI + zeroRunLengthY < y.Length && y[yI + zeroRunLengthY] == '0') zeroRunLengthY++;
                    while (yI + zeroRunLengthY + digitRunLengthY < y.Length && Char.IsDigit(y[yI + zeroRunLengthY + digitRunLengthY])) digitRunLengthY++;

                    // A digit step where x has no digits means x has text here while y may have a
                    // number. Text sorts after numbers.
                    if (digitRunLength == 0 && zeroRunLength == 0)
                    {
                        return 1;
                    }
                    else if (digitRunLengthY == 0 && zeroRunLengthY == 0)
                    {
                        return -1;
                    }
                    else if (digitRunLength == digitRunLengthY)
                    {
                        int num = String.Compare(x, xI + zeroRunLength, y, yI + zeroRunLengthY, digitRunLength, StringComparison.Ordinal);
                        if (num != 0)
                        {
                            return num;
                        }
                        // A tie on value is remembered and only decides the result if nothing else
                        // differs, with fewer leading zeros first: "a7" < "a07".
                        if (zeroRunLength < zeroRunLengthY)
                        {
                            trailingZerosCompare = -1;
                        }
                        else if (zeroRunLengthY < zeroRunLength)
                        {
                            trailingZerosCompare = 1;
                        }
                    }
                    else if (digitRunLength < digitRunLengthY)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }

                    xI = xI + zeroRunLength + digitRunLength;
                    yI = yI + zeroRunLengthY + digitRunLengthY;
                    continue;
                }

                xETextRunLength = 0;
                yETextRunLength = 0;
                while (xI + xETextRunLength < x.Length && !Char.IsDigit(x[xI + xETextRunLength])) xETextRunLength++;
                while (yI + yETextRunLength < y.Length && !Char.IsDigit(y[yI + yETextRunLength])) yETextRunLength++;

                // The common prefix of the text runs uses the configured comparison. After that,
                // the shorter run sorts first.
                int i = String.Compare(x, xI, y, yI, Math.Min(xETextRunLength, yETextRunLength), Comparison);

                if (i != 0)
                {
                    return i;
                }

                if (xETextRunLength < yETextRunLength)
                {
                    return -1;
                }

                if (yETextRunLength < xETextRunLength)
                {
                    return 1;
                }

                xI += xETextRunLength;
                yI += yETextRunLength;
            }

            // The string with input left over is longer after an equal prefix, so it sorts later.
            if (xI < x.Length)
            {
                return 1;
            }

            if (yI < y.Length)
            {
                return -1;
            }

            return trailingZerosCompare;
        }
    }
}
