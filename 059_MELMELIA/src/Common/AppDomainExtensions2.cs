using System;
using System.Reflection;

namespace MELMELIA.Common
{
    /// <summary>
    /// Typed wrapper over AppDomain.CreateInstanceAndUnwrap.
    /// </summary>
    public static class AppDomainExtensions2
    {
        /// <summary>
        /// An extension method that creates a new instance of the specified type <typeparamref name="T"/> in an application domain <paramref name="domain"/>
        /// </summary>
        /// <typeparam name="T">The type of object to create</typeparam>
        /// <param name="domain">The domain in which to create the object</param>
        /// <param name="ctorArgs">The constructor arguments</param>
        /// <returns>An instance of the specified type</returns>
        public static T CreateInstanceAndUnwrap<T>(this AppDomain domain, params object[] ctorArgs)
        {
            // NonPublic is included so private nested types with non-public constructors can be
            // created; the type's assembly must be loadable in the target domain.
            return (T)domain.CreateInstanceAndUnwrap(
                typeof(T).Assembly.FullName,
                typeof(T).FullName,
                false,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance,
                null,
                ctorArgs,
                null,
                null);
        }
    }
}
