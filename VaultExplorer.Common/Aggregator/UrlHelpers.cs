using System;
using System.Collections.Generic;

namespace VaultExplorer.Common.Utils
{
    /// <summary>The explorer's navigation links: "DXP://VaultExplorer:Navigate_URL?Name=Value&amp;...".</summary>
    public static class UrlExtensions
    {
        /// <summary>The link's arguments by name (the text after the first '?', split at '&amp;' and each at its first '=').</summary>
        public static IDictionary<string, string> ParseQueryString(this string url)
        {
            var result = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(url))
            {
                return result;
            }
            var start = url.IndexOf('?');
            foreach (var argument in url.Substring(start + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var split = argument.IndexOf('=');
                var name = split < 0 ? argument : argument.Substring(0, split);
                result[name] = split < 0 ? string.Empty : argument.Substring(split + 1);
            }
            return result;
        }

        public static string AppendArgument(this string url, string name, string value)
        {
            var separator = url.IndexOf('?') < 0 ? "?" : "&";
            return url + separator + name + "=" + value;
        }
    }

    public static partial class Helpers
    {
        /// <summary>A vault search parameter "Name:TypeGUID" as its name and type; no type when it has no ':'.</summary>
        public static KeyValuePair<string, string> ParseParameter(string parameter)
        {
            var split = parameter.LastIndexOf(':');
            return split < 0
                ? new KeyValuePair<string, string>(parameter, string.Empty)
                : new KeyValuePair<string, string>(parameter.Substring(0, split), parameter.Substring(split + 1));
        }
    }
}
