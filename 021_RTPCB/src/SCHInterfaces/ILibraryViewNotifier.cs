/*
 * Declares the COM callback contract through which a library view is told about changes. The calls
 * cover update brackets, zooming, adding, deleting and redrawing objects, selection, batch
 * cross-select, and interactive, pointer and dragging phases. They also cover component-level
 * events such as add, remove, rename and current-part changes. It extends IViewNotifier and is
 * tied to a server document through SetOwner. Being InterfaceIsIUnknown, callers reach each method
 * by its slot position, so the member order below is part of the binary contract, just as the Guid
 * is.
 */
namespace SCHInterfaces {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Represents the _ILibraryViewNotifier Interface
    /// </summary>
    [ComVisible(true)]
    [Guid("1223C40C-9490-4D41-B71B-7B2C45607D7E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILibraryViewNotifier : SCHInterfaces.IViewNotifier {
        
        /// <summary>
        /// Paired with Notify_EndUpdate; neither takes an argument, so a notifier that must match
        /// begins with ends has to count them itself.
        /// </summary>
        void Notify_BeginUpdate();
        
        void Notify_EndUpdate();
        
        void Notify_ZoomRedraw();
        
        void Notify_FullUpdate();
        
        void Notify_FilterChanging();
        
        /// <summary>
        /// argllowHandles and argllowGuideLines are marshaled as one-byte booleans
        /// (UnmanagedType.I1) rather than the four-byte default, so the native side must declare
        /// them as single bytes; the object to draw arrives as a COM interface pointer.
        /// </summary>
        void Notify_Export_ToScreen_Show(
                    [In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGrafObject, 
                    Rt_Schematic.TDrawQuality argDrawQuality, 
                    [MarshalAs(UnmanagedType.I1)] bool argllowHandles, 
                    [MarshalAs(UnmanagedType.I1)] bool argllowGuideLines);
        
        /// <summary>
        /// This and the five methods after it each take a single graphical object as an interface
        /// pointer, naming exactly which object the notification concerns.
        /// </summary>
        void Notify_AddGrafObject([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGrafObject);
        
        void Notify_DeleteGrafObject([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGrafObject);
        
        void Notify_ZoomOnBoundingRectangle([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGrafObject);
        
        void Notify_RedrawGrafObject([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGrafObject);
        
        void Notify_Update_ForGrafObject([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGrafObject);
        
        void Notify_SelectionChanged([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGrafObject);
        
        /// <summary>
        /// These four TCoordRect methods take the rectangle as a value type marked [In], so the
        /// view works on its own copy and nothing it changes flows back to the caller.
        /// </summary>
        void Notify_SetStateVirtualWorld([In()] Basic.TCoordRect argCoordRect);
        
        void Notify_ZoomOnRectangle([In()] Basic.TCoordRect argCoordRect);
        
        void Notify_ZoomOnCursor([In()] Basic.TCoordRect argCoordRect);
        
        void Notify_InvalidateRectangle([In()] Basic.TCoordRect argCoordRect);
        
        /// <summary>
        /// There are two separate begin/end pairs for fast cross-select batches, a plain one and a
        /// Sys-prefixed one, each occupying its own slots.
        /// </summary>
        void Notify_BatchFastCrossSelectBegin();
        
        void Notify_BatchFastCrossSelectEnd();
        
        void Notify_SysBatchFastCrossSelectBegin();
        
        void Notify_SysBatchFastCrossSelectEnd();
        
        void Notify_PinChange();
        
        void Notify_YieldToView();
        
        void LockNotifications();
        
        void UnLockNotifications();

        /// <summary>
        /// InteractiveProcessBegin and InteractiveProcessEnd take the same two arguments; the
        /// working object is typed only as object and marshaled as an interface pointer, so any COM
        /// object can be passed.
        /// </summary>
        void InteractiveProcessBegin(
                    [In()] RT_InteractiveProcess.TInteractiveProcessType argInteractiveProcessType, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] object argWorkingObject);

        void InteractiveProcessEnd(
                    [In()] RT_InteractiveProcess.TInteractiveProcessType argInteractiveProcessType, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] object argWorkingObject);

        void Notify_UnitsChanged();
        
        void Notify_SchLibraryCurrentPartChanged();
        
        void PointerProcessBegin();
        
        void PointerProcessEnd();
        
        void Notify_ScopeChanged();
        
        void DraggingBegin();
        
        void DraggingEnd();
        
        void Notify_BatchUpdateBegin();
        
        void Notify_BatchUpdateEnd();

        /// <summary>
        /// Unlike the begin/end pair above, this passes a bare int code alongside the process type,
        /// with no typed meaning attached in this declaration.
        /// </summary>
        void Notify_InteractiveProcess(
                    [In()] RT_InteractiveProcess.TInteractiveProcessType argInteractiveProcessType, 
                    [In()] int argNotificationCode);
        
        /// <summary>
        /// argData is an untyped interface pointer and argViewProperties a BSTR, the
        /// length-prefixed COM string.
        /// </summary>
        void Notify_ShowObjectsProperties(
                    [In()] [MarshalAs(UnmanagedType.Interface)] object argData, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string argViewProperties);
        
        /// <summary>
        /// Binds the notifier to its server document; no other notification here carries a document
        /// reference of its own.
        /// </summary>
        void SetOwner([In()] [MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IServerDocument argServerDocument);
        
        void Notify_AddComponent([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ISchComponent argSchComponent);
        
        void Notify_RemoveComponent([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ISchComponent argSchComponent);
        
        void Notify_RemoveCurrentPart([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ISchComponent argSchComponent);

        void Notify_RemoveCurrentDisplayMode([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ISchComponent argSchComponent);
        
        /// <summary>
        /// A rename is described by old and new library reference strings, both BSTRs, rather than
        /// by the component object.
        /// </summary>
        void Notify_RenameComponent(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string argOldLibReference, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string argNewLibReference);
        
        /// <summary>
        /// Notify_StoreZoomingInfo and Notify_ClearZoomingInfo form a store/clear pair around one
        /// TMyRect value passed by copy.
        /// </summary>
        void Notify_StoreZoomingInfo([In()] Rt_Schematic.TMyRect argZoomRect);
        
        void Notify_ClearZoomingInfo();
        
        void Notify_ZoomComponent();
    }
}
