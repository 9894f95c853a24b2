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
    public static class StreamWriteExtensions
    {
        /// <summary>Writes the whole array.</summary>
        public static void Write(this Stream stream, byte[] data) => stream.Write(data, 0, data.Length);
    }

    public static class IoContextStreamExtensions
    {
        /// <summary>Opens an existing file with the given access and non-exclusive sharing.</summary>
        public static Stream OpenStream(this IIoContext ioContext, string filename, FileAccess access, bool isSystemFile)
        {
            return ioContext.Open(filename, FileMode.Open, access, isSystemFile ? OpenOptions.System : OpenOptions.None);
        }

        /// <summary>Opens a file in the given mode with non-exclusive sharing (the Melnotro plug-in, 162, writes its netlist so).</summary>
        public static Stream OpenStream(this IIoContext ioContext, string filename, FileMode mode, FileAccess access, bool isSystemFile)
        {
            return ioContext.Open(filename, mode, access, isSystemFile ? OpenOptions.System : OpenOptions.None);
        }

        /// <summary>Opens a file with the default options (shared read).</summary>
        public static Stream Open(this IIoContext ioContext, string filename, FileMode mode, FileAccess access)
        {
            return ioContext.Open(filename, mode, access, OpenOptions.Default);
        }
    }
}
