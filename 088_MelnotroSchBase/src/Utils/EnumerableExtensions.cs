using System.Collections.Generic;

namespace Melnotro.Sch.Base.Utils
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> ToSingleItemSequence<T>(this T item)
        {
            yield return item;
        }
    }
}
