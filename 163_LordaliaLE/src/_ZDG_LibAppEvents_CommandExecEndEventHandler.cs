/*
 * Handler delegate for CommandExecEnd, receiving cmdName marshaled from a BSTR.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
	[ComVisible(false)]
	public delegate void _ZDG_LibAppEvents_CommandExecEndEventHandler([In][MarshalAs(UnmanagedType.BStr)] string cmdName);
}
