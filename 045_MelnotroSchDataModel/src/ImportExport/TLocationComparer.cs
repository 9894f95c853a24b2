/*
 * Treats locations as equal when X and Y match, with X XOR Y as the hash for grouping.
 */
using rt_basic;
using System.Collections.Generic;

namespace Melnotro.Sch.DataModel.ImportExport
{
    public class TLocationComparer : IEqualityComparer<TLocation>
    {
        public bool Equals(TLocation x, TLocation y)
        {
            return ((x.X == y.X) && (x.Y == y.Y));
        }

        public int GetHashCode(TLocation obj)
        {
            return (obj.X ^ obj.Y);
        }
    }
}
