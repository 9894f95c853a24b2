using System.Collections.Generic;
using System.IO;

namespace MELMELIA.Collections
{
    public static class DictionaryRangeExtensions
    {
        /// <summary>Adds every pair; a key already present throws, as Dictionary.Add does.</summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            foreach (var pair in pairs)
            {
                dictionary.Add(pair.Key, pair.Value);
            }
        }
    }
}

namespace MELMELIA.IO
{
    public static class IoContextStreamExtensions
    {
        /// <summary>Opens an existing file with the given access and non-exclusive sharing.</summary>
        public static Stream OpenStream(this IIoContext ioContext, string filename, FileAccess access, bool isSystemFile)
        {
            return ioContext.Open(filename, FileMode.Open, access, isSystemFile ? OpenOptions.System : OpenOptions.None);
        }
    }
}
