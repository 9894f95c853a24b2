/*
 * Builds, for a runtime type, a comma-separated list of the GUIDs of the interfaces it implements
 * that are marked COM-visible and IUnknown-based, and caches the result per type. Attribute
 * constructor arguments are read from metadata without creating the attributes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Melnotro.DotNetSupport
{
    public static class ComInterfacesSupport
    {
        private static CustomAttributeData GetAtrributeData(Type type, Type attributeType)
            => type.CustomAttributes.FirstOrDefault(
                    attr => attr.AttributeType == attributeType);

        /// <summary>
        /// Returns the single constructor argument of the attribute, or null when the attribute is
        /// absent or was built with zero or several arguments.
        /// </summary>
        private static object GetAttributeValue(Type type, Type attributeType)
        {
            var data = GetAtrributeData(type, attributeType);
            if (data == null)
            {
                return null;
            }

            var args = data.ConstructorArguments;
            return args.Count != 1
                ? null
                : args[0].Value;
        }

        /// <summary>
        /// Uses object.Equals on boxed values, so the types must match: an enum argument comes back
        /// as its underlying int, which is why callers pass
        /// (int)ComInterfaceType.InterfaceIsIUnknown.
        /// </summary>
        private static bool HasAttributeValue(Type type, Type attributeType, object value)
            => Equals(GetAttributeValue(type, attributeType), value);

        private static string GetImplementedInterfacesGuids(Type type)
        {
            var guids = type.GetInterfaces()
                .Where(intf => HasAttributeValue(intf, typeof(ComVisibleAttribute), true)
                            && HasAttributeValue(intf, typeof(InterfaceTypeAttribute), (int)ComInterfaceType.InterfaceIsIUnknown))
                .Select(
                    intf => GetAttributeValue(intf, typeof(GuidAttribute)))
                .Where(
                    intf => intf != null);
            // Example: qualifying interfaces with GUIDs A and B give "A,B"; none gives an empty
            // string.
            return string.Join(",", guids);
        }

        private static ConcurrentDictionary<Type, string> guids = new ConcurrentDictionary<Type, string>();

        public static string GetInterfaceGuids(Type type)
        {
            if (!guids.TryGetValue(type, out string ids))
            {
                ids = GetImplementedInterfacesGuids(type);
                // If two threads miss at the same time, both compute; TryAdd keeps the first
                // stored value.
                guids.TryAdd(type, ids);
            }

            return ids;
        }
    }
}
