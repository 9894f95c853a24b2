using System.Collections.Generic;
using System.Globalization;
using MELMELIA.IO;
using MELMELIA.Common;

namespace MELMELIA.Collections
{
    /// <summary>
    /// A collection which can contain IHasKey objects, keyed by filename.
    /// </summary>
    /// <typeparam name="T">Object type, must implement <see cref="IHasKey"/></typeparam>
    public class FilenameKeyCollection<T> : StringKeyCollection<T>
        where T : IHasKey
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public FilenameKeyCollection()
        {
        }

        /// <summary>
        /// Constructor with content
        /// </summary>
        public FilenameKeyCollection(IEnumerable<T> items)
        {
            foreach(T item in items)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Canonicalise the given filename before checking against collection
        /// </summary>
        /// <param name="key">Filename to check</param>
        protected override string ConvertKey(string key)
        {
            // Different spellings of one file map to the same key. The invariant culture keeps the
            // upper-casing the same under any current culture, so a Turkish culture cannot turn
            // 'i' into a dotted capital.
            return PathUtils.Canonicalise(key).ToUpper(CultureInfo.InvariantCulture);
        }
    }
}
