/*
 * Splits a string into runs of digits and runs of non-digits for the natural comparer. A digit run
 * may also take one ',' or '.' as its fractional separator and may end with an uppercase 'E', an
 * optional minus and exponent digits. Default is one lazily built shared instance.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Melnotro.Edp.Search.Common.Interfaces.Sorting
{
    public class NaturalStringComparer : AbstractNaturalStringComparer
    {
        public NaturalStringComparer()
            : base(CultureInfo.CurrentCulture)
        {
        }

        public NaturalStringComparer(CultureInfo cultureInfo)
            : base(cultureInfo)
        {
        }

        /// <summary>
        /// The shared instance is created on first access and keeps the culture that was current
        /// then.
        /// </summary>
        private static readonly Lazy<NaturalStringComparer> DefaultComparer = new Lazy<NaturalStringComparer>(
            () => new NaturalStringComparer());

        public static NaturalStringComparer Default
        {
            get { return DefaultComparer.Value; }
        }

        protected override Section GetNextSection(ref string str, ref int index)
        {
            // Requires index < str.Length, which the comparer's loop guarantees; the first
            // character fixes the section type and the index moves past it.
            var nextSectionIsNumber = Char.IsDigit(str[index]);
            var nextSectionIsFractional = false;
            int? fractionalSeparatorIndex = null;
            var initialIndex = index++;
            int? exponentialExpValue = null;
            int exponentialSymbolIndex = 0;

            while (index < str.Length)
            {
                var nextChar = str[index];

                if (Char.IsDigit(nextChar) == nextSectionIsNumber)
                {
                    index++;
                    continue;
                }

                // A text section ends at the first digit.
                if (!nextSectionIsNumber)
                {
                    break;
                }

                // Only the first separator counts: "1.2.3" yields the sections "1.2", "." and "3".
                if (NumberSeparators.Contains(nextChar) && !nextSectionIsFractional)
                {
                    fractionalSeparatorIndex = index - initialIndex;
                    nextSectionIsFractional = true;
                    index++;
                    continue;
                }

                // Only uppercase E is recognised, and the section ends right after the exponent:
                // "1.5E3" gives separator offset 1, E offset 3, exponent 3 and length 5; in "10EF"
                // the section is "10E" with exponent 0, and "F" starts the next section.
                if (ExponentialSymbol == nextChar)
                {
                    exponentialSymbolIndex = index - initialIndex;
                    index++;
                    exponentialExpValue = ReadExponentialValue(str, ref index);
                    break;
                }

                break;
            }

            return new Section
            {
                Index = initialIndex,
                Length = index - initialIndex,
                IsNumber = nextSectionIsNumber,
                IsFractionalNumber = nextSectionIsFractional,
                FractionalSeparatorIndex = fractionalSeparatorIndex,
                ExponentialValue = exponentialExpValue,
                ExponentialSymbolIndex = exponentialSymbolIndex
            };
        }

        /// <summary>
        /// Returns null only when the E is the last character; a lone minus, no digits or an
        /// out-of-range value yields 0, otherwise the parsed, possibly negative, exponent.
        /// </summary>
        private int? ReadExponentialValue(string str, ref int index)
        {
            if (index >= str.Length)
            {
                return null;
            }

            var nextChar = str[index];
            var expString = new StringBuilder();

            if (ExpValueMinusSigns.Contains(nextChar))
            {
                expString.Append(nextChar);
                index++;
            }

            while (index < str.Length)
            {
                nextChar = str[index];

                if (!Char.IsDigit(nextChar))
                {
                    break;
                }

                expString.Append(nextChar);
                index++;
            }

            int expValue;
            return Int32.TryParse(expString.ToString(), out expValue) ? (int?)expValue : 0;
        }
    }
}
