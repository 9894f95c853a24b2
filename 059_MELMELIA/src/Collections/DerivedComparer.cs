/*
 * Orders values of type T by passing each through a selector and comparing the results with a
 * supplied comparer. The static Create helper lets the compiler infer T and U.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Collections
{
    public class DerivedComparer<T, U> : IComparer<T>
    {
        private readonly IComparer<U> m_baseComparer;
        private readonly Func<T, U> m_selector;

        public DerivedComparer(Func<T, U> selector, IComparer<U> baseComparer)
        {
            this.m_baseComparer = baseComparer;
            this.m_selector = selector;
        }

        public int Compare(T x, T y)
        {
            // The selector runs on both arguments at every call. Example: with s => s.Length and
            // Comparer<int>.Default, "ab" against "abc" compares 2 with 3 and returns a negative
            // number.
            return m_baseComparer.Compare(this.m_selector(x), this.m_selector(y));
        }
    }

    public static class DerivedComparer
    {
        public static DerivedComparer<T, U> Create<T, U>(Func<T, U> selector, IComparer<U> baseComparer)
        {
            return new DerivedComparer<T, U>(selector, baseComparer);
        }
    }

}
