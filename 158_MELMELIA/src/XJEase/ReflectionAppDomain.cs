/*
 * Creates a separate AppDomain with unrestricted permissions and Melmelia.BinDir as its
 * application base, then builds MarshalByRefObject types inside it, which callers use through
 * proxies. Reflection-only loads in that domain resolve dependencies through the handler. Dispose
 * unloads the whole domain, so calls through proxies from Instantiate fail after that.
 */
using System;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;
using MELMELIA.Common;

namespace MELMELIA.XJEase
{
    class ReflectionAppDomain : IDisposable
    {
        public ReflectionAppDomain(string name = "reflection")
        {
            var permissions = new PermissionSet(PermissionState.Unrestricted);
            var setup = new AppDomainSetup() { ApplicationBase = Melmelia.BinDir };

            m_appDomain = AppDomain.CreateDomain(name, null, setup, permissions);
            m_appDomain.ReflectionOnlyAssemblyResolve += AppDomain_ReflectionOnlyAssemblyResolve;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                // The domain is unloaded only on the first call with disposing true; later calls
                // just set the flag again.
                AppDomain.Unload(m_appDomain);
            }

            m_isDisposed = true;
        }

        public T Instantiate<T>() where T : MarshalByRefObject
        {
            var assemblyPath = typeof(T).Assembly.Location;
            var typeName = typeof(T).FullName;

            // T is loaded from its own assembly's file, so that assembly must have a disk
            // location; the caller gets a proxy to the object in the other domain.
            return (T)m_appDomain.CreateInstanceFromAndUnwrap(assemblyPath, typeName);
        }

        public T Instantiate<T>(params object[] args) where T : MarshalByRefObject
        {
            var assemblyPath = typeof(T).Assembly.Location;
            var typeName = typeof(T).FullName;
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance;

            return (T)m_appDomain.CreateInstanceFromAndUnwrap(
                assemblyPath, typeName, false, flags, null, args, null, null);
        }

        private static Assembly AppDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
        {
            return Assembly.ReflectionOnlyLoad(args.Name);
        }

        private readonly AppDomain m_appDomain;
        private bool m_isDisposed = false;
    }
}
