/*
 * Holds name/value parameters with unique, case-insensitive names in first-insertion order, and
 * renders them either as a pipe-separated string or as a raw byte record. The order list drives
 * every enumeration while the dictionary holds the values, so the two must contain the same keys;
 * Count, ForEach, ToString and ToRawString all walk the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melnotro.Sch.DataModel.Serialization.Types
{
    public class ParamList
    {
        private readonly List<string> order;
        private readonly Dictionary<string, string> pairs;

        /// <summary>
        /// Parsing is left to StrUtils.ParseWideData, which receives Add as its callback, so a name
        /// repeated in the data keeps its first value.
        /// </summary>
        public ParamList(byte[] data, int dataLength, bool doubleEscape)
        {
            this.order = new List<string>();
            this.pairs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            StrUtils.ParseWideData(data, dataLength, doubleEscape, Add);
        }
        /// <summary>
        /// When copyList is false, the caller's list and dictionary are shared, and the caller's
        /// comparer, not OrdinalIgnoreCase, decides how names match.
        /// </summary>
        public ParamList(List<string> order, Dictionary<string, string> pairs, bool copyList)
        {
            if (copyList)
            {
                this.order = new List<string>(order);
                this.pairs = new Dictionary<string, string>(pairs, StringComparer.OrdinalIgnoreCase);
            }
            else
            {
                this.order = order;
                this.pairs = pairs;
            }
        }

        /// <summary>
        /// Chars 0x8E and 0xA6 both become byte 0x8E, and '|' is always written as 0x7C with no
        /// escaping. Any other char goes through Encoding.Default, and with doubleEscape its bytes
        /// are rewritten so that 0x7C becomes 0x8E and 0x8E becomes two 0x8E bytes.
        /// </summary>
        private void AddStringToByteListWithReplace(StringBuilder data, List<byte> list, bool doubleEscape)
        {
            for (int i = 0; i < data.Length; i++)
            {
                switch (data[i])
                {
                    case '\x8E':
                    case '\xA6':
                        list.Add(0x8E);
                        break;
                    case '|':
                        list.Add(0x7C);
                        break;
                    default:
                        var bytes = Encoding.Default.GetBytes(new char[1] { data[i] });
                        if (doubleEscape)
                        {
                            foreach (var b in bytes)
                            {
                                switch (b)
                                {
                                    case 0x7C:
                                        list.Add(0x8E);
                                        break;
                                    case 0x8E:
                                        list.Add(0x8E);
                                        list.Add(0x8E);
                                        break;
                                    default:
                                        list.Add(b);
                                        break;
                                }
                            }
                        }
                        else
                        {
                            list.AddRange(bytes);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Emits '|name=value' for each entry in order. When a value has non-ANSI symbols, a UTF-8
        /// entry '|%UTF8%name=value||' is written before the regular entry, which still follows.
        /// Example: pairs (A,1) and (B,2) give '|A=1|B=2', plus a trailing 0 byte when
        /// addNullTerminatedChar is set.
        /// </summary>
        public byte[] ToRawString(bool doubleEscape, bool addNullTerminatedChar, bool deleteNewLineChars)
        {
            var data = new List<byte>();
            var sb = new StringBuilder();

            ForEach((name, value) =>
            {
                if (deleteNewLineChars)
                {
                    // Names are upper-cased only here; with deleteNewLineChars false they keep
                    // their case.
                    name = name?.Replace(Environment.NewLine, string.Empty).ToUpper();
                    value = value?.Replace(Environment.NewLine, string.Empty);
                }

                if (StrUtils.HasNonAnsiSymbols(value))
                {
                    data.AddRange(Encoding.UTF8.GetBytes($"|%UTF8%{name}={value}||"));
                }

                sb.Clear();
                sb.Append('|');
                sb.Append(name);
                sb.Append('=');
                sb.Append(value);

                // The builder always ends with at least '=', so this index is valid; a trailing
                // 0x8E or 0xA6 char gets an extra '|' after it.
                var last = sb[sb.Length - 1];
                if (last == '\x8E' || last == '\xA6')
                    sb.Append('|');

                AddStringToByteListWithReplace(sb, data, doubleEscape);
            });

            if (addNullTerminatedChar)
            {
                // Adds the terminator only when the bytes do not already end in 0, so an empty
                // list yields a single 0 byte.
                if (data.Count == 0 || data.Last() != 0)
                    data.Add(0);
            }

            return data.ToArray();
        }

        /// <summary>
        /// Joins upper-cased names as NAME=value with '|' between entries and no leading bar; for
        /// example, (a,1) and (b,2) give 'A=1|B=2', and a null value prints as nothing.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();

            ForEach((name, value) =>
            {
                if (sb.Length > 0)
                    sb.Append('|');

                sb.Append(name?.ToUpper());
                sb.Append('=');
                sb.Append(value);
            });

            return sb.ToString();
        }

        private void Add(string name, string value)
        {
            if (!this.pairs.ContainsKey(name))
            {
                this.order.Add(name);
                this.pairs.Add(name, value);
            }
        }

        public int Count()
        {
            return this.order.Count;
        }

        public void ForEach(Action<string, string> action)
        {
            foreach (string key in this.order)
            {
                action.Invoke(key, this.pairs[key]);
            }
        }
    }

    public class ParamListInfo
    {
        public ParamList ParameterList { get; set; }
        public bool BreakLongLines { get; set; }
    }
}
