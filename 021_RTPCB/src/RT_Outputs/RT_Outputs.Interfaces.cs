using System;
using System.Runtime.InteropServices;

// Host types of RT_Outputs that the parts refer to; members are those the code calls.
namespace RT_Outputs
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGeneratedPageMetafile
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGeneratedPageMetafile2 : IGeneratedPageMetafile
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITOCNode
    {
    }

}
