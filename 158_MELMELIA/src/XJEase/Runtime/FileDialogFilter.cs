/*
 * Builds a dialog filter string of description and pattern pairs joined by vertical bars from
 * script strings. Each input string is split on '|' and formatted by SingleFilter, the results are
 * joined with '|', and the instance then converts implicitly to that string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Runtime
{
    [Serializable]
    public class FileDialogFilter
    {
        private const string AllFiles = "All files (*.*)|*.*";
        private readonly string m_formattedFilter;

        internal static FileDialogFilter CreateAndValidate(IEnumerable<StringValue> filterStrings)
        {
            // No filter strings at all gives the all-files filter.
            if (!filterStrings.Any())
            {
                return new FileDialogFilter(AllFiles);
            }

            var formatted = filterStrings.Select(x => new SingleFilter(x.Value).Format()).StringJoin("|");
            return new FileDialogFilter(formatted);
        }

        private FileDialogFilter(string formattedFilter)
        {
            m_formattedFilter = formattedFilter;
        }

        public static implicit operator string( FileDialogFilter filters )
        {
            return filters.m_formattedFilter;
        }

        public override string ToString()
        {
            return m_formattedFilter;
        }

        private class SingleFilter
        {
            private readonly string m_rawText;
            
            public SingleFilter(string text)
            {
                m_rawText = text;
            }

            public string Format()
            {
                // Only a null string yields zero parts; "*.txt" gives one part and becomes
                // "|*.txt" with an empty description, while "Text|*.txt" passes through unchanged.
                var split = m_rawText?.Split(new [] { '|' }) ?? Array.Empty<string>();
                return split.Length switch
                {
                    0 => AllFiles,
                    1 => Format("", split[0]),
                    2 => Format(split[0], split[1]),
                    _ => TryReduce(split)
                };
            }

            private static string TryReduce(string[] split)
            {
                // An odd count of three or more parts cannot be paired, so "A|*.a|B" throws, while
                // "A|*.a|B|*.b" becomes two pairs.
                var remainder = split.Length % 2;
                if (remainder != 0)
                {
                    throw new XJEaseRuntimeException(
                        $"Invalid filter: Too many vertical bars, filter must be defined either using only the filter pattern, or with a single vertical bar separating the description from the filter pattern");
                }

                return CreateFilters(split).StringJoin("|");
            }

            private static IEnumerable<string> CreateFilters(string[] split)
            {
                for (var i = 0; i < split.Length; i += 2)
                {
                    yield return Format(split[i], split[i + 1]);
                }
            }

            private static string Format(string description, string pattern)
            {
                // An empty description and empty pattern, as from "" or "|", fall back to the
                // all-files filter.
                return string.IsNullOrEmpty(description) && string.IsNullOrEmpty(pattern) ? AllFiles : $"{description}|{pattern}";
            }
        }
    }
}
