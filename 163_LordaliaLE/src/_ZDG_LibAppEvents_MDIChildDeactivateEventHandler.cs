/*
 * Parameterless handler delegate for MDIChildDeactivate, kept invisible to COM callers.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
	[ComVisible(false)]
	public delegate void _ZDG_LibAppEvents_MDIChildDeactivateEventHandler();
}
