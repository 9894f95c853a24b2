/*
 * Helpers for fixed-width columns. ColumnRange holds a start offset and a length. Extract cuts
 * that slice from a line and drops its trailing whitespace.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers.Unknown6
{
    internal struct ColumnRange
    {
        public readonly int Start;
        public readonly int Length;

        public ColumnRange(int start, int length)
        {
            Start = start;
            Length = length;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public override string ToString()
        {
            // For example, start 4 and length 10 print as "4,10".
            return string.Format("{0},{1}", Start, Length);
        }
    }

    internal static class StringExtensions
    {
        public static string Extract(this string line, ColumnRange column)
        {
            // Substring throws ArgumentOutOfRangeException when the line is shorter than Start +
            // Length. For example, "R1   U1" with (0, 5) gives "R1".
            return line.Substring(column.Start, column.Length).TrimEnd();
        }
    }
}
