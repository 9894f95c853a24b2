/*
 * Converts group parameter options to and from the proxy's name/value string, saving each state as
 * a boolean string instead of the integer the option class writes for itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM.Options;

namespace Melnotro.BOM.Proxy
{
    /// <summary>
    /// This class contains extensions methods that are used exclusively inside the projects.
    /// </summary>
    internal static class Extensions
    {
        public static string AsProxyString(this IBomGroupParametersOption groupParameters)
        {
            // Checked becomes True, and every other state becomes False.
            return
                ParameterList.FromEnumerable(
                    groupParameters.Select(p => new KeyValuePair<string, string>(p.Item1,
                        (p.Item2 == BomGroupParameterState.Checked).ToString()))).AsString();
        }

        public static void SetProxyString(this IBomGroupParametersOption groupParameters, string value)
        {
            // A value equal to True in any letter case becomes Checked; anything else, including
            // empty text, becomes Unchecked.
            groupParameters.Set(from p in ParameterList.FromString(value)
                select
                    Tuple.Create(p.Key,
                        string.Equals(p.Value, bool.TrueString, StringComparison.OrdinalIgnoreCase)
                            ? BomGroupParameterState.Checked
                            : BomGroupParameterState.Unchecked));
        }
    }
}
