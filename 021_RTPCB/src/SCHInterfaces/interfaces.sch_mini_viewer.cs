/*
 * Declares an IUnknown-based COM interface, identified by its GUID, whose eight parameterless void
 * methods occupy fixed vtable slots. Each name ends in its zero-based position, so keeping this
 * order keeps calls aligned.
 */
namespace SCHInterfaces
{
	[global::System.Runtime.InteropServices.ComVisibleAttribute(true), global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), global::System.Runtime.InteropServices.GuidAttribute("B9EF67E8-632F-4E83-B5E6-2CC24ED19B58")]
	public interface ISchMiniViewer
	{
		void DoNotUse_BrowseObjectOnDocument_0();
		void DoNotUse_BrowseNetListOnDocument_1();
		void DoNotUse_RefreshZoomRectangleOnDocument_2();
		void DoNotUse_Refresh_3();
		void DoNotUse_Redraw_4();
		void DoNotUse_ClearHighlighting_5();
		void DoNotUse_SetBrowsedObjectsListWidth_6();
		void DoNotUse_GetState_UseFullCompilationInformation_7();
	}
}
