using System;
using System.Runtime.InteropServices;

// Host types of Rt_MelnotroLibrary that the parts refer to; members are those the code calls.
namespace Rt_MelnotroLibrary
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IItemParameter
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Unit();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Value();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMelnotroLibrary
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDItemRevision
    {
    }

}
