using System;

namespace Melnotro.GeometryMaker
{
    /// <summary>
    /// Canvas of a window, the target the painter presents its view to. The geometry is drawn
    /// with GDI+ onto the window's graphics (Graphics.FromHwnd), not through a Direct2D render
    /// target: the drawing calls and their results are those of GdiGraphics.
    /// </summary>
    public class Direct2DGraphics : GdiGraphics
    {
        public Direct2DGraphics(IntPtr wnd)
            : base(System.Drawing.Graphics.FromHwnd(wnd), true)
        {
            Window = wnd;
        }

        /// <summary>
        /// The window drawn into.
        /// </summary>
        public IntPtr Window { get; }
    }
}
