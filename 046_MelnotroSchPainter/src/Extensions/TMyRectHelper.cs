using System;
using System.Drawing;
using Melnotro.GeometryMaker;
using rt_basic;
using Rt_Schematic;

namespace Melnotro.Sch.Painter.Extensions
{
	public static class TMyRectHelper
	{
		/// <summary>
		/// Convert TMyRect structure obtained from Melnotro API
		/// to the Rectangle structure
		/// </summary>
		/// <param name="rect">TMyRect structure.</param>
		/// <returns>Rectangle structure.</returns>
		public static Rectangle ToRectangle( this TMyRect rect )
		{
			// The corners may come in either order; Min and Abs normalize them, so a swapped
			// rectangle like Left 10, Right 4 gives X 4 and Width 6.
			return new Rectangle
			{
				X = Math.Min( rect.Left, rect.Right ),
				Y = Math.Min( rect.Top, rect.Bottom ),
				Width = Utils.MathAbs( rect.Left - rect.Right ),
				Height = Utils.MathAbs( rect.Bottom - rect.Top ),
			};
		}
	}
}
