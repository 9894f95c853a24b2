using System;
using System.Runtime.InteropServices;

// Host types of UpdateOptions.Interfaces that the parts refer to; members are those the code calls.
namespace UpdateOptions.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IModelChanges
    {
    }

}
