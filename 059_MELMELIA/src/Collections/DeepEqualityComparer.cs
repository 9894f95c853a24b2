using System.Collections.Generic;

namespace MELMELIA.Collections
{
    /// <summary>
    /// Compares items by <see cref="IDeepEquatable{T}.DeepEquals"/>; hashing is left to the items
    /// (their GetHashCode must agree with DeepEquals).
    /// </summary>
    public sealed class DeepEqualityComparer<T> : IEqualityComparer<T> where T : IDeepEquatable<T>
    {
        public static DeepEqualityComparer<T> Default { get; } = new DeepEqualityComparer<T>();

        public bool Equals(T x, T y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;
            return x.DeepEquals(y);
        }

        public int GetHashCode(T obj) => obj == null ? 0 : obj.GetHashCode();
    }
}
