/*
 * Declares the handler signatures for a set of COM application events, with one delegate type per
 * event. Most take no arguments and only signal that the event happened. A few pass data: an end
 * status, a button code with two coordinates, an IZDG_DropTargetData interface for the four
 * drag-and-drop events, or four string arrays for two data-change events. Every delegate is hidden
 * from COM, and every parameter is marked input-only.
 */
using System.Runtime.InteropServices;


namespace Lordalia.LE
{
	/// <summary>
	/// ComVisible(false) keeps this delegate type from being exposed to COM, and each delegate
	/// below carries the same attribute.
	/// </summary>
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_CommandResumeEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_CommandSuspendEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_CursorEnterCanvasEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_CursorLeaveCanvasEventHandler();
	/// <summary>
	/// ComAliasName only records the type-library name of the parameter's type so tools can map it
	/// back; it does not change how the value is marshaled.
	/// </summary>
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_DRCEndEventHandler([In, ComAliasName("Lordalia.LE.ZDG_DE_DRC_STATUS")] ZDG_DE_DRC_STATUS endStatus);
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_DataChangeEventHandler();
	/// <summary>
	/// The button arrives as a 16-bit short and the position as two 32-bit ints, all passed by
	/// value.
	/// </summary>
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_DblClickEventHandler([In] short button, [In] int posX, [In] int posY);
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_DesignCloseEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_DesignOpenEventHandler();
	/// <summary>
	/// MarshalAs(UnmanagedType.Interface) passes the data as a COM interface pointer that the
	/// handler reaches through the managed interface; DragLeave, DragOver and Drop below use the
	/// same shape.
	/// </summary>
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_DragEnterEventHandler([In, MarshalAs(UnmanagedType.Interface)] IZDG_DropTargetData pIData);
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_DragLeaveEventHandler([In, MarshalAs(UnmanagedType.Interface)] IZDG_DropTargetData pIData);
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_DragOverEventHandler([In, MarshalAs(UnmanagedType.Interface)] IZDG_DropTargetData pIData);
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_DropEventHandler([In, MarshalAs(UnmanagedType.Interface)] IZDG_DropTargetData pIData);
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_ExtLibRscChangeEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_FileCloseEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_FileCreateEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_FileOpenEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_FileRemoveEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_FileRenameEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_FileUpdateEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_LcdbPathRscChangeEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_MDIChildActivateEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_MDIChildDeactivateEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_MainWindowCloseEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_PathRscChangeEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_PickupObjectEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_ReferenceInitValueChangeEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_ResourceChangeEventHandler();
	/// <summary>
	/// [In] marks the four arrays as input only, so changes a handler makes to them are not copied
	/// back to the caller.
	/// </summary>
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_SchDataPropChangeEventHandler([In] string[] nID, [In] string[] bPropName, [In] string[] Status, [In] string[] cirPath);
	/// <summary>
	/// Same four-string-array shape as the property-change handler above, with different parameter
	/// names.
	/// </summary>
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_SchLargeDataChangeEventHandler([In] string[] cir, [In] string[] sheet, [In] string[] Status, [In] string[] ext);
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_SelectChangeEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_TextEditEndEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_TextEditStartEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_VGateDbChangeEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_VmDataRscAddEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_VmDataRscChangeEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_VmDataRscRemoveEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_WindowActivateEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_WindowDeactivateEventHandler();
	[ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_WindowResizeEventHandler();
}
