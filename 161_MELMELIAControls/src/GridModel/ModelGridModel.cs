/*
 * Holds a grid as an ordered list of rows, plus a column list that grows to match the widest row.
 * Rows can be passed at construction, built from nested cell sequences, or added one at a time,
 * and each path ends in the same column check. Columns are only appended here, so existing column
 * objects keep their settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Controls.GridModel
{
    public class ModelGridModel : IEnumerable<ModelGridRow>
    {
        private readonly List<ModelGridRow> m_rows = new List<ModelGridRow>();

        private readonly List<ModelGridColumn> m_columns = new List<ModelGridColumn>();

        public IReadOnlyList<ModelGridRow> Rows => m_rows;

        public IReadOnlyList<ModelGridColumn> Columns => m_columns;

        public ModelGridModel()
        {
        }

        public ModelGridModel(IEnumerable<ModelGridRow> rows)
        {
            m_rows.AddRange(rows);
            AddNewColumnsIfRequired();
        }

        /// <summary>
        /// Wraps each inner cell sequence in a new row before the row constructor runs.
        /// </summary>
        public ModelGridModel(IEnumerable<IEnumerable<IGridCell>> cells)
            : this(cells.Select(r => new ModelGridRow(r)))
        {
        }

        public ModelGridModel(List<List<IGridCell>> cells)
            : this((IEnumerable<IEnumerable<IGridCell>>)cells)
        {
        }

        public void Add(ModelGridRow row)
        {
            m_rows.Add(row);
            AddNewColumnsIfRequired();
        }

        private void AddNewColumnsIfRequired()
        {
            // With no rows there is no width to measure, and Max would throw on an empty list.
            if (m_rows.Count == 0)
                return;

            // For example, rows of 2, 5 and 3 cells with 2 columns already present give a
            // maxColumns of 5, so three default columns are appended.
            int maxColumns = m_rows.Max(row => row.Cells.Count);

            if (maxColumns > m_columns.Count)
            {
               IEnumerable<ModelGridColumn> newCols =
                    Enumerable.Range(1, maxColumns - m_columns.Count)
                      .Select(_ => new ModelGridColumn());
               m_columns.AddRange(newCols);
            }
        }

        public IEnumerator<ModelGridRow> GetEnumerator() => m_rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => m_rows.GetEnumerator();
    }
}
