/*
 * Loads a native library from the system special folder, calls its exported GetSpaceBall function
 * and caches the returned COM object for all callers. The lock lets only one caller at a time run
 * the check and the load. A missing file, a missing export or an object that is not an ISpaceBall
 * leaves the cache null, so the load is tried again on the next call.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using DXP;
using RT_SpaceBall;

namespace Melnotro.Edp.Classes.Utils {
    public static class SpaceBallFactory {
        private static readonly object lockObj = new object();
        private static ISpaceBall spaceBall;

        public static ISpaceBall GetSpaceBall() {
            lock (lockObj) {
                if (spaceBall != null)
                    return spaceBall;

                IntPtr libHandle = IntPtr.Zero;
                var path = GetSpaceNavigatorPath();
                if (File.Exists(path))
                    libHandle = WindowsAPI.LoadLibrary(path);

                if (libHandle != IntPtr.Zero) {
                    if (WindowsAPI.GetFunctionAddress(libHandle, "GetSpaceBall", typeof(GetSpaceBallAPI)) is GetSpaceBallAPI getSpaceBallAPI) {
                        // The function's return value is ignored; only the out pointer is turned
                        // into the managed object.
                        getSpaceBallAPI(out var unkPtr);
                        spaceBall = Marshal.GetObjectForIUnknown(unkPtr) as ISpaceBall;
                    }
                }

                return spaceBall;
            }
        }

        private static string GetSpaceNavigatorPath() {
            return Path.Combine(GlobalVars.Client.GetClientAPI().SpecialFolder_MelnotroSystem(), "SpaceNavigator.dll");
        }

        internal delegate ISpaceBall GetSpaceBallAPI(out IntPtr ptr);
    }
}
