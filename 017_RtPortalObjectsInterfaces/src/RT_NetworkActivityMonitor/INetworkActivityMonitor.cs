using System;
using System.Runtime.InteropServices;

// Host types of RT_NetworkActivityMonitor that the parts refer to; members are those the code calls.
namespace RT_NetworkActivityMonitor
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INetworkActivityMonitor
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool AllowedInPreferences(RT_NetworkActivityMonitor.Common.TAllowedNetworkArea argAna_VCS, [MarshalAs(UnmanagedType.I1)] bool argValue1);
    }
}
