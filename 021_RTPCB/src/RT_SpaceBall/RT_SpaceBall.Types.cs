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

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISpaceBall
    {
        void AddListener(RT_SpaceBall.ISpaceBallListener argListener);
        void RemoveListener(RT_SpaceBall.ISpaceBallListener argListener);
    }

    public enum TSpaceBallVector
    {
    }
}
