// Host API (RT_DragDrop) types the Components panel handles, declared from its call sites.
using System.Runtime.InteropServices;

namespace RT_DragDrop
{
    /// <summary>
    /// A drag-and-drop event of the host, carrying the dragged object.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDragDropNotification : RT_ClientServerInterface.INotification
    {
        int GetCode();

        IDragDropObject GetDragDropObject();
    }

    public enum DragDropNotificationCode
    {
        DragDropFinished = 1,
        /// <summary>
        /// The dragged object is to be placed now (e.g. dropped on a document).
        /// </summary>
        PlaceActiveDragDropObject,
    }
}
