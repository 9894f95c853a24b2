using System.Drawing;
using SharpDX;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.Odb.Features;
using Color = System.Drawing.Color;
using Matrix3x2 = SharpDX.Matrix3x2;
using PointF = System.Drawing.PointF;
using RectangleF = SharpDX.RectangleF;
using SDXD2D = SharpDX.Direct2D1;
using SDXDW = SharpDX.DirectWrite;
using SDXM  = SharpDX.Mathematics.Interop;

namespace MELMELIA.LayoutViewer.Shapes
{
    /// <summary>Implemented by Shape.</summary>
    internal interface IShape
    {
        Vector2 Centre { get; }
        Feature Feature { get; }
        RectangleF Bounds { get; }
        float Width { get; }
        SDXD2D.StrokeStyle StrokeStyle { get; }
        bool IsHighlighted { get; }
        SDXD2D.Geometry Geometry { get; }
        SDXD2D.Geometry BoardGeometry { get; }
        bool Fill { get; }
        Color Colour { get; }
        void Dispose();
    }
}
