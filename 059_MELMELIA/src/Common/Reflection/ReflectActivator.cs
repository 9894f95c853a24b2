using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MELMELIA.Common.Reflection
{
    /// <summary>
    /// Builds objects by matching constructor parameter types against a pool of candidate values.
    /// </summary>
    public static class ReflectActivator
    {
        /// <summary>
        /// Creates an instance using the constructor with maximum match for the given possible constructor parameters.
        /// </summary>
        /// <typeparam name="T">Type to instantiate</typeparam>
        /// <param name="possibleArguments">Possible arguments to constructor</param>
        public static T Create<T>(IEnumerable<object> possibleArguments)
        {
            return (T)Create(typeof (T), possibleArguments);
        }        

        /// <summary>
        /// Creates an instance using the constructor with maximum match for the given possible constructor parameters.
        /// </summary>
        /// <param name="type">Type to instantiate</param>
        /// <param name="possibleArguments">Possible arguments to constructor</param>
        public static object Create(Type type, IEnumerable<object> possibleArguments)
        {
            var lookup = BuildTypeLookup(possibleArguments);

            // Only public constructors are tried, from most parameters down. The first constructor
            // whose parameters are all supplied wins, so the fullest match is used.
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                object[] ctorArgs;
                if (MatchConstructor(ctor, lookup, out ctorArgs))
                {
                    var obj = ctor.Invoke(ctorArgs);
                    return obj;
                }
            }

            // Also reached when the type has no public constructor.
            throw new MissingMethodException(String.Format("Unable to create instance of type {0}; no constructors matched the available argument types", type));        
        }

        private static Dictionary<Type, object> BuildTypeLookup(IEnumerable<object> args)
        {
            // Each argument is keyed under its own type, its hierarchy and its interfaces. Object,
            // ValueType and IDisposable are excluded. A null argument throws at GetType.
            var lookup = from obj in args
                         from t in GetBaseTypes(obj.GetType())
                         where (t != typeof(object)) && (t != typeof(ValueType))
                         select new { Type = t, Object = obj };
            var dict = new Dictionary<Type, object>();
            foreach (var item in lookup)
            {
                // When two arguments share a type, the later one overwrites the earlier. With two
                // strings, the last string supplied is used.
                dict[item.Type] = item.Object;
            }
            return dict;
        }

        private static IEnumerable<Type> GetBaseTypes(Type type)
        {
            foreach (var t in type.Hierarchy())
            {
                yield return t;
            }
            foreach (var t in type.GetInterfaces().Where(t => t != typeof(IDisposable)))
            {
                yield return t;
            }
        }

        private static bool MatchConstructor(ConstructorInfo ctor, IDictionary<Type, object> possibleParameters, out object[] ctorArgs)
        {
            // Left null when matching fails.
            ctorArgs = null;
            var parameters = ctor.GetParameters();
            var args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; ++i)
            {
                var type = parameters[i].ParameterType;
                object obj;
                // Parameter types are matched by exact key, with no conversions. A parameter typed
                // object never matches, and optional parameters get no defaults. One argument may
                // fill several parameters.
                if (possibleParameters.TryGetValue(type, out obj))
                {
                    args[i] = obj;
                }
                else
                {
                    return false;
                }
            }
            ctorArgs = args;
            return true;
        }
    }
}
