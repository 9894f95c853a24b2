/*
 * Turns a square thermal symbol into geometry by choosing a recipe from the symbol's type. Three
 * recipes pass a spoke group and a frame to the base class's ExcludeGeometry: a square frame, a
 * square with a round hole, or a square frame with spokes placed at the corners. Rounded corners
 * use a LineThermalFactory result instead. Spokes come from SpokeGeometryFactory, and frames come
 * from SquareDonutFactory and SquareRoundDonutFactory, each given a symbol built from this
 * symbol's sizes.
 */
using System;
using System.Collections.Generic;
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;
using SDXD2D =  SharpDX.Direct2D1;
using static MELMELIA.Odb.Features.SquareThermalSymbol;

namespace MELMELIA.LayoutViewer.Shapes
{
    class SquareThermalFactory : GeometryFactory
    {
        
        #region Fields ----------------------------------------------------------------------------

        private SDXD2D.Factory m_d2dFactory;
        private Vector2 m_centre;
        private SquareThermalSymbol m_symbol;

        #endregion

        #region Constructors ----------------------------------------------------------------------

        public SquareThermalFactory(SDXD2D.Factory d2dFactory, Pad pad, Vector2 centre):base(d2dFactory)
        {
            m_d2dFactory = d2dFactory;
            m_centre = centre;
            // The pad's symbol must be a SquareThermalSymbol; otherwise this is null and
            // GetGeometry throws on reading its type.
            m_symbol = pad.Symbol as SquareThermalSymbol;
        }

        #endregion


        #region Public Methods --------------------------------------------------------------------

        public SDXD2D.Geometry GetGeometry()
        {
            SDXD2D.Geometry geometry = null;
            // A type that matches none of the cases leaves the result null.
            switch (m_symbol.Type)
            {
                case SymbolType.Normal:
                    geometry = GetSquareThermalGeometry();
                    break;
                case SymbolType.OpenCorners:
                    geometry = GetSquareThermalOpenCorners();
                    break;
                case SymbolType.SquareRound:
                    geometry = GetSquareRoundThermal();
                    break;
                case SymbolType.RoundedCorners:
                    var lineGeometryFactory = new LineThermalFactory(m_d2dFactory, m_symbol, m_centre);
                    geometry = lineGeometryFactory.GetGeometry();
                    break;
            }

            return geometry;
        }

        private SDXD2D.Geometry GetSquareRoundThermal()
        {
            var squareRoundDonut = GetSquareRoundDonut();
            var spokeGeometry = GetSpokeGeometry();
            return ExcludeGeometry(spokeGeometry, squareRoundDonut);
        }

        private SDXD2D.Geometry GetSquareThermalGeometry()
        {
            var spokeGeometry = GetSpokeGeometry();
            var squareDonut = GetSquareDonut();
            return ExcludeGeometry(spokeGeometry, squareDonut);
        }

        private SDXD2D.Geometry GetSpokeGeometry()
        {
            var geometryFactory = new SpokeGeometryFactory(m_d2dFactory, m_symbol.SpokeCount,
                                                           m_symbol.GapAngle, m_symbol.SpokeGap,
                                                           new Size2F(m_symbol.OuterSize, m_symbol.OuterSize), m_centre, false);

            var spokeGemoetry = geometryFactory.GetGeometry();
            return spokeGemoetry;
        }

        private SDXD2D.Geometry GetSquareDonut()
        {
            var squareDonutFactory = new SquareDonutFactory();
            // The frame reuses the thermal's outer and inner sizes as a square donut symbol.
            var rectangleSymbol = new SquareDonutSymbol(m_symbol.OuterSize, m_symbol.InnerSize);
            var squareDonut = squareDonutFactory.GetGeometry(m_d2dFactory, rectangleSymbol, m_centre);
            return squareDonut;
        }

        private SDXD2D.Geometry GetSquareRoundDonut()
        {
            var symbol = new SquareRoundDonutSymbol(m_symbol.OuterSize, m_symbol.InnerSize);
            var squareRoundDonutFactory = new SquareRoundDonutFactory();
            var outerDonut = squareRoundDonutFactory.GetGeometry(m_d2dFactory, symbol, m_centre);
            return outerDonut;
        }

        private SDXD2D.Geometry GetSquareThermalOpenCorners()
        {
            // The gap angle, in degrees, counts as aimed at a corner when its number of 45-degree
            // steps modulo 2 exceeds 0.5. For example, 45 gives 1 and 80 gives 1.78, both corners,
            // while 0 and 90 give 0.
            bool nearCorner = (m_symbol.GapAngle / 45) % 2 > 0.5;

            if (!nearCorner)
            {
                return GetSquareThermalGeometry();
            }

            // The gap width divided by √2; for example, 2 gives about 1.414. It is used on both
            // axes, so the offset runs along the diagonal.
            float shift = m_symbol.SpokeGap / (float) Math.Sqrt(2);

            // One corner spoke is a square of the outer size in the +x,+y direction. Its near
            // corner sits at the inner square's corner, pulled back toward the centre by shift.
            // With inner size 6 and shift 1.414, that corner is at centre plus (1.586, 1.586).
            var rectangle = new RectangleF(
                m_centre.X + m_symbol.InnerSize / 2 - shift,
                m_centre.Y + m_symbol.InnerSize / 2 - shift,
                m_symbol.OuterSize,
                m_symbol.OuterSize);

            var rectangleGeometry = new SDXD2D.RectangleGeometry(m_d2dFactory, rectangle);

            float spokeAngle = (float) (2 * Math.PI / m_symbol.SpokeCount);

            var spokeList = new List<SDXD2D.Geometry>();
            for (int spokeNum = 0; spokeNum < m_symbol.SpokeCount; spokeNum++)
            {
                // Copies are rotated about the centre in equal steps starting from zero. The gap
                // angle only selected this branch and does not offset them.
                Matrix3x2 spokeRotation = Matrix3x2.Rotation(spokeAngle * spokeNum, m_centre);
                var rotatedSpoke = new SDXD2D.TransformedGeometry(m_d2dFactory, rectangleGeometry, spokeRotation);
                spokeList.Add(rotatedSpoke);
            }
            var spokeGroup = new SDXD2D.GeometryGroup(m_d2dFactory, SDXD2D.FillMode.Winding, spokeList.ToArray());
            var squareDonut = GetSquareDonut();

            return ExcludeGeometry(spokeGroup, squareDonut);
        }

        #endregion

    }
}
