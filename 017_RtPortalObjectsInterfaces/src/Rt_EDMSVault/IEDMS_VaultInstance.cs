using System;
using System.Runtime.InteropServices;

// Host types of Rt_EDMSVault that the parts refer to; members are those the code calls.
namespace Rt_EDMSVault
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_VaultInstance
    {
    }

}
