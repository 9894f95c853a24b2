using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using MELMELIA.Common;

namespace MELMELIA.Reflection
{
	public static class MethodInfoExtensions
	{
		/// <summary>
		/// Tests whether a MethodInfo object represents a C# extension method
		/// <para/>
		/// Does this via presence of an [Extension] attribute since that can only be C# could specify [Extension] on a BCL method though I can't think of reason to.
		/// </summary>
		/// <param name="method">The method to check</param>
		/// <returns>True if this method is a C# Extension Method</returns>
		public static bool IsExtensionMethod(this MethodInfo method)
		{
			// The compiler emits ExtensionAttribute on extension methods, so its presence is taken
			// as the test.
			return method.HasAttribute<ExtensionAttribute>();
		}

		/// <summary>
		/// Tests whether a MethodInfo object represents a C# extension method
		/// on the given type, that is whether this is an extension method and
		/// the type on which the method would be called can be cast to the
		/// given type.
		/// <para/>
		/// Does this via presence of an [Extension] attribute since that can only be C# could specify [Extension] on a BCL method though I can't think of reason to.
		/// </summary>
		/// <typeparam name="T">The type we're testing whether this is an extension method of</typeparam>
		/// <param name="method">The method to check</param>
		/// <returns>True if this method is an Extension Method for the given type.</returns>
		public static bool IsExtensionMethodOn<T>(this MethodInfo method)
		{
			var parameters = method.GetParameters();

			return method.IsExtensionMethod()
				&& parameters.Length > 0
				&& parameters[0].ParameterType.IsAssignableFrom(typeof(T));
		}

		/// <summary>
		/// Tests whether a MethodInfo object represents a C# extension method on a 
		/// generic type.
		/// </summary>
		/// <param name="method">The method to check</param>
		/// <returns>True if this method is specified for a generic type, such as int,</returns>
		public static bool IsGenericExtensionMethod(this MethodInfo method)
		{
			if (!method.IsExtensionMethod())
				return false;

			// Indexing [0] is safe here, since an extension method always has at least one
			// parameter.
			var type = method.GetParameters()[0].ParameterType;

			// A method with more generic parameters than its extended type's generic arguments is
			// treated as generic over the receiver; for example Foo<T>(this T x) gives 0 < 1.
			return type.GetGenericArguments().Length < method.GetGenericArguments().Length;
		}

		public static bool IsEventHandler(this MethodInfo method)
		{
			var parameters = method.GetParameters();
			return parameters.Length == 2
				&& parameters[0].ParameterType == typeof(object)
				&& (parameters[1].ParameterType == typeof(EventArgs) || parameters[1].ParameterType.IsSubclassOf(typeof(EventArgs)));
		}

		public static bool IsOperator(this MethodInfo method)
		{
			Guard.AgainstNull(method, nameof(method));
			// User-defined operators compile to static special-name methods whose names begin with
			// "op_".
			return method.IsStatic && (method.Attributes & MethodAttributes.SpecialName) != 0 && method.Name.StartsWith("op_");
		}

		public static bool IsConversionOperator(this MethodInfo method)
		{
			Guard.AgainstNull(method, nameof(method));
			return method.IsOperator() && (method.Name == "op_Explicit" || method.Name == "op_Implicit");
		}

		public static bool IsExplicitInterfaceImplementation(this MethodInfo methodInfo)
		{
			Guard.AgainstNull(methodInfo, nameof(methodInfo));
			// This is a heuristic: explicit interface implementations compile to private sealed
			// methods, and ordinary private methods are not final.
			return methodInfo.IsFinal && methodInfo.IsPrivate;
		}

		public static bool IsAsync(this MethodInfo methodInfo)
		{
			Guard.AgainstNull(methodInfo, nameof(methodInfo));
			// Async methods carry AsyncStateMachineAttribute, but a method that merely returns a
			// Task without async does not.
			return methodInfo.HasAttribute<AsyncStateMachineAttribute>();
		}
	}
}
