using System;
using System.Runtime.InteropServices;

// Host types of CrossInfoInterfaces that the parts refer to; members are those the code calls.
namespace CrossInfoInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScopeInfo
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISymbolTypeInfo
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICodeExplorerHandler
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISetScopeInfo
    {
    }

}
