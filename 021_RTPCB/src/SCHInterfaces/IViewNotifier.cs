/*
 * Declares a COM-visible callback contract through which a view receives notices about a schematic
 * document: update and batch brackets, zoom and redraw requests, per-object add, delete and
 * selection changes, rectangle-based zoom and invalidation, interactive and pointer processes,
 * dragging, and the owning server document. It holds only method signatures, so all behavior lies
 * with implementers. Many members come in Begin/End or Lock/UnLock pairs.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using Rt_Schematic;
using RT_ClientServerInterface;
using RT_InteractiveProcess;

namespace SCHInterfaces
{
	/// <summary>
	/// Exposed as an IUnknown-only COM interface with a fixed GUID, so native clients call members
	/// by their vtable slot; reordering, inserting or removing members changes the slots and breaks
	/// existing callers.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("C2E80D9D-6A54-43A9-8131-527375D48197")]
	public interface IViewNotifier
	{
		void Notify_BeginUpdate();

		void Notify_EndUpdate();

		void Notify_ZoomRedraw();

		void Notify_FullUpdate();

		void Notify_FilterChanging();

		/// <summary>
		/// Both booleans are marshaled as one-byte I1 values instead of the default COM boolean, so
		/// the native side must declare matching one-byte parameters.
		/// </summary>
		void Notify_Export_ToScreen_Show([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGrafObject, TDrawQuality argDrawQuality, [MarshalAs(UnmanagedType.I1)] bool argllowHandles, [MarshalAs(UnmanagedType.I1)] bool argllowGuideLines);

		void Notify_AddGrafObject([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGrafObject);

		void Notify_DeleteGrafObject([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGrafObject);

		void Notify_ZoomOnBoundingRectangle([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGrafObject);

		void Notify_RedrawGrafObject([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGrafObject);

		void Notify_Update_ForGrafObject([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGrafObject);

		void Notify_SelectionChanged([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGrafObject);

		void Notify_SetStateVirtualWorld([In] TCoordRect argCoordRect);

		void Notify_ZoomOnRectangle([In] TCoordRect argCoordRect);

		void Notify_ZoomOnCursor([In] TCoordRect argCoordRect);

		void Notify_InvalidateRectangle([In] TCoordRect argCoordRect);

		void Notify_BatchFastCrossSelectBegin();

		void Notify_BatchFastCrossSelectEnd();

		void Notify_SysBatchFastCrossSelectBegin();

		void Notify_SysBatchFastCrossSelectEnd();

		void Notify_PinChange();

		void Notify_YieldToView();

		void LockNotifications();

		void UnLockNotifications();

		/// <summary>
		/// The working object is typed as object and marshaled as an interface pointer, so any COM
		/// object can be passed.
		/// </summary>
		void InteractiveProcessBegin([In] TInteractiveProcessType argInteractiveProcessType, [In] [MarshalAs(UnmanagedType.Interface)] object argWorkingObject);

		void InteractiveProcessEnd([In] TInteractiveProcessType argInteractiveProcessType, [In] [MarshalAs(UnmanagedType.Interface)] object argWorkingObject);

		void Notify_UnitsChanged();

		void Notify_SchLibraryCurrentPartChanged();

		void PointerProcessBegin();

		void PointerProcessEnd();

		void Notify_ScopeChanged();

		void DraggingBegin();

		void DraggingEnd();

		void Notify_BatchUpdateBegin();

		void Notify_BatchUpdateEnd();

		void Notify_InteractiveProcess([In] TInteractiveProcessType argInteractiveProcessType, [In] int argNotificationCode);

		/// <summary>
		/// The property text crosses the COM boundary as a BSTR.
		/// </summary>
		void Notify_ShowObjectsProperties([In] [MarshalAs(UnmanagedType.Interface)] object argData, [In] [MarshalAs(UnmanagedType.BStr)] string argViewProperties);

		void SetOwner([In] [MarshalAs(UnmanagedType.Interface)] IServerDocument argServerDocument);
	}
}
