/*
 * COM interop view of the host application, limited to redraw control, project data, the active
 * view and a version string. DxDesignerNetColouringController pairs SetRedraw(false) and
 * SetRedraw(true) around bulk colour changes.
 */
namespace ViewDraw
{
	using System;
	using System.Runtime.InteropServices;
	
	
	[ComImport()]
	[TypeIdentifier()]
	[Guid("EA4ABD71-84B0-11CE-8237-00001B4D36B5")]
	public interface IVdApp
	{		
		#region Methods
		
		[DispId(222)]
		void SetRedraw([In()] bool Redraw);
		
		[DispId(228)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IProjectData GetProjectData();
		#endregion
		
		#region Properties
		[DispId(207)]
		IVdView ActiveView
		{
			[DispId(207)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		
		[DispId(209)]
		string Version
		{
			[DispId(209)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		#endregion
	}
}
