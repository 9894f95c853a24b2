/*
 * Extension methods that look up a public method or property by name on an object's runtime type.
 * Each hit is remembered in a static cache keyed by type and then by name, so repeated lookups
 * skip reflection. HasMethod and HasProperty follow the same steps: get or create the type's name
 * map, return a cached entry if there is one, otherwise ask reflection and cache the member only
 * if it was found. GetPropertyValue builds on HasProperty to read a value by name, and returns
 * null when no such property exists.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Melnotro.Designer.SystemDesign.Helpers
{
    public static class ObjectHelper
    {
        #region Members

        /// <summary>
        /// The outer key is the runtime type, not the static type at the call site. Names inside
        /// each map are compared case-sensitively, just as reflection lookups are.
        /// </summary>
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static readonly Dictionary<Type, Dictionary<string, PropertyInfo>> propertyCache = new Dictionary<Type, Dictionary<string, PropertyInfo>>();

        #endregion

        #region Methods

        public static bool HasMethod(this object objectToCheck, string methodName, out MethodInfo method)
        {
            method = null;
            // GetType on a null receiver throws NullReferenceException, so objectToCheck must not
            // be null.
            var type = objectToCheck.GetType();
            // An inner map is created on a type's first lookup. Later calls for the same type
            // share it.
            if (!methodCache.ContainsKey(type))
            {
                methodCache.Add(type, new Dictionary<string, MethodInfo>());
            }
            Dictionary<string, MethodInfo> methods = methodCache[type];
            if (methods.ContainsKey(methodName))
            {
                method = methods[methodName];
                return true;
            }

            try
            {
                // Type.GetMethod(string) searches public instance and static methods. It throws
                // AmbiguousMatchException when the name has several overloads.
                method = type.GetMethod(methodName);
                if (method != null)
                {
                    methods.Add(methodName, method);
                    return true;
                }
            }
            catch (AmbiguousMatchException)
            {
                method = null;
                return true;
            }
            // Misses are not cached, so an absent name is looked up through reflection again on
            // every call.
            return false;
        }

        public static bool HasProperty(this object objectToCheck, string propertyName, out PropertyInfo property)
        {
            property = null;
            var type = objectToCheck.GetType();
            if (!propertyCache.ContainsKey(type))
            {
                propertyCache.Add(type, new Dictionary<string, PropertyInfo>());
            }
            Dictionary<string, PropertyInfo> properties = propertyCache[type];
            if (properties.ContainsKey(propertyName))
            {
                property = properties[propertyName];
                return true;
            }

            try
            {
                // Type.GetProperty(string) finds only public properties. It throws
                // AmbiguousMatchException when several properties share the name, for example
                // through new-hiding in a derived class.
                property = type.GetProperty(propertyName);
                if (property != null)
                {
                    properties.Add(propertyName, property);
                    return true;
                }
            }
            catch (AmbiguousMatchException)
            {
                property = null;
                return true;
            }
            return false;
        }

        public static object GetPropertyValue(this object @object, string propertyName)
        {
            PropertyInfo property = null;
            if (HasProperty(@object, propertyName, out property))
            {
                // Reads the value through the cached PropertyInfo. An indexed property would need
                // index arguments that this call does not pass.
                return property.GetValue(@object);
            }

            return null;
        }

        #endregion
    }
}
