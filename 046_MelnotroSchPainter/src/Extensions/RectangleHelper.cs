using System.Drawing;

namespace Melnotro.Sch.Painter.Extensions
{
    public static class RectangleHelper
    {
		/// <summary>
		/// Convert Rectangle structure (Windows style with integer sizes)
		/// to Melnotro coordinates rectangle structure (in Petaflys)
		/// </summary>
		/// <param name="rect">Rectangle structure (Windows style with integer sizes)</param>
		/// <returns>TCoordRect structure in Petaflys</returns>
		public static Basic.TCoordRect ToCoordRect( this Rectangle rect )
		{
			// Top and Bottom are swapped because the coordinate rectangle has Y growing upward,
			// while in Rectangle Top is the smaller Y.
			return new Basic.TCoordRect{
				Left = rect.Left,
				Right = rect.Right,
				Top = rect.Bottom,
				Bottom = rect.Top
			};
		}

		/// <summary>
		/// Convert System.Drawing.Rectangle to System.Windows.Rect
		/// </summary>
		/// <param name="rect">System.Drawing.Rectangle</param>
		/// <returns>System.Windows.Rect</returns>
		public static System.Windows.Rect ToWindowsRect( this Rectangle rect )
		{
			// Width and Height stay non-negative only when the source rectangle is normalized.
			return new System.Windows.Rect( rect.Left, rect.Top, rect.Width, rect.Height );
		}
    }
}
