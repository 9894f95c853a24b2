using System.Runtime.InteropServices;

namespace RT_DragDrop
{
    /// <summary>A document dragged from the Projects panel: its path and document kind.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDocumentDragDropInfo : IDragDropObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDocumentPath();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDocumentKind();
    }
}
