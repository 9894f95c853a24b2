/*
 * Row of cell strings for the list view model. Per-cell tooltips are created on first use, and the
 * row also holds a tag, a data value, flag, dim and check state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;

namespace MELMELIA.Controls.ListViewModel
{
    public class ListViewRow : IListViewRow
    {
        private readonly List<string> m_rowData;
        private string[] m_toolTips;

        public string Name { get; set; }
        public IEnumerable<string> RowData { get { return m_rowData; } }
        /// <summary>
        /// With no tooltips set, this yields one empty string per cell, for example three empty
        /// strings for a three-cell row.
        /// </summary>
        public IEnumerable<string> ToolTips { get { return m_toolTips ?? Enumerable.Repeat(string.Empty, m_rowData.Count); } }

        public object Tag { get; set; }
        public string DataValue { get; set; }
        public bool FlagItem { get; set; }
        public bool DimItem { get; set; }
        public bool? Checked { get; set; }

        public ListViewRow(string rowData)
            : this(new[] { rowData })
        {
        }

        public ListViewRow(params string[] rowData) : this(rowData.AsEnumerable())
        {
            // Exactly two values also sets DataValue to the second one: ListViewRow("Red", "7")
            // gives the cells Red and 7 and a DataValue of 7. The single-string constructor passes
            // one value, so it leaves DataValue null.
            if (rowData.Length == 2)
            {
                DataValue = rowData[1];
            }
        }

        public ListViewRow(IEnumerable<string> rowData)
        {
            // The sequence is copied, so later changes to the caller's collection do not alter the
            // row.
            m_rowData = new List<string>(rowData);
        }

        public void SetToolTip(int index, string text)
        {
            if (index < 0 || index >= m_rowData.Count)
                throw new IndexOutOfRangeException();

            // The array is sized to the cell count, so cells with no tooltip set read back as
            // null, not as an empty string.
            if (m_toolTips == null)
            {
                m_toolTips = new string[m_rowData.Count];
            }

            m_toolTips[index] = text;
        }

        public void SetAllToolTips(IEnumerable<string> allToolTips)
        {
            // Replaces the tooltips with a copy; its length is not checked against the cell count.
            m_toolTips = allToolTips.ToArray();
        }

        public override string ToString()
        {
            return RowData.StringJoin(",");
        }
    }
}
