using System;
using System.Runtime.InteropServices;

// Host types of RT_InteractiveProcess that the parts refer to; members are those the code calls.
namespace RT_InteractiveProcess
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInteractiveProcess
    {
    }

}
