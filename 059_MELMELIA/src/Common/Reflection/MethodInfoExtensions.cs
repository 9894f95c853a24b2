using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace MELMELIA.Common.Reflection
{
    public static class MethodInfoExtensions
    {
        /// <summary>
        /// Indicates if a method has the <code>ExtensionAttribute</code>
        /// </summary>
        /// <param name="method">The method to test</param>
        public static bool IsExtensionMethod(this MethodInfo method)
        {
            // Uses the inheriting attribute lookup.
            return method.HasAttribute<ExtensionAttribute>();
        }

        /// <summary>
        /// Indicates if a method is an extension method on the given type
        /// </summary>
        /// <typeparam name="T">The type to test for extension method</typeparam>
        /// <param name="method">The method to test</param>
        public static bool IsExtensionMethodOn<T>(this MethodInfo method)
        {
            var parameters = method.GetParameters();
            // True when a T can be passed as the first argument. A method on IEnumerable<int>
            // matches T = List<int>. An open generic first parameter such as IEnumerable<T> does
            // not match.
            return method.IsExtensionMethod() 
                && (parameters.Length > 0) 
                && parameters[0].ParameterType.IsAssignableFrom(typeof(T));
        }

        /// <summary>
        /// Indicates if a method is an generic extension method
        /// </summary>
        /// <param name="method">The method to test</param>
        public static bool IsGenericExtensionMethod(this MethodInfo method)
        {
            if (!method.IsExtensionMethod())
            {
                return false;
            }

            // Relies on a method marked as an extension having at least one parameter.
            var thisType = method.GetParameters()[0].ParameterType;
            // For Foo<T>(this IEnumerable<T>) the counts are 1 and 1, giving false. For Bar<T,
            // U>(this IEnumerable<T>) they are 1 and 2, giving true. A generic method on a
            // non-generic type compares 0 with 1 and is true.
            return thisType.GetGenericArguments().Length < method.GetGenericArguments().Length;
        }

        /// <summary>
        /// Indicates if a method is an event handler
        /// </summary>
        /// <param name="method">The method to test</param>
        public static bool IsEventHandler(this MethodInfo method)
        {
            var parameters = method.GetParameters();
            // Exactly two parameters. The first must be declared exactly as object, not a subtype.
            // The second must be EventArgs or a subclass.
            return (parameters.Length == 2)
                && (parameters[0].ParameterType == typeof(Object))
                && ((parameters[1].ParameterType == typeof(EventArgs))
                    || parameters[1].ParameterType.IsSubclassOf(typeof(EventArgs)));
        }

        /// <summary>
        /// Indicates if a method is an operator
        /// </summary>
        /// <param name="method">The method to test</param>
        public static bool IsOperator(this MethodInfo method)
        {
            Guard.AgainstNull(method, "method");

            // User-defined operators compile to static special-name methods with an "op_" prefix.
            return method.IsStatic
                && ((method.Attributes & MethodAttributes.SpecialName) != 0)
                && method.Name.StartsWith("op_");
        }

        /// <summary>
        /// Indicates if a method is a conversion operator
        /// </summary>
        /// <param name="method">The method to test</param>
        public static bool IsConversionOperator(this MethodInfo method)
        {
            Guard.AgainstNull(method, "method");

            // Conversion operators are the op_Implicit and op_Explicit forms.
            return method.IsOperator() 
                && ((method.Name == "op_Explicit") || (method.Name == "op_Implicit"));
        }
   }
}
