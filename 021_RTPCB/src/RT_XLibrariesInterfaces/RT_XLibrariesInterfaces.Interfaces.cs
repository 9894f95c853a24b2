using System;
using System.Runtime.InteropServices;

// Host types of RT_XLibrariesInterfaces that the parts refer to; members are those the code calls.
namespace RT_XLibrariesInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXLibObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXLibLString : IXLibObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXLibReadOnlyDictionaryByString : IXLibObject
    {
    }

}
