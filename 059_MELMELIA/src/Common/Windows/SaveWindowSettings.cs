/*
 * Holds a window's state, location and size, and converts them to and from the Win32
 * WindowPlacement structure, whose normal position is a rectangle of edges rather than a point and
 * a size.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.Common.Windows
{
	public class SaveWindowSettings
	{
		public static readonly SaveWindowSettings Empty = new SaveWindowSettings();

		public FormWindowState State;
		public Point Location;
		public Size Size;

		/// <summary>
		/// Counts as empty when both the location and the size are zero, whatever State holds.
		/// </summary>
		public bool IsEmpty { get { return Location.IsEmpty && Size.IsEmpty; } }

		public SaveWindowSettings()
		{

		}

		public SaveWindowSettings( WindowPlacement placement )
		{
			Rect normalPos = placement.NormalPosition;

			State = placement.ShowCmd.ToWindowState();
			Location = new Point( normalPos.Left, normalPos.Top );
			// Width and height are edge differences; for example, Left 100 and Right 900 give a
			// width of 800.
			Size = new Size( normalPos.Right - normalPos.Left, normalPos.Bottom - normalPos.Top );
		}

		public WindowPlacement ToWindowPlacement()
		{
			WindowPlacement placement = new WindowPlacement()
			{
				Length = Marshal.SizeOf( typeof( WindowPlacement ) ),
				NormalPosition = new Rect()
				{
					Left = Location.X,
					Right = Location.X + Size.Width,
					Top = Location.Y,
					Bottom = Location.Y + Size.Height
				},
				ShowCmd = State.ToShowWindowCommand(),
				MinPosition = new NativePoint( -1, -1 ),
				MaxPosition = new NativePoint( -1, -1 )
			};
			return placement;
		}
	}
}
