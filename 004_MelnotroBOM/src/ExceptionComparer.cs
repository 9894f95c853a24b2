using System;
using System.Collections.Generic;

namespace Melnotro.BOM
{
    /// <summary>
    /// Equality of exceptions by type, or by type and message (used to drop repeated errors).
    /// </summary>
    public static class ExceptionComparer
    {
        public static IEqualityComparer<Exception> Type { get; } = new TypeComparer();

        public static IEqualityComparer<Exception> TypeAndMessage { get; } = new TypeAndMessageComparer();

        private class TypeComparer : IEqualityComparer<Exception>
        {
            public bool Equals(Exception x, Exception y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x == null || y == null) return false;
                return x.GetType() == y.GetType();
            }

            public int GetHashCode(Exception obj)
            {
                return obj?.GetType().GetHashCode() ?? 0;
            }
        }

        private sealed class TypeAndMessageComparer : TypeComparer, IEqualityComparer<Exception>
        {
            bool IEqualityComparer<Exception>.Equals(Exception x, Exception y)
            {
                return Equals(x, y) && (x == null || string.Equals(x.Message, y.Message, StringComparison.Ordinal));
            }

            int IEqualityComparer<Exception>.GetHashCode(Exception obj)
            {
                return obj == null ? 0 : (GetHashCode(obj) * 397) ^ (obj.Message?.GetHashCode() ?? 0);
            }
        }
    }
}
