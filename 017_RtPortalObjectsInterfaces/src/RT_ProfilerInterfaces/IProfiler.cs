using System;
using System.Runtime.InteropServices;

// Host types of RT_ProfilerInterfaces that the parts refer to; members are those the code calls.
namespace RT_ProfilerInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProfiler
    {
    }

}
