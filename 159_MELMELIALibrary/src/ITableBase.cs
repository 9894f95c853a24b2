/*
 * Members with the same signatures as System.Data.DataTable, so a DataTable subclass can implement
 * the typed table interfaces; Select filters use DataTable expression syntax.
 */
using System.Data;

namespace MELMELIA.Library
{
    public interface ITableBase
    {
        DataRowCollection Rows { get; }
        DataRow[] Select();
        DataRow[] Select(string filterExpression);
        DataRow[] Select(string filterExpression, string sort);
        DataRow[] Select(string filterExpression, string sort, DataViewRowState recordStates);

        void BeginLoadData();
        void EndLoadData();
        void AcceptChanges();
        void RejectChanges();
        void Clear();

        int Count { get; }

        DataRow LoadDataRow(object[] row, bool acceptChanges);
    }
}
