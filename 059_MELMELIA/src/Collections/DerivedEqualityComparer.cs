/*
 * Makes two values of type T equal when the projections the selector produces are equal under a
 * supplied comparer. The static Create helper infers the type arguments, so such a comparer can be
 * built for a dictionary or a Distinct call.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Collections
{
    public class DerivedEqualityComparer<T, U> : IEqualityComparer<T>
    {
        private readonly IEqualityComparer<U> m_baseComparer;
        private readonly Func<T, U> m_selector;

        public DerivedEqualityComparer(Func<T, U> selector, IEqualityComparer<U> baseComparer)
        {
            this.m_baseComparer = baseComparer;
            this.m_selector = selector;
        }

        public bool Equals(T x, T y)
        {
            return m_baseComparer.Equals(this.m_selector(x), this.m_selector(y));
        }

        public int GetHashCode(T obj)
        {
            // Hashes the same projection that Equals compares, so values the base comparer calls
            // equal get equal hash codes, as hash-based collections require.
            return m_baseComparer.GetHashCode(this.m_selector(obj));
        }
    }

    public static class DerivedEqualityComparer
    {
        public static DerivedEqualityComparer<T, U> Create<T, U>(Func<T, U> selector, IEqualityComparer<U> baseComparer)
        {
            return new DerivedEqualityComparer<T, U>(selector, baseComparer);
        }
    }

}
