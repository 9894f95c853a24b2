using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.LayoutViewer.Shapes;
using Color = System.Drawing.Color;
using Feature = MELMELIA.Odb.Features.Feature;
using ISymbol = MELMELIA.Odb.Features.ISymbol;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by Line, Shape.</summary>
    internal interface IFadable
    {
        float Width { get; }
        StrokeStyle StrokeStyle { get; }
        bool IsHighlighted { get; }
        RectangleF Bounds { get; }
        Color Colour { get; }
    }
}
