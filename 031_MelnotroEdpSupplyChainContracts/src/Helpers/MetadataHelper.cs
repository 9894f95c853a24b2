/*
 * Encodes a string dictionary as one line of key=value pairs joined by '|', with an optional
 * "Metadata:" prefix, and reads such a line back. TryParseMetadata finds the prefixed entry in a
 * list of option strings and decodes it. DeleteMetadata filters those entries out, so metadata can
 * travel among other options and be removed before they are used.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.SupplyChain.Contracts.Helpers
{
    public static class MetadataHelper
    {
        private const string MetadataPrefix = "Metadata:";

        public static string ToMetadataLine(this IDictionary<string, string> source, bool includePrefix = false)
        {
            if (source == null)
            {
                return null;
            }

            // Separators are stripped from keys and values so the line splits cleanly again; e.g.
            // {a:"1", b:"x=y"} gives "a=1|b=xy", or "Metadata:a=1|b=xy" with the prefix.
            var value = string.Join("|", source.Select(pair => RemoveSeparators(pair.Key) + "=" + RemoveSeparators(pair.Value)));
            return includePrefix ? MetadataPrefix + value : value;
        }

        public static IDictionary<string, string> ToMetadataDict(this string source)
        {
            if (source == null)
            {
                return null;
            }

            // Each non-empty segment must contain '='. A segment without one fails on parts[1];
            // empty segments, such as from an empty string, are skipped. Repeated keys make ToDictionary throw.
            return source.Split('|').Where(str => str.Length > 0).Select(str =>
            {
                var parts = str.Split('=');
                // Only the first two pieces are kept, so any text after a second '=' in a segment
                // is dropped.
                return new KeyValuePair<string, string>(parts[0], parts[1]);
            }).ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        public static IDictionary<string, string> TryParseMetadata(this IEnumerable<string> options)
        {
            // Only the first option with the prefix is used; a null list or no match gives null.
            var metaOption = options?.FirstOrDefault(item => item.StartsWith(MetadataPrefix));
            if (metaOption == null)
            {
                return null;
            }

            metaOption = metaOption.Substring(MetadataPrefix.Length);
            return metaOption.ToMetadataDict();
        }

        public static IEnumerable<string> DeleteMetadata(this IEnumerable<string> options)
        {
            if (options == null)
            {
                return null;
            }

            // The filter is deferred and runs when the result is enumerated.
            return options.Where(item => !item.StartsWith(MetadataPrefix));
        }

        internal static string RemoveSeparators(string str)
        {
            return str
                .Replace("|", string.Empty)
                .Replace("=", string.Empty);
        }
    }
}
