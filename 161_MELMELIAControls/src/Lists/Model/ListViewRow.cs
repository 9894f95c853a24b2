/*
 * Models a list view row as a copied list of cell strings plus a name, tag, data value, flag, dim
 * and check state, and optional per-cell tooltips.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;

namespace MELMELIA.Controls.Lists.Model
{
    public class ListViewRow : IListViewRow
    {
        private readonly List<string> m_rowData;

        private string[] m_toolTips;

        public IEnumerable<string> RowData
        {
            get { return m_rowData; }
        }

        public IEnumerable<string> ToolTips
        {
            get
            {
                // Without tooltips set, one empty string is returned per cell.
                if (m_toolTips == null)
                    return Enumerable.Repeat(string.Empty, m_rowData.Count);
                return m_toolTips;
            }
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public string DataValue { get; set; }

        public bool FlagItem { get; set; }

        public bool DimItem { get; set; }

        public bool? Checked { get; set; }

        public ListViewRow(string rowData)
            : this(new string[] {rowData})
        {
        }

        public ListViewRow(params string[] rowData)
            : this(rowData.AsEnumerable())
        {
            // With exactly two cells, the second cell also becomes the DataValue. For example,
            // "Name" and "42" give a DataValue of "42".
            if(rowData.Length == 2)
            {
                DataValue = rowData[1];
            }
        }

        public ListViewRow(IEnumerable<string> rowData)
        {
            m_rowData = new List<string>(rowData);
        }

        public void SetToolTip(int index, string text)
        {
            // The index must address an existing cell.
            if (index < 0 || index >= m_rowData.Count)
                throw new System.IndexOutOfRangeException();

            if (m_toolTips == null)
                m_toolTips = new string[m_rowData.Count];

            m_toolTips[index] = text;
        }

        public void SetAllToolTips(IEnumerable<string> allToolTips)
        {
            // The array is replaced as given, so its length need not match the number of cells.
            m_toolTips = allToolTips.ToArray();
        }

        public override string ToString()
        {
            // Joins the cell texts with commas. For example, "a" and "b" give "a,b".
            return RowData.StringJoin(",");
        }

    }
}
