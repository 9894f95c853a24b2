namespace Rt_Schematic {
using System;
using System.Runtime.InteropServices;
using RT_CommonInterfaces;
using rt_basic;


/// <summary>
///This interface is exclusively to be exposed through CoMelnotroCommandManagers, and provides for creation and management of Command Managers
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Guid("CF6C19C8-41DA-44AA-B614-FE27F4066C98")]
[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
public interface ISchCommandManagerFactory
{
/// <summary>
/// Constructs a Command Manager for the currently active schematic document, which resides in the project as specified by the project path.
/// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchCommandManager GetCommandManager([In, MarshalAs(UnmanagedType.BStr)] string argProjectPath, [In, MarshalAs(UnmanagedType.BStr)] string argDocumentPath);

/// <summary>
/// Constructs an IWidePattern for Drag &amp; Dropping objects between two frames.  For use with Drag/Dropping from one frame to another.
/// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    object GetDragGroup();

/// <summary>
/// Constructs an IWideDragDrop for processing the dropping of Drag/Drop items onto a Schematic Graph
/// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    object GetDragDropTarget([In, MarshalAs(UnmanagedType.Interface)] object argDocument, [In, MarshalAs(UnmanagedType.Interface)] object argPainter);

}
}
