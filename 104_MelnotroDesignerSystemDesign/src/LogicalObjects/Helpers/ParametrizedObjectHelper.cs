/*
 * Reads and adds named string parameters on a parametrized object, with a boolean layer that
 * stores values as "True" or "False".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class ParametrizedObjectHelper
    {
        internal static IEnumerable<Parameter> GetParametersByName(
            this ParametrizedObject obj, string name)
        {
            // Names match exactly and case-sensitively, and several parameters may share a name.
            return obj.Parameters.Where(p => string.Equals(p.Name, name));
        }

        internal static string GetParameterValue(this ParametrizedObject obj, string name,
            string @default = null)
        {
            Parameter parameter = obj.GetParametersByName(name).FirstOrDefault();
            // Only the first match is read; a missing parameter or a null value both give the
            // default.
            return parameter?.Value ?? @default;
        }

        internal static bool GetParameterValue(this ParametrizedObject obj, string name, bool @default)
        {
            string stringValue = obj.GetParameterValue(name);
            // A present value that bool.Parse rejects throws FormatException instead of falling
            // back to the default.
            return stringValue != null ? StringValueToBool(stringValue) : @default;
        }

        internal static bool StringValueToBool(string value)
        {
            return bool.Parse(value);
        }

        internal static string BoolToStringValue(bool value)
        {
            // Produces "True" or "False", which StringValueToBool parses back.
            return value.ToString();
        }

        internal static void AddItem(this IContainer<Parameter> container, string name, string value,
            Func<int> getId)
        {
            // getId is called once per added parameter.
            container.AddItem(new Parameter(getId(), name, value));
        }

        internal static void AddParameter(this ParametrizedObject obj, string name, string value,
            Func<int> getId)
        {
            obj.AddItem(name, value, getId);
        }
    }
}
