/*
 * Holds the state the host reads during a drag: a drag image handle, a source window handle, a
 * cursor handle and a cancel flag. Each is a private field with a matching getter and setter. The
 * derived objects fill in the image and window from the request when they are built.
 */
using System.Runtime.InteropServices;
using RT_DragDrop;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DragDrop
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DragDropObject : IDragDropObject
    {
        private uint dragImageHandler;

        public uint GetDragImage() => dragImageHandler;

        public void SetDragImage(uint value) => dragImageHandler = value;

        private nint sourceWindowHandle;

        public nint GetSourceWindow() => sourceWindowHandle;

        public void SetSourceWindow(nint value) => sourceWindowHandle = value;

        private nuint cursorHandle;

        public nuint GetCursor() => cursorHandle;

        public void SetCursor(nuint value) => cursorHandle = value;

        public void SetCursorIndex(int argValue)
        {

        }

        /// <summary>
        /// Starts as false and changes only through SetCancelDragDrop.
        /// </summary>
        private bool cancelDragDrop;

        public bool GetCancelDragDrop() => cancelDragDrop;

        public void SetCancelDragDrop(bool value) => cancelDragDrop = value;
    }
}
