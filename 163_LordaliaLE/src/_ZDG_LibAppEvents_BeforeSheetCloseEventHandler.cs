/*
 * Handler delegate matching BeforeSheetClose; ComVisible(false) hides it from COM.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
	[ComVisible(false)]
	public delegate void _ZDG_LibAppEvents_BeforeSheetCloseEventHandler([In][MarshalAs(UnmanagedType.BStr)] string fileName);
}
