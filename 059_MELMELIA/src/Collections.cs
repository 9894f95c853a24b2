using System.Collections.Generic;
using System.Collections.Specialized;

namespace MELMELIA.Collections
{
    /// <summary>A collection whose items can also be looked up by a key taken from the item.</summary>
    public interface IKeyedCollection<TKey, TValue> : ICollection<TValue>
    {
        IEnumerable<TKey> Keys { get; }
        TValue this[TKey key] { get; }
        bool ContainsKey(TKey key);
        bool TryGetValue(TKey key, out TValue value);
    }
}

namespace MELMELIA.Common
{
    /// <summary>The application's configuration settings (app.config appSettings).</summary>
    public interface IAppConfig
    {
        NameValueCollection AppSettings { get; }
    }
}

namespace MELMELIA.Collections
{
    /// <summary>
    /// Equality by a comparison function. Items that the function calls equal need not hash alike,
    /// so every item gets the same hash and the function decides.
    /// </summary>
    public sealed class LambdaEqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly System.Func<T, T, bool> m_equals;

        public LambdaEqualityComparer(System.Func<T, T, bool> equals)
        {
            m_equals = equals;
        }

        public bool Equals(T x, T y) => m_equals(x, y);

        public int GetHashCode(T obj) => 0;
    }
}
