/*
 * Attribute holding a default regex string, which GetDefaultRegex reads from BuiltInFilterType
 * values.
 */
using System;

namespace MELMELIA.AppsCommon.Categories
{
    public class DefaultRegexAttribute : Attribute
    {
        public string Regex { get; private set; }

        public DefaultRegexAttribute(string regex)
        {
            Regex = regex;
        }
    }
}
