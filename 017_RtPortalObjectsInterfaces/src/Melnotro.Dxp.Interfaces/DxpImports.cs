using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Melnotro.Dxp.Interfaces
{
    /// <summary>
    /// Functions exported by the host executable itself, resolved from the main module at first use.
    /// Outside the host (no such export) GetDotNetHelperFactory gives null and the ClientApi calls
    /// report no result.
    /// </summary>
    public static class DxpImports
    {
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void GetDotNetHelperFactoryDelegate([MarshalAs(UnmanagedType.Interface)] out RT_DotNetHelperFactory.IDotNetHelperFactory factory);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        private delegate bool ClientApiGetStringDelegate([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] out string result);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
        private static extern IntPtr GetProcAddress(IntPtr module, string procName);

        private static T GetExport<T>(string name) where T : class
        {
            IntPtr address;
            try
            {
                address = GetProcAddress(Process.GetCurrentProcess().MainModule.BaseAddress, name);
            }
            catch (DllNotFoundException)
            {
                return null;
            }
            catch (EntryPointNotFoundException)
            {
                return null;
            }
            return address == IntPtr.Zero ? null : (T)(object)Marshal.GetDelegateForFunctionPointer(address, typeof(T));
        }

        private static readonly Lazy<GetDotNetHelperFactoryDelegate> GetDotNetHelperFactoryExport =
            new Lazy<GetDotNetHelperFactoryDelegate>(() => GetExport<GetDotNetHelperFactoryDelegate>("GetDotNetHelperFactory"));

        private static readonly Lazy<ClientApiGetStringDelegate> GetHelpTopicExport =
            new Lazy<ClientApiGetStringDelegate>(() => GetExport<ClientApiGetStringDelegate>("ClientAPI_GetHelpTopic"));

        private static readonly Lazy<ClientApiGetStringDelegate> GetServerNameExport =
            new Lazy<ClientApiGetStringDelegate>(() => GetExport<ClientApiGetStringDelegate>("ClientAPI_GetServerName"));

        public static RT_DotNetHelperFactory.IDotNetHelperFactory GetDotNetHelperFactory()
        {
            RT_DotNetHelperFactory.IDotNetHelperFactory factory = null;
            GetDotNetHelperFactoryExport.Value?.Invoke(out factory);
            return factory;
        }

        /// <summary>
        /// Looks up the help topic registered for a help alias name.
        /// </summary>
        public static bool ClientApiGetHelpTopic(string aliasName, out string topicName)
        {
            topicName = null;
            var export = GetHelpTopicExport.Value;
            return export != null && export(aliasName, out topicName);
        }

        /// <summary>
        /// Resolves the server name registered for a plug-in package (DLL) file name.
        /// </summary>
        public static bool ClientApiGetServerName(string packageName, out string serverName)
        {
            serverName = null;
            var export = GetServerNameExport.Value;
            return export != null && export(packageName, out serverName);
        }
    }
}
