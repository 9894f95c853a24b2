using System;
using System.Runtime.InteropServices;

// Host types of Rt_PinInfo.Interfaces that the parts refer to; members are those the code calls.
namespace Rt_PinInfo.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPinTableField
    {
    }

}
