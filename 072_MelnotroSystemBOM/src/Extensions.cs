/*
 * Export helpers: one makes a free-form parameter name attribute-safe and unique within a shared
 * set, and the other reads a dictionary key with a fallback value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Melnotro.SystemBOM
{
    internal static class Extensions
    {
        private const string AlphaChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        private const string NumChars = "0123456789";
        private const string AlphaNumChars = AlphaChars + NumChars;
        private const string AlphaNumUnderscoreChars = AlphaNumChars + "_";
        private static readonly ISet<char> AlphaNumUnderscoreCharSet = new HashSet<char>(AlphaNumUnderscoreChars.AsEnumerable());
        private static readonly ISet<char> NumCharSet = new HashSet<char>(NumChars.AsEnumerable());

        public static string ParamNameToUniqueXmlAttrName(this ISet<string> usedParamNames, string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));
            // Each character outside ASCII letters, digits and underscore becomes '_', so "Part #"
            // becomes "Part__".
            string nameCandidate = new string(name.Select(c => AlphaNumUnderscoreCharSet.Contains(c) ? c : '_').ToArray());
            // A leading digit or an "xml" prefix gets a leading underscore ("1st" becomes "_1st"),
            // while a bare "id" or "href" gets a trailing one ("ID" becomes "ID_").
            if (NumCharSet.Contains(nameCandidate[0]) || nameCandidate.StartsWith("xml", StringComparison.OrdinalIgnoreCase))
                nameCandidate = $"_{nameCandidate}";
            else if (nameCandidate.Equals("id", StringComparison.OrdinalIgnoreCase) || nameCandidate.Equals("href", StringComparison.OrdinalIgnoreCase))
                nameCandidate = $"{nameCandidate}_";
            // A name that needed no change is returned as it is, with no collision check and
            // without being added to the set.
            if (string.Equals(nameCandidate, name, StringComparison.OrdinalIgnoreCase))
                return nameCandidate;
            
            string baseName = nameCandidate;
            int index = 0;
            // Numbers are appended from 1 until the set has no match, e.g. "Part__" is used, so
            // "Part__1" is tried next.
            while (usedParamNames.Contains(nameCandidate))
                nameCandidate = $"{baseName}{++index}";

            usedParamNames.Add(nameCandidate);
            return nameCandidate;
        }
        public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
        {
            return dictionary.TryGetValue(key, out TValue value) ? value : defaultValue;
        }
    }
}
