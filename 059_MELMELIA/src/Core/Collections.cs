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
