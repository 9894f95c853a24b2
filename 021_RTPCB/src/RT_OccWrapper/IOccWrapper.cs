using System;
using System.Runtime.InteropServices;

// Host types of RT_OccWrapper that the parts refer to; members are those the code calls.
namespace RT_OccWrapper
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOccWrapper
    {
    }

}
