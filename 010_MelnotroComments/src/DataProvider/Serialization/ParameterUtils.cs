/*
 * Reads and writes the pipe-separated name=value strings that carry thread data, such as
 * "Text=hello|AreaLeft=10". Parsing yields a map with case-insensitive keys. The Process overloads
 * then pull typed values out of that map. Some pass the value to a callback and report whether the
 * key was found; others return it through an out parameter, with a default for a missing or
 * unreadable entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melnotro.Comments.DataProvider.Serialization
{
    public static class ParameterUtils
    {
        /// <summary>
        /// Splits on '|' and then at the first '=' of each segment, so a value may contain '=' but
        /// not '|'. Segments without '=' are skipped, names are kept as written and values are
        /// trimmed. A name repeated in any letter case makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ParseParametersStateString(string parameters)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (String.IsNullOrEmpty(parameters))
            {
                return result;
            }

            foreach (var param in parameters.Split('|'))
            {
                int delim = param.IndexOf('=');
                if (delim != -1)
                {
                    string name = param.Substring(0, delim);
                    string value = param.Substring(delim + 1).Trim();
                    result.Add(name, value);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes each entry as name=value followed by '|'. A null or empty value is written as a
        /// single space, which parsing trims back to an empty string. For example, {A: "1", B: ""}
        /// gives "A=1|B= ".
        /// </summary>
        public static string JoinParametersIntoString(Dictionary<string, string> parameters)
        {
            StringBuilder buf = new StringBuilder();
            foreach (var kvp in parameters)
            {
                var paramValue = String.IsNullOrEmpty(kvp.Value) ? " " : kvp.Value;
                buf.Append(kvp.Key + "=" + paramValue + "|");
            }

            // This removes the trailing '|'. An empty dictionary gives an empty string.
            if (buf.Length > 0)
            {
                buf.Length--;
            }

            return buf.ToString();
        }

        /// <summary>
        /// Turns the escape pairs back into separators, so "a[]b{}c" becomes "a|b=c". A null value
        /// throws NullReferenceException.
        /// </summary>
        public static string DecodeParameterString(string value)
        {
            return value.Replace("[]", "|").Replace("{}", "=");
        }

        #region Process methods

        /// <summary>
        /// Reports only whether the key exists and ignores its value.
        /// </summary>
        public static bool Process(Dictionary<string, string> values, string propName)
        {
            return values.ContainsKey(propName);
        }

        /// <summary>
        /// A value of "true" or "false" in any case sets that value. Any other value, even an empty
        /// one, sets the opposite of what getAction returns. When the key is absent, neither
        /// delegate is called and false is returned.
        /// </summary>
        public static bool Process(Dictionary<string, string> values, string propName, Action<bool> setAction, Func<bool> getAction)
        {
            string stringValue;
            if (values.TryGetValue(propName, out stringValue))
            {
                if ("true".Equals(stringValue, StringComparison.OrdinalIgnoreCase))
                {
                    setAction(true);
                }
                else if ("false".Equals(stringValue, StringComparison.OrdinalIgnoreCase))
                {
                    setAction(false);
                }
                else
                {
                    // Toggle
                    setAction(!getAction());
                }
                return true;
            }
            return false;
        }

        public static bool Process(Dictionary<string, string> values, string propName, Action<string> action)
        {
            string value;
            if (values.TryGetValue(propName, out value))
            {
                action(value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The callback runs only when the key is present and its value parses. An unparsable value
        /// returns false, just as a missing key does.
        /// </summary>
        public static bool Process(Dictionary<string, string> values, string propName, Action<int> action)
        {
            string intVal;
            int value;
            if (values.TryGetValue(propName, out intVal) && Int32.TryParse(intVal, out value))
            {
                action(value);
                return true;
            }
            return false;
        }

        public static bool Process(Dictionary<string, string> values, string propName, Action<UInt32> action)
        {
            string uintVal;
            UInt32 value;
            if (values.TryGetValue(propName, out uintVal) && UInt32.TryParse(uintVal, out value))
            {
                action(value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Double.TryParse here uses the current culture, so the decimal separator it accepts
        /// depends on that culture.
        /// </summary>
        public static bool Process(Dictionary<string, string> values, string propName, Action<double> action)
        {
            string doubleVal;
            double value;
            if (values.TryGetValue(propName, out doubleVal) && Double.TryParse(doubleVal, out value))
            {
                action(value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Enum values are read as integers, so "2" gives the member with value 2, while a name
        /// such as "Red" fails to parse. T must be an enum type, or Enum.ToObject throws
        /// ArgumentException. Integers the enum does not define still pass through.
        /// </summary>
        public static bool ProcessEnum<T>(Dictionary<string, string> values, string propName, Action<T> action)
        {
            string enumStr;
            int intValue;
            if (values.TryGetValue(propName, out enumStr) && Int32.TryParse(enumStr, out intValue))
            {
                action((T)Enum.ToObject(typeof(T), intValue));
                return true;
            }
            return false;
        }

        /// <summary>
        /// A present key yields its stored value even when that value is empty; only a missing key
        /// gives the default.
        /// </summary>
        public static void Process(Dictionary<string, string> values, string propName, out string value, string defaultValue)
        {
            if (!values.TryGetValue(propName, out value))
            {
                value = defaultValue;
            }
        }

        public static void Process(Dictionary<string, string> values, string propName, out int value, int defaultValue)
        {
            string intVal;
            // On failure TryParse sets value to 0, and that 0 is then replaced by the default.
            if (!values.TryGetValue(propName, out intVal) || !Int32.TryParse(intVal, out value))
            {
                value = defaultValue;
            }
        }

        /// <summary>
        /// Any present value other than "true" (in any case), including "1", gives false rather
        /// than the default.
        /// </summary>
        public static void Process(Dictionary<string, string> values, string propName, out bool value, bool defaultValue)
        {
            value = defaultValue;
            string boolVal;
            if (values.TryGetValue(propName, out boolVal))
            {
                value = "true".Equals(boolVal, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Each side is read on its own, with 0 for a missing or non-integer value, so a partly
        /// present rectangle mixes read values with zeros.
        /// </summary>
        public static void Process(
            Dictionary<string, string> values,
            string propNameLeft,
            string propNameTop,
            string propNameRight,
            string propNameBottom,
            out Basic.TCoordRect value)
        {
            int left;
            Process(values, propNameLeft, out left, 0);

            int top;
            Process(values, propNameTop, out top, 0);

            int right;
            Process(values, propNameRight, out right, 0);

            int bottom;
            Process(values, propNameBottom, out bottom, 0);

            value = new Basic.TCoordRect()
            {
                Left = left,
                Bottom = bottom,
                Right = right,
                Top = top
            };
        }

        #endregion
    }
}
