/*
 * Provides one shared comparer that orders logic identifiers for sorting, with null values placed
 * last.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.Controls.Selectors;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.Categorisation
{
    /// <summary>
    /// A comparer for <see cref="LogicIdentifier"/> which compares the logic key, then the designator, then the file path.
    /// </summary>
    public sealed class LogicIdentifierComparer : IComparer<LogicIdentifier>
    {
        private LogicIdentifierComparer() { }

        public static LogicIdentifierComparer Instance { get; } = new LogicIdentifierComparer();

        public int Compare(LogicIdentifier x, LogicIdentifier y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            // Nulls sort after non-null values: a null x returns 1, so it follows y.
            if (x == null)
                return 1;
            if (y == null)
                return -1;

            // The comparison is culture-sensitive and ignores case, so "u1" and "U1" tie here and
            // fall through to the designator comparison.
            var keyComp = string.Compare(x.LogicKey, y.LogicKey, StringComparison.CurrentCultureIgnoreCase);
            if (keyComp != 0)
                return keyComp;

            var refblComp = string.Compare(x.FootPrint.Designator, y.FootPrint.Designator, StringComparison.CurrentCultureIgnoreCase);
            if (refblComp != 0)
                return refblComp;

            // The final tie-break is delegated to PathUtils.ComparePaths on the two files.
            return PathUtils.ComparePaths(x.File, y.File);
        }
    }
}
