/*
 * Exposes over COM a profiling switch plus two ways to get a profiler: the default instance or a
 * further one from CreateProfiler.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_ProfilerInterfaces {
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("BD3DEE69-BFA5-4686-A8C1-FC0937E76047")]
    public interface IProfilerManager {
        /// <summary>
        /// I1 marshals the flag as a one-byte boolean, not the default four-byte Win32 BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetProfilingEnabled();

        [return: MarshalAs(UnmanagedType.Interface)]
        IProfiler GetDefaultProfiler();

        [return: MarshalAs(UnmanagedType.Interface)]
        IProfiler CreateProfiler();
    }
}
