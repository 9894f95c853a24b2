using System;
using System.Runtime.InteropServices;

// Host types of HeadsUpInterface that the parts refer to; members are those the code calls.
namespace HeadsUpInterface
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProcessStatus
    {
    }

}
