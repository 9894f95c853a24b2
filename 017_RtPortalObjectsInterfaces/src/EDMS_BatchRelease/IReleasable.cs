using System;
using System.Runtime.InteropServices;

// Host types of EDMS_BatchRelease that the parts refer to; members are those the code calls.
namespace EDMS_BatchRelease
{
    /// <summary>
    /// An object that can be released to a vault (no member is called by the parts).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("15AEA319-D0B3-4CC3-826E-BD19F4A7C442")]
    public interface IReleasable
    {
    }
}
