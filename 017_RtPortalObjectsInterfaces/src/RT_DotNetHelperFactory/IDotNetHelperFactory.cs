using System;
using System.Runtime.InteropServices;

// Host types of RT_DotNetHelperFactory that the parts refer to; members are those the code calls.
namespace RT_DotNetHelperFactory
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDotNetHelperFactory
    {
        /// <summary>Without a list, the adapter holds a new empty one.</summary>
        RT_InterfaceListAdapter.IInterfaceListAdapter CreateInterfaceListAdapter(rt_basic.IInterfaceList argList = null);
        RT_DotNetHelperFactory.IScreenAdapter CreateScreenAdapter();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScreenAdapter
    {
        object GetCursors(int argCursorId); // return type not evident from the callers
    }
}
