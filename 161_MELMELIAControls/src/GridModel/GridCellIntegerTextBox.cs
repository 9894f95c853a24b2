/*
 * Models an integer text box cell that keeps its value as a string and clears it when it falls
 * outside the bounds. The minimum defaults to 0 and the maximum to no limit. The cell value is
 * stored through the Value setter, so on each grid edit the new text is parsed and bounds-checked.
 */
using System;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using DevAge.Drawing;
using SourceGrid.Cells;

namespace MELMELIA.Controls.GridModel
{
    public class GridCellIntegerTextBox : GridCellBase
    {
        /// <summary>
        /// Null means there is no upper bound.
        /// </summary>
        private MELMELIA.Common.XJInteger.IntValue? m_maximum = null;

        private MELMELIA.Common.XJInteger.IntValue m_minimum = new MELMELIA.Common.XJInteger.IntValue(0);
        private string m_value = "";

        public string Value
        {
            get { return m_value; }
            set
            {
                // The text is kept only if it parses and lies within the bounds, and is otherwise
                // replaced by an empty string. For example, with the default minimum of 0, "-3"
                // and "abc" both end up as "".
                if (MELMELIA.Common.XJInteger.IntValue.TryParseString(value, out var intValue) &&
                    intValue >= m_minimum)
                {
                    if (!m_maximum.HasValue || intValue <= m_maximum)
                        m_value = value;
                    else
                        m_value = "";
                }
                else
                    m_value = "";
            }
        }

        public MELMELIA.Common.XJInteger.IntValue Minimum
        {
            get { return m_minimum; }

            set
            {
                m_minimum = value;
                // Ensure existing value becomes valid.
                if (MELMELIA.Common.XJInteger.IntValue.ParseString(m_value) < m_minimum)
                    m_value = "";
            }
        }

        public MELMELIA.Common.XJInteger.IntValue? Maximum
        {
            get { return m_maximum; }

            set
            {
                // The value is stored first so that the check below compares against the new
                // maximum.
                m_maximum = value;
                // Ensure existing value becomes valid.
                if (m_maximum.HasValue && MELMELIA.Common.XJInteger.IntValue.ParseString(m_value) > m_maximum)
                    m_value = "";
            }
        }

        public GridCellIntegerTextBox()
        {
            MinimalWidth = 50;
        }

        public override void Accept(IGridVisitor visitor) => visitor.Visit(this);
        
        public override void OnValueChanged(SourceGrid.CellContext sender, System.EventArgs e)
        {
            base.OnValueChanged(sender, e);
            // Going through the Value setter applies the same parse and bounds check to text
            // entered in the grid.
            Value = (sender.Cell as SourceGrid.Cells.Cell)?.Value as string ?? "";
        }
    }
}
