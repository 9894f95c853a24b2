using System;
using System.Linq;
using System.Reflection;

namespace Melnotro.BOM
{
    public static class TypeHelper
    {
        /// <summary>
        /// Finds a public static method whose parameter types are exactly <paramref name="parameterTypes"/>
        /// (no widening to object as <see cref="Type.GetMethod(string, Type[])"/> would do); null when there is none.
        /// </summary>
        public static MethodInfo GetMethodExt(Type type, string name, Type[] parameterTypes)
        {
            return type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(parameterTypes));
        }

        /// <summary>
        /// Converts a value to <typeparamref name="T"/>; a null or non-convertible value gives default(T).
        /// </summary>
        public static T ConvertTo<T>(object value)
        {
            if (value == null)
                return default(T);
            if (value is T typed)
                return typed;
            return ConvertFrom<object>.ToType(value, default(T));
        }
    }
}
