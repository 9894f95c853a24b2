/*
 * Declares a COM-visible drag-drop interface for an offline vault component. It has getter and
 * setter pairs for footprint and symbol flags, vault GUID and HRID, the item revision, child
 * revision and child link lists, a folder, a part ID, a footprint GUID and a data-ready flag. The
 * base members are restated with new at the top, because the IUnknown vtable follows this
 * interface's own declaration order and does not include inherited members.
 */
#pragma warning disable 1591

namespace RT_DragDrop2
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("B51D3B27-40B9-40C4-B00C-0FB54120EEC1")]
    public interface IDragDropOfflineVaultComponent : RT_DragDrop.IDragDropObject
    {
        // Properties:
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetCancelDragDrop();
        /// <summary>
        /// GetSourceWindow returns nint here and IntPtr in the base. Both share the same runtime
        /// representation, so the restated signature keeps the same native shape.
        /// </summary>
        new nuint GetCursor();
        new uint GetDragImage();
        new nint GetSourceWindow();

        new void SetCancelDragDrop([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        new void SetCursor([System.Runtime.InteropServices.In]nuint argValue);
        new void SetDragImage([System.Runtime.InteropServices.In]uint argValue);
        new void SetSourceWindow([System.Runtime.InteropServices.In]nint argValue);

        new void SetCursorIndex([System.Runtime.InteropServices.In]int argValue);

        /// <summary>
        /// Each getter is followed directly by its setter. Inserting a member anywhere shifts the
        /// slot of every later pair for native code built against this layout.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetFootprintDrawn();
        void SetFootprintDrawn([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetFootprintLoaded();
        void SetFootprintLoaded([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSymbolDrawn();
        void SetSymbolDrawn([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSymbolLoaded();
        void SetSymbolLoaded([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetVaultGUID();
        /// <summary>
        /// String setters take In BSTRs. The marshaller allocates a BSTR for the call and frees it
        /// afterwards, so a callee that keeps the value must copy it.
        /// </summary>
        void SetVaultGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetVaultHRID();
        void SetVaultHRID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevision GetRevision();
        /// <summary>
        /// The revision is passed as an interface pointer, so the callee receives a reference to
        /// the caller's object.
        /// </summary>
        void SetRevision([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IULB_ItemRevision argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_CommonInterfaces.IInterfaces GetChildRevisionList();
        void SetChildRevisionList([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_CommonInterfaces.IInterfaces argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_CommonInterfaces.IInterfaces GetChildRevisionLinkList();
        void SetChildRevisionLinkList([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_CommonInterfaces.IInterfaces argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_Folder GetConfigVisibilityFolder();
        void SetConfigVisibilityFolder([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IULB_Folder argValue);
        /// <summary>
        /// The part ID is a plain 32-bit int with no MarshalAs, so it crosses unchanged as a
        /// four-byte integer.
        /// </summary>
        int GetPartID();
        void SetPartID(int argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFootprintGUID();
        void SetFootprintGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// Like the other flags, the data-ready flag is a one-byte bool because of MarshalAs(I1).
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetDataReady();
        void SetDataReady([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
    }
}
