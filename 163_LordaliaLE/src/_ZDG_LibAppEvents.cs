/*
 * Declares the COM event interface through which the host application reports its events to
 * managed code. It is imported by its fixed GUID rather than defined here. Each method is one
 * event, and the host reaches it through IDispatch by its DispId, so the DispId numbers, not the
 * order or names of the methods, must match the host's type library. The delegates in the
 * companion files mirror these 38 signatures one for one, so a changed parameter here should
 * change in the matching delegate too. Strings arrive as BSTRs, clicks as a short button plus two
 * int coordinates, and drag events as an IZDG_DropTargetData interface pointer.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
	/// <summary>
	/// FDispatchable together with InterfaceIsIDispatch makes this a pure dispinterface, so no
	/// vtable layout is relied on. The Guid ties it to the host's event interface and must not be
	/// changed.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("D55D1D91-CB3F-11D4-8329-00E02932A7B8")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _ZDG_LibAppEvents
	{
		/// <summary>
		/// PreserveSig and InternalCall mark the method as supplied by the runtime's COM interop
		/// layer, so there is no managed body to edit.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(1)]
		void FileOpen();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(2)]
		void FileClose();

		[DispId(3)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void FileUpdate();

		[DispId(4)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void FileCreate();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(5)]
		void FileRename();

		[DispId(6)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void FileRemove();

		[DispId(7)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void SelectChange();

		[DispId(8)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void ResourceChange();

		/// <summary>
		/// CommandStart, CommandEnd, CommandExecStart and CommandExecEnd each receive cmdName,
		/// marshaled from a BSTR into a managed string. CommandSuspend and CommandResume carry no
		/// arguments.
		/// </summary>
		[DispId(9)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void CommandStart([In][MarshalAs(UnmanagedType.BStr)] string cmdName);

		[DispId(10)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void CommandSuspend();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(11)]
		void CommandResume();

		[DispId(12)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void CommandEnd([In][MarshalAs(UnmanagedType.BStr)] string cmdName);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(13)]
		void CommandExecStart([In][MarshalAs(UnmanagedType.BStr)] string cmdName);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(14)]
		void CommandExecEnd([In][MarshalAs(UnmanagedType.BStr)] string cmdName);

		[DispId(15)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void TextEditStart();

		[DispId(16)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void TextEditEnd();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(17)]
		void PickupObject();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(18)]
		void DataChange();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(19)]
		void CursorEnterCanvas();

		[DispId(20)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void CursorLeaveCanvas();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(21)]
		void MDIChildActivate();

		[DispId(22)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void MDIChildDeactivate();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(23)]
		void WindowActivate();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(24)]
		void WindowDeactivate();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(25)]
		void WindowResize();

		/// <summary>
		/// button arrives as a 16-bit short and posX and posY as 32-bit ints. DblClick, at DispId
		/// 27, takes the same three parameters in the same order.
		/// </summary>
		[DispId(26)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Click([In] short button, [In] int posX, [In] int posY);

		[DispId(27)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void DblClick([In] short button, [In] int posX, [In] int posY);

		[DispId(28)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void LibraryOpen();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(29)]
		void LibraryClose();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(30)]
		void MainWindowClose();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(31)]
		void PathRscChange();

		[DispId(32)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void ExtLibRscChange();

		/// <summary>
		/// No event is declared for DispId 33, so the numbering jumps from 32 to 34. Both sheet
		/// events pass fileName as a BSTR.
		/// </summary>
		[DispId(34)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void BeforeSheetClose([In][MarshalAs(UnmanagedType.BStr)] string fileName);

		[DispId(35)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void BeforeSheetUpdate([In][MarshalAs(UnmanagedType.BStr)] string fileName);

		/// <summary>
		/// The drag events take DispIds 45 to 48, leaving 36 to 44 undeclared. All four receive
		/// pIData as a COM interface pointer through UnmanagedType.Interface.
		/// </summary>
		[DispId(45)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void DragEnter([In][MarshalAs(UnmanagedType.Interface)] IZDG_DropTargetData pIData);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(46)]
		void DragOver([In][MarshalAs(UnmanagedType.Interface)] IZDG_DropTargetData pIData);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(47)]
		void DragLeave([In][MarshalAs(UnmanagedType.Interface)] IZDG_DropTargetData pIData);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(48)]
		void Drop([In][MarshalAs(UnmanagedType.Interface)] IZDG_DropTargetData pIData);
	}
}
