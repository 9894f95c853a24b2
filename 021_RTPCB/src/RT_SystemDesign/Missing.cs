using System;
using System.Runtime.InteropServices;

// Host types of Rt_SystemDesign that the parts refer to; members are those the code calls.
namespace Rt_SystemDesign
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISelectableObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISystemDesignServerDrawingDocument
    {
    }
}
