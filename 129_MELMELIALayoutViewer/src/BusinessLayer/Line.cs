/*
 * Wraps a line feature from the layout data as a drawable segment, holding its endpoints, stroke
 * width and style, highlight state and colour. The constructor precomputes a bounding rectangle
 * that encloses the whole stroke plus a margin.
 */
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.LayoutViewer.Shapes;
using Color = System.Drawing.Color;
using Feature = MELMELIA.Odb.Features.Feature;
using ISymbol = MELMELIA.Odb.Features.ISymbol;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    class Line : IFadable, IHighlightable
    {
        public Line(StrokeStyle strokeStyle, float width, Feature feature)
        {
            this.Feature = feature;
            // The feature is expected to be a line feature, since its endpoints are read from it
            // directly.
            var line = feature as  Odb.Features.Line;
            this.Start = new Vector2(line.Start.X,line.Start.Y);
            this.End = new Vector2(line.End.X,line.End.Y);
            this.StrokeStyle = strokeStyle;
            this.Width = width;
            // Half the width is added on each side to cover the stroke, then Inflate adds a
            // further full width: Start (0,0), End (10,4), width 2 gives (-1,-1,12,6), then
            // (-3,-3,16,10).
            var x = System.Math.Min(this.Start.X, this.End.X) - this.Width / 2;
            var y = System.Math.Min(this.Start.Y, this.End.Y) - this.Width / 2;
            var heigt = System.Math.Abs(this.End.Y - this.Start.Y) + width;
            var width2 = System.Math.Abs(this.End.X - this.Start.X) + width;
            var bounds = new RectangleF(x, y, width2, heigt);
            bounds.Inflate(this.Width,this.Width);
            this.Bounds = bounds;

        }

        public Vector2 Start { get; }

        public Vector2 End { get; }

        public float Width { get; set; }

        public StrokeStyle StrokeStyle { get; set; }

        public bool IsHighlighted { get; set; }

        public Feature Feature;

        public ISymbol Symbol
        {
            // Reads through the public Feature field, so reassigning Feature changes Symbol.
            get { return this.Feature.Symbol;}
        }

        public RectangleF Bounds { get; }
        public Color Colour { get; set; } = Color.Empty;
    }
}
