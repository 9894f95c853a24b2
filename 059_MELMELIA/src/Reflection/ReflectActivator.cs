using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Reflection
{
	/// <summary>
	/// Extensions of Activator.CreateInstance, which allow the construction of types from a pool of possible constructor arguments.
	/// For each constructor (in order smallest -> largest)
	///  - If we have a match for all the constructor parameters then call it
	///  - If no match for any constructor then throw
	/// </summary>
	public static class ReflectActivator
	{
		public static T Create<T>(IEnumerable<object> possibleArguments)
		{
			return (T)Create(typeof(T), possibleArguments);
		}

		public static object Create(Type type, IEnumerable<object> possibleArguments)
		{
			// The pool is indexed once, by every base type and interface of each argument.
			var lookup = BuildTypeLookup(possibleArguments);

			// Constructors are tried from fewest to most parameters, and the first full match
			// wins, so a parameterless public constructor always takes precedence.
			var constructors = type.GetConstructors().OrderBy(c => c.GetParameters().Length);

			foreach (var ctor in constructors)
			{
				if (MatchConstructor(ctor, lookup, out object[] ctorArgs))
				{
					// The same pooled object can fill several parameters when they share a type.
					return ctor.Invoke(ctorArgs);
				}
			}

			throw new MissingMethodException($"Unable to create instance of type {type}; no constructors matched the available argument types");
		}

		private static Dictionary<Type, object> BuildTypeLookup(IEnumerable<object> args)
		{
			// object and ValueType are left out as keys, since every argument would match them.
			var res = args
				.SelectMany(obj => GetBaseTypes(obj.GetType()), (obj, t) => new { obj, t })
				.Where(a => a.t != typeof(object) && a.t != typeof(ValueType))
				.Select(a => new KeyValuePair<Type, object>(a.t, a.obj));

			Dictionary<Type, object> ret = new Dictionary<Type, object>();

			foreach (var r in res)
			{
				// On duplicate types the later argument overwrites the earlier one; two strings in
				// the pool leave only the second.
				ret[r.Key] = r.Value;
			}

			return ret;
		}

		private static IEnumerable<Type> GetBaseTypes(Type type)
		{
			foreach (Type t in type.Hierarchy())
			{
				yield return t;
			}

			// IDisposable is left out as a key, so a parameter of that type never matches.
			foreach (Type t in type.GetInterfaces().Where(t => t != typeof(IDisposable)))
			{
				yield return t;
			}
		}

		private static bool MatchConstructor(
			System.Reflection.ConstructorInfo ctor, IDictionary<Type, object> possibleParameters, out object[] ctorArgs)
		{
			ctorArgs = null;

			var parameters = ctor.GetParameters();

			object[] args = new object[parameters.Length];

			for(int i = 0; i < parameters.Length; i++)
			{
				// Matching is by exact parameter type only; parameters with default values and
				// optional parameters are not skipped.
				if(possibleParameters.TryGetValue(parameters[i].ParameterType, out var arg))
				{
					args[i] = arg;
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
