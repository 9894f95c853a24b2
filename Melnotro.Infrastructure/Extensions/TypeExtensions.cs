using System;
using System.Reflection;

namespace Melnotro.Infrastructure.Extensions
{
    public static class TypeExtensions
    {
        /// <summary>Reads the public instance property of the name; null when the type has no readable one.</summary>
        public static Func<object, object> GetPropertyGetter(this Type type, string propertyName)
        {
            var property = type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
            return property?.GetGetMethod() == null || property.GetIndexParameters().Length > 0 ? null : property.GetValue;
        }

        /// <summary>Writes the public instance property of the name; null when the type has no writable one.</summary>
        public static Action<object, object> GetPropertySetter(this Type type, string propertyName)
        {
            var property = type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
            return property?.GetSetMethod() == null || property.GetIndexParameters().Length > 0 ? null : property.SetValue;
        }
    }
}
