/*
 * Tree view with a context menu, drag-and-drop and double-click events, selection and content
 * clearing, a disposable updater and client coordinate conversion.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public interface ITreeControl
    {
        ContextMenuStrip ContextMenuStrip { get; set; }
        event ItemDragEventHandler ItemDrag;
        event DragEventHandler DragDrop;
        event DragEventHandler DragEnter;
        event System.EventHandler DoubleClick;

        void ClearSelection();
        void Clear();
        System.IDisposable GetUpdater();
        System.Drawing.Point PointToClient(System.Drawing.Point p);
    }
}
