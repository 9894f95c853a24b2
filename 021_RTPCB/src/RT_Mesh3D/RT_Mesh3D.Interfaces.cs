using System;
using System.Runtime.InteropServices;

// Host types of RT_Mesh3D that the parts refer to; members are those the code calls.
namespace RT_Mesh3D
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMeshFaceFilter
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IIndexIterator
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITriangleTreeNodeDFSIterator
    {
    }

}
