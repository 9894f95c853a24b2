using System;
using System.Runtime.InteropServices;

// Host types of PcbDotNetHelperFactory that the parts refer to; members are those the code calls.
namespace PcbDotNetHelperFactory
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPcbDotNetHelperFactory
    {
        PcbDotNetHelperFactory.IDragDropPadViaTemplateList CreateDragDropPadViaTemplateList();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDragDropPadViaTemplateList
    {
    }
}
