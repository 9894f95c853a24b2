using SharpDX;
using SharpDX.Direct2D1;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>
    /// A buffer drawing into a WIC bitmap for image export. It covers the whole view, so it has no
    /// tile translation; the caller owns and disposes the bitmap and its render target.
    /// </summary>
    class WicBuffer : IBuffer
    {
        public WicBuffer(WicRenderTarget target, SharpDX.WIC.Bitmap bitmap)
        {
            Target = target;
            Bitmap = bitmap;
        }

        public Vector2 InverseTranslationVector => Vector2.Zero;

        public Matrix3x2 Translation => Matrix3x2.Identity;

        public RenderTarget Target { get; }

        public SharpDX.WIC.Bitmap Bitmap { get; }

        public void Dispose()
        {
        }
    }
}
