/*
 * COM-visible data carrier for a vault model being dragged. It holds an item revision, the vault
 * GUID and HRID, a parameter string, a model kind and an offline flag, all fixed at construction.
 * ServerModelPlacer builds it from a placement info and drag details. The drag image, source
 * window, cursor, cancel and symbol flags are mutable through plain getter/setter pairs, and the
 * class has no logic of its own.
 */
using System;
using Rt_EDMS;
using RT_DragDrop;

namespace Melnotro.Edp.Search.Common.X2.DragDropObjects
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class DragDropServerModel : RT_DragDrop2.IDragDropServerModel
    {
        /// <summary>
        /// Already in ULB form: ServerModelPlacer converts it with IUlbConverter.AluRevisionToUlb
        /// before constructing this object.
        /// </summary>
        private readonly IULB_ItemRevision revision;
        private readonly string vaultGuid;
        private readonly string vaultHrid;
        /// <summary>
        /// Built by the placer through StartTimeAsParameters and returned unchanged.
        /// </summary>
        private readonly string parameters;
        /// <summary>
        /// Model kind and offline flag are copied from ServerModelPlacementInfo and are not
        /// interpreted here.
        /// </summary>
        private readonly string modelKind;
        private readonly bool isOfflineMode;
        private uint dragImageHandler;
        private IntPtr sourceWindowHandle;
        /// <summary>
        /// Has no constructor argument, so it stays UIntPtr.Zero until SetCursor is called.
        /// </summary>
        private UIntPtr cursorHandle;
        private bool cancelDragDrop;
        /// <summary>
        /// The symbol flags and the cancel flag start false and change only through their setters.
        /// </summary>
        private bool symbolLoaded;
        private bool symbolDrawn;

        /// <summary>
        /// Takes the source window as IntPtr, whereas the generic component object takes nint; the
        /// two are the same type.
        /// </summary>
        public DragDropServerModel(uint dragImageHandler, IntPtr sourceWindowHandle, IULB_ItemRevision revision, string vaultGuid, string vaultHrid, string parameters, string modelKind, bool isOfflineMode)
        {
            this.dragImageHandler = dragImageHandler;
            this.sourceWindowHandle = sourceWindowHandle;
            this.revision = revision;
            this.vaultGuid = vaultGuid;
            this.vaultHrid = vaultHrid;
            this.parameters = parameters;
            this.modelKind = modelKind;
            this.isOfflineMode = isOfflineMode;
        }

        public IULB_ItemRevision GetRevision()
        {
            return revision;
        }

        public string GetVaultGUID()
        {
            return vaultGuid;
        }

        public string GetVaultHRID()
        {
            return vaultHrid;
        }

        public bool GetIsOfflineMode()
        {
            return isOfflineMode;
        }

        public string GetModelKind()
        {
            return modelKind;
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
