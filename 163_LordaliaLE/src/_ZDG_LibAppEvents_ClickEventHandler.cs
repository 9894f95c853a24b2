/*
 * Handler for Click: short button, then int posX and posY.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
	[ComVisible(false)]
	public delegate void _ZDG_LibAppEvents_ClickEventHandler([In] short button, [In] int posX, [In] int posY);
}
