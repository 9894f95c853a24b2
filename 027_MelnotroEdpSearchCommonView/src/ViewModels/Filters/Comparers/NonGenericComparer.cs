/*
 * Wraps a typed comparer for callers that need the non-generic IComparer; each argument is cast to
 * T, so an object of another type makes the cast throw.
 */
using System.Collections;
using System.Collections.Generic;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Filters.Comparers
{
    public class NonGenericComparer<T> : IComparer
    {
        private IComparer<T> comparer;

        public NonGenericComparer(IComparer<T> comparer)
        {
            this.comparer = comparer;
        }

        public int Compare(object a, object b)
        {
            return comparer.Compare((T)a, (T)b);
        }
    }
}
