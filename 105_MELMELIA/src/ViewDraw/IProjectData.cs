/*
 * COM interop view of host project data: the project file path, which DxDesignerProjectController
 * treats as "no project" when empty, plus design names and root blocks as strings.
 */
namespace ViewDraw
{
	using System;
	using System.Runtime.InteropServices;
	
	
	[ComImport()]
	[TypeIdentifier()]
	[Guid("956DD308-D5ED-40A1-83F2-84113B8937C1")]
	public interface IProjectData
	{
		
		
		#region Methods
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetProjectFilePath();
		
		[DispId(9)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IStringList GetiCDBDesigns();
		
		[DispId(12)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetiCDBDesignRootBlock([In()][MarshalAs(UnmanagedType.BStr)] string siCDBDesign);
		#endregion
	}
}
