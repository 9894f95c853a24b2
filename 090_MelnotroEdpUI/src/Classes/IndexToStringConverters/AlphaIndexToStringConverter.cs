/*
 * Converts a zero-based index to spreadsheet-style letters: Z, then AA, AB.
 */
using System;
using System.Text;

namespace Melnotro.Edp.UI.Classes.IndexToStringConverters
{
    public class AlphaIndexToStringConverter : IIndexToStringConverter
    {
        private const int LeterCount = 26;
        public string Convert(int index)
        {
            var stringBuilder = new StringBuilder();
            for (int current = index + 1; current > 0; current /= LeterCount)
            {
                // Decrementing makes this bijective base 26. For index 26, current 27 becomes 26
                // and yields A; it then divides to 1 and yields A again, giving AA.
                current--;
                stringBuilder.Insert(0, System.Convert.ToChar('A' + current % LeterCount));
            }

            return stringBuilder.ToString();
        }
    }
}
