/*
 * Handler delegate for BeforeSheetUpdate, receiving fileName marshaled from a BSTR.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
	[ComVisible(false)]
	public delegate void _ZDG_LibAppEvents_BeforeSheetUpdateEventHandler([In][MarshalAs(UnmanagedType.BStr)] string fileName);
}
