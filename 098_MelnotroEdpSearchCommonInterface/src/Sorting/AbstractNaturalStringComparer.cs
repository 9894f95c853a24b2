/*
 * Orders strings by splitting both into sections through the subclass's GetNextSection and
 * comparing them pair by pair. Numeric sections become digit strings aligned for fractional
 * digits, exponent and length, then are compared as text; other sections use the culture's
 * CompareInfo. A subclass may rewrite both strings first through PreProcessString. Equals and
 * GetHashCode use ordinal case-insensitive rules separate from Compare, so Compare can order two
 * strings that Equals calls equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.Search.Common.Interfaces.Sorting
{
    /// <summary>
    /// Allows sorting strings as if they were comparing groups of words.
    /// For example "VGA5" will come before "VGA10"
    /// </summary>
    /// <remarks>
    /// Non-culture specific, but algorithm depends on number culture, which is based on current culture
    /// </remarks>
    public abstract class AbstractNaturalStringComparer : IComparer<string>, IEqualityComparer<string>
    {
        /// <summary>
        /// Shared with subclasses, which use these to recognise a fractional separator, an exponent
        /// marker and a negative exponent sign.
        /// </summary>
        protected static readonly char[] NumberSeparators = { ',', '.' };
        protected static readonly char ExponentialSymbol = 'E';
        protected static readonly char[] ExpValueMinusSigns = { '-' };

        /// <summary>
        /// Used for every section comparison, so a null culture throws on the first comparison that
        /// reaches section comparison.
        /// </summary>
        private readonly System.Globalization.CultureInfo cultureInfo;

        protected AbstractNaturalStringComparer(System.Globalization.CultureInfo cultureInfo)
        {
            this.cultureInfo = cultureInfo;
        }

        public int Compare(string x, string y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            // Equal strings return 0 here before any preprocessing or sectioning takes place.
            if (x == y)
            {
                return 0;
            }

            // Null sorts before any non-null string.
            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // Runs after the null checks; every index used below refers to the rewritten strings.
            PreProcessString(ref x);
            PreProcessString(ref y);

            int x1 = 0, y1 = 0;

            // Each GetNextSection call advances its index past the section read, so the loop ends
            // as soon as either string is used up.
            while (x1 < x.Length && y1 < y.Length)
            {
                var xSection = GetNextSection(ref x, ref x1);
                var ySection = GetNextSection(ref y, ref y1);
                if (xSection.IsNumber && ySection.IsNumber)
                {
                    // With an exponent, only the mantissa before the E is taken; the exponent is
                    // applied by padding below.
                    var xSectionEndLength = xSection.ExponentialValue == null ? xSection.Length : xSection.ExponentialSymbolIndex;
                    var ySectionEndLength = ySection.ExponentialValue == null ? ySection.Length : ySection.ExponentialSymbolIndex;

                    var numX = x.Substring(xSection.Index, xSectionEndLength);
                    var numY = y.Substring(ySection.Index, ySectionEndLength);

                    // Removes the separator and right-pads the side with fewer fractional digits:
                    // "1.5" against "1.25" gives "15" padded to "150" against "125", so x sorts
                    // after y.
                    if (xSection.IsFractionalNumber || ySection.IsFractionalNumber)
                    {
                        var lengthX = 0;
                        var lengthY = 0;

                        if (xSection.FractionalSeparatorIndex != null)
                        {
                            // Counts the digits after the separator within the mantissa, e.g. 2
                            // for "1.25".
                            lengthX = xSectionEndLength - (int)xSection.FractionalSeparatorIndex - 1;
                            numX = numX.Remove((int)xSection.FractionalSeparatorIndex, 1);
                        }

                        if (ySection.FractionalSeparatorIndex != null)
                        {
                            lengthY = ySectionEndLength - (int)ySection.FractionalSeparatorIndex - 1;
                            numY = numY.Remove((int)ySection.FractionalSeparatorIndex, 1);
                        }

                        int lengthDifference = Math.Abs(lengthX - lengthY);

                        if (lengthX > lengthY)
                        {
                            numY = numY.PadRight(numY.Length + lengthDifference, '0');
                        }
                        else
                        {
                            numX = numX.PadRight(numX.Length + lengthDifference, '0');
                        }
                    }

                    // A missing exponent counts as 0; the side with the larger exponent gets that
                    // many extra zeros: "5E-2" against "3" differs by -2, so numY becomes "300"
                    // against "5".
                    var expValueX = xSection.ExponentialValue ?? 0;
                    var expValueY = ySection.ExponentialValue ?? 0;

                    var expDifference = expValueX - expValueY;
                    if (expDifference != 0)
                    {
                        if (expDifference > 0)
                        {
                            numX = numX.PadRight(expDifference + numX.Length, '0');
                        }
                        else
                        {
                            numY = numY.PadRight(Math.Abs(expDifference) + numY.Length, '0');
                        }
                    }

                    // Left-padding to a common length lets a text comparison follow numeric order:
                    // "5" against "10" becomes "05" against "10", and "007" against "7" compares
                    // equal and moves on to the next section.
                    var np2MatchLength = Math.Max(numX.Length, numY.Length);

                    numX = numX.PadLeft(np2MatchLength, '0');
                    numY = numY.PadLeft(np2MatchLength, '0');

                    var result = cultureInfo.CompareInfo.Compare(numX, numY);

                    if (result != 0)
                    {
                        return result;
                    }
                }
                else
                {
                    // Reached when either section is text, including a digit section paired with a
                    // text section, which then compare as plain substrings.
                    var result = cultureInfo.CompareInfo.Compare(x, xSection.Index, xSection.Length, y, ySection.Index, ySection.Length);

                    if (result != 0)
                    {
                        return result;
                    }
                }
            }

            // When all paired sections match, the string with sections left sorts after: "VGA"
            // comes before "VGA1".
            if (x1 < x.Length)
            {
                return 1;
            }

            if (y1 < y.Length)
            {
                return -1;
            }

            return 0;
        }

        public bool Equals(string x, string y)
        {
            return StringComparer.OrdinalIgnoreCase.Equals(x, y);
        }

        public int GetHashCode(string obj)
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
        }

        /// <summary>
        /// No-op by default, so the base comparer compares the strings as given.
        /// </summary>
        protected virtual void PreProcessString(ref string str) { }

        /// <summary>
        /// Gets a section type the string from the lastRead index.
        /// </summary>
        protected abstract Section GetNextSection(ref string str, ref int index);

        /// <summary>
        /// Index is the section start in the string and Length counts every character it consumed,
        /// including separator and exponent; FractionalSeparatorIndex and ExponentialSymbolIndex
        /// are offsets from Index, and ExponentialSymbolIndex is only read when ExponentialValue is
        /// not null.
        /// </summary>
        protected sealed class Section
        {
            public int Index { get; set; }
            public int Length { get; set; }
            public bool IsNumber { get; set; }
            public bool IsFractionalNumber { get; set; }
            public int? FractionalSeparatorIndex { get; set; }
            public int? ExponentialValue { get; set; }
            public int ExponentialSymbolIndex { get; set; }
        }
    }
}
