/*
 * Handler for Drop, receiving pIData as a COM interface pointer.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
	[ComVisible(false)]
	public delegate void _ZDG_LibAppEvents_DropEventHandler([In][MarshalAs(UnmanagedType.Interface)] IZDG_DropTargetData pIData);
}
