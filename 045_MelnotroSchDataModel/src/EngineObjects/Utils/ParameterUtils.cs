/*
 * Converts between pipe-separated name=value parameter strings and a case-insensitive dictionary.
 * It also adds Process extensions that look up a name and hand the converted value to a setter or
 * an out variable. Most boolean overloads report whether the name was found, while the out
 * overloads fall back to a default.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static partial class ParameterUtils
    {
        public static Dictionary<string, string> ParseParametersStateString(string parameters)
        {
            // Lookups ignore letter case, so "Name" and "NAME" are the same key.
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(parameters))
                return values;

            var pairs = parameters.Split('|');
            foreach (var pair in pairs)
            {
                // Each pair is split at its first '='. Pairs without '=' are skipped, and "C=a=b"
                // gives C with value "a=b".
                var index = pair.IndexOf('=');
                if (index == -1)
                    continue;

                var name = pair.Substring(0, index);
                // Only the value is trimmed, so "B= x " yields key "B" and value "x", while spaces
                // around names are kept.
                var value = pair.Substring(index + 1).Trim();
                // A repeated name, in any letter case, makes Add throw ArgumentException.
                values.Add(name, value);
            }

            return values;
        }

        /// <summary>
        /// Builds a Parameter String containing all key/value pairs of the given dictionary
        /// </summary>
        /// <param name="parameters">dictionary</param>
        /// <returns>string encoded from the given parameters</returns>
        public static string JoinParametersIntoString(Dictionary<string, string> parameters)
        {
            var stringBuilder = new System.Text.StringBuilder();

            foreach (var param in parameters)
            {
                // Keys and values are written exactly as given, each pair followed by '|'; {A:1,
                // B:2} gives "A=1|B=2" after the trailing separator is dropped.
                stringBuilder.Append(param.Key + "=" + param.Value + "|");
            }

            //  remove the last seperator
            if (stringBuilder.Length > 0)
                stringBuilder.Length--;

            return stringBuilder.ToString();
        }

        public static string DecodeParameterString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            // Maps "[]" to "|" and "{}" to "=", so "a{}b[]c{}d" becomes "a=b|c=d".
            return value.Replace("[]", "|").Replace("{}", "=");
        }

        public static bool Process(this Dictionary<string, string> values, string propName)
        {
            // Only checks whether the name is present; the value is ignored.
            return values.ContainsKey(propName);
        }

        public static bool Process(this Dictionary<string, string> values, string propName, Action<bool> setAction, Func<bool> getAction)
        {
            // "true" and "false" in any case set the value directly. Any other present value, such
            // as "1", flips the current value read from getAction.
            if (values.TryGetValue(propName, out string value))
            {
                if ("true".Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    setAction.Invoke(true);
                }
                else if ("false".Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    setAction.Invoke(false);
                }
                else
                {
                    setAction.Invoke(!getAction.Invoke());
                }

                return true;
            }

            return false;
        }

        public static bool Process(this Dictionary<string, string> values, string propName, Action<string> action)
        {
            if (values.TryGetValue(propName, out string value))
            {
                action.Invoke(value);
                return true;
            }

            return false;
        }

        public static bool Process(this Dictionary<string, string> values, string propName, Action<int> action)
        {
            // A missing or non-integer value leaves the action uninvoked and returns false.
            if (values.TryGetValue(propName, out string value) &&
                int.TryParse(value, out int intValue))
            {
                action.Invoke(intValue);
                return true;
            }

            return false;
        }

        public static bool Process(this Dictionary<string, string> values, string propName, Action<uint> action)
        {
            if (values.TryGetValue(propName, out string value) &&
                uint.TryParse(value, out uint uintValue))
            {
                action.Invoke(uintValue);
                return true;
            }

            return false;
        }

        public static bool Process(this Dictionary<string, string> values, string propName, Action<double> action)
        {
            if (values.TryGetValue(propName, out string value) &&
                double.TryParse(value, out double doubleValue))
            {
                action.Invoke(doubleValue);
                return true;
            }

            return false;
        }

        public static bool ProcessEnum<T>(Dictionary<string, string> values, string propName, Action<T> action)
        {
            if (values.TryGetValue(propName, out string value) &&
                int.TryParse(value, out int intValue))
            {
                // The integer is converted with Enum.ToObject, which also accepts numbers with no
                // named member.
                action.Invoke((T)Enum.ToObject(typeof(T), intValue));
                return true;
            }

            return false;
        }

        public static void Process(this Dictionary<string, string> values, string propName, out string value, string defaultValue)
        {
            // A missing name yields defaultValue.
            if (!values.TryGetValue(propName, out value))
            {
                value = defaultValue;
            }
        }

        public static void Process(this Dictionary<string, string> values, string propName, out int value, int defaultValue)
        {
            // A missing name or a value that does not parse as an integer yields defaultValue.
            if (!values.TryGetValue(propName, out string stringValue) ||
                !int.TryParse(stringValue, out value))
            {
                value = defaultValue;
            }
        }

        public static void Process(this Dictionary<string, string> values, string propName, out bool value, bool defaultValue)
        {
            value = defaultValue;
            if (values.TryGetValue(propName, out var stringValue))
            {
                // A present value other than "true" gives false, not the default.
                value = "true".Equals(stringValue, StringComparison.OrdinalIgnoreCase);
            }
        }

        public static void Process(this Dictionary<string, string> values, string propNameLeft, string propNameTop,
            string propNameRight, string propNameBottom, out Basic.TCoordRect value)
        {
            // Each missing or unparsable side becomes 0.
            Process(values, propNameLeft, out int left, 0);
            Process(values, propNameTop, out int top, 0);
            Process(values, propNameRight, out int right, 0);
            Process(values, propNameBottom, out int bottom, 0);

            value = new Basic.TCoordRect() { Left = left, Bottom = bottom, Right = right, Top = top };
        }
    }
}
