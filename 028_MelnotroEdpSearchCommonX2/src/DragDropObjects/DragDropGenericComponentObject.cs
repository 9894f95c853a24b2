/*
 * COM-visible data carrier handed to the drag-and-drop interface when a generic component is
 * dragged. The vault, symbol, template, footprint and parameter strings are fixed at construction
 * and can only be read back. The drag image, source window, cursor, symbol-loaded, symbol-drawn
 * and cancel values are mutable state exposed through getter/setter pairs. Each of these methods
 * stores or returns a field and nothing more.
 */
using System;
using RT_DragDrop;

namespace Melnotro.Edp.Search.Common.X2.DragDropObjects
{
    /// <summary>
    /// ComVisible combined with ClassInterfaceType.None exposes the object to COM only through the
    /// implemented drag-drop interface, with no generated class interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class DragDropGenericComponentObject : RT_DragDrop2.IDragDropGenericComponentObject
    {
        /// <summary>
        /// The identity fields are readonly, so a consumer can query which component is being
        /// dragged but cannot change it.
        /// </summary>
        private readonly string vaultGuid;
        private readonly string symbolGuid;
        private readonly string symbolRevisionGuid;
        private readonly string templateGuid;
        private readonly string parameters;
        private readonly string footprintGuid;
        private readonly string footprintRevisionGuid;
        /// <summary>
        /// Both symbol flags start false and change only through their setters.
        /// </summary>
        private bool symbolLoaded;
        private bool symbolDrawn;
        /// <summary>
        /// Starts as the constructor value and can be replaced through SetDragImage during the
        /// drag.
        /// </summary>
        private uint dragImageHandler;
        /// <summary>
        /// The constructor takes this as nint, which is the same type as IntPtr.
        /// </summary>
        private IntPtr sourceWindowHandle;
        /// <summary>
        /// Has no constructor argument, so it stays UIntPtr.Zero until SetCursor is called.
        /// </summary>
        private UIntPtr cursorHandle;
        /// <summary>
        /// Starts false and is only stored and returned here. This class never acts on it.
        /// </summary>
        private bool cancelDragDrop;

        /// <summary>
        /// Arguments are stored as given, without null or format checks, so null or empty GUIDs
        /// reach the getters unchanged.
        /// </summary>
        public DragDropGenericComponentObject(uint dragImageHandler, nint sourceWindowHandle, string vaultGuid, string symbolGuid, string symbolRevisionGuid, string templateGuid,
            string parameters, string footprintGuid, string footprintRevisionGuid)
        {
            this.dragImageHandler = dragImageHandler;
            this.sourceWindowHandle = sourceWindowHandle;
            this.vaultGuid = vaultGuid;
            this.symbolGuid = symbolGuid;
            this.symbolRevisionGuid = symbolRevisionGuid;
            this.templateGuid = templateGuid;
            this.parameters = parameters;
            this.footprintGuid = footprintGuid;
            this.footprintRevisionGuid = footprintRevisionGuid;
        }

        public string GetVaultGUID()
        {
            return vaultGuid;
        }

        public string GetSymbolGUID()
        {
            return symbolGuid;
        }

        public string GetSymbolRevisionGUID()
        {
           return symbolRevisionGuid;
        }

        public string GetTemplateGUID()
        {
            return templateGuid;
        }

        public string GetFootprintGUID()
        {
            return footprintGuid;
        }

        public string GetFootprintRevisionGUID()
        {
            return footprintRevisionGuid;
        }

        public string GetParameters()
        {
            return parameters;
        }

        public uint GetDragImage()
        {
            return dragImageHandler;
        }

        public void SetDragImage(uint value)
        {
            dragImageHandler = value;
        }

        public IntPtr GetSourceWindow()
        {
            return sourceWindowHandle;
        }

        public void SetSourceWindow(IntPtr value)
        {
            sourceWindowHandle = value;
        }

        public UIntPtr GetCursor()
        {
            return cursorHandle;
        }

        public void SetCursor(UIntPtr value)
        {
            cursorHandle = value;
        }

        public void SetCursorIndex(int argValue)
        {
        }

        public bool GetSymbolDrawn()
        {
            return symbolDrawn;
        }

        public void SetSymbolDrawn(bool argValue)
        {
            symbolDrawn = argValue;
        }

        public bool GetSymbolLoaded()
        {
           return symbolLoaded;
        }

        public void SetSymbolLoaded(bool argValue)
        {
            symbolLoaded = argValue;
        }

        public bool GetCancelDragDrop()
        {
            return cancelDragDrop;
        }

        public void SetCancelDragDrop(bool value)
        {
            cancelDragDrop = value;
        }
    }
}
