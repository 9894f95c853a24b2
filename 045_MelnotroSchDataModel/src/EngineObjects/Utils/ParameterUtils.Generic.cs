using System;
using System.Collections.Generic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static partial class ParameterUtils
    {
        /// <summary>
        /// Typed form of the Process overloads: the value is read as T (string, int, uint, double,
        /// bool, or an enum stored as its integer).
        /// </summary>
        public static bool Process<T>(this Dictionary<string, string> values, string propName, Action<T> action)
        {
            if (typeof(T).IsEnum)
                return ProcessEnum(values, propName, action);
            if (typeof(T) == typeof(string))
                return Process(values, propName, (Action<string>)(v => action((T)(object)v)));
            if (typeof(T) == typeof(int))
                return Process(values, propName, (Action<int>)(v => action((T)(object)v)));
            if (typeof(T) == typeof(uint))
                return Process(values, propName, (Action<uint>)(v => action((T)(object)v)));
            if (typeof(T) == typeof(double))
                return Process(values, propName, (Action<double>)(v => action((T)(object)v)));
            if (typeof(T) == typeof(bool) && values.TryGetValue(propName, out var text) && bool.TryParse(text, out var flag))
            {
                action((T)(object)flag);
                return true;
            }
            return false;
        }
    }
}
