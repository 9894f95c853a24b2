/*
 * Reflection helpers that fetch typed custom attributes from members and assemblies. Every
 * MemberInfo overload funnels into GetAttributes. The Has variants test the first match for null,
 * and inherit defaults to true when it is not given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MELMELIA.Common.Reflection
{
    public static class AttributeExtensions
    {
        public static T GetAttribute<T>(this MemberInfo info)
            where T : Attribute
        {
            return GetAttribute<T>(info, true);
        }

        public static T GetAttribute<T>(this MemberInfo info, bool inherit)
            where T : Attribute
        {
            // Returns the first matching attribute, or null when none is applied.
            return GetAttributes<T>(info, inherit).FirstOrDefault();
        }

        public static IEnumerable<T> GetAttributes<T>(this MemberInfo info, bool inherit)
            where T : Attribute
        {
            // GetAttributes is not an iterator, so a null info throws here at call time rather
            // than when the sequence is enumerated.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // OfType<T> turns the untyped object array into a typed sequence that is filtered
            // lazily.
            return info.GetCustomAttributes(typeof(T), inherit).OfType<T>();
        }

        public static bool HasAttribute<T>(this MemberInfo info)
            where T : Attribute
        {
            return (GetAttribute<T>(info, true) != null);
        }

        public static bool HasAttribute<T>(this MemberInfo info, bool inherit)
            where T : Attribute
        {
            return (GetAttribute<T>(info, inherit) != null);
        }

        public static T GetAttribute<T>(this Assembly assembly)
            where T : Attribute
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            // The "as T" cast yields null when no attribute of type T is found, so HasAttribute
            // reduces to a null test.
            return assembly.GetCustomAttributes(typeof(T), true).FirstOrDefault() as T;
        }

        public static bool HasAttribute<T>(this Assembly assembly)
            where T : Attribute
        {
            return (GetAttribute<T>(assembly) != null);
        }
    }
}
