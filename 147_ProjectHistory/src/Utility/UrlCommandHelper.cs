using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ProjectHistory.Utility
{
    public static class UrlCommandHelper
    {
        /// <summary>
        /// Captures name and optional value pairs; a name without "=" gets an empty value.
        /// </summary>
        private static readonly Regex QueryParametersParser = new Regex("([^?=&]+)(=([^&]*))?", RegexOptions.Compiled);

        public static IDictionary<string, string> ParseParameters(string parametersStr)
        {
            // Each name and value is unescaped after splitting, so an encoded "&" or "=" inside a
            // value stays part of it; a repeated name makes ToDictionary throw.
            var parameters = QueryParametersParser.Matches(parametersStr)
                .Cast<Match>()
                .ToDictionary(m => Uri.UnescapeDataString(m.Groups[1].Value), m => Uri.UnescapeDataString(m.Groups[3].Value));

            return parameters;
        }
    }
}
