using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melnotro.Edp.SupplyChain.Contracts.Helpers
{
    public static class CollectionHelper
    {
        /// <summary>
        /// Like ToDictionary, but a repeated key keeps its first element instead of throwing.
        /// </summary>
        public static IDictionary<TKey, TValue> ToDictionarySkipDuplicates<TSource, TKey, TValue>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
        {
            var result = new Dictionary<TKey, TValue>();
            foreach (var item in source)
            {
                var key = keySelector(item);
                if (!result.ContainsKey(key))
                {
                    result.Add(key, valueSelector(item));
                }
            }
            return result;
        }

        /// <summary>
        /// Collapses runs of spaces and tabs to one space and trims; with replaceLineBreaks, line
        /// breaks count as spaces too, otherwise they are kept. Null stays null.
        /// </summary>
        public static string NormalizeWhitespaces(this string source, bool replaceLineBreaks)
        {
            if (source == null)
            {
                return null;
            }

            var pattern = replaceLineBreaks ? @"\s+" : @"[^\S\r\n]+";
            return Regex.Replace(source, pattern, " ").Trim();
        }
    }

    /// <summary>
    /// The live session of a request travels among its options as "LiveSession:{id}".
    /// </summary>
    public static class LiveSessionHelper
    {
        private const string LiveSessionPrefix = "LiveSession:";

        public static string GetLiveSessionId(this IEnumerable<string> options)
        {
            return options?.FirstOrDefault(item => item != null && item.StartsWith(LiveSessionPrefix))?.Substring(LiveSessionPrefix.Length);
        }

        public static IEnumerable<string> DeleteLiveSession(this IEnumerable<string> options)
        {
            return options?.Where(item => item == null || !item.StartsWith(LiveSessionPrefix));
        }
    }
}
