/*
 * Pairs an X and a Y coordinate as a point; the integer constructor wraps each raw value in a
 * Coord, and neither axis can change after construction.
 */
namespace Melnotro.BOM.Repository
{
    internal sealed class CoordPoint : ICoordPoint
    {
        private readonly ICoord x;
        private readonly ICoord y;

        public CoordPoint(ICoord x, ICoord y)
        {
            this.x = x;
            this.y = y;
        }

        public CoordPoint(int x, int y)
            : this(new Coord(x), new Coord(y))
        {
        }

        public ICoord X => x;

        public ICoord Y => y;
    }
}
