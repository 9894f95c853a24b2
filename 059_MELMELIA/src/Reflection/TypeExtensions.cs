using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.CSharp;
using MELMELIA.Common;

namespace MELMELIA.Reflection
{
	public static class TypeExtensions
	{
		public static IEnumerable<Type> Hierarchy(this Type type)
		{
			// The check sits inside an iterator, so null throws on the first MoveNext, not at the
			// call.
			if (type == null)
				throw new ArgumentNullException(nameof(type));

			Type t = type;
			// The result starts with the type itself and ends with object for classes; interfaces
			// yield only themselves.
			while (t != null)
			{
				yield return t;
				t = t.BaseType;
			}
		}

		public static bool IsSubclassOfOpenGeneric(
			this Type targetType,
			Type baseType)
		{
			Type closedBaseType = targetType.GetClosedGenericBaseClass(
				baseType);
				return closedBaseType != null;
		}

		public static Type GetClosedGenericBaseClass(
			this Type targetType,
			Type baseType)
		{
			// baseType must be open, such as List<>; a closed type would never equal a generic
			// type definition.
			if (!baseType.IsGenericTypeDefinition)
				throw new ArgumentException("baseType");

			Type currentType = targetType;
			// Only base classes are walked, so an open generic interface never matches.
			while (currentType != null && currentType != typeof(object))
			{
				Type realBaseType = currentType.IsGenericType
										? currentType.GetGenericTypeDefinition()
										: currentType;

				if (baseType == realBaseType)
					return currentType;

				currentType = currentType.BaseType;
			}

			return null;
		}

		public static object DefaultValue(this Type type)
		{
			// For value types this yields the zeroed instance; for Nullable<T>, Activator returns
			// null.
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}

		public static bool Implements<T>(this Type type)
		{
			Type interfaceType = typeof(T);
			// GetInterfaces includes inherited interfaces, so this also counts ones implemented by
			// base types.
			return type.GetInterfaces().Any(i => i == interfaceType);
		}

		/// <summary>
		/// Does this type have a particular namespace?
		/// </summary>
		/// <param name="type">My type</param>
		/// <param name="ns">My namespace</param>
		/// <returns>If my type is in my namespace</returns>
		public static bool InNamespace(this Type type, string ns)
		{
			// Treat any null namespace as an empty string
			// Wouldn't want to pass null along to string methods like Contains below
			if (ns == null)
				ns = "";

			// If this type doesn't have a namespace, return whether of not
			// we're looking for the empty-string namespace.
			if (type.Namespace == null)
				return ns.Length == 0;

			// Check to see if the namespaces equal or whether it's a child namespace
			// of the one being looked for.
			return type.Namespace == ns || type.Namespace.StartsWith(ns + ".", StringComparison.Ordinal);
		}

		/// <summary>
		/// Checks to see if type has significant equality operators (it's base does not).
		/// This needs to be done by getting the specific via MethodInfo otherwise we get the version specified in the base type (T)
		/// </summary>
		public static bool HasEqualityOperators(this Type type)
		{
			return type.GetEqualityOperator() != null && type.GetInequalityOperator() != null;
		}

		/// <summary>
		/// Gets this type's equality operator
		/// </summary>
		public static MethodInfo GetEqualityOperator(this Type type)
		{
			// Only an operator taking two operands of exactly this type qualifies; an inherited
			// base-type operator has different parameter types and is not found.
			return type.GetMethod("op_Equality", BindingFlags.Static | BindingFlags.Public, null, new Type[] { type, type }, null);
		}

		public static Func<T, T, bool> GetEqualityOperatorAsFunc<T>()
			where T : IEquatable<T>
		{
			MethodInfo method = GetEqualityOperator(typeof(T));
			// When T declares no == operator, method is null and the failure appears only when the
			// function is called.
			return (i, j) => (bool)method.Invoke(null, new object[] { i, j });
		}

		/// <summary>
		/// Gets this type's inequality operator
		/// </summary>
		public static MethodInfo GetInequalityOperator(this Type type)
		{
			return type.GetMethod("op_Inequality", BindingFlags.Static | BindingFlags.Public, null, new Type[] { type, type }, null);
		}

		public static Func<T, T, bool> GetInequalityOperatorAsFunc<T>()
			where T : IEquatable<T>
		{
			MethodInfo method = GetInequalityOperator(typeof(T));
			return (i, j) => (bool)method.Invoke(null, new object[] { i, j });
		}

		/// <summary>
		/// Tests whether this type is an enumerable one.
		/// </summary>
		/// <param name="t">The type to test.</param>
		/// <returns>True if this is an enumerable type, false otherwise.</returns>
		/// <remarks>
		/// If something is enumerable it means that it is derived from IEnumerable.
		/// Under this, we would have two broad types of enumerables, namely;
		/// 1. Generic collections, which explicitly declare the type of item
		/// they contain using generics, e.g. List&lt;int&gt;;
		/// 2. Non-generic collections, which are either those collections
		/// introduced before .NET 2.0, or those which for whatever reason
		/// don't care about the type of the items they contain, e.g. ArrayList.
		/// </remarks>
		public static bool IsEnumerableType(this Type t)
		{
			return typeof(IEnumerable).IsAssignableFrom(t);
		}

		public static string GetCSharpName(this Type type, bool omitNamespace = false)
		{
			Guard.AgainstNull(type, nameof(type));
			using (var provider = new CSharpCodeProvider())
			{
				var typeReference = new CodeTypeReference(type);
				var csharpTypeName = provider.GetTypeOutput(typeReference);
				// Dotted qualifiers are stripped everywhere, so
				// "System.Collections.Generic.List<System.Int32>" becomes "List<int>"-style output
				// without namespaces.
				return omitNamespace ? Regex.Replace(csharpTypeName, @"[^<>,\s\.]+\.", "") : csharpTypeName;
			}
		}

		public static bool IsNullableType(this Type type)
		{
			Guard.AgainstNull(type, nameof(type));
			// This means "can hold null": reference types and Nullable<T>.
			return !type.IsValueType || (Nullable.GetUnderlyingType(type) != null);
		}

		public static bool DirectlyImplementsInterface(this Type type, Type interfaceType)
		{
			Guard.AgainstNull(interfaceType, nameof(interfaceType));
			if (!interfaceType.IsInterface)
				throw new ArgumentException("The supplied type is not an interface type.");
			var typeDoesImplementInterface = type.GetInterfaces().Contains(interfaceType);
			if (!typeDoesImplementInterface)
				return false;
			// Interfaces implemented only by this type, and not by its base class, count as
			// direct; re-implementing a base interface returns false.
			var baseTypeDoesImplementInterface = type.BaseType?.GetInterfaces().Contains(interfaceType) ?? false;
			return !baseTypeDoesImplementInterface;
		}

		public static bool IsPublicOrInternal(this Type type)
		{
			// && binds tighter than ||, so the middle term means a top-level non-public, that is
			// internal, type.
			return type.IsPublic || type.IsNestedPublic || type.IsNotPublic && !type.IsNested || type.IsNestedAssembly;
		}
	}
}
