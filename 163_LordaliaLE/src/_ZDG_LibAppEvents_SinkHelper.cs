#pragma warning disable 1591
namespace Lordalia.LE
{
#region 警告レベル4をサポートしない言語の場合、警告CS3008を抑制します
#pragma warning disable 3008
#if _MSC_VER
#pragma warning disable 3005
#endif
#endregion
	[global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
	[global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	public sealed class _ZDG_LibAppEvents_SinkHelper : _ZDG_LibAppEvents
	{

		public int m_dwCookie;

		public _ZDG_LibAppEvents_BeforeSheetCloseEventHandler m_BeforeSheetCloseDelegate;

		public _ZDG_LibAppEvents_BeforeSheetUpdateEventHandler m_BeforeSheetUpdateDelegate;

		public _ZDG_LibAppEvents_DragEnterEventHandler m_DragEnterDelegate;

		public _ZDG_LibAppEvents_DragOverEventHandler m_DragOverDelegate;

		public _ZDG_LibAppEvents_DragLeaveEventHandler m_DragLeaveDelegate;

		public _ZDG_LibAppEvents_DropEventHandler m_DropDelegate;

		public _ZDG_LibAppEvents_FileOpenEventHandler m_FileOpenDelegate;

		public _ZDG_LibAppEvents_FileCloseEventHandler m_FileCloseDelegate;

		public _ZDG_LibAppEvents_FileUpdateEventHandler m_FileUpdateDelegate;

		public _ZDG_LibAppEvents_FileCreateEventHandler m_FileCreateDelegate;

		public _ZDG_LibAppEvents_FileRenameEventHandler m_FileRenameDelegate;

		public _ZDG_LibAppEvents_FileRemoveEventHandler m_FileRemoveDelegate;

		public _ZDG_LibAppEvents_SelectChangeEventHandler m_SelectChangeDelegate;

		public _ZDG_LibAppEvents_ResourceChangeEventHandler m_ResourceChangeDelegate;

		public _ZDG_LibAppEvents_CommandStartEventHandler m_CommandStartDelegate;

		public _ZDG_LibAppEvents_CommandSuspendEventHandler m_CommandSuspendDelegate;

		public _ZDG_LibAppEvents_CommandResumeEventHandler m_CommandResumeDelegate;

		public _ZDG_LibAppEvents_CommandEndEventHandler m_CommandEndDelegate;

		public _ZDG_LibAppEvents_CommandExecStartEventHandler m_CommandExecStartDelegate;

		public _ZDG_LibAppEvents_CommandExecEndEventHandler m_CommandExecEndDelegate;

		public _ZDG_LibAppEvents_TextEditStartEventHandler m_TextEditStartDelegate;

		public _ZDG_LibAppEvents_TextEditEndEventHandler m_TextEditEndDelegate;

		public _ZDG_LibAppEvents_PickupObjectEventHandler m_PickupObjectDelegate;

		public _ZDG_LibAppEvents_DataChangeEventHandler m_DataChangeDelegate;

		public _ZDG_LibAppEvents_CursorEnterCanvasEventHandler m_CursorEnterCanvasDelegate;

		public _ZDG_LibAppEvents_CursorLeaveCanvasEventHandler m_CursorLeaveCanvasDelegate;

		public _ZDG_LibAppEvents_MDIChildActivateEventHandler m_MDIChildActivateDelegate;

		public _ZDG_LibAppEvents_MDIChildDeactivateEventHandler m_MDIChildDeactivateDelegate;

		public _ZDG_LibAppEvents_WindowActivateEventHandler m_WindowActivateDelegate;

		public _ZDG_LibAppEvents_WindowDeactivateEventHandler m_WindowDeactivateDelegate;

		public _ZDG_LibAppEvents_WindowResizeEventHandler m_WindowResizeDelegate;

		public _ZDG_LibAppEvents_ClickEventHandler m_ClickDelegate;

		public _ZDG_LibAppEvents_DblClickEventHandler m_DblClickDelegate;

		public _ZDG_LibAppEvents_LibraryOpenEventHandler m_LibraryOpenDelegate;

		public _ZDG_LibAppEvents_LibraryCloseEventHandler m_LibraryCloseDelegate;

		public _ZDG_LibAppEvents_MainWindowCloseEventHandler m_MainWindowCloseDelegate;

		public _ZDG_LibAppEvents_PathRscChangeEventHandler m_PathRscChangeDelegate;

		public _ZDG_LibAppEvents_ExtLibRscChangeEventHandler m_ExtLibRscChangeDelegate;

		internal _ZDG_LibAppEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_BeforeSheetCloseDelegate = null;
			m_BeforeSheetUpdateDelegate = null;
			m_DragEnterDelegate = null;
			m_DragOverDelegate = null;
			m_DragLeaveDelegate = null;
			m_DropDelegate = null;
			m_FileOpenDelegate = null;
			m_FileCloseDelegate = null;
			m_FileUpdateDelegate = null;
			m_FileCreateDelegate = null;
			m_FileRenameDelegate = null;
			m_FileRemoveDelegate = null;
			m_SelectChangeDelegate = null;
			m_ResourceChangeDelegate = null;
			m_CommandStartDelegate = null;
			m_CommandSuspendDelegate = null;
			m_CommandResumeDelegate = null;
			m_CommandEndDelegate = null;
			m_CommandExecStartDelegate = null;
			m_CommandExecEndDelegate = null;
			m_TextEditStartDelegate = null;
			m_TextEditEndDelegate = null;
			m_PickupObjectDelegate = null;
			m_DataChangeDelegate = null;
			m_CursorEnterCanvasDelegate = null;
			m_CursorLeaveCanvasDelegate = null;
			m_MDIChildActivateDelegate = null;
			m_MDIChildDeactivateDelegate = null;
			m_WindowActivateDelegate = null;
			m_WindowDeactivateDelegate = null;
			m_WindowResizeDelegate = null;
			m_ClickDelegate = null;
			m_DblClickDelegate = null;
			m_LibraryOpenDelegate = null;
			m_LibraryCloseDelegate = null;
			m_MainWindowCloseDelegate = null;
			m_PathRscChangeDelegate = null;
			m_ExtLibRscChangeDelegate = null;
		}

		public void BeforeSheetClose(string a)
		{
            if (m_BeforeSheetCloseDelegate != null)
            {
                m_BeforeSheetCloseDelegate(a);
				return;
            }
		}

		public void BeforeSheetUpdate(string a)
		{
            if (m_BeforeSheetUpdateDelegate != null)
            {
                m_BeforeSheetUpdateDelegate(a);
				return;
            }
		}

		public void DragEnter(Lordalia.LE.IZDG_DropTargetData a)
		{
            if (m_DragEnterDelegate != null)
            {
                m_DragEnterDelegate(a);
				return;
            }
		}

		public void DragOver(Lordalia.LE.IZDG_DropTargetData a)
		{
            if (m_DragOverDelegate != null)
            {
                m_DragOverDelegate(a);
				return;
            }
		}

		public void DragLeave(Lordalia.LE.IZDG_DropTargetData a)
		{
            if (m_DragLeaveDelegate != null)
            {
                m_DragLeaveDelegate(a);
				return;
            }
		}

		public void Drop(Lordalia.LE.IZDG_DropTargetData a)
		{
            if (m_DropDelegate != null)
            {
                m_DropDelegate(a);
				return;
            }
		}

		public void FileOpen()
		{
            if (m_FileOpenDelegate != null)
            {
                m_FileOpenDelegate();
				return;
            }
		}

		public void FileClose()
		{
            if (m_FileCloseDelegate != null)
            {
                m_FileCloseDelegate();
				return;
            }
		}

		public void FileUpdate()
		{
            if (m_FileUpdateDelegate != null)
            {
                m_FileUpdateDelegate();
				return;
            }
		}

		public void FileCreate()
		{
            if (m_FileCreateDelegate != null)
            {
                m_FileCreateDelegate();
				return;
            }
		}

		public void FileRename()
		{
            if (m_FileRenameDelegate != null)
            {
                m_FileRenameDelegate();
				return;
            }
		}

		public void FileRemove()
		{
            if (m_FileRemoveDelegate != null)
            {
                m_FileRemoveDelegate();
				return;
            }
		}

		public void SelectChange()
		{
            if (m_SelectChangeDelegate != null)
            {
                m_SelectChangeDelegate();
				return;
            }
		}

		public void ResourceChange()
		{
            if (m_ResourceChangeDelegate != null)
            {
                m_ResourceChangeDelegate();
				return;
            }
		}

		public void CommandStart(string a)
		{
            if (m_CommandStartDelegate != null)
            {
                m_CommandStartDelegate(a);
				return;
            }
		}

		public void CommandSuspend()
		{
            if (m_CommandSuspendDelegate != null)
            {
                m_CommandSuspendDelegate();
				return;
            }
		}

		public void CommandResume()
		{
            if (m_CommandResumeDelegate != null)
            {
                m_CommandResumeDelegate();
				return;
            }
		}

		public void CommandEnd(string a)
		{
            if (m_CommandEndDelegate != null)
            {
                m_CommandEndDelegate(a);
				return;
            }
		}

		public void CommandExecStart(string a)
		{
            if (m_CommandExecStartDelegate != null)
            {
                m_CommandExecStartDelegate(a);
				return;
            }
		}

		public void CommandExecEnd(string a)
		{
            if (m_CommandExecEndDelegate != null)
            {
                m_CommandExecEndDelegate(a);
				return;
            }
		}

		public void TextEditStart()
		{
            if (m_TextEditStartDelegate != null)
            {
                m_TextEditStartDelegate();
				return;
            }
		}

		public void TextEditEnd()
		{
            if (m_TextEditEndDelegate != null)
            {
                m_TextEditEndDelegate();
				return;
            }
		}

		public void PickupObject()
		{
            if (m_PickupObjectDelegate != null)
            {
                m_PickupObjectDelegate();
				return;
            }
		}

		public void DataChange()
		{
            if (m_DataChangeDelegate != null)
            {
                m_DataChangeDelegate();
				return;
            }
		}

		public void CursorEnterCanvas()
		{
            if (m_CursorEnterCanvasDelegate != null)
            {
                m_CursorEnterCanvasDelegate();
				return;
            }
		}

		public void CursorLeaveCanvas()
		{
            if (m_CursorLeaveCanvasDelegate != null)
            {
                m_CursorLeaveCanvasDelegate();
				return;
            }
		}

		public void MDIChildActivate()
		{
            if (m_MDIChildActivateDelegate != null)
            {
                m_MDIChildActivateDelegate();
				return;
            }
		}

		public void MDIChildDeactivate()
		{
            if (m_MDIChildDeactivateDelegate != null)
            {
                m_MDIChildDeactivateDelegate();
				return;
            }
		}

		public void WindowActivate()
		{
            if (m_WindowActivateDelegate != null)
            {
                m_WindowActivateDelegate();
				return;
            }
		}

		public void WindowDeactivate()
		{
            if (m_WindowDeactivateDelegate != null)
            {
                m_WindowDeactivateDelegate();
				return;
            }
		}

		public void WindowResize()
		{
            if (m_WindowResizeDelegate != null)
            {
                m_WindowResizeDelegate();
				return;
            }
		}

		public void Click(short a, int b, int c)
		{
            if (m_ClickDelegate != null)
            {
                m_ClickDelegate(a, b, c);
				return;
            }
		}

		public void DblClick(short a, int b, int c)
		{
            if (m_DblClickDelegate != null)
            {
                m_DblClickDelegate(a, b, c);
				return;
            }
		}

		public void LibraryOpen()
		{
            if (m_LibraryOpenDelegate != null)
            {
                m_LibraryOpenDelegate();
				return;
            }
		}

		public void LibraryClose()
		{
            if (m_LibraryCloseDelegate != null)
            {
                m_LibraryCloseDelegate();
				return;
            }
		}

		public void MainWindowClose()
		{
            if (m_MainWindowCloseDelegate != null)
            {
                m_MainWindowCloseDelegate();
				return;
            }
		}

		public void PathRscChange()
		{
            if (m_PathRscChangeDelegate != null)
            {
                m_PathRscChangeDelegate();
				return;
            }
		}

		public void ExtLibRscChange()
		{
            if (m_ExtLibRscChangeDelegate != null)
            {
                m_ExtLibRscChangeDelegate();
				return;
            }
		}
	}
}
#pragma warning restore 1591
