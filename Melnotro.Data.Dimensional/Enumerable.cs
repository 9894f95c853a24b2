using System;
using System.Collections.Generic;

namespace Melnotro.Data.Dimensional
{
    public static class DimValueEnumerableExtensions
    {
        /// <summary>The sum of the lengths of the items (zero for none).</summary>
        public static LengthValue Sum<T>(this IEnumerable<T> source, Func<T, LengthValue> selector)
        {
            var sum = LengthValue.Zero;
            foreach (var item in source)
                sum += selector(item);
            return sum;
        }
    }
}
