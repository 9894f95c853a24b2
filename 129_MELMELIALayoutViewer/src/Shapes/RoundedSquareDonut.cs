/*
 * Builds a rounded-square ring from two squares centred on the pad, both drawn by
 * RoundedRectangleFactory with the same corner mask. The outer square has side OuterSize and the
 * symbol's corner radius. The inner square has side InnerSize and a smaller radius. Grouped with
 * alternate fill, only the band between the two squares fills, and RoundedSquareDonut orients the
 * result for the pad.
 */
using SharpDX;
using SharpDX.Direct2D1;
using System;
using System.Linq;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class RoundedSquareDonut : Shape
    {
        public RoundedSquareDonut(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory,
            Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var symbol = pad.Symbol as RoundedSquareDonutSymbol;
            var factory = new RoundedSquareDonutFactory(d2dFactory, symbol, Centre);

            using (var geometry = factory.GetGeometry())
            {
                Geometry = Transform(d2dFactory, geometry, pad.Orientation, Centre);
            }
        }
    }
    class RoundedSquareDonutFactory
    {
        private Vector2 m_centre;
        private RoundedSquareDonutSymbol m_symbol;
        private Factory m_d2dFactory;

        public RoundedSquareDonutFactory(Factory d2dFactory, RoundedSquareDonutSymbol symbol, Vector2 centre)
        {
            m_d2dFactory = d2dFactory;
            m_symbol = symbol;
            m_centre = centre;
        }
        public Geometry GetGeometry()
        {
            // Despite its name, outerRadius holds the inner square's radius: the corner radius
            // minus the ring thickness, clamped at zero. For example, sizes 20 and 14 with radius
            // 5 give a thickness of 3 and an inner radius of 2.
            float outerRadius = Math.Max(0.0f, m_symbol.CornerRadius - ((m_symbol.OuterSize - m_symbol.InnerSize) / 2));

            Geometry innerGeometry = GetRectangleGeometry(outerRadius, m_symbol.InnerSize);
            Geometry outerGeometry = GetRectangleGeometry(m_symbol.CornerRadius, m_symbol.OuterSize);

            // Under alternate fill the order of the two squares does not change the result.
            return new GeometryGroup(m_d2dFactory, FillMode.Alternate, new[] { innerGeometry, outerGeometry });
        }

        /// <summary>
        /// Despite its name, innerRadius sets the corner radius of whichever square is being built.
        /// </summary>
        private Geometry GetRectangleGeometry(float innerRadius, float size)
        {
            System.Drawing.SizeF rectSize = new System.Drawing.SizeF(size, size);
            RoundedRectangleSymbol rectangleSymbol = new RoundedRectangleSymbol(rectSize, innerRadius, m_symbol.Corners);
            RoundedRectangleFactory roundedRectangleFactory = new RoundedRectangleFactory(m_d2dFactory, rectangleSymbol, m_centre);
            return roundedRectangleFactory.GetGeometry();
        }
    }
}
