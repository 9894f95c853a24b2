/*
 * An enumerable string key-value store for docked content that can be read, set, and converted to
 * a persisted string.
 */
using System.Collections.Generic;

namespace MELMELIA.Controls
{
    public interface IDockContentSettings : IEnumerable<KeyValuePair<string, string>>
    {
        bool TryGetValue(string key, out string value);

        void Set(string key, string value);

        string ToPersistString();
    }
}
