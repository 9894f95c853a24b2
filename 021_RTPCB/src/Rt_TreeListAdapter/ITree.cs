using System;
using System.Runtime.InteropServices;

// Host types of Rt_TreeListAdapter that the parts refer to; members are those the code calls.
namespace Rt_TreeListAdapter
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITree
    {
    }

}
