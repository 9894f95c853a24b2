using System;
using SharpDX;
using SharpDX.Direct2D1;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by BitmapBuffer.</summary>
    internal interface IBuffer
    {
        Vector2 InverseTranslationVector { get; }
        Matrix3x2 Translation { get; }
        RenderTarget Target { get; }
        void Dispose();
    }
}
