/*
 * Makes a square frame centred on a point, using a square donut symbol's inner and outer side
 * lengths.
 */
using SharpDX;
using MELMELIA.Odb.Features;
using SDXD2D = SharpDX.Direct2D1;

namespace MELMELIA.LayoutViewer.Shapes
{
    class SquareDonutFactory
    {

        #region Public Methods --------------------------------------------------------------------

        public SDXD2D.Geometry GetGeometry(SDXD2D.Factory factory, SquareDonutSymbol symbol, Vector2 centre)
        {
            RectangleF GetRectangle(float size)
            {
                return new RectangleF(centre.X - size / 2, centre.Y - size / 2, size, size);
            }


            RectangleF innerRectangle = GetRectangle(symbol.InnerSize);
            RectangleF outerRecangle = GetRectangle(symbol.OuterSize);

            var geometry1 = new SDXD2D.RectangleGeometry(factory, innerRectangle);
            var geometry2 = new SDXD2D.RectangleGeometry(factory, outerRecangle);

            // Alternate fill leaves the overlap of the two squares empty, so only the band between
            // them is filled; for example, sizes 4 and 10 give a band 3 wide on each side.
            return new SDXD2D.GeometryGroup(factory, SDXD2D.FillMode.Alternate, new SDXD2D.Geometry[] { geometry1, geometry2 });
        }

        #endregion
    }
}
