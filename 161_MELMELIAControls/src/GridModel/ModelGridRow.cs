/*
 * Holds one grid row as an ordered list of cells, together with the row's sizing mode, which by
 * default allows stretching and auto-sizing. Cells can be passed as a sequence or as arguments, or
 * added later one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SourceGrid;

namespace MELMELIA.Controls.GridModel
{
    public class ModelGridRow : IEnumerable<IGridCell>
    {
        private readonly List<IGridCell> m_cells;

        public IReadOnlyList<IGridCell> Cells => m_cells;

        public AutoSizeMode AutoSizeMode { get; set; } = AutoSizeMode.EnableStretch | AutoSizeMode.EnableAutoSize;

        public ModelGridRow()
        {
            m_cells = new List<IGridCell>();
        }

        public ModelGridRow(IEnumerable<IGridCell> cells)
        {
            // The sequence is copied, so later changes to the caller's collection do not affect
            // the row.
            m_cells = cells.ToList();
        }

        public ModelGridRow(params IGridCell[] cells)
        {
            m_cells = cells.ToList();
        }

        public void Add(IGridCell cell)
        {
            m_cells.Add(cell);
        }

        public IEnumerator<IGridCell> GetEnumerator() => m_cells.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => m_cells.GetEnumerator();
    }
}
