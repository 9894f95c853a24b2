using System;
using System.Runtime.InteropServices;

// Host types of Rt_Comments.Interfaces that the parts refer to; members are those the code calls.
namespace Rt_Comments.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommentThread
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommentList
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommentedDocument2
    {
    }
}
