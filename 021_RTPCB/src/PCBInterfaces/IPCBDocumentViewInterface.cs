/*
 * COM-visible IUnknown interface that hands a document view the graphical view object it should
 * draw through.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
    [Guid("DC480A97-BF6D-4387-90B6-943574970B87")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCBDocumentViewInterface
    {
        void SetGraphicalView([MarshalAs(UnmanagedType.Interface), In] GraphicalInterface.IPCBGraphicalViewInterface argView);
    }
}
