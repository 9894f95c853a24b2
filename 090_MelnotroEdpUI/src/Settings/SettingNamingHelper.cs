/*
 * Encodes bool and string setting values as strings with a type prefix, and decodes prefixed
 * strings back into plain values.
 */
using System;

namespace Melnotro.Edp.UI.Settings
{
    internal class SettingNamingHelper
    {
        public static object GetRegistryParameterValue(object parameterValue)
        {
            var str = parameterValue.ToString();
            if (IsBoolParameter(str))
            {
                bool result;
                // E.g. "Boolean:True" gives true. If the rest does not parse, the original object
                // is returned unchanged.
                if (Boolean.TryParse(str.Substring(booleanName.Length), out result))
                {
                    return result;
                }
            }
            else if (IsStringParameter(str))
            {
                // "String:abc" gives "abc". Text without a known prefix falls through and is
                // returned as given.
                return str.Substring(stringName.Length);
            }
            return parameterValue;
        }

        public static bool IsBoolParameter(string parameterString)
        {
            return parameterString.StartsWith(booleanName);
        }

        public static bool IsStringParameter(string parameterString)
        {
            return parameterString.StartsWith(stringName);
        }

        public static string GetStringForRegistry(TypeCode thisTypeCode, object value)
        {
            if (thisTypeCode == TypeCode.Boolean)
            {
                // E.g. true becomes "Boolean:True".
                return string.Format(booleanName + "{0}", value);
            }
            if (thisTypeCode == TypeCode.String)
            {
                return string.Format(stringName + "{0}", value);
            }
            // Other types get no prefix.
            return value.ToString();
        }

        private static string booleanName = "Boolean:";

        private static string stringName = "String:";
    }
}
