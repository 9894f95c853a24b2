/*
 * Holds a raw integer coordinate, returned unchanged or converted by EDP.Utils to metric or
 * imperial units.
 */
namespace Melnotro.BOM.Repository
{
    internal sealed class Coord : ICoord
    {
        private readonly int coord;

        public Coord(int coord) => this.coord = coord;

        public int AsCoord() => coord;

        public double AsMetric() => EDP.Utils.CoordToMMs(coord);

        public double AsImperial() => EDP.Utils.CoordToMils(coord);
    }
}
