using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace DXP
{
    /// <summary>
    /// Who holds ownership of documents (computer and user) and which files; Utils groups the
    /// "owned by other" warnings by it.
    /// </summary>
    internal class Owner
    {
        public Owner(string computerName, string userName)
        {
            ComputerName = computerName;
            UserName = userName;
            Files = new List<string>();
        }

        public string ComputerName { get; }
        public string UserName { get; }
        public List<string> Files { get; }

        public string Key
        {
            get { return ComputerName + "/" + UserName; }
        }
    }

    /// <summary>
    /// One level of the status-bar progress stack (Utils.Percent* and marquee operations).
    /// </summary>
    public class TPercentState
    {
        public int TotalPercentCount { get; set; }
        public int CurrentPercentCount { get; set; }
        public int OldPercent { get; set; }
        public bool Marquee { get; set; }
    }

    public static class NativeMD5
    {
        public static byte[] GetHash(byte[] input)
        {
            using (var md5 = MD5.Create())
            {
                return md5.ComputeHash(input);
            }
        }
    }

    /// <summary>
    /// Loading of native libraries and their exports. Where the system has no such loader (off
    /// Windows) nothing loads and the handles and addresses are zero.
    /// </summary>
    public static class WindowsAPI
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "LoadLibraryW")]
        private static extern IntPtr NativeLoadLibrary(string fileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "GetProcAddress")]
        private static extern IntPtr NativeGetProcAddress(IntPtr module, string procName);

        public static IntPtr LoadLibrary(string fileName)
        {
            try
            {
                return NativeLoadLibrary(fileName);
            }
            catch (DllNotFoundException)
            {
                return IntPtr.Zero;
            }
            catch (EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
        }

        public static IntPtr GetProcAddress(IntPtr module, string procName)
        {
            if (module == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }
            try
            {
                return NativeGetProcAddress(module, procName);
            }
            catch (DllNotFoundException)
            {
                return IntPtr.Zero;
            }
            catch (EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// The export as a delegate of the given type, or null when the library has no such export.
        /// </summary>
        public static Delegate GetFunctionAddress(IntPtr module, string procName, Type delegateType)
        {
            var address = GetProcAddress(module, procName);
            return address == IntPtr.Zero ? null : Marshal.GetDelegateForFunctionPointer(address, delegateType);
        }
    }

    /// <summary>
    /// Native interfaces behind the managed wrappers the host hands out.
    /// </summary>
    public static class DxpSdkLibrary
    {
        /// <summary>
        /// The object itself when it already is a T; for a COM object the interface T asked of it
        /// by its GUID; otherwise null.
        /// </summary>
        public static T GetHardInterfaceByDispatch<T>(object instance) where T : class
        {
            var direct = instance as T;
            if (direct != null || instance == null || !Marshal.IsComObject(instance))
            {
                return direct;
            }

            var unknown = Marshal.GetIUnknownForObject(instance);
            try
            {
                var iid = typeof(T).GUID;
                IntPtr pointer;
                if (Marshal.QueryInterface(unknown, ref iid, out pointer) != 0)
                {
                    return null;
                }
                try
                {
                    return Marshal.GetObjectForIUnknown(pointer) as T;
                }
                finally
                {
                    Marshal.Release(pointer);
                }
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }
    }
}
