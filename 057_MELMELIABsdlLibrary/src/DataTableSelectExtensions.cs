using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MELMELIA.IO;

namespace MELMELIA.BsdlLibrary
{
    /// <summary>
    /// Row queries on the library tables by one column: deleted rows and null values are skipped,
    /// and the stored value is converted to the predicate's type (the tables hold Int64, Int32 and
    /// UInt32 columns, which callers compare as int, long or uint).
    /// </summary>
    internal static class DataTableSelectExtensions
    {
        public static IEnumerable<DataRow> Select<T>(this DataTable table, string column, Func<T, bool> predicate) =>
            table.AsEnumerable()
                .Where(row => row.RowState != DataRowState.Deleted && row[column] != DBNull.Value)
                .Where(row => predicate((T)Convert.ChangeType(row[column], typeof(T))))
                .ToList();

        public static IEnumerable<DataRow> Select(this DataTable table, string column, Func<long, bool> predicate) =>
            table.Select<long>(column, predicate);

        public static IEnumerable<DataRow> Select(this DataTable table, string column, Func<string, bool> predicate) =>
            table.Select<string>(column, predicate);

        /// <summary>Rows (not deleted) that satisfy the predicate.</summary>
        public static IEnumerable<DataRow> Select(this DataTable table, Func<DataRow, bool> predicate) =>
            table.AsEnumerable().Where(row => row.RowState != DataRowState.Deleted).Where(predicate).ToList();

        /// <summary>Rows whose path column names the same file as <paramref name="path"/>.</summary>
        public static IEnumerable<DataRow> SelectPath(this DataTable table, string column, string path) =>
            table.Select<string>(column, stored => PathUtils.PathsEqual(stored, path));
    }
}
