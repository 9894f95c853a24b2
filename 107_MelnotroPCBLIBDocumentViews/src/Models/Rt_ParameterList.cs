/*
 * Parses and writes parameter strings of the form name=value|name=value, keeping the pairs in
 * order in a list. SetStateFromString splits on every '|' and on the first '=' in each segment.
 * GetStateToString writes the list back in the same form. That lets the static SetStateParameter
 * read a string, set or add one parameter, and return the new string. Name lookups ignore case and
 * surrounding spaces.
 */
namespace Melnotro.PCBLIB.DocumentViews.Models
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    internal class Rt_ParameterList
    {
        private readonly List <Rt_Parameter> items = new List<Rt_Parameter>();

        internal Rt_ParameterList()
        {
        }

        internal Rt_ParameterList(string parameters)
        {
            this.SetStateFromString(parameters);
        }

        /// <summary>
        /// Replaces the value of the first parameter with a matching name, or appends a new one at
        /// the end. For example, "A=1|B=2" with name "b" and value " 3 " gives "A=1|B=3", keeping
        /// the stored name B.
        /// </summary>
        internal static string SetStateParameter(string paramsStr, string name, string value)
        {
            Rt_ParameterList paramList = new Rt_ParameterList();
            paramList.SetStateFromString(paramsStr);
            Rt_Parameter p = paramList.FindByName(name);
            if (p == null)
            {
                paramList.Add(new Rt_Parameter(name, value));
            }
            else
            {
                p.Value = value.Trim();
            }

            return paramList.GetStateToString();
        }

        /// <summary>
        /// Replaces every '|' with "[]" and every '=' with "{}", so "a=b|c" becomes "a{}b[]c".
        /// </summary>
        internal static string EncodeParameterString(string str)
        {
            // The keyword/token/value pair character
            // for used where | is used
            str = str.Replace("|", "[]");
            str = str.Replace("=", "{}");
            return str;
        }

        internal static string DecodeParameterString(string str)
        {
            // The keyword/token/value pair character
            // for used where | is used
            str = str.Replace("[]", "|");
            str = str.Replace("{}", "=");
            return str;
        }

        internal void Add(Rt_Parameter parameter)
        {
            this.items.Add(parameter);
        }

        internal void Clear()
        {
            this.items.Clear();
        }

        /// <summary>
        /// Only the first match is returned, and null when there is none.
        /// </summary>
        internal Rt_Parameter FindByName(string name)
        {
            name = name.Trim();
            return items.Find(
                delegate (Rt_Parameter p)
                {
                    if (0 == String.Compare(p.Name, name, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    return false;
                });
        }

        /// <summary>
        /// Removes and returns only the first parameter whose name matches, ignoring case. When
        /// nothing matches it returns null and leaves the list unchanged.
        /// </summary>
        internal Rt_Parameter RemoveByName(string name)
        {
            name = name.Trim();
            int index = items.FindIndex(
                delegate (Rt_Parameter p)
                {
                    if (0 == String.Compare(p.Name, name, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    return false;
                });
            Rt_Parameter removedParam;
            if (index != -1)
            {
                removedParam = this.items[index];
                this.items.RemoveAt(index);
            }
            else
            {
                removedParam = null;
            }

            return removedParam;
        }

        internal IEnumerable<Rt_Parameter> Get()
        {
            return this.items;
        }

        internal string GetStateToString()
        {
            // An empty list writes an empty string.
            if (this.items.Count == 0)
            {
                return String.Empty;
            }

            StringBuilder sb = new StringBuilder();
            foreach (Rt_Parameter p in this.items)
            {
                if (sb.Length > 0)
                {
                    sb.Append('|');
                }

                sb.Append(p.Name);
                sb.Append('=');
                // An empty or null value is written as a single space, so every pair keeps text
                // after its '='. Names A and B with values "1" and "" give "A=1|B= ".
                if (String.IsNullOrEmpty(p.Value))
                {
                    sb.Append(' ');
                }
                else
                {
                    sb.Append(p.Value);
                }
            }

            return sb.ToString();
        }

        internal void SetStateFromString(string str)
        {
            // Parsing replaces the whole list, and the input string must not be null.
            Clear();
            bool buildingName = true;
            int stringStart = 0;
            string name = string.Empty;
            int len = str.Length;
            
            for (int i=0; i < len; i++)
            {
                char c = str[i];
                switch (c)
                {
                    case '=':
                        // Only the first '=' in a segment ends the name, so later ones stay in the
                        // value. For example, "A=x=y" gives name A with value "x=y".
                        if (buildingName)
                        {
                            buildingName = false;
                            name = str.Substring(stringStart, i - stringStart);
                            stringStart = i + 1;
                        }
                        break;
                    case '|':
                        // Each '|' closes the current segment. A segment without any '=' is
                        // dropped because buildingName is still true.
                        AddValue(str, buildingName, stringStart, name, i);
                        stringStart = i + 1;
                        buildingName = true;
                        break;
                }
            }

            // The last segment has no trailing '|', so it is closed here at the end of the string.
            AddValue(str, buildingName, stringStart, name, len);
        }

        private void AddValue(string str, bool buildingName, int stringStart, string name, int currentPos)
        {
            // Names are trimmed and empty ones skipped, and CreateNoNameTrim trims the value. For
            // example, " A = 1 |=2" yields one parameter, A with value "1", because the second
            // segment has an empty name.
            if (buildingName == false)
            {
                name = name.Trim();
                if (string.IsNullOrEmpty(name))
                {
                    return;
                }

                string value = str.Substring(stringStart, currentPos - stringStart);
                this.Add(Rt_Parameter.CreateNoNameTrim(name, value));
            }
        }
    }
}
