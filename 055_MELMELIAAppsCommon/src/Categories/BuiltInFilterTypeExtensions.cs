/*
 * Reads the DefaultRegexAttribute on a BuiltInFilterType value and returns its Regex, or an empty
 * string when that value carries no such attribute.
 */
using MELMELIA.Reflection;

namespace MELMELIA.AppsCommon.Categories
{
    public static class BuiltInFilterTypeExtensions
    {
        public static string GetDefaultRegex(this BuiltInFilterType type)
        {
            DefaultRegexAttribute att = type.GetAttribute<DefaultRegexAttribute>();
            if (att == null)
            {
                return "";
            }

            return att.Regex;
        }
    }
}
