/*
 * Orders components by board name, then by reference, using the numeric-aware string comparison
 * for both, so "R2" sorts before "R10" on the same board.
 */
using System.Collections.Generic;

using MELMELIA.NetClasses;

namespace MELMELIA.Common
{
    public class NCComponentComparer : IComparer<NCComponent>
    {
        public static NCComponentComparer Instance { get; } = new NCComponentComparer();

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public int Compare(NCComponent x, NCComponent y)
        {
            int res = NumStringComparer.Instance.Compare(x.Board.Name, y.Board.Name);
            return res != 0 ? res : NumStringComparer.Instance.Compare(x.Reference, y.Reference);
        }
    }
}
