using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Win32
{
	// http://www.pinvoke.net/default.aspx/Structures/HELPINFO.html
	// http://msdn.microsoft.com/en-us/library/windows/desktop/ms645511%28v=vs.85%29.aspx
	[StructLayout( LayoutKind.Sequential )]
	public struct HelpInfo
	{
		/// <summary>
		/// Windows requires this to hold the struct size; Create fills it in.
		/// </summary>
		public uint cbSize;
		public Int32 iContextType;				// Either HELPINFO_MENUITEM or HELPINFO_WINDOW
		public Int32 iCtrlId;					// Control ID or a Menu item ID.
		public IntPtr hItemHandle;				// hWnd of control or hMenu.
		public IntPtr dwContextId;				// Context Id associated with this item.
		public NativePoint MousePos;			// Mouse Position in screen co-ordinates.

		/// <summary>
		/// Use this rather than the default constructor, which leaves cbSize at zero.
		/// </summary>
		public static HelpInfo Create()
		{
			return new HelpInfo()
			{
				cbSize = (uint) Marshal.SizeOf( typeof( HelpInfo ) )
			};
		}
	}

}
