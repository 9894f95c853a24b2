using System;
using System.Runtime.InteropServices;

// Host types of RT_ProjectDialogs that the parts refer to; members are those the code calls.
namespace RT_ProjectDialogs
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMakeAvailableOnServerProjectDialog
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IServerConnectionDialog
    {
    }

}
