using System;
using System.Runtime.InteropServices;

// Host types of PcbDotNetHelperFactory that the parts refer to; members are those the code calls.
namespace PcbDotNetHelperFactory
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPcbDotNetHelperFactory
    {
        PadViaLibraryDragDrop.IDragDropPadViaTemplateList CreateDragDropPadViaTemplateList();
        RT_PCB.IPCB_Board CreateBoard();
        RT_PCB.IPCB_Group CreateGroup();
    }
}

namespace PadViaLibraryDragDrop
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDragDropPadViaTemplateList
    {
        void InsertTemplate(IntPtr argTemplate);
        int GetState_Count();
        void SetCancelDragDrop([MarshalAs(UnmanagedType.I1)] bool argCancel);
    }
}
