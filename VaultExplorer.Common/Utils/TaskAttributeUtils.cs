namespace VaultExplorer.Common.Utils
{
    /// <summary>
    /// A vault task's attribute lists hold name/value pairs: the name is the attribute's GUID, the value its HRID.
    /// </summary>
    public static class TaskAttributeUtils
    {
        /// <summary>The value of the named attribute, or null when the list has none.</summary>
        public static string GetFieldValue(this IEDMS_TaskAttributeList attributes, string name)
        {
            if (attributes == null)
            {
                return null;
            }
            for (int num = 0; num < attributes.GetCount(); num++)
            {
                var attribute = attributes.GetAttribute(num);
                if (attribute != null && attribute.GetGUID() == name)
                {
                    return attribute.GetHRID();
                }
            }
            return null;
        }

        /// <summary>Puts the list's attributes into the map (name to value), replacing the map's values of the same names.</summary>
        public static void FillParametersMap(System.Collections.Generic.IDictionary<string, string> map, IEDMS_TaskAttributeList attributes)
        {
            for (int index = 0, count = attributes?.GetCount() ?? 0; index < count; index++)
            {
                var attribute = attributes.GetAttribute(index);
                if (attribute != null)
                {
                    map[attribute.GetGUID()] = attribute.GetHRID();
                }
            }
        }

        /// <summary>The task's system parameters and then its own parameters (which win on a shared name).</summary>
        public static System.Collections.Generic.Dictionary<string, string> GetAllTaskParameters(IEDMS_TaskBase task)
        {
            var map = new System.Collections.Generic.Dictionary<string, string>();
            FillParametersMap(map, task.GetSystemParameters());
            FillParametersMap(map, task.GetParameters());
            return map;
        }
    }

    public static partial class Helpers
    {
        /// <summary>A new GUID in the vault's upper-case text form.</summary>
        public static string NewGuidUpperString() => System.Guid.NewGuid().ToString().ToUpperInvariant();
    }
}

namespace VaultExplorer.Common.Errors
{
    using System;

    /// <summary>Argument checks that throw the usual argument exceptions.</summary>
    public static class ContractsHelper
    {
        public static void RequiresNotNullArgument(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        public static void RequiresNonEmptyArgument(string value, string name)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("The value must not be empty.", name);
            }
        }
    }
}
