/*
 * Labels a zero-based index with its one-based decimal number, so index 0 gives "1".
 */
using System;

namespace Melnotro.Edp.UI.Classes.IndexToStringConverters
{
    public class NumericIndexToStringConverter : IIndexToStringConverter
    {
        public string Convert(int index)
        {
            int result = index + 1;
            return result.ToString();
        }
    }
}
