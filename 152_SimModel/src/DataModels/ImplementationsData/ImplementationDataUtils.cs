using System;
using System.Collections.Generic;
using System.Linq;

namespace SimModel.DataModels.ImplementationsData
{
    /// <summary>
    /// Utils used with a model of implementation data which concerns the component object
    /// (an instance in the schematic), the model (text and associated files, and the
    /// logical map of these to each other.
    /// </summary>
    public static class ImplementationDataUtils
    {
        public static ParameterData Get(this Dictionary<string, ParameterData> dictionary, int index)
        {
            if (index >= 0 && index < dictionary.Count)
            {
                // ElementAt follows the dictionary's enumeration order, which can shift once
                // entries are removed, so an index is not a stable identity.
                var item = dictionary.ElementAt(index).Value;

                if (item != null)
                {
                    return item;
                }
            }

            return null;
        }

        public static ParameterData GetByName(this Dictionary<string, ParameterData> dictionary, string name)
        {
            if (dictionary.ContainsKey(name))
            {
                return dictionary[name];
            }

            return null;
        }

        /// <summary>
        /// Returns the new entry's index in the dictionary's enumeration order. Returns
        /// -1 when the name is already present, and the existing entry is kept.
        /// </summary>
        public static int AddParameter(this Dictionary<string, ParameterData> dictionary, ParameterData parameter)
        {
            if (!dictionary.ContainsKey(parameter.Name))
            {
                dictionary.Add(parameter.Name, parameter);
                return dictionary.Keys.ToList().IndexOf(parameter.Name);
            }

            return -1;
        }

        public static void Delete(this Dictionary<string, ParameterData> dictionary, int index)
        {
            // Get returns null for an index out of range, so Delete then throws on parameter.Name.
            var parameter = dictionary.Get(index);
            dictionary.Remove(parameter.Name);
        }

        /// <summary>
        /// A type test without an exception. On failure result is null, and a null obj also returns
        /// false.
        /// </summary>
        public static bool Supports<T>(this object obj, out T result) where T : class
        {
            var t = obj as T;

            if (t != null)
            {
                result = t;
                return true;
            }

            result = null;
            return false;
        }
    }
}
