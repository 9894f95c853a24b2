/*
 * Resolves a full class name to a type in the assembly that defines T, and throws
 * ArgumentException unless the type exists there and derives from T.
 */
using System;
using System.Reflection;

namespace MELMELIA.AppsCommon.Screens
{
    public static class ScreenUtils
    {
        public static Type GetScreenTypeFromClassName<T>(string className)
        {
            Assembly assembly = typeof(T).Assembly;
            Type type = assembly.GetType(className);
            if (type == null)
            {
                throw new ArgumentException("Invalid screen class name: " + className);
            }
            // IsSubclassOf is false for T itself, so passing T's own name is rejected.
            if (!type.IsSubclassOf(typeof(T)))
            {
                throw new ArgumentException(string.Format("Type {0} is not a Screen", type.FullName));
            }
            return type;
        }
    }
}
