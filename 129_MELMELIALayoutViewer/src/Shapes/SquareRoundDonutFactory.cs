/*
 * Makes a square with a circular hole, both centred on a point, from a square-round donut symbol.
 */
using SharpDX;
using MELMELIA.Odb.Features;
using SDXD2D = SharpDX.Direct2D1;

namespace MELMELIA.LayoutViewer.Shapes
{
    class SquareRoundDonutFactory
    {

        #region Public Methods --------------------------------------------------------------------

        public SDXD2D.Geometry GetGeometry(SDXD2D.Factory factory, ISymbol isymbol, Vector2 centre)
        {
            // A symbol of another type becomes null here, and the first size read throws.
            var symbol = isymbol as SquareRoundDonutSymbol;
            SDXD2D.Geometry[] geometries = new SDXD2D.Geometry[2];

            var rectangle = new RectangleF(centre.X - symbol.OuterSize / 2, centre.Y - symbol.OuterSize / 2,
                                           symbol.OuterSize, symbol.OuterSize);
            geometries[0] = new SDXD2D.RectangleGeometry(factory, rectangle);

            var circle = new SDXD2D.Ellipse(centre, symbol.InnerDiameter / 2, symbol.InnerDiameter / 2);
            geometries[1] = new SDXD2D.EllipseGeometry(factory, circle);

            // Alternate fill empties the part of the square covered by the circle; for example,
            // outer size 10 and inner diameter 4 leave a 10 by 10 square with a radius-2 hole.
            return new SDXD2D.GeometryGroup(factory, SDXD2D.FillMode.Alternate, geometries);
        }

        #endregion
    }
}
