using System.Runtime.InteropServices;

namespace MELMELIA.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct WindowInfo
	{
		/// <summary>
		/// This must hold the marshalled size of the struct before native code reads it. Create
		/// sets it, and an object initialiser must set it too.
		/// </summary>
		public uint cbSize;
		public Rect rcWindow;
		public Rect rcClient;
		public WindowStyle dwStyle;
		public WindowStyleEx dwExStyle;
		public uint dwWindowStatus;
		public uint cxWindowBorders;
		public uint cyWindowBorders;
		public ushort atomWindowType;
		public ushort wCreatorVersion;

		/// <summary>
		/// Initialise a new <see cref="WindowInfo"/> struct. Clears the struct to the correct defaults if you
		/// don't want to initialise the struct yourself with the object initialiser.
		/// </summary>
		public static WindowInfo Create() => new WindowInfo()
		{
			cbSize = (uint)Marshal.SizeOf(typeof(WindowInfo))
		};
	}
}
