/*
 * Wraps reflection attribute lookups on members, parameters and assemblies behind generic and
 * Type-based helpers. The single-attribute getters take the first element of the matching
 * attribute sequence or array. The generic HasAttribute overloads just test that result for null.
 * The Type-based overloads validate the type first and then test the raw attribute array length.
 * Member lookups search inherited attributes unless told otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MELMELIA.Reflection
{
    public static class AttributeExtensions
    {
        public static T GetAttribute<T>(this MemberInfo info, bool inherit = true) where T : Attribute
        {
            // FirstOrDefault gives null when nothing matches; with several matches only the first
            // element returned by reflection is used.
            return GetAttributes<T>(info, inherit).FirstOrDefault();
        }
        
        public static IEnumerable<T> GetAttributes<T>(this MemberInfo info, bool inherit = true) where T : Attribute
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }
            // GetCustomAttributes(Type) already limits the array to T and its subclasses, so
            // OfType only turns the object array into a typed sequence.
            return info.GetCustomAttributes(typeof(T), inherit).OfType<T>();
        }
        
        public static bool HasAttribute(this MemberInfo info, Type attrType) =>
            HasAttribute(info, attrType, true);

        public static bool HasAttribute(this MemberInfo info, Type attrType, bool inherit)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }
            // Checks attrType before querying, so a null or non-attribute type fails with an
            // argument exception that names attrType.
            ValidateAttributeTypeParameter(attrType);
            return info.GetCustomAttributes(attrType, inherit).Length > 0;
        }

        public static bool HasAttribute<T>(this MemberInfo info) where T : Attribute => GetAttribute<T>(info) != null;

        public static bool HasAttribute<T>(this MemberInfo info, bool inherit) where T : Attribute => GetAttribute<T>(info, inherit) != null;
        
        public static T GetAttribute<T>(this ParameterInfo info) where T : Attribute
        {
            return GetAttributes<T>(info).FirstOrDefault();
        }

        public static IEnumerable<T> GetAttributes<T>(this ParameterInfo info) where T : Attribute
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }
            // This uses the static Attribute.GetCustomAttributes rather than a method on
            // ParameterInfo, and the overload takes no inherit argument.
            return Attribute.GetCustomAttributes(info, typeof(T)).OfType<T>();
        }

        public static bool HasAttribute<T>(this ParameterInfo info) where T : Attribute => GetAttribute<T>(info) != null;

        public static T GetAttribute<T>(this Assembly assembly) where T : Attribute
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("info");
            }
            return assembly.GetCustomAttributes(typeof(T), true).FirstOrDefault() as T;
        }

        public static bool HasAttribute(this Assembly assembly, Type attrType)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            ValidateAttributeTypeParameter(attrType);
            return assembly.GetCustomAttributes(attrType, true).Length > 0;
        }

        public static bool HasAttribute<T>(this Assembly assembly) where T : Attribute => GetAttribute<T>(assembly) != null;

        private static void ValidateAttributeTypeParameter(Type attrType)
        {
            if (attrType is null)
            {
                throw new ArgumentNullException(nameof(attrType));
            }
            // IsSubclassOf is false when both types are the same, so passing typeof(Attribute)
            // itself is rejected too.
            if (!attrType.IsSubclassOf(typeof(Attribute)))
            {
                throw new ArgumentException("Type " + attrType.Name + " does not derive from Attribute", nameof(attrType));
            }
        }
    }
}
