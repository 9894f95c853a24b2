using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Melnotro.Dxp.Interfaces
{
    /// <summary>
    /// A function exported by a native module, bound to a delegate type.
    /// </summary>
    public sealed class ExternalMethod<T>
        where T : class
    {
        public ExternalMethod(T method)
        {
            Method = method;
        }

        public T Method { get; }
    }

    public static class ExternalMethodExtensions
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "GetProcAddress")]
        private static extern IntPtr GetProcAddress(IntPtr module, string procName);

        /// <summary>
        /// Binds an export of the given module; throws when the module has no such export.
        /// </summary>
        public static ExternalMethod<T> GetProcedure<T>(this ProcessModule module, string name)
            where T : class
        {
            var address = GetProcAddress(module.BaseAddress, name);
            if (address == IntPtr.Zero)
            {
                throw new EntryPointNotFoundException(name + " is not exported by " + module.ModuleName);
            }

            return new ExternalMethod<T>(Marshal.GetDelegateForFunctionPointer(address, typeof(T)) as T);
        }
    }
}
