using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using MELMELIA.Win32;

namespace MELMELIA.WinForms {
	/// <summary>
	/// Data to save and load a <see cref="System.Windows.Forms.Form"/>'s position on screen
	/// </summary>
	public class SaveWindowSettings {
		/// <summary>
		/// An instance with nothing set
		/// </summary>
		public static SaveWindowSettings Empty { get; } = new ();

		/// <summary>
		/// The state of the window
		/// </summary>
		public System.Windows.Forms.FormWindowState State { get; }

		/// <summary>
		/// The location that the window should be restored to
		/// </summary>
		public Point Location { get; }

		/// <summary>
		/// The size that the window should be restored to
		/// </summary>
		public Size Size { get; }

		/// <summary>
		/// Whether this instance has no data in it
		/// </summary>
		public bool IsEmpty => Location.IsEmpty && Size.IsEmpty;

		/// <summary>
		/// Default empty constructor
		/// </summary>
		private SaveWindowSettings () { }

		/// <summary>
		/// Initializes a new instance of <see cref="SaveWindowSettings"/>
		/// </summary>
		/// <param name="state">The state of the window</param>
		/// <param name="location">The location that the window should be restored to</param>
		/// <param name="size">The size that the window should be restored to</param>
		public SaveWindowSettings (System.Windows.Forms.FormWindowState state, Point location, Size size) {
			State = state;
			Location = location;
			Size = size;
		}

		/// <summary>
		/// Initializes a new instance of <see cref="SaveWindowSettings"/>
		/// </summary>
		/// <param name="placement">The placement information of the window</param>
		public SaveWindowSettings (WindowPlacement placement) {
			Rect rectangle = placement.NormalPosition;
			this.State = placement.ShowCmd.ToWindowState ();
			// A window saved while minimized comes back as Normal, so it does not reopen
			// minimized.
			if (State == System.Windows.Forms.FormWindowState.Minimized) {
				State = System.Windows.Forms.FormWindowState.Normal;
			}

			Location = new Point (rectangle.Left, rectangle.Top);
			// Edges become a size. Example: Left 100 and Right 900 give a width of 800.
			Size = new Size (rectangle.Right - rectangle.Left,
				rectangle.Bottom - rectangle.Top);
		}

		/// <summary>
		/// Returns a <see cref="WindowPlacement"/> structure created from this object's data
		/// </summary>
		public WindowPlacement ToWindowPlacement () {

			// Win32 requires Length to be set to the structure size before the placement is used.
			var placement = new WindowPlacement {
				Length = Marshal.SizeOf(typeof(WindowPlacement)),
				NormalPosition = new Rect {
					Left = Location.X,
					Right = Location.X + Size.Width,
					Top = Location.Y,
					Bottom = Location.Y + Size.Height
				},
				ShowCmd = State.ToShowWindowCommand (),
				MinPosition = new NativePoint(-1, -1),
				MaxPosition = new NativePoint(-1, -1)
			};

			return placement;
		}

		/// <summary>
		/// Current culture: this text is for display, not for parsing back.
		/// </summary>
		public override string ToString () {
			return string.Format (CultureInfo.CurrentCulture, "{0},{1} {2}x{3} [{4}]",
				Location.X, Location.Y, Size.Width, Size.Height, State);
		}
	}
}
