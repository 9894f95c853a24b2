using System;
using System.Runtime.InteropServices;

// Host types of RT_SpaceBall that the parts refer to; members are those the code calls.
namespace RT_SpaceBall
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISpaceBallListener
    {
    }

    public enum TSpaceBallVector
    {
    }
}
